/*
 * Plays the farm through the host's typed commands to check crop and animal harvests, feeding,
 * levelling, storage limits and the shop. AnimalsShop writes saved state into PlayerPrefs, and its
 * Restart reloads the scene so the game reads that state back; it also wraps the tap-then-drag
 * moves for the sickle, the food and shop rows. Most tests save prefs, restart, act, and then read
 * texts, scales and prefs to check the outcome, each starting from the empty prefs the Farm
 * constructor leaves.
 */
using UnityEngine;
using Xunit;

/// <summary>Saved state set before a restart, and the player's harvest and feeding moves.</summary>
static class AnimalsShop
{
    public static void Level(int level, int max, int exp, int total)
    {
        // The level is saved as a string, unlike the other values; max goes to maxvalue, exp to
        // expvalue and total to tongkinhnghiem.
        PlayerPrefs.SetString("level", level.ToString());
        Farm.Save(("maxvalue", max), ("expvalue", exp), ("tongkinhnghiem", total));
    }

    // One placed object of a shop kind; harvested 1 = idle, 0 = fed and its time ran out while away.
    public static void Placed(int kind, float x, float y, int harvested)
    {
        // Keys join the kind with index 0, so kind 3 gives demKeo3, thuhoach30, posx30 and posy30;
        // demKeo 1 means one object of that kind.
        Farm.Save(("demKeo" + kind, 1), ("thuhoach" + kind + "0", harvested));
        PlayerPrefs.SetFloat("posx" + kind + "0", x);
        PlayerPrefs.SetFloat("posy" + kind + "0", y);
    }

    // Restarts; plots with a saved crop (idTreeOdatN) ripen on the first tick.
    public static string Restart() { return Host.Run("restart") + Host.Run("wait 1.5"); }

    /// <summary>
    /// The object is tapped first and the sickle (or food) is then dropped on a point; the tests
    /// pass the point where that object sits, such as -4 3 for Odat0.
    /// </summary>
    public static string Harvest(string name, string at) { return Host.Run("tap " + name) + Host.Run("drag Liem " + at); }
    public static string Feed(string name, string at) { return Host.Run("tap " + name) + Host.Run("drag thucan " + at); }

    // Drags shop row r out of the shop and drops it at the point.
    public static string Buy(int r, string at) { return Host.Run("drag Container11/" + r + "/6 " + at + " " + at); }
}

public class HarvestACrop : Farm
{
    [Fact]
    public void TheSickleOverARipePlotGivesTwoCropsAndExp()
    {
        // Crop id 0 is saved on plot Odat0.
        Save(("idTreeOdat0", 0));
        AnimalsShop.Restart();
        Run("tap Odat0");
        Assert.Equal(1f, Scale("PanelLiem"));
        // At level 1, one harvest adds 2 to slNongSan0 and 2 to slLuongThuc, and 4 exp out of 50,
        // leaving the plot without a sprite.
        Run("drag Liem -4 3");
        Assert.Equal(2, Pref("slNongSan0"));
        Assert.Equal(2, Pref("slLuongThuc"));
        Assert.Equal("4/50", Text("txtExp"));
        Assert.Null(Sprite("Odat0/0"));
        // Collects the sprite name of every flying bay(Clone) icon in object order: one crop icon,
        // then one exp icon.
        var icons = "";
        foreach (var g in Player.Objects())
            if (g.name == "bay(Clone)") icons += g.GetComponent<SpriteRenderer>().sprite.name + " ";
        Assert.Equal("nongsan0 exp ", icons);
    }
}

