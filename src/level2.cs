/*
 * Fires a level-up reward once for each of a fixed, rising list of total-experience thresholds.
 * Update compares the saved "tongkinhnghiem" total with the threshold that matches the saved
 * "chayquangcao" stage, and each pass calls hiendialog and advances the stage, so progress
 * survives restarts. hiendialog shows the level-up dialog and its image, calls CoinText's congvang
 * and congkimcuong, and ends with ClickSetting's lenlv.
 */
using UnityEngine;

public class level2 : MonoBehaviour
{

  
    public GameObject dialoglenlv;
    public GameObject imgden;

    void Start()
    {
       
        // Written only when the key is missing, so a saved stage is kept across launches.
        if (!PlayerPrefs.HasKey("chayquangcao")) {
            PlayerPrefs.SetInt("chayquangcao",0);
           }



    }
    /// <summary>
    /// Reads both keys for up to each of the 39 blocks every frame; once the stage is 40 no block
    /// matches and the frame does nothing more.
    /// </summary>
    private void Update()
    {
        // Each block runs only when the stage matches, then advances the stage, so each threshold
        // fires once. The stage goes from 0 straight to 2, so 1 is never written here.
        if (PlayerPrefs.GetInt("chayquangcao")== 0 && PlayerPrefs.GetInt("tongkinhnghiem") >= 50)
        {
            // Stage 0 with at least 50 experience passes the first threshold.
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 2);
        }
        // Thresholds are running totals, not amounts per level: 128 is 78 above 50, and the gaps
        // keep widening, up to 6630 between the last two.
        if (PlayerPrefs.GetInt("chayquangcao") == 2 && PlayerPrefs.GetInt("tongkinhnghiem") >= 128)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 3);
        }
        // Example: stage 2 with a total of 200 passes 128 and moves to 3, then fails 248, so one
        // dialog opens this frame.
        if (PlayerPrefs.GetInt("chayquangcao") == 3 && PlayerPrefs.GetInt("tongkinhnghiem") >= 248)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 4);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 4 && PlayerPrefs.GetInt("tongkinhnghiem") >= 448)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 5);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 5 && PlayerPrefs.GetInt("tongkinhnghiem") >= 748)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 6);
        }
        // For a stage k of 2 or more, k-1 thresholds have been passed; stage 6 here means the five
        // up to 748 are done.
        if (PlayerPrefs.GetInt("chayquangcao") == 6 && PlayerPrefs.GetInt("tongkinhnghiem") >= 1168)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 7);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 7 && PlayerPrefs.GetInt("tongkinhnghiem") >= 1708)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 8);
        }
        // Each block's checked value must equal the value the block before it writes; inserting a
        // threshold means renumbering every later stage, and saved stages would then point at
        // different thresholds.
        if (PlayerPrefs.GetInt("chayquangcao") == 8 && PlayerPrefs.GetInt("tongkinhnghiem") >= 2348)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 9);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 9 && PlayerPrefs.GetInt("tongkinhnghiem") >= 3108)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 10);
        }
        // A dialog that is already open is just set active again when another threshold is
        // crossed.
        if (PlayerPrefs.GetInt("chayquangcao") == 10 && PlayerPrefs.GetInt("tongkinhnghiem") >= 4008)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 11);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 11 && PlayerPrefs.GetInt("tongkinhnghiem") >= 5058)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 12);
        }
        // Rewards are per crossing: passing three thresholds in one frame runs congvang and
        // congkimcuong three times.
        if (PlayerPrefs.GetInt("chayquangcao") == 12 && PlayerPrefs.GetInt("tongkinhnghiem") >= 6258)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 13);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 13 && PlayerPrefs.GetInt("tongkinhnghiem") >= 7598)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 14);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 14 && PlayerPrefs.GetInt("tongkinhnghiem") >= 9068)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 15);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 15 && PlayerPrefs.GetInt("tongkinhnghiem") >= 10668)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 16);
        }
        // The blocks run in order within the same frame, so a total that already passes several
        // thresholds fires them all at once. For example, stage 16 with a total of 21228 fires
        // blocks 16 through 20 and calls hiendialog five times.
        if (PlayerPrefs.GetInt("chayquangcao") == 16 && PlayerPrefs.GetInt("tongkinhnghiem") >= 12448)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 17);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 17 && PlayerPrefs.GetInt("tongkinhnghiem") >= 14418)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 18);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 18 && PlayerPrefs.GetInt("tongkinhnghiem") >= 16518)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 19);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 19 && PlayerPrefs.GetInt("tongkinhnghiem") >= 18778)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 20);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 20 && PlayerPrefs.GetInt("tongkinhnghiem") >= 21228)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 21);
        }
        // Stage 21 is the first past the example in the comment above; its threshold 23818 is 2590
        // above the one before.
        if (PlayerPrefs.GetInt("chayquangcao") == 21 && PlayerPrefs.GetInt("tongkinhnghiem") >= 23818)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 22);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 22 && PlayerPrefs.GetInt("tongkinhnghiem") >= 26588)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 23);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 23 && PlayerPrefs.GetInt("tongkinhnghiem") >= 29508)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 24);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 24 && PlayerPrefs.GetInt("tongkinhnghiem") >= 32628)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 25);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 25 && PlayerPrefs.GetInt("tongkinhnghiem") >= 35908)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 26);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 26 && PlayerPrefs.GetInt("tongkinhnghiem") >= 39328)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 27);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 27 && PlayerPrefs.GetInt("tongkinhnghiem") >= 42908)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 28);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 28 && PlayerPrefs.GetInt("tongkinhnghiem") >= 46708)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 29);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 29 && PlayerPrefs.GetInt("tongkinhnghiem") >= 50808)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 30);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 30 && PlayerPrefs.GetInt("tongkinhnghiem") >= 55208)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 31);
        }
        // Stages only rise here; nothing in this class lowers or resets a saved stage.
        if (PlayerPrefs.GetInt("chayquangcao") == 31 && PlayerPrefs.GetInt("tongkinhnghiem") >= 59948)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 32);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 32 && PlayerPrefs.GetInt("tongkinhnghiem") >= 64878)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 33);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 33 && PlayerPrefs.GetInt("tongkinhnghiem") >= 70078)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 34);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 34 && PlayerPrefs.GetInt("tongkinhnghiem") >= 75478)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 35);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 35 && PlayerPrefs.GetInt("tongkinhnghiem") >= 81128)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 36);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 36 && PlayerPrefs.GetInt("tongkinhnghiem") >= 86958)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 37);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 37 && PlayerPrefs.GetInt("tongkinhnghiem") >= 92958)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 38);
        }
        if (PlayerPrefs.GetInt("chayquangcao") == 38 && PlayerPrefs.GetInt("tongkinhnghiem") >= 99258)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 39);
        }
        // Last block: it writes 40, which no block checks, so 105888 is the final threshold.
        if (PlayerPrefs.GetInt("chayquangcao") == 39 && PlayerPrefs.GetInt("tongkinhnghiem") >= 105888)
        {
            hiendialog();
            PlayerPrefs.SetInt("chayquangcao", 40);
        }
       

    }
    /// <summary>
    /// Shows the level-up UI and hands out one reward; Update may call it several times in one
    /// frame.
    /// </summary>
    void hiendialog()
    {
        // Any exception from ShowFullNormal is swallowed, so the dialog, rewards and lenlv still
        // run.
        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch { }
        dialoglenlv.SetActive(true);
        imgden.SetActive(true);
        // Passes 100 to congvang and 3 to congkimcuong on every call, so each threshold crossed
        // adds those amounts once.
        CoinText.instance.congvang(100);
        CoinText.instance.congkimcuong(3);
        try
        {
            // Removes the object named "harvest hand(Clone)", Unity's name for an instantiated
            // copy of "harvest hand"; the try keeps a failure here from skipping lenlv.
            Destroy(GameObject.Find("harvest hand(Clone)"));
        }
        catch { }
        // Runs last, after the dialog is visible and the rewards have been applied.
        ClickSetting.instance.lenlv();

    }


}
