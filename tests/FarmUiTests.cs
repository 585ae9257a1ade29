/*
 * Tests for the gift ad, the exit dialog, the music toggle, the language, closing panels by
 * tapping elsewhere, draw order, camera panning and focus, sounds, and the data wipe. UiFarm's
 * Restart saves key and value pairs and restarts with a 1 s wait. Its readers report whether an
 * object is active, whether a sound is playing, where the main camera is, and a sprite's sorting
 * order.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Ads, exit, music, language, closing panels, draw order, camera, sounds, wipe.</summary>
public abstract class UiFarm : Farm
{
    protected static void Restart(params (string key, int value)[] prefs)
    {
        Save(prefs);
        Run("restart", "wait 1");
    }

    protected static bool Shown(string path) { return Find(path).activeSelf; }
    protected static bool Playing(string path) { return Find(path).GetComponent<AudioSource>().isPlaying; }
    protected static Vector3 CameraAt() { return Find("Main Camera").transform.position; }
    protected static int Order(string path) { return Find(path).GetComponent<SpriteRenderer>().sortingOrder; }
}

public class VideoAd : UiFarm
{
    [Fact]
    public void TheGiftOffersAVideoWithoutAnAdItSaysSoAPaidAdGivesThreeDiamonds()
    {
        Run("click btnGift btnGift");
        Assert.True(Shown("DialogAds") && Shown("imgDen"));
        // Without a loaded ad, the dialog closes with a message and the 20 diamonds stay
        // unchanged.
        Assert.Contains("message: Check internet connection", Run("click btnYes btnYes"));
        Assert.False(Shown("DialogAds") || Shown("imgDen"));
        Assert.Equal("20", Text("txtKimCuong"));

        Run("click btnGift btnGift");
        // With an ad loaded, yes adds 3 diamonds (20 → 23) and saves the new count.
        MobileRewardAd.instance.rewardBasedVideoAd.LoadForTest();
        Run("click btnYes btnYes");
        Assert.Equal("23", Text("txtKimCuong"));
        Assert.Equal(23, Pref("cointKimC"));
        Assert.False(Shown("DialogAds") || Shown("imgDen"));
    }
}

public class Exit : UiFarm
{
    [Fact]
    public void EscapeOpensTheDialogNoClosesItOkThanksShowsAnAdAndQuitsAfterHalfASecond()
    {
        Run("key escape");
        Assert.Equal(1f, Scale("DialogExit"));
        Assert.True(Shown("imgDen"));
        Run("click GameController btnNo");
        Assert.Equal(0f, Scale("DialogExit"));
        Assert.False(Shown("imgDen"));

        // Counts ad calls, so the check can show the OK path shows one more.
        int ads = MyAdvertisement.calls;
        Run("key escape", "click GameController btnok");
        Assert.Equal(0f, Scale("DialogExit"));
        Assert.True(Shown("ThankYou"));
        Assert.Matches("^camon[0-4]$", ImageName("imgThank"));
        Assert.Equal(ads + 1, MyAdvertisement.calls);
        // Quitting waits half a second: it has not happened at 0.3 s but has at 0.5 s.
        Run("wait 0.3");
        Assert.False(Player.quit);
        Run("wait 0.2");
        Assert.True(Player.quit);
    }
}

public class Music : UiFarm
{
    [Fact]
    public void TheMusicButtonMutesAndUnmutesAndItsLabelAlternates()
    {
        var music = Find("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Run("click Music battat");
        Assert.True(music.mute);
        Assert.Equal("Off", Text("txtMusic"));
        Run("click Music battat");
        Assert.False(music.mute);
        Assert.Equal("On", Text("txtMusic"));
    }
}

public class GameLanguage : UiFarm
{
    [Fact]
    public void VietnameseSwitchesMessagesLabelsImagesAndTitlesButNotTheCropNames()
    {
        // With Vietnamese, labels, images, the message and the music label change. The planted
        // crop keeps the name "Flower".
        Run("lang vi", "restart", "wait 0.2");
        Assert.Equal("Cửa hàng", Text("txtShop"));
        Assert.Equal("logo_vi", ImageName("imgLogo"));
        Assert.Equal("bangten_vi", Sprite("bangten").name);
        Assert.Contains("message: Kiểm tra kết nối internet", Run("click btnGift btnGift", "click btnYes btnYes"));
        Run("click Music battat");
        Assert.Equal("Tắt nhạc", Text("txtMusic"));
        Run("click ShopBtn btnShop", "wait 0.2");
        Assert.Equal("Bếp", Text("Container11/0/1"));
        Assert.Equal("congtrinh_vi", ImageName("imgHeaderShop"));
        Run("tap 0 -6", "tap Odat0", "drag HatGiong1 -4 3", "tap Odat0");
        Assert.Equal("Flower", Text("txtName"));
    }

    [Fact]
    public void AnyOtherSystemLanguageGetsEnglish()
    {
        // French has no translation of its own, so the English texts and images are expected.
        Application.systemLanguage = SystemLanguage.French;
        Run("restart", "wait 0.2");
        Assert.Equal("Shop", Text("txtShop"));
        Assert.Equal("logo_en", ImageName("imgLogo"));
        Assert.Equal("bangten_en", Sprite("bangten").name);
        Assert.Contains("message: Check internet connection", Run("click btnGift btnGift", "click btnYes btnYes"));
    }
}

public class ClosePanels : UiFarm
{
    [Fact]
    public void ATapOnEmptyGroundClosesTheOpenPanelsAndFreesTheCamera()
    {
        Run("tap Odat0");
        Assert.Equal(1.5f, Scale("PanelGieoHat"));
        Assert.False(TouchCamera.instan.cam);
        // Tapping a second plot keeps the seed panel open. Only empty ground closes it and gives
        // the camera back.
        Run("tap Odat1");
        Assert.Equal(1.5f, Scale("PanelGieoHat"));
        Run("tap 0 -6");
        Assert.Equal(0f, Scale("PanelGieoHat"));
        Assert.True(TouchCamera.instan.cam);
    }

    [Fact]
    public void ATouchOutsideClosesTheShopItsHandTheSickleAndTheThunderButton()
    {
        // Saving seed 0 for Odat1 leaves a crop there that opens the sickle panel when tapped.
        Restart(("idTreeOdat1", 0));
        Run("click ShopBtn btnShop");
        var shop = Find("PanelShop").GetComponent<Animator>();
        Assert.True(shop.GetBool("start"));
        Assert.Equal(1f, Scale("tay3"));
        Run("tap Odat1");
        Assert.True(shop.GetBool("close"));
        Assert.Equal(0f, Scale("tay3"));
        Assert.Equal(1f, Scale("PanelLiem"));
        Assert.True(Shown("PanelLiem/1"));
        Run("tap cay0");
        Assert.Equal(0f, Scale("PanelLiem"));
        Assert.False(Shown("PanelLiem/1"));
        Assert.Equal(1f, Scale("PhaHuy"));
        Run("tap 0 -6");
        Assert.Equal(0f, Scale("PhaHuy"));
    }

    [Fact]
    public void TheLevelDialogTheBackdropAndTheMessageCloseWhenTapped()
    {
        // 50 total experience shows the level dialog at start.
        Restart(("tongkinhnghiem", 50));
        Assert.True(Shown("DialogLevel") && Shown("imgDen"));
        Run("tap DialogLevel");
        Assert.False(Shown("DialogLevel") || Shown("imgDen"));

        Run("tap nhakho");
        Assert.Equal(1f, Scale("Storage"));
        Run("tap imgDen");
        Assert.Equal(0f, Scale("Storage"));
        Assert.False(Shown("imgDen"));
        Assert.True(TouchCamera.instan.cam);

        Run("click HopThuBtn homthu", "tap btnDong");
        Assert.False(Shown("HopThu") || Shown("imgDen"));
    }
}

public class DrawOrder : UiFarm
{
    [Fact]
    public void PlacedAndRestoredObjectsDrawLowerInFrontChildrenOneAboveTheirParent()
    {
        PlayerPrefs.SetFloat("posy200", 1.5f);
        Restart(("demKeo20", 1));
        // Mill at y 1.5: 2000 − 100 × 1.5 = 1850, with its child at 1851. The decoration dropped
        // at y −5 gets 2000 + 500 = 2500.
        Assert.Equal(1850, Order("nha20(Clone)0"));
        Assert.Equal(1851, Order("nha20(Clone)0/0"));
        Run("click ShopBtn decoration", "wait 0.1", "drag Container11/0/6 -2 -5 1 -5");
        Assert.Equal(2500, Order("trangtri8(Clone)0"));
    }

    [Fact]
    public void AnimatedObjectsUseBase1800AndTheirAnimatedChildrenFollowTheParent()
    {
        PlayerPrefs.SetFloat("posy00", 0.5f);
        PlayerPrefs.SetFloat("posx30", 3);
        PlayerPrefs.SetFloat("posy30", -1);
        PlayerPrefs.SetFloat("posy190", -1.5f);
        Restart(("demKeo0", 1), ("demKeo3", 1), ("demKeo19", 1));
        // nha19 at y −1.5 gets 1800 + 150 = 1950. The phoenix child at y 0.5 and the dragon child
        // at y −1 sit one above 1950 and 2100.
        Assert.Equal(1950, Find("nha19(Clone)0").GetComponent<Renderer>().sortingOrder);
        Assert.Equal(1951, Find("phoenix(Clone)0/0").GetComponent<Renderer>().sortingOrder);
        Assert.Equal(2101, Order("dragon(Clone)0/0"));
    }
}

public class CameraPanAndFocus : UiFarm
{
    [Fact]
    public void ADragOnTheMapPansTheCameraATapMovesItToTheObject()
    {
        // Dragging the map by (+1, +1) moves the camera by (−1, −1). A drag that starts on the
        // sickle does not pan.
        Run("tap 0 -6", "drag 0 -6 1 -5");
        Assert.Equal(new Vector3(-1, -1, -10), CameraAt());
        Run("drag Liem 0 -6 2 -4");
        Assert.Equal(new Vector3(-1, -1, -10), CameraAt());
        // Tapping the storage centres the camera on it at (7, 3).
        Run("tap nhakho");
        Assert.Equal(new Vector3(7, 3, -10), CameraAt());
    }

    [Fact]
    public void ADragThatStartsOnAnObjectOnlyPans()
    {
        // A drag that starts on the storage pans by −0.5 and opens no panel. A drag on a plot
        // opens no panel either.
        Run("drag 7 3 7.5 3");
        Assert.Equal(new Vector3(-0.5f, 0, -10), CameraAt());
        Assert.Equal(0f, Scale("Storage"));
        Run("drag -4 3 -4 3.5");
        Assert.Equal(0f, Scale("PanelGieoHat"));
    }
}

public class Sounds : UiFarm
{
    [Fact]
    public void ButtonsHarvestsSalesClearingAndLevelUpsPlayTheirSounds()
    {
        // 46 experience plus the harvest reaches the level at 50, so the level-up sound plays with
        // the harvest sound.
        Restart(("idTreeOdat1", 0), ("slNongSan0", 8), ("slVatPham63", 1), ("tongkinhnghiem", 46), ("expvalue", 46));
        Run("tap Odat1", "drag Liem -2.4 3");
        Assert.True(Playing("amThuHoach"));
        Assert.True(Playing("amLenLv"));
        Assert.False(Playing("amPhaHuy"));
        Run("wait 1", "click HopThuBtn homthu");
        Assert.True(Playing("amClick"));
        Assert.False(Playing("amBan"));
        Run("click HopThuBtn ban");
        Assert.True(Playing("amBan"));
        Run("tap cay0", "tap PhaHuy");
        Assert.True(Playing("amPhaHuy"));
    }
}

public class Wipe : UiFarm
{
    [Fact]
    public void AnEnabledXoaDeletesEverySavedKey()
    {
        Assert.True(PlayerPrefs.HasKey("cointText"));
        // Enabling Xoa clears every listed key, including the starting gold and diamonds.
        Run("enable Xoa", "wait 0.1");
        foreach (var key in new[] { "cointText", "cointKimC", "level", "bl", "duynhat", "slkhoMax" })
            Assert.False(PlayerPrefs.HasKey(key), key);
    }
}