public class LevelUp : Farm
{
    [Fact]
    public void FiftyExpMakesLevelTwoWithCapsPlotDialogAndRewards()
    {
        // 46 saved exp plus the harvest's 4 makes exactly 50, the level-1 threshold, so level 2
        // starts at 0 of 78, both caps become 70, plot Odat6 opens at scale 1.5 and the level
        // dialog, sound and rewards follow.
        Save(("expvalue", 46), ("tongkinhnghiem", 46), ("idTreeOdat0", 0));
        AnimalsShop.Restart();
        AnimalsShop.Harvest("Odat0", "-4 3");
        Assert.Equal("2", Text("txtLevel"));
        Assert.Equal("0/78", Text("txtExp"));
        Assert.Equal(70, Pref("slkhoMax"));
        Assert.Equal(70, Pref("slLuongThucMax"));
        Assert.Equal(1.5f, Scale("Odat6"));
        Assert.True(Find("DialogLevel").activeSelf);
        Assert.True(Find("amLenLv").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("1100", Text("txtVang"));
        Assert.Equal("23", Text("txtKimCuong"));
        Assert.False(Find("khoahat1").activeSelf);
    }
}

public class Shop : Farm
{
    [Fact]
    public void ShopOpensListsEachTabAndCloses()
    {
        // duynhat 0 skips the tutorial hand, which BuyAndPlace sees on a fresh save and which ends
        // with duynhat at 0.
        Save(("duynhat", 0));
        AnimalsShop.Restart();
        var shop = Find("PanelShop").GetComponent<Animator>();
        Run("click ShopBtn btnShop");
        Assert.True(shop.GetBool("start"));
        // The shop opens on the tab listing these four titles, and Row reads children 2, 3, 5 and
        // 5/0 of a row.
        Assert.Equal("Phoenix Sheep Slime Dragon ", Titles());
        Assert.Equal("300 1 0 3", Row(0));
        Run("click ShopBtn resource");
        Assert.Equal("Pit Crystal mine Flower mine Thunder mine ", Titles());
        Run("click ShopBtn decoration");
        Assert.Equal(9, Find("Container11").transform.childCount);
        Run("click ShopBtn farm");
        Assert.Equal("Sheep pen Slime pen ", Titles());
        Assert.Equal("400 2 0 2", Row(0));
        Run("click ShopBtn structure");
        Assert.Equal(12, Find("Container11").transform.childCount);
        // A tap at 3 -6 closes the shop, while ShopBtn1 toggles it: the first click opens it, the
        // second closes it, and the camera's cam flag is back on afterwards.
        Run("tap 3 -6");
        Assert.True(shop.GetBool("close"));
        Assert.False(shop.GetBool("start"));
        Run("click ShopBtn1 btnShop1");
        Assert.True(shop.GetBool("start"));
        Run("click ShopBtn1 btnShop1");
        Assert.True(shop.GetBool("close"));
        Assert.True(Find("Main Camera").GetComponent<TouchCamera>().cam);
    }

    static string Titles()
    {
        var rows = Find("Container11").transform;
        string s = "";
        // Child 1 of each row holds the row's title.
        for (int i = 0; i < rows.childCount; i++) s += Text("Container11/" + i + "/1") + " ";
        return s;
    }

    static string Row(int r)
    {
        string p = "Container11/" + r + "/";
        return Text(p + 2) + " " + Text(p + 3) + " " + Text(p + 5) + " " + Text(p + "5/0");
    }
}

public class BuyAndPlace : Farm
{
    [Fact]
    public void TheFirstBuildingBoughtStaysIsChargedSavedAndEndsTheTutorial()
    {
        // On a fresh save the tutorial hand shows, and the first row is the Kitchen.
        Run("click ShopBtn btnShop");
        Assert.True(Find("tay3").activeSelf);
        Assert.Equal("Kitchen", Text("Container11/0/1"));
        // Buying it leaves 700 gold, a count of 1 for kind 21, and object nha21(Clone)0 at the
        // exact drop point, which is saved under posx210 and posy210.
        AnimalsShop.Buy(0, "0.5 -4.5");
        Assert.Equal("700", Text("txtVang"));
        Assert.Equal(1, Pref("slKeo21"));
        Assert.Equal(new Vector3(0.5f, -4.5f, 0), Find("nha21(Clone)0").transform.position);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("posx210"));
        Assert.Equal(-4.5f, PlayerPrefs.GetFloat("posy210"));
        Assert.False(Find("tay3").activeSelf);
        Assert.Equal(0, Pref("duynhat"));
    }
}

public class RaiseAnAnimal : Farm
{
    [Fact]
    public void TapFeedWaitAndHarvestAPhoenix()
    {
        AnimalsShop.Placed(0, 2.5f, -4.5f, 1);
        AnimalsShop.Restart();
        const string bird = "phoenix(Clone)0";
        Run("tap " + bird);
        // An idle phoenix reads Hungry, with 1 food in stock.
        Assert.Equal("Hungry", Text("txttime"));
        Assert.Equal("1", Text("txtThucAn"));
        Run("drag thucan 2.5 -4.5");
        Assert.Equal(0, Pref("slVatPham8"));
        // The phoenix timer is 2 minutes: after 2 s it shows 1m. 58s., and 119 more seconds make
        // 121, past the end.
        Run("tap " + bird, "wait 2");
        Assert.Equal("1m. 58s.", Text("txttime"));
        Run("wait 119", "tap " + bird);
        Assert.Equal(1f, Scale("PanelLiem"));
        Run("drag Liem 2.5 -4.5");
        // The harvest adds 2 to slVatPham57 and 5 exp at level 1.
        Assert.Equal(2, Pref("slVatPham57"));
        Assert.Equal("5/50", Text("txtExp"));
        // The only food went to the first feeding, so a second one is refused.
        Assert.Contains("message: Not enough food.", AnimalsShop.Feed(bird, "2.5 -4.5"));
    }
}

