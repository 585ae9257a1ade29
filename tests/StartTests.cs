/*
 * Tests for the loading screen and for the farm's first start and planting. LoadingScreen clears
 * PlayerPrefs and drives Host directly. FirstStart and PlantACrop check the default values and the
 * seed panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingScreen
{
    [Fact]
    public void TheBarFillsAfterASecondThenPlayLoadsTheFarm()
    {
        PlayerPrefs.DeleteAll();
        Host.Start();
        var fill = Host.Find("Fill").GetComponent<Image>();
        Host.Run("wait 1");
        // The bar is empty at 1 s and about half full at 3 s. The play button appears after about
        // 5 s.
        Assert.Equal(0f, fill.fillAmount);
        Host.Run("wait 2");
        Assert.InRange(fill.fillAmount, 0.4f, 0.6f);
        Assert.False(Host.Find("btn").activeSelf);
        Host.Run("wait 2.2");
        Assert.True(Host.Find("btn").activeSelf);
        Assert.True(Host.Find("img").activeSelf);
        Assert.False(Host.Find("Slider").activeSelf);
        Host.Run("click btn load 1");
        Assert.Equal(1, Player.scene);
    }
}

public class FirstStart : Farm
{
    [Fact]
    public void SeedsGoldLevelCapsShopAndPlots()
    {
        // Fresh start values: 1000 gold, 20 diamonds, level 1 and 0 of 50 experience. Plot 5 is
        // shown and plot 6 is hidden.
        Assert.Equal("1000", Text("txtVang"));
        Assert.Equal("20", Text("txtKimCuong"));
        Assert.Equal("1", Text("txtLevel"));
        Assert.Equal("0/50", Text("txtExp"));
        Assert.Equal(50, Pref("slkhoMax"));
        Assert.Equal(50, Pref("slLuongThucMax"));
        Assert.True(PlayerPrefs.HasKey("slKeoMax30"));
        Assert.Equal(1.5f, Scale("Odat5"));
        Assert.Equal(0f, Scale("Odat6"));
        Assert.True(Find("Odat0/3").activeSelf);
    }
}

public class PlantACrop : Farm
{
    [Fact]
    public void ASeedDraggedOverEmptyPlotsPlantsEachAndGrows()
    {
        Run("tap Odat0");
        Assert.Equal(1.5f, Scale("PanelGieoHat"));
        // One drag over two plots plants both: 1000 − 988 = 12 gold, 6 per plot.
        Run("drag HatGiong1 -4 3 -2.4 3");
        Assert.Equal("988", Text("txtVang"));
        Assert.Equal(1, Pref("idTreeOdat1"));
        Assert.Equal("cay1_1", Sprite("Odat0/0").name);
        Run("tap Odat1", "wait 2");
        Assert.Equal("Flower", Text("txtName"));
        // After 2 s of the 240 s growth, 3m 58s show. The next stage comes near 120 s.
        Assert.Equal("3m. 58s.", Text("txttime"));
        Run("wait 118");
        Assert.Equal("cay2_1", Sprite("Odat0/0").name);
    }

    [Fact]
    public void TooLittleGoldPlantsNothing()
    {
        // With 4 gold, seed 0 cannot be paid for, so the plot stays empty.
        PlayerPrefs.SetInt("cointText", 4);
        var printed = Run("tap Odat0", "drag HatGiong0 -4 3");
        Assert.Contains("You have not enought money", printed);
        Assert.Null(Sprite("Odat0/0"));
    }
}
