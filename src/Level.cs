/*
 * Tracks the player's experience and level in PlayerPrefs and mirrors them in a slider and two
 * labels. level adds gained experience to the lifetime total and the current bar, and upLevel
 * compares the bar with the current level's threshold. When the threshold is reached, config
 * stores the next level and its threshold, subtracts the old threshold and raises two storage caps
 * by 20. Start writes first-run defaults (level 1, bar 0 of 50) before showing the stored values.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    //bja,hop,tu,ca
    public Slider slider;//gans trong unity
    public static Level instan;
    public Text textlv;
    public Text hienlevel;
    public GameObject audioLevel;
    public GameObject dialogUpLevel;
    public GameObject imgden;
    public int tongkinhnghiem;

    private void Awake()
    {


        // Seeded with 0 only when the key is absent.
        if (!PlayerPrefs.HasKey("chayquangcao"))
        {
            PlayerPrefs.SetInt("chayquangcao", 0);
        }
    }
    void Start()
    {

        if (!PlayerPrefs.HasKey("maxvalue"))
        {
            PlayerPrefs.SetInt("maxvalue", 50);
        }
        if (!PlayerPrefs.HasKey("level"))
        {
            PlayerPrefs.SetString("level", "1");
        }
        if (!PlayerPrefs.HasKey("expvalue"))
        {
            PlayerPrefs.SetInt("expvalue", 0);
        }

        instan = this;
        slider.maxValue = PlayerPrefs.GetInt("maxvalue");
        textlv.text = PlayerPrefs.GetString("level");
        slider.value = PlayerPrefs.GetInt("expvalue");
        hienlevel.text = slider.value + "/" + slider.maxValue;
    }

    //Up lever
    public void upLevel(int exp)
    {   
        // The level is read once before any branch runs, so the branches that test _level raise it
        // by at most one step per call, even when exp covers several thresholds; the excess stays
        // in expvalue.
        string _level= PlayerPrefs.GetString("level");
        // Only this first step sets bl to 1. It tests the label, which Start and level keep equal
        // to the stored level.
        if (exp >= 50 && textlv.text == "1")
        {
            config("2",78,50);
            PlayerPrefs.SetInt("bl", 1);
        }

        if (exp >= 78 && _level == "2")
        {
            config("3",120,78);
        }
        if (exp >= 120 && _level == "3")
        {
            config("4", 200,120);
        }
        if (exp >= 200 && _level == "4")
        {
            config("5", 300,200);
        }

        if (exp >= 300 && _level == "5")
        {
            config("6",420,300);
        }
        if (exp >= 420 && _level == "6")
        {
            config("7", 540,420);
        }

        if (_level == "7" && exp >= 540)
        {
            config("8", 640,540);
        }
        if (_level == "8"&& exp >= 640)
        {
            config("9",760,640);
        }
        if (_level == "9" && exp >= 760)
        {
            config("10",900,760);
        }

        if (_level == "10" && exp >= 900)
        {
            config("11",1050,900);
        }
        if (_level == "11" && exp >= 1050)
        {
            config("12",1200,1050);
        }


        if (_level == "12" && exp >= 1200)
        {
            config("13",1340,1200);
        }
        if (_level == "13" && exp >= 1340)
        {
            config("14",1470,1340);
        }

        if (_level == "14" && exp >= 1470)
        {
            config("15",1600,1470);
        }

        if (_level == "15" && exp >= 1600)
        {
            config("16",1780,1600);
        }

        if (_level == "16" && exp >= 1780)
        {
            config("17",1970,1780);
        }

        if (_level == "17" && exp >= 1970)
        {
            config("18",2100,1970);
        }


        if (_level == "18" && exp >= 2100)
        {
            config("19",2260,2100);
        }

        if (_level == "19" && exp >= 2260)
        {
            config("20",2450,2260);
        }

        if (_level == "20" && exp >= 2450)
        {
            config("21",2590,2450);
        }

        if (_level == "21" && exp >= 2590)
        {
            config("22",2770,2590);
        }

        if (_level == "22" && exp >= 2770)
        {
            config("23", 2920,2770);
        }

        if (_level == "23" && exp >= 2920)
        {
            config("24",3120,2920);
        }

        if (_level == "24" && exp >= 3120)
        {
            config("25", 3280,3120);
        }

        if (_level == "25" && exp >= 3280)
        {
            config("26", 3420,3280);
        }

        if (_level == "26" && exp >= 3420)
        {
            config("27",3580,3420);
        }

        if (_level == "27" && exp >= 3580)
        {
            config("28",3800,3580);
        }

        if (_level == "28" && exp >= 3800)
        {
            config("29",4100,3800);
        }

        if (_level == "29" && exp >= 4100)
        {
            config("30",4400,4100);
        }

        if (_level == "30" && exp >= 4400)
        {
            config("31",4740,4400);
        }

        if (_level == "31" && exp >= 4740)
        {
            config("32",4930,4740);
        }

        if (_level == "32" && exp >= 4930)
        {
            config("33",5200,4930);
        }

        if (_level == "33" && exp >= 5200)
        {
            config("34",5400,5200);
        }

        if (_level == "34" && exp >= 5400)
        {
            config("35",5650,5400);
        }


        if (_level == "35" && exp >= 5650)
        {
            config("36",5830,5650);
        }

        if (_level == "36" && exp >= 5830)
        {
            config("37",6000,5830);
        }

        if (_level == "37" && exp >= 6000)
        {
            config("38",6300,6000);
        }

        if (_level == "38" && exp >= 6300)
        {
            config("39",6630,6300);
        }

        if (_level == "39" && exp >= 6630)
        {
            // Level 40 is the last step; beyond it no branch matches, and experience keeps adding
            // to expvalue.
            config("40", 7000, 6630);
        }
        // Called after every check, whether or not the level changed.
        SaveGame.instance.openFiled();
    }

    /// <summary>
    /// Each step passes as expOld the threshold that the previous step set, so the bar keeps only
    /// the overflow. Example: at level 1 with 55 experience, the step to level 2 sets maxvalue to
    /// 78 and leaves 5.
    /// </summary>
    private void config(string lvNew,int expNew,int expOld)
    {
        setExp(expNew,lvNew);
        // Reads expvalue back from storage, so the caller must have saved the new total first, as
        // level does.
        PlayerPrefs.SetInt("expvalue", PlayerPrefs.GetInt("expvalue") - expOld);
        PlayerPrefs.SetInt("slkhoMax", PlayerPrefs.GetInt("slkhoMax") + 20);
        PlayerPrefs.SetInt("slLuongThucMax", PlayerPrefs.GetInt("slLuongThucMax") + 20);
    }

    void setExp(int j,string lv)
    {
        PlayerPrefs.SetString("level",lv);
        PlayerPrefs.SetInt("maxvalue",j);
       
    }

    //cap nhat kinh nghiem
    public void level(int exp)
    {
        // This lifetime total is only ever increased here, and IconSanX reads it to remove its
        // locks.
        PlayerPrefs.SetInt("tongkinhnghiem", PlayerPrefs.GetInt("tongkinhnghiem")+exp);
        int a = PlayerPrefs.GetInt("expvalue");
        a = a + exp;
        PlayerPrefs.SetInt("expvalue", a);
        upLevel(a);
        // Refreshed after upLevel so the slider and labels show the possibly lowered bar and the
        // new threshold.
        slider.maxValue = PlayerPrefs.GetInt("maxvalue");//kinh nghiem
        textlv.text = PlayerPrefs.GetString("level");//level
        slider.value = PlayerPrefs.GetInt("expvalue");//kinh nghiem sau khi up
        hienlevel.text = slider.value + "/" + slider.maxValue;
    }
}
