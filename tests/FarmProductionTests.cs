/*
 * Tests for the production building and the crystal pit, driven by command strings passed to Run,
 * values saved to PlayerPrefs, and checks on texts, sprites, scales and saved counts.
 * FarmProduction supplies the shared steps: buying either building from the shop, restoring a
 * built Mill from saved keys, queueing dishes with Cook, and reading the Mill's three output slots
 * as one string. Each test saves its keys before a restart, so the game starts from them. The
 * tests then cover building, cooking and collecting, diamond speed-ups, the queue limits, and
 * dishes that finish while the game is closed.
 */
using UnityEngine;
using Xunit;

/// <summary>Shared steps for the production building (the Mill, id 20) and the crystal pit (id 5).</summary>
public abstract class FarmProduction : Farm
{
    /// <summary>
    /// These are paths of the first clone of each building. Tests add "/child" to reach its
    /// children, such as the construction sprite at child 0.
    /// </summary>
    protected const string Mill = "nha20(Clone)0", Pit = "hamdaomo5(Clone)0";

    // First start: the shop opens on the structures; the Mill row (id 20) is dragged to 2 -4.
    protected static void BuyMill() { Run("click ShopBtn btnShop", "drag Container11/11/6 0 612 2 -4 2 -4"); }

    /// <summary>
    /// Works like BuyMill but switches to the resource tab first, so row 1 of that tab is dropped
    /// on the same spot.
    /// </summary>
    protected static void BuyPit() { Run("click ShopBtn btnShop", "click ShopBtn resource", "drag Container11/1/6 0 612 2 -4 2 -4"); }

    // A Mill already built, restored from PlayerPrefs, with crops 2 and 3 in the barn and dish 9 unlocked.
    protected static void BuiltMill(int crop2, int crop3)
    {
        // The position keys put the Mill at (2, -4), the same spot BuyMill drops it on.
        PlayerPrefs.SetInt("demKeo20", 1);
        PlayerPrefs.SetFloat("posx200", 2);
        PlayerPrefs.SetFloat("posy200", -4);
        PlayerPrefs.SetInt("slNongSan2", crop2);
        PlayerPrefs.SetInt("slNongSan3", crop3);
        PlayerPrefs.SetInt("tongkinhnghiem", 50);
        // The tap after the restart opens the Mill's menu, so tests can call Cook right away with
        // no extra tap.
        Run("restart", "wait 0.2", "tap " + Mill);
    }

    protected static void Start(string key, int value)
    {
        // The value is saved before the restart so the game starts with it. The short wait lets
        // the scene load before the next step.
        Save((key, value));
        Run("restart", "wait 0.2");
    }

    // Drags dish d of the open menu 2 units to the right.
    protected static void Cook(int d) { Run("drag iconmon" + d + " -1.9 19 0 19"); }

    // The Mill's finished dishes in the order they fill: the middle slot, the left, the right.
    protected static string Out() { return Slot(7) + "," + Slot(6) + "," + Slot(8); }

    protected static string Slot(int child)
    {
        // Unity's object truth test turns a missing sprite into null. Out then shows an empty slot
        // as nothing between commas, for example "mon8,,".
        var s = Sprite(Mill + "/" + child);
        return s ? s.name : null;
    }
}

