/*
 * Tests for the storage and barn panels, the mailbox sale, market orders and cancels, obstacle
 * clearing, and what comes back after a restart with time away. TradeFarm's Start saves a level
 * and gold and opens the shop, and Buy then drags a row of any tab onto the map. Left reads the
 * remaining seconds saved under "time" plus an object name. WaitUntilLeft polls that value so a
 * test can stop at an exact second. The restart commands with a number are checked against timers
 * that drop by that many seconds and objects that keep their positions.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Shared steps of the trade and restore tests.</summary>
public abstract class TradeFarm : Farm
{
    /// <summary>Saves a level, skips the shop tutorial, gives gold and restarts.</summary>
    protected static void Start(string level, int gold)
    {
        PlayerPrefs.SetString("level", level);
        PlayerPrefs.SetInt("duynhat", 0);
        PlayerPrefs.SetInt("cointText", gold);
        // Ends with the shop open, so Buy only has to pick a tab.
        Run("restart", "wait 0.2", "click ShopBtn btnShop");
    }

    /// <summary>Drags row <paramref name="row"/> of a shop tab onto the map at (x, y).</summary>
    protected static void Buy(string tab, int row, int x, int y, string more = "")
    {
        // more adds extra drag points after the drop point, as the phoenix purchase does with "
        // 4.1 6.1".
        Run("click ShopBtn " + tab, "drag Container11/" + row + "/6 " + x + " " + y + more);
    }

    protected static int Left(string name) { return Pref("time" + name); }

    protected static void WaitUntilLeft(string name, int left)
    {
        // Polls in 0.1 s steps, at most 600 times (60 s), until the value is at or below left. The
        // check then fails if the timer skipped past that value.
        for (int i = 0; i < 600 && Left(name) > left; i++) Run("wait 0.1");
        Assert.Equal(left, Left(name));
    }

    protected static Vector3 Where(string name) { return Find(name).transform.position; }
}

public class StorageAndBarn : TradeFarm
{
    [Fact]
    public void EachPanelListsItsItemsTotalCapAndFill()
    {
        PlayerPrefs.SetInt("slVatPham12", 3);
        PlayerPrefs.SetInt("slVatPham60", 2);
        PlayerPrefs.SetInt("slNongSan1", 4);
        PlayerPrefs.SetInt("slNongSan3", 6);
        Run("restart", "wait 0.2", "tap nhakho");
        Assert.Equal(1f, Scale("Storage"));
        // The total counts every stored item. The slider is the fill of a cap of 50: 6 / 50 =
        // 0.12.
        Assert.Equal("6", Text("txtSlKho"));
        Assert.Equal("50", Text("txtMaxKho"));
        Assert.Equal(0.12f, Find("SliderKho").GetComponent<Slider>().value, 3);
        Run("click nhakho riu", "click nhakho dragon");
        var box = Find("ContainerKho").transform;
        Assert.Equal(2, box.childCount);
        Assert.Equal("mon8", box.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("1", box.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("vayrong", box.GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal("2", box.GetChild(1).GetChild(0).GetComponent<Text>().text);

        // The barn shows crops 1 and 3: 4 + 6 = 10, and 10 / 50 = 0.2.
        Run("tap khochua", "wait 0.1");
        Assert.False(Find("btnRiu").activeSelf);
        Assert.Equal(2, box.childCount);
        Assert.Equal("nongsan1", box.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("6", box.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("10", Text("txtSlKho"));
        Assert.Equal(0.2f, Find("SliderKho").GetComponent<Slider>().value, 3);
    }
}

public class Mailbox : TradeFarm
{
    [Fact]
    public void AVisitorBuysEightCropsThenTheMailboxLocks()
    {
        PlayerPrefs.SetInt("slNongSan0", 18);
        Run("restart", "wait 0.2", "click HopThuBtn homthu");
        int price = Pref("goldhomthu");
        // The offered price is rolled between 90 and 149 and saved under goldhomthu.
        Assert.InRange(price, 90, 149);
        Assert.Equal(price.ToString(), Text("txtVangThu"));
        Run("tap btnDong", "click HopThuBtn homthu");
        Assert.Equal("18", Text("txtCo"));
        Assert.Equal("nongsan0", ImageName("imgNongSan"));
        Assert.Contains("message: sold!", Run("click HopThuBtn ban"));
        // A second sell click sells nothing more: 18 − 8 leaves 10, so only one batch of 8 went.
        Run("click HopThuBtn ban");
        Assert.Equal(10, Pref("slNongSan0"));
        Assert.Equal((1000 + price).ToString(), Text("txtVang"));
        Assert.Equal("5/50", Text("txtExp"));
        // About 1 s after the sale the panel closes and a 2 minute lock starts, shown as 1:59.
        Run("wait 1.05");
        Assert.False(Find("HopThu").activeSelf);
        Assert.Equal("1:59", Text("lockhomthu/0"));
        Run("wait 119");
        Assert.False(Find("lockhomthu").activeSelf);
    }
}

public class SellAtTheMarket : TradeFarm
{
    [Fact]
    public void SellAnOrderThenCancelOneAndGetANewOrderAfter20s()
    {
        // Gives 4 of each of the ids 0 to 63, so any rolled order can be met.
        for (int i = 0; i < 64; i++) PlayerPrefs.SetInt("slVatPham" + i, 4);
        Run("restart", "wait 0.2", "tap cho");
        Assert.Equal(1f, Scale("Market"));
        int id = Pref("idvpsell"), price = Pref("tienvpsell");
        Assert.Equal(price.ToString(), Text("txttien1"));
        Run("click btnSell1 tien");
        Assert.Equal((1000 + price).ToString(), Text("txtVang"));
        // Selling uses all 4 of the ordered item and hides the order row.
        Assert.Equal(0, Pref("slVatPham" + id));
        Assert.Equal(0f, Scale("hang1"));

        // Cancelling replaces the sell button with a 20 s wait: 19 s are shown after 1 s and 0
        // after 20 s.
        Run("tap imgDen", "tap cho", "click btnHuy1 huy");
        Assert.Equal(0f, Scale("btnSell1"));
        Assert.Equal(1f, Scale("imgCho1"));
        Run("wait 1");
        Assert.Equal("0m. 19s.", Text("txtTimeHuy1"));
        Run("wait 19");
        Assert.Equal("0m. 0s.", Text("txtTimeHuy1"));
        // Reopening after the wait shows a new order with its own saved price.
        Run("wait 1", "tap imgDen", "tap cho");
        Assert.Equal(1f, Scale("btnSell1"));
        Assert.Equal(0f, Scale("imgCho1"));
        Assert.Equal(Pref("tienvpsell").ToString(), Text("txttien1"));
    }
}

public class ClearAnObstacle : TradeFarm
{
    [Fact]
    public void ThunderNeedsAnOrbAndTheTreeStaysGone()
    {
        Run("tap cay0");
        Assert.Equal(1f, Scale("PhaHuy"));
        // The clear button opens at the tree's position.
        Assert.Equal(Where("cay0"), Where("PhaHuy"));
        Assert.Contains("message: Not enough item!", Run("tap PhaHuy"));
        Assert.Equal(0f, Scale("PhaHuy"));

        // One item 63 allows the clearing: it is used up, child 0 plays for about 2.5 s and the
        // tree is removed for 4 experience.
        PlayerPrefs.SetInt("slVatPham63", 1);
        Run("restart", "wait 0.2", "tap cay0", "tap PhaHuy");
        Assert.Equal(0, Pref("slVatPham63"));
        Assert.True(Find("cay0/0").activeSelf);
        Run("wait 2.5");
        Assert.Null(Find("cay0"));
        Assert.Equal("4/50", Text("txtExp"));
        // The cleared tree stays gone after a restart, and its neighbour is untouched.
        Run("restart", "wait 0.2");
        Assert.Null(Find("cay0"));
        Assert.NotNull(Find("cay1"));
    }
}

public class RestoreOnRestart : TradeFarm
{
    [Fact]
    public void ObjectsStandWhereTheyWereAndTimersLoseTheTimeAway()
    {
        PlayerPrefs.SetInt("slVatPham9", 4);
        Start("3", 5000);
        Run("tap Odat0", "drag HatGiong1 -4 3");
        // The phoenix drop ends at (4.1, 6.1) and the object is expected at (4, 6).
        Buy("livestock", 0, 4, 6, " 4.1 6.1");
        Run("tap phoenix(Clone)0", "drag thucan 0 2 4 6");
        Buy("resource", 3, 4, 4);
        Buy("structure", 11, 1, 6);
        Buy("farm", 0, 1, -12);
        Run("tap chuongcuu(Clone)0", "drag thucan 0 2 1 -12", "wait 5");
        string[] names = { "Odat0", "phoenix(Clone)0", "hamdaomo7(Clone)0", "nha20(Clone)0", "chuongcuu(Clone)0" };
        // These are the full timers of the five objects. After the 5 s wait plus setup, each must
        // have 4 to 8 s less.
        int[] full = { 240, 120, 150, 40, 180 }, before = new int[5];
        var at = new Vector3[5];
        for (int i = 0; i < 5; i++)
        {
            before[i] = Left(names[i]);
            at[i] = Where(names[i]);
            Assert.InRange(before[i], full[i] - 8, full[i] - 4);
        }
        Assert.Equal(new Vector3(4, 6, 0), at[1]);

        // 20 s away must take 20 to 22 s off each timer and leave every position as it was.
        Run("restart 20", "wait 1.5");
        for (int i = 0; i < 5; i++)
        {
            Assert.InRange(Left(names[i]), before[i] - 22, before[i] - 20);
            Assert.Equal(at[i], Where(names[i]));
        }
    }
}

public class RuleOfflineTime : TradeFarm
{
    [Fact]
    public void AGrowingPlotLosesTheTimeAwayRipensIfLongerAndOnAnotherDay()
    {
        Run("tap Odat0", "drag HatGiong1 -4 3", "wait 2");
        int left = Left("Odat0");
        // 100 s away takes 100 to 102 s off, and the crop stays at its first stage.
        Run("restart 100", "wait 1");
        Assert.InRange(Left("Odat0"), left - 102, left - 100);
        Assert.Equal("cay1_1", Sprite("Odat0/0").name);

        Run("tap Odat1", "drag HatGiong1 -2.4 3", "wait 2");
        // Odat0 has now spent over 300 s of its 240 s and is ripe. Odat1 has 240 − 2 − 200 − about
        // 1 s left, which gives the 35 to 38 range.
        Run("restart 200", "wait 1");
        Assert.Equal("cay4_1", Sprite("Odat0/0").name);
        Assert.InRange(Left("Odat1"), 35, 38);

        // A full day away ripens Odat1 and leaves its timer at 0.
        Run("restart 86400", "wait 1");
        Assert.Equal("cay4_1", Sprite("Odat1/0").name);
        Assert.Equal(0, Left("Odat1"));
    }
}

public class RuleMailboxEdge : TradeFarm
{
    [Fact]
    public void SevenCropsAreRefusedEightAreSold()
    {
        PlayerPrefs.SetInt("slNongSan0", 7);
        Run("restart", "wait 0.2", "click HopThuBtn homthu");
        // Seven crops are refused with a message, and nothing changes: the crops, the gold and the
        // lock.
        Assert.Contains("message: Not enough item!", Run("click HopThuBtn ban"));
        Assert.Equal(7, Pref("slNongSan0"));
        Assert.Equal("1000", Text("txtVang"));
        Assert.False(Find("lockhomthu").activeSelf);

        PlayerPrefs.SetInt("slNongSan0", 8);
        Run("restart", "wait 0.2", "click HopThuBtn homthu");
        // Eight crops are enough, and the sale takes all of them.
        Assert.Contains("message: sold!", Run("click HopThuBtn ban"));
        Assert.Equal(0, Pref("slNongSan0"));
        Assert.Equal((1000 + Pref("goldhomthu")).ToString(), Text("txtVang"));
    }
}

public class RuleMarketOrderAndRestoredObjects : TradeFarm
{
    [Fact]
    public void OpeningTheMarketRollsAnOrderButNotDuringACancel()
    {
        var items = Find("GameController").GetComponent<SpriteIconSx>().item;
        var prices = new System.Collections.Generic.HashSet<int>();
        // Twelve openings must each roll an id in 0 to 63 and a price in 40 to 79, with 4 items
        // and the matching icon. More than one distinct price is expected among them.
        for (int i = 0; i < 12; i++)
        {
            Run("tap cho", "tap imgDen");
            int id = Pref("idvpsell"), price = Pref("tienvpsell");
            Assert.InRange(id, 0, 63);
            Assert.InRange(price, 40, 79);
            Assert.Equal(price.ToString(), Text("txttien1"));
            Assert.Equal("4", Text("txtsl1"));
            Assert.Same(items[id], Find("imgvp1").GetComponent<Image>().sprite);
            prices.Add(price);
        }
        Assert.True(prices.Count > 1);

        // While a cancel is running, reopening the market keeps the order's price and the hidden
        // sell button.
        Run("tap cho", "click btnHuy1 huy", "tap imgDen");
        int kept = Pref("tienvpsell");
        for (int i = 0; i < 5; i++) Run("tap cho", "tap imgDen");
        Assert.Equal(1, Pref("huy2"));
        Assert.Equal(kept, Pref("tienvpsell"));
        Assert.Equal(0f, Scale("btnSell1"));
    }

    [Fact]
    public void ACancelCountdownResumesAfterARestartLessTheTimeAwayAndEndsWhenThatCoversIt()
    {
        // The cancel wait is 20 s. After 3 s, 5 s away and 3 s more, about 9 s are left.
        Run("tap cho", "click btnHuy1 huy", "wait 3", "restart 5", "wait 3");
        Assert.Equal(1, Pref("huy2"));
        Assert.InRange(Pref("timesell"), 9, 10);
        Assert.Equal(0f, Scale("btnSell1"));

        // 30 s away exceeds what is left, so the cancel flag is cleared and the sell button
        // returns.
        Run("restart 30", "wait 0.2");
        Assert.Equal(0, Pref("huy2"));
        Run("tap cho");
        Assert.Equal(1f, Scale("btnSell1"));
    }

    [Fact]
    public void ABoughtPhoenixAndPenNeverFedComeBackHungry()
    {
        Start("3", 5000);
        Buy("livestock", 0, 4, 6);
        Buy("farm", 0, 1, -12);
        // Animals that were bought but never fed give nothing to the sickle. Both product counts
        // stay 0.
        Run("restart", "wait 2", "tap phoenix(Clone)0", "drag Liem 4 6", "tap chuongcuu(Clone)0", "drag Liem 1 -12");
        Assert.Equal("Hungry", Text("txttime"));
        Assert.Equal(0, Pref("slVatPham57"));
        Assert.Equal(0, Pref("slVatPham58"));
    }

    [Fact]
    public void ARestoredPitCountsOncePerSecond()
    {
        Start("1", 1000);
        Buy("resource", 1, 4, 4);
        Run("wait 3", "restart", "wait 1.5");
        int left = Left("hamdaomo5(Clone)0");
        Run("wait 10");
        // The check allows 9 to 11 s for 10 s of waiting. A timer counting more than once per
        // second would drop more.
        Assert.InRange(left - Left("hamdaomo5(Clone)0"), 9, 11);
    }

    [Fact]
    public void ABoughtDragonIsStillThereAfterARestart()
    {
        Start("3", 1000);
        Buy("livestock", 3, 4, 6);
        // 1000 − 500: the dragon costs 500 gold.
        Assert.Equal("500", Text("txtVang"));
        Run("restart", "wait 0.2");
        Assert.Equal(new Vector3(4, 6, 0), Where("dragon(Clone)0"));
    }

    [Fact]
    public void ARestoredSeed0CropChangesStageAt45And30SecondsLeft()
    {
        Run("tap Odat0", "drag HatGiong0 -4 3", "wait 2", "restart", "wait 0.2");
        // The stage changes when 45 s are left and again at 30 s. One second earlier the old
        // sprite still shows.
        WaitUntilLeft("Odat0", 46);
        Assert.Equal("cay1_0", Sprite("Odat0/0").name);
        WaitUntilLeft("Odat0", 45);
        Assert.Equal("cay2_0", Sprite("Odat0/0").name);
        WaitUntilLeft("Odat0", 31);
        Assert.Equal("cay2_0", Sprite("Odat0/0").name);
        WaitUntilLeft("Odat0", 30);
        Assert.Equal("cay3_0", Sprite("Odat0/0").name);
    }
}