public class Pens : Farm
{
    [Fact]
    public void ASheepDroppedOnABoughtPenIsFedAndHarvested()
    {
        // Level 2 at 0 of 78, stage chayquangcao 2 and 4 sheep food; the dialog test shows that
        // stage 2 opens no dialog on restart.
        AnimalsShop.Level(2, 78, 0, 50);
        Save(("duynhat", 0), ("chayquangcao", 2), ("slVatPham9", 4));
        AnimalsShop.Restart();
        Run("click ShopBtn farm");
        AnimalsShop.Buy(0, "2.5 -4.5");
        // The pen takes gold to 600, and the sheep takes 120 more, down to 480.
        Assert.Equal("600", Text("txtVang"));
        const string pen = "chuongcuu(Clone)0";
        // Child 3 of the pen is off while it is empty and on once a sheep is in; feeding turns it
        // off again.
        Assert.False(Find(pen + "/3").activeSelf);
        Run("click ShopBtn livestock");
        AnimalsShop.Buy(1, "2.5 -4.5");
        Assert.Equal("480", Text("txtVang"));
        Assert.True(Find(pen + "/3").activeSelf);
        AnimalsShop.Feed(pen, "2.5 -4.5");
        // One feeding eats all 4 food.
        Assert.Equal(0, Pref("slVatPham9"));
        Run("wait 2");
        // The pen timer is 3 minutes: 2 s shows 2m. 58s., and 179 more make 181 s.
        Assert.Equal("2m. 58s.", Text("txttime"));
        Run("wait 179");
        AnimalsShop.Harvest(pen, "2.5 -4.5");
        Assert.Equal(3, Pref("slVatPham58"));
        Assert.Equal("5/78", Text("txtExp"));
    }
}

public class RuleLevelUp : Farm
{
    [Fact]
    public void BelowTheThresholdStaysThenOneLevelPerHarvestCarryingTheRest()
    {
        // 45 + 4 = 49 stays below 50, so the level stays 1 and Odat6 stays closed at scale 0.
        Save(("expvalue", 45), ("tongkinhnghiem", 45), ("idTreeOdat0", 0), ("idTreeOdat1", 0));
        AnimalsShop.Restart();
        AnimalsShop.Harvest("Odat0", "-4 3");
        Assert.Equal("1", Text("txtLevel"));
        Assert.Equal("49/50", Text("txtExp"));
        Assert.Equal(0f, Scale("Odat6"));
        // With 126 exp at level 1, 130 crosses 50 once and keeps 80; it does not go on to level 3,
        // although 80 is above 78.
        Save(("expvalue", 126), ("idTreeOdat0", 0));
        AnimalsShop.Restart();
        AnimalsShop.Harvest("Odat0", "-4 3");
        Assert.Equal("2", Text("txtLevel"));
        Assert.Equal(80, Pref("expvalue"));
        // 80 + 4 = 84 crosses 78, leaving 6 of 120 at level 3 with caps of 90; Odat7 opens while
        // Odat8 stays closed.
        AnimalsShop.Harvest("Odat1", "-2.4 3");
        Assert.Equal("3", Text("txtLevel"));
        Assert.Equal("6/120", Text("txtExp"));
        Assert.Equal(90, Pref("slkhoMax"));
        Assert.Equal(90, Pref("slLuongThucMax"));
        Assert.Equal(1.5f, Scale("Odat7"));
        Assert.Equal(0f, Scale("Odat8"));
    }