public class Production : FarmProduction
{
    [Fact]
    public void PlaceBuildOpenCookAndCollect()
    {
        // Four of crop 2 cover one dish 8, which takes 2 and leaves the 2 checked after cooking.
        Start("slNongSan2", 4);
        BuyMill();
        // Starting gold is 1000, so the Mill costs 250.
        Assert.Equal("750", Text("txtVang"));
        // While building, only child 0 shows a stage sprite and the Mill's own renderer stays
        // hidden.
        Assert.Equal("prebuild0", Sprite(Mill + "/0").name);
        Assert.False(Find(Mill).GetComponent<SpriteRenderer>().enabled);
        Run("wait 5");
        Assert.Equal("prebuild1", Sprite(Mill + "/0").name);
        // About 41 s after purchase the last stage shows. This matches the 40 s full timer the
        // restore tests read for the Mill.
        Run("wait 36");
        Assert.Equal("prebuild4", Sprite(Mill + "/0").name);
        // The first tap ends construction. The second tap opens the menu.
        Run("tap " + Mill);
        Assert.True(Find(Mill).GetComponent<SpriteRenderer>().enabled);
        Assert.Null(Sprite(Mill + "/0"));
        Run("tap " + Mill, "wait 0.1");
        Assert.Equal(1f, Scale("iconSanXuat"));
        Assert.True(Find("sx20").activeSelf);
        // Reads as stock over cost: 4 held, 2 needed.
        Assert.Equal("4/2", Text("slmon8"));
        Assert.False(Find("khoamon8").activeSelf);
        Assert.True(Find("khoamon9").activeSelf);
        Cook(8);
        Assert.Equal(2, Pref("slNongSan2"));
        Assert.Equal("mon8", Sprite("sprslot1").name);
        // The dish finishes after 60 s but before 61.1 s.
        Run("wait 60");
        Assert.Null(Slot(7));
        Run("wait 1.1");
        Assert.Equal("mon8", Slot(7));
        int held = Pref("slVatPham8");
        // Collecting empties the middle slot, adds 2 of item 8 and gives 5 experience.
        Run("tap " + Mill);
        Assert.Null(Slot(7));
        Assert.Equal(held + 2, Pref("slVatPham8"));
        Assert.Equal("5/50", Text("txtExp"));
    }
}

public class MiningPit : FarmProduction
{
    [Fact]
    public void TapShowsNameAndTimeThenGivesOneItemAndRestarts()
    {
        BuyPit();
        // 1000 − 850 = 150 gold for the pit.
        Assert.Equal("850", Text("txtVang"));
        Run("tap " + Pit, "wait 1");
        Assert.Equal(1f, Scale("Time"));
        Assert.Equal("Crystal", Text("txtName"));
        // After 1 s the timer reads 89 s, so the pit cycles in about 90 s.
        Assert.Equal("1m. 29s.", Text("txttime"));
        Run("wait 88");
        Assert.False(Find(Pit + "/0").activeSelf);
        Run("wait 1");
        Assert.True(Find(Pit + "/0").activeSelf);
        // Collecting gives exactly one of item 61 and swaps child 0 for child 1. The timer
        // restarts at the full time.
        Run("tap " + Pit, "wait 1");
        Assert.Equal(1, Pref("slVatPham61"));
        Assert.False(Find(Pit + "/0").activeSelf);
        Assert.True(Find(Pit + "/1").activeSelf);
        Assert.Equal("1m. 29s.", Text("txttime"));
        // Unity destroys components at the end of the frame, so the check only holds after the
        // wait.
        Object.Destroy(Find(Pit).GetComponent<CheckTrung>());
        Run("wait 0.1");
        Assert.Null(Find(Pit).GetComponent<CheckTrung>());
    }
}

