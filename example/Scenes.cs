/*
 * Builds the game's scenes in code. Build(0) makes the loading screen, and any other index makes
 * the farm. Small factories (Obj, Img, Txt, Spr, Pre, Sprites) create an object, attach one
 * component and set a local position. Hide deactivates an object and Shrink keeps it active at
 * zero scale; both return their argument so calls can nest. Farm creates prefabs through
 * Player.Prefab, then the GameController components, the canvas panels and the world objects, and
 * lastly the shop lists and save table, wiring each component's fields to objects made earlier.
 * Some references go by child index, so the creation order inside a parent matters.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Six crop names indexed by crop id 0 to 5, parallel to the cropIcons sprites and used for
    /// listItemNS.
    /// </summary>
    static readonly string[] crops = { "Black bean", "Flower", "Madrake", "Rellily", "Wheat", "Red cap" };
    /// <summary>
    /// Names for shop ids 0 to 7; shopVi holds the other language in the same order.
    /// </summary>
    static readonly string[] shopEn = { "Phoenix", "Sheep", "Slime", "Dragon", "Pit", "Crystal mine", "Flower mine", "Thunder mine" };
    static readonly string[] shopVi = { "Phượng hoàng", "Cừu", "Slime", "Rồng", "Hầm", "Mỏ pha lê", "Mỏ hoa", "Mỏ sấm sét" };
    /// <summary>
    /// Twelve building names for shop ids 19 to 30, read at index id - 19 by ShopName and Home;
    /// homeVi follows the same order.
    /// </summary>
    static readonly string[] homeEn = { "Bakery", "Mill", "Kitchen", "Forge", "Brewery", "Loom", "Dairy", "Smokehouse", "Candy shop", "Apothecary", "Tea house", "Workshop" };
    static readonly string[] homeVi = { "Lò bánh", "Cối xay", "Bếp", "Lò rèn", "Lò nấu", "Khung dệt", "Nhà sữa", "Lò hun khói", "Tiệm kẹo", "Tiệm thuốc", "Quán trà", "Xưởng" };
    /// <summary>
    /// Twenty dish ids whose lock image starts active in Dish; every other dish id from 0 to 56
    /// starts with its lock hidden.
    /// </summary>
    static readonly int[] lockedDishes = { 0, 2, 3, 4, 5, 6, 7, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 };

    public static void Build(int i)
    {
        if (i == 0) Loading();
        else Farm();
    }

    static void Loading()
    {
        // The background image and play button start hidden. The button's loadGame gets its own
        // hidden "Loading..." text, and loadSlider receives the image, the button and the fill,
        // whose amount starts at 0.
        MainCamera();
        var ui = Obj("Canvas");
        var img = Hide(Img("img", ui, "play_bg").gameObject);
        var btn = Img("btn", ui, "play", 0, -2).gameObject;
        btn.AddComponent<loadGame>().txt = Hide(Txt("txt", btn, "Loading...").gameObject);
        Hide(btn);
        var bar = Obj("Slider", ui, 0, -4);
        Img("Background", bar, "bar_bg");
        var fill = Img("Fill", bar, "bar_fill");
        fill.fillAmount = 0;
        var load = bar.AddComponent<loadSlider>();
        load.img = img;
        load.btn = btn;
        load.fill = fill;
    }

    static void Farm()
    {
        var cam = MainCamera();
        cam.AddComponent<TouchCamera>();
        Obj("EventSystem").AddComponent<EventSystem>();

        // items has 64 entries: ids 0 to 56 use "mon" + id and ids 57 to 63 take the raw names in
        // order, so items[57] is "trungphuong" and items[63] is "dasamset".
        var cropIcons = Sprites("nongsan", 6);
        var items = new Sprite[64];
        string[] raw = { "trungphuong", "longcuu", "nhotslime", "vayrong", "phale", "hoasusong", "dasamset" };
        for (int i = 0; i < 64; i++) items[i] = S(i < 57 ? "mon" + i : raw[i - 57]);

        var bay = Pre("bay", "exp");
        bay.AddComponent<Bay>();
        var samset = Pre("samset", "samset");
        var iconKeo = Pre("iconKeo", null);
        iconKeo.AddComponent<SpriteRenderer>();
        // Dragged objects get a 0.3 by 0.3 box collider, a tag and a kinematic Rigidbody2D.
        var liemcat = Dragged("liemcat", "liem", "harvest");
        string[] foodTags = { "phuongfod", "cuufod", "slimefod", "rongfod" };
        var foods = new GameObject[4];
        for (int i = 0; i < 4; i++) foods[i] = Dragged("thucan" + i, "thucan" + i, foodTags[i]);
        var seeds = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            seeds[i] = Dragged("hat" + i, "hatgiong" + i, "HatGiong");
            var t = seeds[i].AddComponent<IdTree>();
            t.id = i;
            // Seed i carries id i and coin 5 + i, so seed 0 holds 5 and seed 5 holds 10.
            t.coin = 5 + i;
        }
        var itemShop = ShopRow();
        var itemNS = Pre("itemNS", null);
        itemNS.AddComponent<Image>();
        itemNS.AddComponent<ItemStoreage>();
        Txt("sl", itemNS);

        var gc = Obj("GameController");
        var hat = gc.AddComponent<HatGiong>();
        hat.cay1 = Sprites("cay1_", 6);
        hat.cay2 = Sprites("cay2_", 6);
        hat.cay3 = Sprites("cay3_", 6);
        hat.cay4 = Sprites("cay4_", 6);
        hat.prebuild = Sprites("prebuild", 5);
        var icons = gc.AddComponent<SpriteIconSx>();
        icons.sprite = new Sprite[57];
        // icons.sprite keeps only the 57 dish sprites, while icons.item keeps all 64.
        System.Array.Copy(items, icons.sprite, 57);
        icons.item = items;
        icons.exp = S("exp");
        var shop = gc.AddComponent<CreateScrollRect>();
        var save = gc.AddComponent<SaveGame>();
        gc.AddComponent<TimeSave>();
        var level = gc.AddComponent<Level>();
        var coin = gc.AddComponent<CoinText>();
        var lang = gc.AddComponent<Language>();
        var sound = gc.AddComponent<ClickSetting>();
        var lv2 = gc.AddComponent<level2>();
        var exit = gc.AddComponent<ExitGame>();
        gc.AddComponent<MobileRewardAd>();
        // Each sound is a separate child AudioSource on GameController, created with playOnAwake
        // off.
        sound.click = Sound("amClick", gc);
        sound.thuhoach = Sound("amThuHoach", gc);
        sound.phahuy = Sound("amPhaHuy", gc);
        sound.ban = Sound("amBan", gc);
        sound.lenLv = Sound("amLenLv", gc);

        var ui = Obj("Canvas", null, 0, 20);
        // One hidden full-screen image shared as the backdrop by many dialogs wired below,
        // including HopThuBtn, ControlAds, ExitGame, Level, Storage, Warehouse and Market.
        var imgDen = Hide(Img("imgDen", ui, "nenden").gameObject);
        coin.coinText = Txt("txtVang", ui, "0", -8, 9);
        coin.coinKimC = Txt("txtKimCuong", ui, "0", -5, 9);
        level.slider = Obj("SliderLevel", ui, 3, 9).AddComponent<Slider>();
        level.textlv = Txt("txtLevel", ui, "1", 1, 9);
        level.hienlevel = Txt("txtExp", ui, "0/50", 3, 9);
        // Language.textAnim is this hidden text object; Host.Frame reads it to print "message:"
        // lines.
        var message = Hide(Txt("txtThongBao", ui, "", 0, 6).gameObject);
        lang.textAnim = message;
        var logo = Img("imgLogo", ui, null, 0, 8).gameObject.AddComponent<translateIMG>();
        logo.imgEng = S("logo_en");
        logo.imgVni = S("logo_vi");

        var shopBtn = Img("ShopBtn", ui, "shop", 8, -8).gameObject;
        Hide(Img("tayShop", shopBtn, "tay").gameObject);
        var label = Txt("txtShop", shopBtn, "Shop").gameObject.AddComponent<translateLanguage>();
        label.eng = "Shop";
        label.vni = "Cửa hàng";
        Img("ShopBtn1", ui, "shop_nho", 8, -6).gameObject.AddComponent<ButtonShop1>();
        var panelShop = Obj("PanelShop", ui, 0, -2);
        panelShop.AddComponent<Animator>();
        panelShop.AddComponent<hideShop>().btnshop = shopBtn;
        Img("nenShop", panelShop, "nenshop");
        var tabs = new GameObject[5];
        string[] tabNames = { "btnLivestock", "btnResource", "btnDecoration", "btnFarm", "btnStructure" };
        // Five tabs at y 4 and x = -6, -3, 0, 3, 6.
        for (int i = 0; i < 5; i++) tabs[i] = Img(tabNames[i], panelShop, "tab" + i, -6 + 3 * i, 4).gameObject;
        var container = Obj("Container11", panelShop);
        Img("imgHeaderShop", panelShop, "shop_en", 0, 5);
        var tay3 = Hide(Img("tay3", ui, "tay", -10, -2).gameObject);
        tay3.AddComponent<hideTay>();
        var bs = shopBtn.AddComponent<ButtonShop>();
        bs.panelShop = panelShop;
        bs.btnChange = tabs;
        bs.imageIcon = S("shop_en");
        bs.imageIconVNI = S("shop_vi");
        bs.imgstruct = S("congtrinh_en");
        bs.imgstructVNI = S("congtrinh_vi");
        bs.tay3 = tay3;
        bs.cotrainer = container;

        // Most panels are shrunk to zero scale rather than deactivated, so they stay active in the
        // hierarchy.
        var time = Shrink(Obj("Time", ui, 0, 2));
        Img("nenTime", time, "nentime");
        var txttime = Txt("txttime", time, "", 0, 0.5f);
        var sliderTime = Obj("Slider (1)", time);
        sliderTime.AddComponent<Slider>();
        Img("btnKimCuong", time, "kimcuong", 2, 0).gameObject.AddComponent<DiamondIconSanXuat>();
        Img("iconTime", time, "dongho", -2, 0);
        var txtName = Txt("txtName", time, "", 0, 1);

        var sx = Shrink(Obj("iconSanXuat", ui));
        var dishes = new List<IconSanX>();
        // Twelve panels, sx19 to sx30, match building ids 19 to 30. The first nine hold five
        // dishes and the last three hold four, giving 45 + 12 = 57 dishes with ids 0 to 56. d
        // keeps counting across panels, so panel b = 9 (sx28) holds dishes 45 to 48.
        for (int b = 0, d = 0; b < 12; b++)
        {
            var panel = Hide(Obj("sx" + (19 + b), sx));
            for (int k = 0; k < (b < 9 ? 5 : 4); k++, d++) dishes.Add(Dish(panel, d, b, k, iconKeo, items, cropIcons));
        }
        Shrink(Img("timer3333", sx, "kimcuong", 4, 0).gameObject).AddComponent<DiamondIconSanXuat>();
        // Three slot renderers shared by every dish. They are assigned only after all dishes
        // exist.
        var slots = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            var slot = Obj("slot" + (i + 1), sx, 3, 2 - i);
            Txt("txtslot" + (i + 1), slot);
            slots[i] = Spr("sprslot" + (i + 1), slot, null);
        }
        foreach (var dish in dishes)
        {
            dish.spr1 = slots[0];
            dish.spr2 = slots[1];
            dish.spr3 = slots[2];
        }

        var panelLiem = Shrink(Obj("PanelLiem", ui));
        // PanelLiem's hideLiem gets id 1, while the one on thucan keeps its default id.
        panelLiem.AddComponent<hideLiem>().id = 1;
        Img("Liem", panelLiem, "liem").gameObject.AddComponent<LiemDrag>().liem = liemcat;
        Hide(Img("tayLiem", panelLiem, "tay", 0.5f, -0.5f).gameObject);

        var thucan = Shrink(Img("thucan", ui, "thucan0").gameObject);
        // The food icon starts with foods[0] as its drag object, and DialogLivestock receives all
        // four food objects and their sprites.
        thucan.AddComponent<LiemDrag>().liem = foods[0];
        var dl = thucan.AddComponent<DialogLivestock>();
        dl.food = Sprites("thucan", 4);
        dl.monan = foods;
        thucan.AddComponent<hideLiem>();
        Txt("txtThucAn", thucan, "0");

        var huongdan = Shrink(Obj("Panelhuongdan", ui));
        huongdan.AddComponent<HuongDan>();
        huongdan.AddComponent<hideLiem2>();
        Txt("txtHuongDan", huongdan);
        Hide(Img("tayHuongDan", huongdan, "tay").gameObject);

        var gieoHat = Shrink(Obj("PanelGieoHat", ui, 0, -2));
        Img("nenGieoHat", gieoHat, "nengieohat");
        // Two pages, trang1 at y 0 and trang2 at y -1, each hold three seeds. Seed i = 3p + k sits
        // at x = -3 + 1.5k on page p. Lock images cover seeds 1 and 2 on page 0 and seeds 3 to 5
        // on page 1, so seed 0 is the only one without a lock.
        for (int p = 0; p < 2; p++)
        {
            var page = Obj("trang" + (p + 1), gieoHat, 0, -p);
            page.AddComponent<lockHatGiong>().id = p;
            for (int k = 0; k < 3; k++)
            {
                int i = 3 * p + k;
                var kh = Img("HatGiong" + i, page, "hatgiong" + i, -3 + 1.5f * k).gameObject.AddComponent<KeoHatGiong>();
                kh.idTree = i;
                kh.tree = seeds[i];
            }
            for (int k = 1 - p; k < 3; k++) Img("khoahat" + (3 * p + k), page, "khoa", -3 + 1.5f * k);
        }
        Txt("txtGieoHat", gieoHat, "", 0, 1);
        Hide(Img("tayGieoHat", gieoHat, "tay", -3, -0.5f).gameObject);

        var kho = Shrink(Obj("Storage", ui));
        Img("nenKho", kho, "nenkho");
        Txt("txtTitleKho", kho);
        var header = Img("imgHeaderKho", kho, "nhakho_en", 0, 4).gameObject;
        // Three category buttons shared by the Storage and Warehouse components below.
        var cats = new[] { Img("btnRiu", kho, "riu", -3, 3).gameObject, Img("btnDragon", kho, "rong", 0, 3).gameObject, Img("btnThuoc", kho, "thuoc", 3, 3).gameObject };
        var sliderKho = Obj("SliderKho", kho, 0, -4);
        sliderKho.AddComponent<Slider>();
        var txtSlKho = Txt("txtSlKho", kho, "0", -1, -4);
        var txtMaxKho = Txt("txtMaxKho", kho, "50", 1, -4);
        var containerKho = Obj("ContainerKho", kho);
        containerKho.AddComponent<ContentSizeFitter>();

        var market = Shrink(Obj("Market", ui));
        var rm = market.AddComponent<RandomMarket>();
        var rows = new GameObject[6];
        // Only row 1 is fully built by MarketRow; rows 2 to 6 are hidden placeholders. Children 0,
        // 1 and 2 of row 1 are its image, count text and price text, in the order MarketRow
        // creates them.
        for (int r = 0; r < 6; r++) rows[r] = MarketRow(market, r + 1);
        rm.imgvp = rows[0].transform.GetChild(0).GetComponent<Image>();
        rm.txtsl = rows[0].transform.GetChild(1).GetComponent<Text>();
        rm.txttien = rows[0].transform.GetChild(2).GetComponent<Text>();
        rm.hang2 = rows[1];
        rm.hang3 = rows[2];
        rm.hang4 = rows[3];
        rm.hang5 = rows[4];
        rm.hang6 = rows[5];

        var hopThu = Hide(Obj("HopThu", ui));
        var nguoi = Hide(Img("nguoi", hopThu, "nguoi0", -3, 0).gameObject);
        nguoi.AddComponent<Animator>();
        Img("imgNongSan", hopThu, "nongsan0", 0, 1);
        Txt("txtCan", hopThu, "8", 0, 0);
        Txt("txtCo", hopThu, "0", 1, 0);
        Img("btnBan", hopThu, "ban", 0, -2);
        var hm = Img("btnDong", hopThu, "dong", 3, 2).gameObject.AddComponent<HideMessage>();
        hm.slmax = 8;
        // HopThu's children so far are nguoi (0), imgNongSan (1), txtCan (2) and txtCo (3), so
        // txtsl is the txtCo text starting at "0".
        hm.txtsl = hopThu.transform.GetChild(3).GetComponent<Text>();
        Img("iconVang", hopThu, "vang", -1, -1);
        var txtTb = Txt("txtTitleThu", hopThu, "", 0, 2);
        Txt("txtVangThu", hopThu, "0", 0, -1);
        var hopBtn = Img("HopThuBtn", ui, "hopthu", -8, -8).gameObject;
        var lockThu = Hide(Img("lockhomthu", hopBtn, "khoa").gameObject);
        Txt("txtKhoaThu", lockThu, "");
        var ht = hopBtn.AddComponent<HopThuBtn>();
        ht.txttTb = txtTb;
        ht.imgPeople = Sprites("nguoi", 6);
        ht.imgPeople1 = nguoi;
        ht.HopThu = hopThu;
        ht.imgDen = imgDen;
        ht.lockhomthu = lockThu;
        ht.nongSan = cropIcons;
        ht.bay = bay;

        var ads = Hide(Img("DialogAds", ui, "quatang").gameObject);
        Txt("txtAds", ads, "+3");
        // The Yes button inside the dialog and the gift button on the canvas both get a ControlAds
        // with the same dialog and backdrop.
        foreach (var g in new[] { Img("btnYes", ads, "co", -1, -1).gameObject, Img("btnGift", ui, "quatang", -8, -6).gameObject })
        {
            var ca = g.AddComponent<ControlAds>();
            ca.dialogAds = ads;
            ca.imgden = imgDen;
        }
        Img("btnNoAds", ads, "khong", 1, -1);

        var dialogExit = Shrink(Img("DialogExit", ui, "thoat").gameObject);
        Img("btnok", dialogExit, "ok", -1, -1);
        Img("btnNo", dialogExit, "khong", 1, -1);
        var thankyou = Hide(Img("ThankYou", ui, "nenden").gameObject);
        exit.dialog = dialogExit;
        exit.imgden = imgDen;
        exit.thankyou = thankyou;
        exit.mangnv = Sprites("camon", 5);
        // The thank-you image has no sprite at first; ExitGame gets five "camon" sprites alongside
        // it.
        exit.img = Img("imgThank", thankyou, null);

        var dialogLv = Hide(Img("DialogLevel", ui, "lenlevel").gameObject);
        dialogLv.AddComponent<clickDialogLV>().imgden = imgDen;
        Txt("txtLenLv", dialogLv, "+100 +3");
        level.audioLevel = sound.lenLv.gameObject;
        level.dialogUpLevel = dialogLv;
        level.imgden = imgDen;
        lv2.dialoglenlv = dialogLv;
        lv2.imgden = imgDen;

        var setting = Shrink(Obj("DialogSetting", ui));
        var music = Img("Music", setting, "nhac").gameObject;
        var source = music.AddComponent<AudioSource>();
        source.loop = true;
        var nhac = music.AddComponent<nhacnen>();
        nhac.source = source;
        nhac.text = Txt("txtMusic", music, "On");

        // The backdrop's clickNenden gets references to the storage, mailbox, market, gift,
        // settings and level-up panels.
        var nd = imgDen.AddComponent<clickNenden>();
        nd.storage = kho;
        nd.hopthu = hopThu;
        nd.market = market;
        nd.hopqua = ads;
        nd.music = setting;
        nd.uplv = dialogLv;

        var pha = Shrink(Img("PhaHuy", ui, "samset").gameObject);
        var hp = pha.AddComponent<HieuUngPha>();
        hp.id = 63;
        hp.samset = samset;
        hp.bay = bay;

        Obj("Xoa").AddComponent<xoa>().enabled = false;

        Spr("Map", null, "map").gameObject.AddComponent<ExitDialog>();
        var sign = Spr("bangten", null, "bangten_en", 0, 6).gameObject.AddComponent<translateSprite>();
        sign.sprEng = S("bangten_en");
        sign.sprVni = S("bangten_vi");
        // Forty-five plots in five columns spaced 1.6 apart, starting at (-4, 3). For i = 7, the
        // column is 2 and the row is 1, giving x = -0.8 and y = 1.4. Only plots 0 to 5 start with
        // an enabled collider and scale 1.5; the rest start at zero scale with the collider off.
        for (int i = 0; i < 45; i++)
        {
            var plot = Spr("Odat" + i, null, "odat", -4 + (i % 5) * 1.6f, 3 - (i / 5) * 1.6f).gameObject;
            plot.AddComponent<PolygonCollider2D>().enabled = i < 6;
            plot.transform.localScale = i < 6 ? new Vector3(1.5f, 1.5f, 1.5f) : Vector3.zero;
            var f = plot.AddComponent<Filed>();
            f.sprite = Spr("cay", plot, null);
            f.anim = Hide(Spr("gieohat", plot, null).gameObject);
            var effect = Hide(Spr("thuhoach", plot, "thuhoach0").gameObject).AddComponent<hoada>();
            effect.chim1 = S("thuhoach0");
            effect.chim2 = S("thuhoach1");
            effect.chim3 = S("thuhoach2");
            effect.chim4 = S("thuhoach3");
            // Only plot 0 gets the extra hidden "tay" child.
            if (i == 0) Hide(Spr("tay", plot, "tay").gameObject);
            f.PanelGieoHat = gieoHat;
            f.timeDialog = time;
            f.slider = sliderTime;
            f.txtTime = txttime;
            f.speed = 1;
            f.camera1 = cam;
            f.spr = cropIcons;
            f.bay = bay;
            f.nameob = txtName;
            f.txtAnim = message.GetComponent<Text>();
        }
        // Three world buildings stand at x 7, y = 3, 0 and -3, each with a 2 by 2 box collider
        // from World.
        var nhakho = World("nhakho", 7, 3);
        var st = nhakho.AddComponent<Storage>();
        st.storage = kho;
        st.ob = cats;
        st.slider = sliderKho;
        st.txtsl = txtSlKho;
        st.txtMax = txtMaxKho;
        st.itemNS = itemNS;
        st.cotainerParent = containerKho.transform;
        st.sprdialog = S("nhakho_en");
        st.imgnhakho = S("nhakho_vi");
        st.imgchange = header;
        st.imgnenden = imgDen;
        var wh = World("khochua", 7, 0).AddComponent<Warehouse>();
        wh.storage = kho;
        wh.spr = S("khochua_en");
        wh.imgkhochua = S("khochua_vi");
        wh.ob = cats;
        wh.slider = sliderKho;
        wh.txtsl = txtSlKho;
        wh.txtMax = txtMaxKho;
        wh.imgden = imgDen;
        var cho = World("cho", 7, -3);
        var mk = cho.AddComponent<Market>();
        mk.imgden = imgDen;
        mk.bat = Hide(Spr("bat", cho, "bat", 0, 1).gameObject);
        // Four decorative trees at x -8 and y = 3, 0.5, -2 and -4.5, each with a collider and a
        // hidden effect child.
        for (int i = 0; i < 4; i++)
        {
            var tree = Spr("cay" + i, null, "caylon" + i, -8, 3 - 2.5f * i).gameObject;
            tree.AddComponent<BoxCollider2D>();
            tree.AddComponent<Decoration>();
            Hide(Spr("hieuung", tree, "hieuung").gameObject);
        }

        shop.listItem = new List<item>();
        for (int i = 0; i < 31; i++)
        {
            // Ids 0 to 7 read from arrays. Ids 8 to 16 cost 50 with max 5 and level 1. Id 17 costs
            // 400 at level 2 and id 18 costs 500 at level 3, both with max 2. Ids 19 to 30 cost
            // 200 + 50(i - 19) (200 to 750), max 1, with level 1 + (i - 19)/3 in integer division:
            // 19–21 give 1 and 28–30 give 4.
            int price = i < 8 ? new[] { 300, 0, 0, 500, 100, 150, 200, 250 }[i] : i < 17 ? 50 : i < 19 ? 400 + 100 * (i - 17) : 200 + 50 * (i - 19);
            int max = i < 4 ? new[] { 3, 10, 10, 2 }[i] : i < 8 ? 1 : i < 17 ? 5 : i < 19 ? 2 : 1;
            int lv = i < 4 ? new[] { 1, 2, 2, 3 }[i] : i < 17 ? 1 : i < 19 ? i - 15 : 1 + (i - 19) / 3;
            shop.listItem.Add(new item
            {
                id = i, title = ShopName(i, false), tieude = ShopName(i, true), txtslKeo = "0",
                txtslMax = max.ToString(), txtLevel = lv.ToString(), txtCoin = price.ToString(), imageIcon = S("shop" + i)
            });
        }
        shop.itemShop = itemShop;
        shop.Container = container.transform;
        shop.listItemNS = new List<itemNongSan>();
        // One storage entry per crop, pairing crops[i] with cropIcons[i].
        for (int i = 0; i < 6; i++) shop.listItemNS.Add(new itemNongSan { id = i, txtNonSan = crops[i], imgNongSan = cropIcons[i] });
        shop.itemNS = itemNS;
        shop.cotainerParent = containerKho.transform;

        // Save table indexed by shop id: 0 phoenix, 1 sheep, 2 slime, 3 dragon, 4–7 pits, 8–16
        // decorations, 17–18 pens, 19–30 buildings, plus index 31 "trong", which has no shop
        // entry.
        var ob = new GameObject[32];
        ob[0] = Animal(0, "phoenix", "Phoenix", 120, bay);
        ob[1] = Pre("sheep", "sheep", 1, 1);
        ob[1].tag = "sheep";
        ob[2] = Pre("slime", "slime", 1, 1);
        ob[2].tag = "slime";
        ob[3] = Animal(3, "dragon", "Dragon", 200, bay);
        for (int i = 4; i < 8; i++)
        {
            ob[i] = Pre("hamdaomo" + i, "hamdaomo" + i, 1, 1);
            var pit = ob[i].AddComponent<HamDaoMo>();
            pit.id = i;
            // Pit times rise by 30 per id: id 4 gets 60 and id 7 gets 150.
            pit.tgNew = pit.time = 30 * (i - 2);
            Hide(Spr("sansang", ob[i], "sansang", 0, 0.6f).gameObject);
            Hide(Spr("thuthap", ob[i], "thuthap").gameObject);
        }
        for (int i = 8; i < 17; i++)
        {
            ob[i] = Pre("trangtri" + i, "trangtri" + i, 1, 1);
            ob[i].AddComponent<Decoration>();
            Hide(Spr("hieuung", ob[i], "hieuung").gameObject);
        }
        ob[17] = Pen(17, "chuongcuu", "Sheep pen", 180, bay);
        ob[18] = Pen(18, "chuongslime", "Slime pen", 240, bay);
        for (int i = 19; i < 31; i++) ob[i] = Home(i, bay, samset);
        ob[31] = Pre("trong", "trong");
        save.obSave = ob;
    }

    /// <summary>
    /// Decorations are numbered from 1: i = 10 gives "Decoration 3", and i = 20 gives homeEn[1],
    /// "Mill".
    /// </summary>
    static string ShopName(int i, bool vi)
    {
        if (i < 8) return vi ? shopVi[i] : shopEn[i];
        if (i < 17) return (vi ? "Trang trí " : "Decoration ") + (i - 7);
        if (i == 17) return vi ? "Chuồng cừu" : "Sheep pen";
        if (i == 18) return vi ? "Chuồng slime" : "Slime pen";
        return vi ? homeVi[i - 19] : homeEn[i - 19];
    }

    /// <summary>
    /// Dish ids whose ingredient is a crop rather than one of the raw items 57 to 63.
    /// </summary>
    static bool CropDish(int d)
    {
        return d >= 8 && d <= 15 || d >= 22 && d <= 31 || d >= 37 && d <= 40 || d == 44 || d >= 47 && d <= 56;
    }

    static IconSanX Dish(GameObject panel, int d, int b, int k, GameObject iconKeo, Sprite[] items, Sprite[] cropIcons)
    {
        // Rows stack downward at y = 2 - k. Each row's children are created as icon, name,
        // ingredient, count and lock.
        var row = Obj("mon" + d, panel, 0, 2 - k);
        var ic = Img("iconmon" + d, row, "mon" + d, -2, 0).gameObject.AddComponent<IconSanX>();
        Txt("tenmon" + d, row, "", -1, 0);
        Img("nglmon" + d, row, null, 0, 0);
        Txt("slmon" + d, row, "0/2", 1, 0);
        var lk = Img("khoamon" + d, row, "khoa", -2, 0).gameObject;
        lk.SetActive(System.Array.IndexOf(lockedDishes, d) >= 0);
        ic.id = d;
        ic.icon = items[d];
        ic.sprite = iconKeo;
        ic.exp = 5;
        ic.slvp = 2;
        // Links the dish to the building id whose panel sx(19 + b) contains it.
        ic.idHomeSx = 19 + b;
        ic.tgCook = "1m. 0s.";
        ic.nameItem = "Dish " + d;
        ic.tenItem = "Món " + d;
        // A crop dish uses crop d % 6 and its crop icon; any other dish uses raw item 57 + d % 7
        // and that item's sprite. So dish 8 uses crop 2, and dish 0 uses item 57.
        ic.idNgLieu = CropDish(d) ? d % 6 : 57 + d % 7;
        ic.imgngl = CropDish(d) ? cropIcons[d % 6] : items[ic.idNgLieu];
        return ic;
    }

    static GameObject MarketRow(GameObject market, int r)
    {
        // Rows after the first are just a hidden background image with no children.
        if (r > 1) return Hide(Img("hang" + r, market, "nenhang", 0, 3 - r).gameObject);
        var row = Obj("hang" + r, market, 0, 3 - r);
        // The first three children must stay in this order, because Farm reads them as children 0,
        // 1 and 2.
        Img("imgvp" + r, row, "vatpham", -4, 0);
        Txt("txtsl" + r, row, "4", -3, 0);
        Txt("txttien" + r, row, "0", -1, 0);
        Txt("txtTen" + r, row, "", 0, 0);
        Img("nen" + r, row, "nenhang");
        Img("btnSell" + r, row, "ban", 2, 0).gameObject.AddComponent<Sell>();
        var huy = Img("btnHuy" + r, row, "huy", 3, 0).gameObject.AddComponent<ExitOrder>();
        huy.slider = Shrink(Obj("SliderHuy" + r, row));
        huy.slider.AddComponent<Slider>();
        huy.txtTime = Txt("txtTimeHuy" + r, row, "");
        Shrink(Img("imgCho" + r, row, "dongho").gameObject);
        Shrink(Txt("txtCho" + r, row, "").gameObject);
        return row;
    }

    static GameObject ShopRow()
    {
        // Template row for shop entries, placed at (-10, 18). Its Item component on "keo" is wired
        // to the row's image and texts, and slMax is nested under slKeo.
        var row = Pre("itemShop", null);
        row.transform.position = new Vector3(-10, 18, 0);
        var img = Img("img", row, null, 0, 1).gameObject;
        var title = Txt("title", row, "", 0, 2);
        var price = Txt("coin", row, "", 0, -1);
        var lv = Txt("level", row, "", 1, -1);
        Img("khoa", row, "khoa");
        var count = Txt("slKeo", row, "", -1, -1);
        var max = Txt("slMax", count.gameObject, "");
        var it = Img("keo", row, null).gameObject.AddComponent<Item>();
        it.img = img;
        it.title = title;
        it.txtCoin = price;
        it.txtLevel = lv;
        it.txtslKeo = count;
        it.txtslMax = max;
        return row;
    }

    static GameObject Animal(int id, string name, string en, int time, GameObject bay)
    {
        var g = Pre(name, name, 1.2f, 1.2f);
        if (id == 3) g.AddComponent<Animator>();
        var a = g.AddComponent<Livestock>();
        a.id = id;
        // The same time value goes into both timelon and tgOld.
        a.timelon = a.tgOld = time;
        a.bay = bay;
        a.nameob = en;
        a.chim1 = S(name + "_an1");
        a.chim2 = S(name + "_an2");
        a.chim3 = S(name + "_an3");
        // Id 0 gets a skeleton body scaled to 0.008. Any other id gets a "dragonanim" sprite
        // child; only id 3 also gets an Animator.
        if (id == 0)
        {
            var body = Skel("phoenixanim", g);
            body.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
        }
        else Spr("dragonanim", g, "dragonanim").gameObject.AddComponent<oderChild>();
        Hide(Spr(name + "an", g, name + "_an1").gameObject).AddComponent<oderChild>();
        Hide(Spr(name + "sansang", g, "sansang", 0, 0.8f).gameObject).AddComponent<oderChild>();
        return g;
    }

    static GameObject Pen(int id, string name, string en, int time, GameObject bay)
    {
        var g = Pre(name, name, 2, 2);
        var c = g.AddComponent<Chuong>();
        c.id = id;
        c.tgOld = time;
        c.bay = bay;
        c.nameob = en;
        if (id == 17)
        {
            // Sheep pen children by k: skeletons at 0 and 4–6, fences at 1–2, and a hidden sansang
            // at 10. The remaining k (3, 7–9) are hidden cuudung sprites, and only k = 3 gets
            // cuuhoada.
            for (int k = 0; k < 11; k++)
            {
                if (k == 0 || k > 3 && k < 7) Skel("cuu" + k, g);
                else if (k == 1 || k == 2) Spr("hangrao" + k, g, "hangrao" + k);
                else if (k == 10) Hide(Spr("sansang", g, "sansang", 0, 1).gameObject);
                else
                {
                    var idle = Hide(Spr("cuudung" + k, g, "cuudung").gameObject);
                    if (k != 3) continue;
                    var h = idle.AddComponent<cuuhoada>();
                    h.cuu1 = S("cuudung1");
                    h.cuu2 = S("cuudung2");
                    h.cuu3 = S("cuudung3");
                    h.cuu4 = S("cuudung4");
                }
            }
        }
        else
        {
            // Every other pen gets five skeletons and a hidden sansang.
            for (int k = 0; k < 5; k++) Skel("slime" + k, g);
            Hide(Spr("sansang", g, "sansang", 0, 1).gameObject);
        }
        return g;
    }

    static GameObject Home(int id, GameObject bay, GameObject samset)
    {
        var g = Player.Prefab("nha" + id);
        // Building 19 renders through a skeleton; the others use a sprite named "nha" + id.
        // Building 29 also gets a disabled Animator.
        if (id == 19)
        {
            g.AddComponent<MeshRenderer>();
            g.AddComponent<SkeletonAnimation>();
        }
        else g.AddComponent<SpriteRenderer>().sprite = S("nha" + id);
        if (id == 29) g.AddComponent<Animator>().enabled = false;
        g.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        var h = g.AddComponent<HomeSx>();
        h.id = id;
        h.exp = 5;
        h.slvp = 2;
        h.timeprebuild = h.tgOld = 40;
        h.bay = bay;
        h.samset = samset;
        h.nameob = homeEn[id - 19];
        h.end1 = S("nha" + id + "_end1");
        h.end2 = S("nha" + id + "_end2");
        h.end = S("nha" + id);
        h.spr = Spr("xaydung", g, null);
        // Effects hieuung1 to hieuung5 are hidden, except hieuung1 on building 29, which stays
        // active with a disabled Animator.
        for (int k = 1; k < 6; k++)
        {
            var e = Spr("hieuung" + k, g, "hieuung" + k).gameObject;
            if (id == 29 && k == 1) e.AddComponent<Animator>().enabled = false;
            else Hide(e);
        }
        // Three item renderers sit above the building at x = -0.7, 0 and 0.7, y 1.2, with no
        // sprite at first.
        h.sprVatPham1 = Spr("vatpham1", g, null, -0.7f, 1.2f);
        h.sprVatPham2 = Spr("vatpham2", g, null, 0, 1.2f);
        h.sprVatPham3 = Spr("vatpham3", g, null, 0.7f, 1.2f);
        return g;
    }

    static GameObject MainCamera()
    {
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        // The tagged camera sits at z -10 with x and y at 0.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        return cam;
    }

    static GameObject World(string name, float x, float y)
    {
        var g = Spr(name, null, name, x, y).gameObject;
        g.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        return g;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        // The position is set after parenting, so x and y are local to the parent; with no parent
        // the object is at the root.
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Pre(string name, string sprite, float w = 0, float h = 0)
    {
        var g = Player.Prefab(name);
        // A null sprite adds no renderer, and a width of 0 or less adds no collider.
        if (sprite != null) g.AddComponent<SpriteRenderer>().sprite = S(sprite);
        if (w > 0) g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return g;
    }

    static GameObject Dragged(string name, string sprite, string tag)
    {
        var g = Pre(name, sprite, 0.3f, 0.3f);
        g.tag = tag;
        g.AddComponent<Rigidbody2D>().isKinematic = true;
        return g;
    }

    static GameObject Skel(string name, GameObject parent)
    {
        var g = Obj(name, parent);
        g.AddComponent<MeshRenderer>();
        g.AddComponent<SkeletonAnimation>();
        g.AddComponent<setodervatnuoi>();
        // Skeleton objects start at zero scale.
        g.transform.localScale = Vector3.zero;
        return g;
    }

    static AudioSource Sound(string name, GameObject parent)
    {
        var a = Obj(name, parent).AddComponent<AudioSource>();
        a.playOnAwake = false;
        return a;
    }

    static GameObject Hide(GameObject g)
    {
        // Hide deactivates the object, whereas Shrink leaves it active and only scales it to zero.
        g.SetActive(false);
        return g;
    }

    static GameObject Shrink(GameObject g)
    {
        g.transform.localScale = Vector3.zero;
        return g;
    }

    static Text Txt(string name, GameObject parent, string text = "", float x = 0, float y = 0)
    {
        var t = Obj(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        var im = Obj(name, parent, x, y).AddComponent<Image>();
        if (sprite != null) im.sprite = S(sprite);
        return im;
    }

    static SpriteRenderer Spr(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        var r = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
        if (sprite != null) r.sprite = S(sprite);
        return r;
    }

    static Sprite S(string name)
    {
        // Every call makes a new Sprite, so two calls with the same name give separate instances.
        return new Sprite(name);
    }

    static Sprite[] Sprites(string prefix, int n)
    {
        var list = new Sprite[n];
        // Names run from prefix + 0 to prefix + (n - 1); for example, Sprites("cay1_", 6) gives
        // "cay1_0" to "cay1_5".
        for (int i = 0; i < n; i++) list[i] = S(prefix + i);
        return list;
    }
}