    [Fact]
    public void TheDialogAndRewardComeOncePerThreshold()
    {
        // Level 2 at 20 of 78 with a total of 124 and stage 2; the restart alone opens no dialog.
        AnimalsShop.Level(2, 78, 20, 124);
        Save(("chayquangcao", 2), ("idTreeOdat0", 0), ("idTreeOdat1", 0));
        AnimalsShop.Restart();
        Assert.False(Find("DialogLevel").activeSelf);
        // The dialog and reward come although 20 + 4 stays below 78.
        AnimalsShop.Harvest("Odat0", "-4 3");
        Assert.True(Find("DialogLevel").activeSelf);
        Assert.Equal("1100", Text("txtVang"));
        Assert.Equal("23", Text("txtKimCuong"));
        // After the dialog is closed, a second harvest and a restart bring no dialog and no
        // further gold or diamonds.
        Run("tap DialogLevel");
        AnimalsShop.Harvest("Odat1", "-2.4 3");
        AnimalsShop.Restart();
        Assert.False(Find("DialogLevel").activeSelf);
        Assert.Equal("1100", Text("txtVang"));
        Assert.Equal("23", Text("txtKimCuong"));

        // A total that passed two thresholds while the stage was still 0 fires both.
        Save(("chayquangcao", 0));
        AnimalsShop.Restart();
        Assert.True(Find("DialogLevel").activeSelf);
        // Two thresholds fire from stage 0, so the stage ends at 3 and gold reaches 1300.
        Assert.Equal(3, Pref("chayquangcao"));
        Assert.Equal("1300", Text("txtVang"));
    }
}

public class RuleStorageEdge : Farm
{
    const string bird = "phoenix(Clone)0";

    [Fact]
    public void FortyNineOfFiftyRefusesAHarvestFortyEightTakesIt()
    {
        // 48 eggs + the 1 starting food = 49 in storage; 49 crops in the barn.
        Save(("slLuongThuc", 49), ("slVatPham57", 48), ("idTreeOdat0", 0));
        // The phoenix is saved as fed with its time run out, so it is ready to harvest.
        AnimalsShop.Placed(0, 2.5f, -4.5f, 0);
        AnimalsShop.Restart();
        Run("tap nhakho");
        Assert.Equal("49", Text("txtSlKho"));
        // 49 + 2 exceeds the limit of 50, so the crop is refused and the eggs are refused with
        // their own message.
        Assert.Contains("message: Storage full!", AnimalsShop.Harvest("Odat0", "-4 3"));
        Assert.Equal(0, Pref("slNongSan0"));
        Assert.Contains("message: Storage is full!", AnimalsShop.Harvest(bird, "2.5 -4.5"));
        Assert.Equal(48, Pref("slVatPham57"));

        // With 48 crops and 47 eggs, 48 + 2 = 50 is accepted and 47 + 2 makes 49 eggs.
        Save(("slLuongThuc", 48), ("slVatPham57", 47));
        AnimalsShop.Restart();
        Run("tap nhakho");
        AnimalsShop.Harvest("Odat0", "-4 3");
        Assert.Equal(2, Pref("slNongSan0"));
        Assert.Equal(50, Pref("slLuongThuc"));
        AnimalsShop.Harvest(bird, "2.5 -4.5");
        Assert.Equal(49, Pref("slVatPham57"));
    }
}

public class RuleBuyAndPlace : Farm
{
    [Fact]
    public void LevelLockOverlapTooLittleGoldAndTheCap()
    {
        // Tutorial off and 350 gold.
        Save(("duynhat", 0), ("cointText", 350));
        AnimalsShop.Restart();
        Run("click ShopBtn btnShop");
        Assert.DoesNotContain("Exception", Run("tap Container11/0/6"));
        // Row 3 shows its child-4 lock at level 1, and dropping the dragon places nothing.
        Assert.True(Find("Container11/3/4").activeSelf);
        AnimalsShop.Buy(3, "2.5 -4.5");
        Assert.Null(Find("dragon(Clone)"));
        // A phoenix dropped at 7 3 is refused: no object appears, gold stays 350 and the row's
        // count stays 0.
        AnimalsShop.Buy(0, "7 3");
        Assert.Null(Find("phoenix(Clone)0"));
        Assert.Equal("350", Text("txtVang"));
        Assert.Equal("0", Text("Container11/0/5"));

        Run("click ShopBtn resource");
        // The Pit costs 100, and afterwards its row shows the lock; a further tap changes neither
        // slKeoMax4 (2) nor levelSDungShop4 (5).
        AnimalsShop.Buy(0, "0.5 -4.5");
        Assert.Equal("250", Text("txtVang"));
        Assert.True(Find("Container11/0/4").activeSelf);
        Assert.Equal(2, Pref("slKeoMax4"));
        Assert.Equal(5, Pref("levelSDungShop4"));
        Run("tap Container11/0/6");
        Assert.Equal(2, Pref("slKeoMax4"));
        Assert.Equal(5, Pref("levelSDungShop4"));

        Run("click ShopBtn livestock");
        // 250 gold is too little for a phoenix, so no count, placement or object appears.
        Assert.Contains("message: You have not enought money", AnimalsShop.Buy(0, "2.5 -4.5"));
        Assert.Equal("250", Text("txtVang"));
        Assert.Equal(0, Pref("slKeo0"));
        Assert.Equal(0, Pref("demKeo0"));
        Assert.Null(Find("phoenix(Clone)"));
    }
}