public class DiamondSpeedUp : FarmProduction
{
    [Fact]
    public void PlotBuildAndDishFinishOnTheNextTickForOneDiamondEach()
    {
        Start("slNongSan2", 2);
        // Plants seed 0 on Odat0, reopens the plot and pays one diamond: 20 → 19.
        Run("tap Odat0", "drag HatGiong0 -4 3", "tap Odat0", "click btnKimCuong kimcuong");
        Assert.Equal("19", Text("txtKimCuong"));
        Run("wait 1");
        // The plot is ripe after one tick.
        Assert.Equal("cay4_0", Sprite("Odat0/0").name);

        BuyMill();
        // The same button on the Mill under construction costs a second diamond: 19 → 18.
        Run("tap " + Mill, "click btnKimCuong kimcuong");
        Assert.Equal("18", Text("txtKimCuong"));
        Assert.Equal(0.5f, Scale("Panelhuongdan"));
        Assert.Contains("Drag items to the right to cook", Text("txtHuongDan"));
        Run("wait 1");
        Assert.Equal("0m. 0s.", Text("txttime"));
        Run("wait 1");
        Assert.Equal("prebuild4", Sprite(Mill + "/0").name);
        // The first tap finishes the Mill and the second opens its menu.
        Run("tap " + Mill, "tap " + Mill);
        Cook(8);
        Run("tap " + Mill);
        Assert.Equal(1f, Scale("timer3333"));
        // Paying from the dish timer spends the third diamond (18 → 17), hides the hint panel and
        // puts the dish in the middle slot.
        Run("click timer3333 kimcuong", "wait 2");
        Assert.Equal("17", Text("txtKimCuong"));
        Assert.Equal(0f, Scale("Panelhuongdan"));
        Assert.Equal("mon8", Slot(7));
    }
}

public class RuleProductionQueue : FarmProduction
{
    [Fact]
    public void StockOfTwoThreeSlotsTheThirdOnlyWithItsFlagFilledAndCollectedInOrder()
    {
        // Crop 2 holds 3 and crop 3 holds 4. Each dish costs 2, so only one dish 8 fits.
        BuiltMill(3, 4);
        Cook(8);
        Cook(8);
        // The second dish 8 is refused: 3 − 2 leaves 1, and the second slot stays empty.
        Assert.Equal(1, Pref("slNongSan2"));
        Assert.Null(Sprite("sprslot2"));
        Cook(9);
        Cook(9);
        Assert.Null(Sprite("sprslot3"));
        // The first dish 9 took 2 (4 → 2). The next one is refused while the third slot is locked.
        Assert.Equal(2, Pref("slNongSan3"));
        // With this key set, the third slot accepts a dish, taking the last 2 of crop 3.
        PlayerPrefs.SetInt("spr3200", 1);
        Cook(9);
        Assert.Equal("mon9", Sprite("sprslot3").name);
        Assert.Equal(0, Pref("slNongSan3"));
        // Dish 8 is done at 60 s, and the queue moves up so dish 9 cooks in the first slot.
        Run("wait 61.1");
        Assert.Equal("mon8,,", Out());
        Assert.Equal("mon9", Sprite("sprslot1").name);
        // The two dish 9s take 60 s each and fill the left, then the right output slot.
        Run("wait 122");
        Assert.Equal("mon8,mon9,mon9", Out());
        int held8 = Pref("slVatPham8");
        Run("tap " + Mill);
        Assert.Equal(",,", Out());
        Assert.Equal(held8 + 2, Pref("slVatPham8"));
        // Two dish 9s at 2 each make 4. The experience is 3 dishes × 5 = 15.
        Assert.Equal(4, Pref("slVatPham9"));
        Assert.Equal(15, Pref("expvalue"));
    }
}

public class RuleProductionRestore : FarmProduction
{
    // With the menu open, queues the dishes, lets 10 s pass (50 s left of the first) and is away S s.
    static void QueueAndLeave(int away, params int[] dishes)
    {
        foreach (int d in dishes) Cook(d);
        Run("wait 10", "restart " + away, "wait 0.2");
    }

