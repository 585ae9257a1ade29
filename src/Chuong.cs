/*
 * Runs one animal pen. A short tap opens its food and timer panels, and trigger contacts with
 * dragged objects place an animal, feed it or harvest it. Per-pen progress lives in PlayerPrefs
 * under keys built from id and idsl, and the remaining grow time is held in timestock. Feeding
 * sets timestock and starts timeThuNuoi, which counts down once per second, refreshes the shared
 * timer UI for the selected pen and saves the time through TimeSave. A fed pen moves from idle
 * (timestock 1, bl true) to growing (bl false) to ready (timestock 0), and a harvest returns it to
 * idle.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
public class Chuong : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so if several pens exist it refers to whichever one started last.
    /// </summary>
    public static Chuong instan;
    /// <summary>
    /// id selects the animal type, and the code handles 17 and 18. id and idsl are joined as text
    /// into keys, so id 17 with idsl 2 gives "demcon172".
    /// </summary>
    public int id, idsl;
    public  SkeletonAnimation status;
    /// <summary>
    /// Seconds left in the current grow cycle: 1 means idle and waiting for food, 0 means ready to
    /// harvest, and larger values mean growing.
    /// </summary>
    public int timestock;
    /// <summary>
    /// True while the pen can be fed. It is cleared on feeding and set again on harvest.
    /// </summary>
    bool bl;
    /// <summary>
    /// Allows one harvest per cycle. Feeding sets it and a harvest clears it.
    /// </summary>
    bool check;
    int mintes;
    int second;
    /// <summary>
    /// Full cycle length used as the slider divisor. It is not assigned in this class.
    /// </summary>
    public int tgOld;
    /// <summary>
    /// Template copied for the harvest product and experience icons. Its sprite is changed before
    /// each copy is made.
    /// </summary>
    public GameObject bay;
    public string nameob;
    int slvp;
    /// <summary>
    /// World positions at press and release, compared to tell a tap from a drag.
    /// </summary>
    public Vector3 vt1,vt2;

    void Awake()
    {

        // The pen starts idle, so a tap shows the hungry text until food is given.
        timestock = 1;
        status = transform.GetChild(0).GetComponent<SkeletonAnimation>();
        // Creates the placement counter at 0 on first run, because placing an animal needs it to
        // read 0.
        if (!PlayerPrefs.HasKey("demcon"+id+idsl))
        {
            PlayerPrefs.SetInt("demcon" + id + idsl, 0);
        }
    }

    void Start()
    {
        instan = this;
       
        bl = true;
        check = true;
    }
    /// <summary>
    /// Cuts a running countdown short by clamping it to 1. The next tick of timeThuNuoi takes it to
    /// 0, which allows harvest, and the tick after that runs the finish branch. An idle or ready
    /// pen is unchanged.
    /// </summary>
    public void clickKimCuong()
    {
        if (timestock > 1)
            timestock = 1;
    }

    void OnMouseDown()
    {
        // Food stock for this pen is stored at id - 8; it is cached here for the tap display.
        slvp = PlayerPrefs.GetInt("slVatPham" + (id - 8).ToString());
        // CheckTrung is added once and then reused, and it is handed this pen's id and idsl on
        // every press.
        if (GetComponent<CheckTrung>() == null)
            gameObject.AddComponent<CheckTrung>();
        CheckTrung set = GetComponent<CheckTrung>();
        set.id = id;
        set.idSl = idsl;
        
        PlayerPrefs.SetInt("clickDiamond", 3);
        // The press position is kept for OnMouseUp to measure how far the pointer moved.
        vt1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    private void OnMouseUp()
    {
        vt2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Only a short movement counts as a tap. For example, a press at (1, 1) and a release at
        // (1.2, 1.1) are about 0.22 apart and open the panels, while a longer camera drag does
        // not.
        if (Vector3.Distance(vt1, vt2) < 0.3)
        {
            // Stops camera dragging and records this pen as the object the open panels belong to.
            TouchCamera.instan.cam = false;
            TouchCamera.instan.obGo = gameObject.name;
            TouchCamera.instan.check = true;
            Vector3 posMain = GameObject.Find("Main Camera").transform.position;
            // The food image index is id - 16, which gives 1 for pen 17 and 2 for pen 18.
            DialogLivestock.instan.imagefood(id-16);
            // The food panel with the cached stock count appears only while the pen can be fed.
            if (bl)
            {
                GameObject thucan = GameObject.Find("thucan");
                thucan.transform.position = new Vector3(posMain.x, posMain.y + 2f, 0);
                thucan.transform.GetChild(0).GetComponent<Text>().text = slvp.ToString();
                thucan.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }

            // Both idle (1) and ready (0) show the hungry label. A growing pen gets its time text
            // from timeThuNuoi instead.
            if (timestock <=1)
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    GameObject.Find("txttime").GetComponent<Text>().text = "Đói";
                }
                else
                {
                    GameObject.Find("txttime").GetComponent<Text>().text = "Hungry";
                }
            }
            // A ready pen shows PanelLiem at the camera position. Any other pen is stored as
            // clickField, so the countdown coroutine updates the Time panel for it.
            if (timestock == 0)
            {
                
                GameObject.Find("PanelLiem").transform.position = new Vector3(posMain.x,posMain.y,0);
                GameObject.Find("PanelLiem").transform.localScale = Vector3.one;
                GameObject.Find("PanelLiem").transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                PlayerPrefs.SetString("clickField", gameObject.name);

                GameObject.Find("Time").transform.GetChild(5).GetComponent<Text>().text = nameob;
                GameObject.Find("Time").transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        // Feeding needs the matching food tag, the pen to be idle (bl) and the right animal id;
        // each feeding costs 4 items, so the stored stock must be at least 4.
        if (target.tag == "cuufod" && bl && id == 17)
        {
            if (PlayerPrefs.GetInt("slVatPham" + (id - 8).ToString()) > 3)
            {
                // Hides children 3, 7, 8 and 9 and gives children 0, 4, 5 and 6 a small visible
                // scale, which is pen 17's growing look. A harvest reverses both.
                transform.GetChild(3).gameObject.SetActive(false);
                transform.GetChild(7).gameObject.SetActive(false);
                transform.GetChild(8).gameObject.SetActive(false);
                transform.GetChild(9).gameObject.SetActive(false);
                transform.GetChild(0).gameObject.transform.localScale = new Vector3(0.003f,0.003f,0.003f);
                transform.GetChild(4).gameObject.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
                transform.GetChild(5).gameObject.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
                transform.GetChild(6).gameObject.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
                // Marks this cycle as not harvested. A harvest sets the key back to 1.
                PlayerPrefs.SetInt("thuhoach" + id+idsl, 0);
                status.AnimationName = "animation";
                transform.GetChild(4).GetComponent<SkeletonAnimation>().AnimationName = "animation";
                transform.GetChild(5).GetComponent<SkeletonAnimation>().AnimationName = "animation";
                transform.GetChild(6).GetComponent<SkeletonAnimation>().AnimationName = "animation";

                // The coroutine waits a second before it reads timestock, so the 180 assigned next
                // is in place for its first tick. That is a three-minute cycle.
                StartCoroutine(timeThuNuoi());
                timestock = 180;
                // bl false blocks a second feeding until harvest, and check true allows exactly
                // one harvest.
                bl = false;
                check = true;

                PlayerPrefs.SetInt("slVatPham" + (id - 8).ToString(), PlayerPrefs.GetInt("slVatPham" + (id - 8).ToString()) - 4);
            }
            else
            {
                Language.instan.language("Không đủ thức ăn.", "Not enough food.");
            }
        }

        if (target.tag == "slimefod" && bl && id == 18)
        {
            if (PlayerPrefs.GetInt("slVatPham" + (id - 8).ToString()) > 3)
            {
                PlayerPrefs.SetInt("thuhoach" + id+idsl, 0);
                status.AnimationName = "animation";
                transform.GetChild(1).GetComponent<SkeletonAnimation>().AnimationName = "animation";
                transform.GetChild(2).GetComponent<SkeletonAnimation>().AnimationName = "animation";
                transform.GetChild(3).GetComponent<SkeletonAnimation>().AnimationName = "animation";
                transform.GetChild(4).GetComponent<SkeletonAnimation>().AnimationName = "animation";
                StartCoroutine(timeThuNuoi());
                // 240 seconds, a four-minute cycle for pen 18.
                timestock = 240;
                bl = false;
                check = true;
                PlayerPrefs.SetInt("slVatPham" + (id - 8).ToString(), PlayerPrefs.GetInt("slVatPham" + (id - 8).ToString()) - 4);
            }
            else
            {
                Language.instan.language("Không đủ thức ăn.", "Not enough food.");
            }
        }
        // Harvest needs the countdown at 0 and a cycle not yet harvested. Storage.checkSl decides
        // whether there is room.
        if (target.tag == "harvest" && timestock == 0 && check)
        {
            if (Storage.instan.checkSl())
            {
                if (id == 17)
                {
                    // Restores what feeding hid. Children 3, 7, 8 and 9 are shown, children 0, 4,
                    // 5 and 6 are scaled to zero with no animation, and child 10, shown when the
                    // countdown finished, is hidden again.
                    transform.GetChild(3).gameObject.SetActive(true);
                    transform.GetChild(7).gameObject.SetActive(true);
                    transform.GetChild(8).gameObject.SetActive(true);
                    transform.GetChild(9).gameObject.SetActive(true);
                    transform.GetChild(0).gameObject.transform.localScale = Vector3.zero;
                    transform.GetChild(4).gameObject.transform.localScale = Vector3.zero;
                    transform.GetChild(5).gameObject.transform.localScale = Vector3.zero;
                    transform.GetChild(6).gameObject.transform.localScale = Vector3.zero;
                    status.AnimationName = null;
                    transform.GetChild(4).GetComponent<SkeletonAnimation>().AnimationName = null;
                    transform.GetChild(5).GetComponent<SkeletonAnimation>().AnimationName = null;
                    transform.GetChild(6).GetComponent<SkeletonAnimation>().AnimationName = null;
                    transform.GetChild(10).gameObject.SetActive(false);
                    
                }
                if (id == 18)
                {
                    // For pen 18, stops all five animations and hides child 5, which the countdown
                    // showed when the pen became ready.
                    transform.GetChild(0).GetComponent<SkeletonAnimation>().AnimationName = null;
                    transform.GetChild(1).GetComponent<SkeletonAnimation>().AnimationName = null;
                    transform.GetChild(2).GetComponent<SkeletonAnimation>().AnimationName = null;
                    transform.GetChild(3).GetComponent<SkeletonAnimation>().AnimationName = null;
                    transform.GetChild(4).GetComponent<SkeletonAnimation>().AnimationName = null;
                    transform.GetChild(5).gameObject.SetActive(false);
                }
                // The product icon and the stock key use the same offset, id + 41, so pen 17
                // yields item 58 and pen 18 yields item 59.
                bay.GetComponent<SpriteRenderer>().sprite = SpriteIconSx.instan.item[id +41];
                Instantiate(bay, transform.position, Quaternion.identity);

                // The second copy reuses the template with the experience sprite, and its Bay
                // component gets id 2.
                bay.GetComponent<SpriteRenderer>().sprite =SpriteIconSx.instan.exp;
                GameObject exp = Instantiate(bay, transform.position, Quaternion.identity);
                exp.GetComponent<Bay>().id = 2;
                Level.instan.level(5);
                PlayerPrefs.SetInt("thuhoach" + id+idsl, 1);
                // Each harvest adds 3 of the product, so for pen 17 "slVatPham58" goes from 0 to
                // 3.
                PlayerPrefs.SetInt("slVatPham" + (id+41).ToString(), PlayerPrefs.GetInt("slVatPham" + (id+41).ToString()) + 3);
                // Back to idle: timestock 1 shows hungry again, bl allows feeding and check blocks
                // another harvest.
                timestock = 1;
                bl = true;
                check = false;
                ClickSetting.instance.amthanhthuhoach();
            }
            else
            {
                Language.instan.language("Nhà kho đầy!", "Storage is full!");
            }
        }
        // Placing a new animal applies only while the demcon counter for this pen is 0, sets it,
        // and charges 120 gold. The clone lookup may find nothing, so any exception is swallowed.
        if (target.tag == "slime" && PlayerPrefs.GetInt("demcon" + id+idsl) == 0)
        {
            // Scaling children 0 to 4 up to 0.005 makes the placed slimes appear.
            transform.GetChild(0).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            transform.GetChild(1).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            transform.GetChild(2).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            transform.GetChild(3).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            transform.GetChild(4).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            PlayerPrefs.SetInt("checkvat", 1);
            // Setting the counter to 1 makes the check above fail on any later contact, so each
            // pen takes one animal.
            PlayerPrefs.SetInt("demcon" + id + idsl, 1);
            try
            {
                CoinText.instance.coingieohat(120);
                GameObject.Find("slime(Clone)").transform.localScale = Vector3.zero;
            }
            catch { }
           
        }
        // Sheep placement shows children 3, 7, 8 and 9 instead of scaling. The charge and the
        // hiding of "sheep(Clone)" share one try, so an exception in the charge also skips the
        // hiding.
        if (target.tag == "sheep" && PlayerPrefs.GetInt("demcon" + id+idsl) == 0)
        {
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(7).gameObject.SetActive(true);
            transform.GetChild(8).gameObject.SetActive(true);
            transform.GetChild(9).gameObject.SetActive(true);
            PlayerPrefs.SetInt("checkvat", 1);
            PlayerPrefs.SetInt("demcon" + id + idsl, 1);
            try
            {
                CoinText.instance.coingieohat(120);
                GameObject.Find("sheep(Clone)").transform.localScale = Vector3.zero;
            }
            catch { }
        }

    }
    /// <summary>
    /// Counts timestock down by starting a fresh copy of itself after each one-second wait instead
    /// of looping. A tick that finds timestock already at 0 runs the finish branch and starts no
    /// new copy, which ends the chain. Every call, the last included, then refreshes the timer UI
    /// if this pen is selected and saves the time.
    /// </summary>
    public IEnumerator timeThuNuoi()
    {
        
        yield return new WaitForSeconds(1f);
        if (timestock > 0)
        {
            timestock -= 1;
            StartCoroutine(timeThuNuoi());
        }
        else
        {
            // At 0, pen 17's animals switch to "sit" and child 10 appears, while other pens play
            // "die" and show child 5. A harvest hides these again.
            if (id == 17)
            {
                status.AnimationName = "sit";
                transform.GetChild(4).GetComponent<SkeletonAnimation>().AnimationName = "sit";
                transform.GetChild(5).GetComponent<SkeletonAnimation>().AnimationName = "sit";
                transform.GetChild(6).GetComponent<SkeletonAnimation>().AnimationName = "sit";
                transform.GetChild(10).gameObject.SetActive(true);
            }                                    
            else
            {
                status.AnimationName = "die";
                transform.GetChild(1).GetComponent<SkeletonAnimation>().AnimationName = "die";
                transform.GetChild(2).GetComponent<SkeletonAnimation>().AnimationName = "die";
                transform.GetChild(3).GetComponent<SkeletonAnimation>().AnimationName = "die";
                transform.GetChild(4).GetComponent<SkeletonAnimation>().AnimationName = "die";
                transform.GetChild(5).gameObject.SetActive(true);
            }
            
        }

        // Only the pen last stored in clickField drives the shared txttime text and slider.
        if (PlayerPrefs.GetString("clickField") == gameObject.name)
        {
            // Integer division splits the seconds, so 125 gives 2 and 5, shown as "2m. 5s.".
            mintes = Mathf.FloorToInt(timestock / 60);
            second = Mathf.FloorToInt(timestock % 60);
            GameObject.Find("txttime").GetComponent<Text>().text =  mintes.ToString() + "m. " + second.ToString() + "s.";
            // The slider fills as time passes. With tgOld 180 and 45 seconds left it reads 0.75.
            GameObject.Find("Slider (1)").GetComponent<Slider>().value = 1 - (float)timestock / tgOld;
           
        }
        // Saved on every tick, so the remaining time is written once per second under this
        // object's name.
        TimeSave.instan.saveTime(gameObject.name, timestock);

        // While more than 1 second remains, the growing visuals are applied again on every tick.
        // At 1 and 0 they are left to the finish branch and to harvest.
        if (id == 17 && timestock > 1)
        {
            transform.GetChild(3).gameObject.SetActive(false);
            transform.GetChild(7).gameObject.SetActive(false);
            transform.GetChild(8).gameObject.SetActive(false);
            transform.GetChild(9).gameObject.SetActive(false);
            transform.GetChild(0).gameObject.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
            transform.GetChild(4).gameObject.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
            transform.GetChild(5).gameObject.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
            transform.GetChild(6).gameObject.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
            status.AnimationName = "animation";
            transform.GetChild(4).GetComponent<SkeletonAnimation>().AnimationName = "animation";
            transform.GetChild(5).GetComponent<SkeletonAnimation>().AnimationName = "animation";
            transform.GetChild(6).GetComponent<SkeletonAnimation>().AnimationName = "animation";

        }
        // For pen 18, scales children 0 to 4 to 0.005 and plays "animation" on each tick while
        // more than 1 second remains.
        if (id == 18 && timestock > 1)
        {
            transform.GetChild(0).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            transform.GetChild(1).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            transform.GetChild(2).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            transform.GetChild(3).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            transform.GetChild(4).transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
            transform.GetChild(0).GetComponent<SkeletonAnimation>().AnimationName = "animation";
            transform.GetChild(1).GetComponent<SkeletonAnimation>().AnimationName = "animation";
            transform.GetChild(2).GetComponent<SkeletonAnimation>().AnimationName = "animation";
            transform.GetChild(3).GetComponent<SkeletonAnimation>().AnimationName = "animation";
            transform.GetChild(4).GetComponent<SkeletonAnimation>().AnimationName = "animation";
        }
    }
}