public class RulePenFood : Farm
{
    const string pen = "chuongcuu(Clone)0";

    [Fact]
    public void ThreeFoodIsNotEnoughFourFeeds()
    {
        // Kind 17 is the sheep pen, saved as idle.
        AnimalsShop.Placed(17, 2.5f, -4.5f, 1);
        Save(("slVatPham9", 3));
        AnimalsShop.Restart();
        // 3 of the 4 food it needs is refused; the food is kept and child 3 stays on.
        Assert.Contains("message: Not enough food.", AnimalsShop.Feed(pen, "2.5 -4.5"));
        Assert.Equal(3, Pref("slVatPham9"));
        Assert.True(Find(pen + "/3").activeSelf);

        Save(("slVatPham9", 4));
        AnimalsShop.Restart();
        AnimalsShop.Feed(pen, "2.5 -4.5");
        Assert.Equal(0, Pref("slVatPham9"));
        Assert.False(Find(pen + "/3").activeSelf);
    }

    [Fact]
    public void AStockedPenTakesNoSecondAnimalOrGoldAndItsRestoredFencesDrawAboveIt()
    {
        AnimalsShop.Level(2, 78, 0, 50);
        Save(("duynhat", 0), ("chayquangcao", 2));
        AnimalsShop.Restart();
        Run("click ShopBtn farm");
        // A pen and a sheep leave 480 gold; a second sheep dropped on the stocked pen costs
        // nothing.
        AnimalsShop.Buy(0, "2.5 -4.5");
        Run("click ShopBtn livestock");
        AnimalsShop.Buy(1, "2.5 -4.5");
        Assert.Equal("480", Text("txtVang"));
        AnimalsShop.Buy(1, "2.5 -4.5");
        Assert.Equal("480", Text("txtVang"));

        // After a restart, fences 1 and 2 sort one above the pen itself.
        AnimalsShop.Restart();
        int order = Find(pen).GetComponent<SpriteRenderer>().sortingOrder;
        Assert.Equal(order + 1, Find(pen + "/1").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(order + 1, Find(pen + "/2").GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void TwoDragonsOrPensTappedBeforeFeedingShareTheStoredFood()
    {
        // Two dragons (kind 3) at y -8 and two pens (kind 17) at y -4.5, at x 2.5 and 6.5 from 2.5
        // + 4 * i, with 1 dragon food and 4 pen food.
        Save(("demKeo3", 2), ("slVatPham11", 1), ("demKeo17", 2), ("thuhoach170", 1), ("thuhoach171", 1), ("slVatPham9", 4));
        foreach (int kind in new[] { 3, 17 })
            for (int i = 0; i < 2; i++)
            {
                PlayerPrefs.SetFloat("posx" + kind + i, 2.5f + 4 * i);
                PlayerPrefs.SetFloat("posy" + kind + i, kind == 3 ? -8 : -4.5f);
            }
        AnimalsShop.Restart();
        // Both dragons are tapped before the first feeding, which uses the single food, so the
        // second dragon is refused.
        Run("tap dragon(Clone)0", "tap dragon(Clone)1", "drag thucan 2.5 -8");
        Assert.Contains("message: Not enough food.", Run("drag thucan 6.5 -8"));
        Assert.Equal(0, Pref("slVatPham11"));

        // The pens repeat this with the 4 food: the second pen is refused and keeps child 3 on.
        Run("wait 3", "tap " + pen, "tap chuongcuu(Clone)1", "drag thucan 2.5 -4.5");
        Assert.Contains("message: Not enough food.", Run("drag thucan 6.5 -4.5"));
        Assert.Equal(0, Pref("slVatPham9"));
        Assert.True(Find("chuongcuu(Clone)1/3").activeSelf);
    }
}