    [Fact]
    public void TwoAndThreeDishesFinishedWhileAwayShowAndTheRestResumes()
    {
        BuiltMill(6, 8);
        // With 50 s left of dish 8, 100 s away finishes it (50 s) and uses 50 of dish 9's 60 s.
        // Dish 9 shows about 10 s later, between the two waits.
        QueueAndLeave(100, 8, 9);
        Assert.Equal("mon8,,", Out());
        Run("wait 5");
        Assert.Equal("mon8,,", Out());
        Run("wait 10");
        Assert.Equal("mon8,mon9,", Out());

        Run("tap " + Mill, "tap " + Mill);
        // 200 s away exceeds 50 + 60, so both dishes are done and nothing is left cooking.
        QueueAndLeave(200, 8, 9);
        Assert.Equal("mon8,mon9,", Out());
        Assert.Equal(0, Pref("iconsx200"));
        Run("wait 62");
        Assert.Equal("mon8,mon9,", Out());

        Run("tap " + Mill, "tap " + Mill);
        PlayerPrefs.SetInt("spr3200", 1);
        // 130 s away finishes dish 8 and the first dish 9 (110 s). The last dish 9 keeps 40 s,
        // which is why it appears after 45 s but not after 5 s.
        QueueAndLeave(130, 8, 9, 9);
        Assert.Equal("mon8,mon9,", Out());
        Run("wait 5");
        Assert.Equal("mon8,mon9,", Out());
        Run("wait 40");
        Assert.Equal("mon8,mon9,mon9", Out());
    }

    [Fact]
    public void ADishCookingWhenTheFirstOrSecondWasDoneKeepsItsSavedTimeAndAnotherDayEndsAll()
    {
        BuiltMill(8, 14);
        PlayerPrefs.SetInt("spr3200", 1);
        // Dishes 8, 9, 9 queued, S s waited (51 or 52 s left of the one cooking), away A s: the
        // next dish shows T s later.
        foreach (var (wait, away, done, t) in new[] { (70, 20, "mon8,,", 31), (70, 100, "mon8,mon9,", 11), (130, 20, "mon8,mon9,", 32) })
        {
            Cook(8); Cook(9); Cook(9);
            Run("wait " + wait, "restart " + away, "wait 0.2", "wait " + (t - 1));
            Assert.Equal(done, Out());
            Run("wait 2");
            Assert.NotEqual(done, Out());
            // Waiting 70 s finishes what is left. Then one tap collects and the next reopens the
            // menu for the next case.
            Run("wait 70", "tap " + Mill, "tap " + Mill);
        }

        Cook(8); Cook(9);
        // Seconds until midnight by Player.Now. Adding 10 puts the restart on the next day, even
        // when that is under the 110 s both dishes need.
        int toMidnight = 86400 - (int)Player.Now.TimeOfDay.TotalSeconds;
        Run("wait 10", "restart " + (toMidnight + 10), "wait 0.2");
        Assert.Equal("mon8,mon9,", Out());
    }
}

public class RuleDiamondSpeedUp : FarmProduction
{
    [Fact]
    public void TheLastDiamondFinishesThePlotThenThePitGetsAMessageAndRunsOn()
    {
        // Only one diamond is saved, so the plot speed-up spends the last one.
        Start("cointKimC", 1);
        Run("tap Odat0", "drag HatGiong0 -4 3", "tap Odat0", "click btnKimCuong kimcuong", "wait 1");
        Assert.Equal("cay4_0", Sprite("Odat0/0").name);
        Assert.Equal("0", Text("txtKimCuong"));
        BuyPit();
        // Run returns the printed text, which must hold the refusal. The pit's timer keeps running
        // and the count stays 0.
        string printed = Run("tap " + Pit, "click btnKimCuong kimcuong", "wait 1.1");
        Assert.Contains("message: Not enough diamonds!", printed);
        Assert.Equal("1m. 29s.", Text("txttime"));
        Assert.False(Find(Pit + "/0").activeSelf);
        Assert.Equal(0, Pref("cointKimC"));
    }

    [Fact]
    public void AHarvestAtTheLastSecondLeavesThePlotEmpty()
    {
        // Pays to ripen and then harvests with the sickle right away. A second harvest on the now
        // empty plot leaves the count at 2.
        Run("tap Odat0", "drag HatGiong0 -4 3", "tap Odat0", "click btnKimCuong kimcuong", "drag Liem -4 3", "wait 2");
        Assert.Equal(2, Pref("slNongSan0"));
        Assert.Null(Sprite("Odat0/0"));
        Run("drag Liem -4 3");
        Assert.Equal(2, Pref("slNongSan0"));
    }
}
