/*
 * A farm plot that is planted when a seed object overlaps it and harvested when a harvest-tagged
 * object overlaps it. Planting checks the coin balance, then seed sets the grow time and starts
 * timeTree, a self-restarting one-second countdown that swaps growth sprites, updates the shared
 * time dialog and saves the remaining time. Harvest adds stock, spawns reward objects, grants
 * level progress and clears the sprite so the plot can be planted again. A short tap opens the
 * seed panel, the countdown dialog or PanelLiem, depending on the plot's state. Plots share state
 * through PlayerPrefs keys such as "clickField", "blhd" and "idTree" plus the plot's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Filed : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start by every Filed, so with several plots it holds whichever one ran Start
    /// last.
    /// </summary>
    public static Filed instance;
    /// <summary>
    /// Crop index, 0 to 5. It indexes namehatg, spr and the HatGiong sprite arrays, and seed uses
    /// it to pick the grow time.
    /// </summary>
    public int iDTree;
    public SpriteRenderer sprite;
    /// <summary>
    /// timeFeild is the seconds left and counts down once per tick. timelon is the full grow time,
    /// and the sprite-stage thresholds are derived from it.
    /// </summary>
    public int timeFeild, timelon;
    /// <summary>
    /// The grow time at planting. It is the denominator of the progress slider, so it must be
    /// nonzero before timeTree updates the slider.
    /// </summary>
    private int tgOld;
    private int sl;
    public GameObject PanelGieoHat;
    public GameObject timeDialog;
    public GameObject slider;
    public Text txtTime;
    private int mintes;
    private int second;
    public float speed;
    public GameObject camera1;
    GameObject ob;
    public GameObject anim;
    public Sprite[] spr;
    public GameObject bay;
    public Text nameob;
    /// <summary>
    /// Display names indexed by iDTree, shown in the countdown dialog.
    /// </summary>
    string[] namehatg;
    bool blhd;
    public GameObject btshop;
    public Text txtAnim;
	/// <summary>
	/// World positions at press and release, compared in OnMouseUp to tell a tap from a drag.
	/// </summary>
	public Vector3 vt1, vt2;
    private void Awake()
    {
        // GameObject.Find returns only active objects, so ShopBtn must be active when Awake runs.
        btshop = GameObject.Find("ShopBtn").transform.GetChild(0).gameObject;
    }
    private void Start()
    {
        blhd = false;
        instance = this;
        namehatg = new string[] { "Black bean", "Flower", "Madrake", "Rellily", "Wheat", "Red cap" };
         

        // When "duynhat" is 1, only the plot named Odat0 shows its child 3, turns off camera touch
        // and sets "blhd" to 1. Taps and plantings then read that key.
        if(PlayerPrefs.GetInt("duynhat") == 1&& this.gameObject.name == "Odat0")
        {
            TouchCamera.instan.cam = false;
            transform.GetChild(3).gameObject.SetActive(true);
            PlayerPrefs.SetInt("blhd", 1);
        }


    }
    /// <summary>
    /// Sets the remaining time to 1 rather than 0, so the next timeTree tick brings it to 0, shows
    /// the ripe sprite and ends the chain. For example, 250 becomes 1 and then 0 one tick later.
    /// Harvest already accepts 1. Values of 1 or less are left unchanged.
    /// </summary>
    public void clickKimCuong()
    {
        if (timeFeild > 1)
        {
            timeFeild = 1;
        }
    }
    
    private void OnMouseDown()
    {
        // The last pressed plot's name decides which plot's countdown timeTree writes into the
        // shared txtTime and slider.
        PlayerPrefs.SetString("clickField", this.gameObject.name);
        vt1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    private void OnMouseUp()
    {
        vt2 =Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Only a release within 0.05 world units of the press counts as a tap, so dragging the
        // view does not open a panel.
        if (Vector3.Distance(vt1, vt2) < 0.05f)
        {
            Vector2 a = new Vector2(1.5f, 1.5f);
            PlayerPrefs.SetInt("clickDiamond", 1);
            TouchCamera.instan.cam = false;
            if (!PlayerPrefs.HasKey("blhd"))
            {
                TouchCamera.instan.obGo = this.gameObject.name;
                TouchCamera.instan.check = true;
            }
            // The branches depend on state: an empty plot opens the seed panel, a ripe plot opens
            // PanelLiem, and a growing plot opens the time dialog.
            if (sprite.sprite == null)
            {
                PanelGieoHat.transform.localScale = a;

                // While "blhd" is 1, this shows the seed panel's child 4 and hides the Odat0
                // marker that Start enabled.
                if (PlayerPrefs.GetInt("blhd") == 1)
                {
                    PanelGieoHat.transform.GetChild(4).gameObject.SetActive(true);
                    GameObject.Find("Odat0").transform.GetChild(3).gameObject.SetActive(false);
                }

            }
            if (timeFeild <= 0 && sprite.sprite != null)
            {

                // Moves the panel to the camera's x and y but keeps the panel's own z.
                Vector3 vec3 = GameObject.Find("Main Camera").transform.position;
                vec3.z = GameObject.Find("PanelLiem").transform.position.z;
                GameObject.Find("PanelLiem").transform.position = vec3;
                GameObject.Find("PanelLiem").transform.localScale = Vector3.one;
                GameObject.Find("PanelLiem").transform.GetChild(1).gameObject.SetActive(true);
            }
            if (timeFeild > 0 && sprite.sprite != null)
            {
                nameob.text = namehatg[iDTree];
                timeDialog.transform.localScale = a;
            }
        }

    }
    public void OnTriggerEnter2D(Collider2D target) {


        // Planting needs an empty plot and "cointText" minus the cost to be at least 0. For
        // example, 20 coins with a cost of 15 passes, but a cost of 25 shows the not-enough-money
        // message.
        if(target.tag == "HatGiong"&&sprite.sprite == null)
        {
            if (PlayerPrefs.GetInt("cointText") - IdTree.instance.coin >=0)
            {
                anim.GetComponent<SpriteRenderer>().sprite = spr[IdTree.instance.id];
                StartCoroutine(anim1());
                seed(IdTree.instance.id);
                // Deleting "blhd" here makes the HasKey check in OnMouseUp pass again on later
                // taps.
                if (PlayerPrefs.GetInt("blhd") == 1)
                {
                    PanelGieoHat.transform.GetChild(4).gameObject.SetActive(false);
                    btshop.SetActive(true);
                    PlayerPrefs.DeleteKey("blhd");
                }
                // Runs after seed has set iDTree, so the argument is iDTree plus 5: crop 0 gives 5
                // and crop 5 gives 10.
                if (iDTree == 0)
                {
                    CoinText.instance.coingieohat(5);
                }
                if (iDTree == 1)
                {
                    CoinText.instance.coingieohat(6);
                }
                if (iDTree == 2)
                {
                    CoinText.instance.coingieohat(7);
                }
                if (iDTree == 3)
                {
                    CoinText.instance.coingieohat(8);
                }
                if (iDTree == 4)
                {
                    CoinText.instance.coingieohat(9);
                }
                if (iDTree == 5)
                {
                    CoinText.instance.coingieohat(10);
                }

            }
            else {
                Language.instan.language("Bạn không đủ tiền mua!", "You have not enought money");
            }
           
        }
		// Harvest is accepted at 1 second left, one tick before the ripe sprite shows at 0, as
		// long as something is planted.
		if (target.tag == "harvest" && timeFeild <= 1 && sprite.sprite != null)
        {
            // Stock rises by 2 only if the total stays within the maximum. For example, 48 of 50
            // becomes 50, while 49 shows the storage-full message.
            if (PlayerPrefs.GetInt("slLuongThuc") + 2 <= PlayerPrefs.GetInt("slLuongThucMax") )
            {
                // The per-crop count and the overall total both rise by 2.
                PlayerPrefs.SetInt("slNongSan" + iDTree.ToString(), PlayerPrefs.GetInt("slNongSan" + iDTree.ToString()) + 2);
                PlayerPrefs.SetInt("slLuongThuc", PlayerPrefs.GetInt("slLuongThuc") + 2);
                GameObject.Find("PanelLiem").transform.localScale = Vector3.zero;
                transform.GetChild(2).gameObject.SetActive(true);
                PlayerPrefs.DeleteKey("idTree" + this.gameObject.name);
                // Set to 1 rather than 0, so the plot no longer counts as ripe once the sprite is
                // cleared; the timer chain still running after a harvest at 1 second left is ended.
                timeFeild = 1;
                // Stops the timeTree chain and, if it is still running, the anim1 coroutine.
                StopAllCoroutines();
                // One bay object is reused. Its sprite is swapped before each Instantiate, so the
                // produce copy gets the crop sprite with id 1 and the exp copy gets the exp icon
                // with id 2.
                bay.GetComponent<SpriteRenderer>().sprite = spr[iDTree];
                GameObject nongsan = Instantiate(bay, transform.position, Quaternion.identity);
                nongsan.GetComponent<Bay>().id = 1;




                bay.GetComponent<SpriteRenderer>().sprite = SpriteIconSx.instan.exp;
                GameObject exp = Instantiate(bay, transform.position, Quaternion.identity);
                exp.GetComponent<Bay>().id = 2;


                sprite.sprite = null;

                // phan trao thuong
                if (iDTree == 0)
                {

                    // Level progress is iDTree plus 4: crop 0 gives 4 and crop 5 gives 9.
                    Level.instan.level(4);

                   
                   
                }
                if (iDTree == 1)
                {
                    Level.instan.level(5);

                   
                    
                }
                if (iDTree == 2)
                {
                    Level.instan.level(6);

                   

                }
                if (iDTree == 3)
                {
                    Level.instan.level(7);

                   
                 

                }
                if (iDTree == 4)
                {

                    Level.instan.level(8);

                   
                    

                }
                if (iDTree == 5)
                {
                    Level.instan.level(9);

                    

                }
                ClickSetting.instance.amthanhthuhoach();
            }
            else
            {
                Language.instan.language("Nhà chứa đầy!", "Storage full!");
            }
            
		}
        

    }
    /// <summary>
    /// Shows the planting animation for 1.3 seconds while the countdown runs alongside it.
    /// </summary>
    IEnumerator anim1() {
        anim.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        anim.SetActive(false);
    }
      
    /// <summary>
    /// Ids 0 to 5 map to grow times of 90, 240, 300, 360, 420 and 480 seconds. Any other id keeps
    /// the previous timeFeild.
    /// </summary>
    public void seed(int id) {
        iDTree = id;
        if (id == 0)
        {
            sl = 3;
            timeFeild = 90;
            timelon = 90;

        }
        if (id == 1)
        {
            sl = 3;
            timeFeild = 240;
            timelon = 240;
        }
        if (id == 2)
        {
            sl = 3;
            timeFeild = 300;
            timelon = 300;
        }
        if (id == 3)
        {
            sl = 3;
            timeFeild = 360;
            timelon = 360;
        }
        if (id == 4)
        {
            sl = 3;
            timeFeild = 420;
            timelon = 420;
        }
        if (id == 5)
        {
            sl = 3;
            timeFeild = 480;
            timelon = 480;
        }
        tgOld = timeFeild;
        sprite.sprite = HatGiong.instance.cay1[iDTree];

        StartCoroutine(timeTree());
        PlayerPrefs.SetInt("idTree" + this.gameObject.name, iDTree);
    }
    /// <summary>
    /// One tick per second; each tick starts the next instead of looping. Stages use integer
    /// division: with timelon 90, the stage-2 sprite appears at 45, stage 3 at 30 and the ripe
    /// sprite at 0. The checks test equality, so a stage is skipped if the countdown jumps past it,
    /// as clickKimCuong does.
    /// </summary>
    public IEnumerator timeTree()
    {

        yield return new WaitForSeconds(1);
        timeFeild--;
        if(timeFeild <= 0)
        {
            sprite.sprite = HatGiong.instance.cay4[iDTree];
        }
        if (timeFeild == timelon / 3)
        {
            sprite.sprite = HatGiong.instance.cay3[iDTree];
        }
        if (timeFeild == timelon / 2)
        {
            sprite.sprite = HatGiong.instance.cay2[iDTree];
        }
        if (PlayerPrefs.GetString("clickField") == this.gameObject.name) {
            // For example, 125 seconds left gives "2m. 5s." and a slider value of 1 - 125/240,
            // about 0.48, for a 240-second crop.
            mintes = Mathf.FloorToInt(timeFeild / 60);
            second = Mathf.FloorToInt(timeFeild % 60);
            txtTime.text = mintes.ToString() + "m. " + second.ToString() + "s.";
            slider.GetComponent<Slider>().value = 1 - (float)timeFeild / tgOld;
        }
        // This check does not look at clickField, so any plot reaching 0 writes the harvest label
        // into the shared txtTime.
        if (timeFeild < 1)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                txtTime.text = "Thu hoạch";
            }
            else {
                txtTime.text = "Harvest";
            }
             
        }
        // Saves the remaining time on every tick, including the final 0.
        TimeSave.instan.saveTime(this.gameObject.name, timeFeild);
        if (timeFeild>0)
        {
            StartCoroutine(timeTree());
        }
       
    }
    

        
}
