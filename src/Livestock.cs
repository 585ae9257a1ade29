/*
 * Runs one farm animal's feed, grow and harvest cycle, with timestock as the shared state: 1 means
 * idle and hungry, above 1 means growing, and 0 or below means ready. A collider with the matching
 * food tag spends one stored food and starts timeThuNuoi, which counts down once per second, swaps
 * visuals and saves the remaining time. A "harvest" collider then adds products and experience and
 * resets the animal to idle. Taps open the timer or harvest panel, and clickKimCuong can cut a
 * running countdown short.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Livestock : MonoBehaviour
{

    public static Livestock instan;
    /// <summary>
    /// id picks the behaviour: 3 uses an Animator and "rongfod", 0 uses the Spine child and
    /// "phuongfod"; idsl is joined with id in the "thuhoach" key to keep each animal's flag apart.
    /// </summary>
    public int id, idsl;
    public int timestock, timelon;
    public SkeletonAnimation status;
    public Animator animator;
    /// <summary>
    /// bl is true while the animal can be fed; check is true from feeding until the next harvest,
    /// so one feeding yields one harvest.
    /// </summary>
    bool bl, check;
    int mintes, second;
    public int tgOld;
    public GameObject bay;
    public string nameob;
    int slvp;
    Vector3 vt1, vt2;
    public Sprite chim1, chim2, chim3;

    private void Awake()
    {

        // Starts idle, which also keeps the harvest test (timestock <= 0) from passing before the
        // first feeding.
        timestock = 1;
        if (id == 3)
        {
            animator = GetComponent<Animator>();
             
        }
        else
        {
            status = transform.GetChild(0).GetComponent<SkeletonAnimation>();
        }
    
    }
    void Start()
    {
        instan = this;
        bl = true;
        check = true;
    }
    /// <summary>
    /// Only acts while growing. Setting 1 leaves the running timeThuNuoi one tick from the end: 87
    /// becomes 1, the next tick drops it to 0, shows the ready state and ends the countdown.
    /// </summary>
    public void clickKimCuong() {
        if (timestock > 1)
        {
            timestock = 1;
        }
    }
    private void OnMouseDown()
    {
        if (GetComponent<CheckTrung>() == null)
            gameObject.AddComponent<CheckTrung>();
        CheckTrung ch = GetComponent<CheckTrung>();
        ch.id = id;
        ch.idSl = idsl;
        PlayerPrefs.SetInt("clickDiamond", 2);
        vt1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);

    }
    private void OnMouseUp()
    {
        vt2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Press and release less than 0.1 world units apart count as a tap; a longer move is a
        // drag and opens nothing.
        if (Vector3.Distance(vt1, vt2) < 0.1)
        {
            TouchCamera.instan.cam = false;
            TouchCamera.instan.obGo = gameObject.name;
            TouchCamera.instan.check = true;
            // The camera position places the harvest panel and the food icon.
            Vector3 posMain = GameObject.Find("Main Camera").transform.position;
            // Food stock lives under "slVatPham" plus id+8, so id 0 reads "slVatPham8" and id 3
            // reads "slVatPham11".
            slvp = PlayerPrefs.GetInt("slVatPham" + (id + 8).ToString());
            if (id == 3) {
                DialogLivestock.instan.imagefood(3);
            }
            else
                DialogLivestock.instan.imagefood(id);
            if (timestock <= 1) {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    GameObject.Find("txttime").GetComponent<Text>().text = "Đói";
                }
                else
                {
                    GameObject.Find("txttime").GetComponent<Text>().text = "Hungry";
                }
                }
            // Growing or idle animals open the timer panel and become "clickField", which lets
            // timeThuNuoi update that panel; ready animals open PanelLiem at the camera instead.
            if (timestock > 0)
            {
                PlayerPrefs.SetString("clickField", gameObject.name);
                GameObject.Find("Time").transform.GetChild(5).GetComponent<Text>().text = nameob;
                
                GameObject.Find("Time").transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

            }
            else
            {
                GameObject.Find("PanelLiem").transform.position = new Vector3(posMain.x, posMain.y, 0);
                GameObject.Find("PanelLiem").transform.localScale = Vector3.one;
                GameObject.Find("PanelLiem").transform.GetChild(1).gameObject.SetActive(true);
            }
            
            // The food icon appears only while the animal can be fed, 2 units above the camera,
            // labelled with the stock count.
            if (bl)
            {
                GameObject thucan = GameObject.Find("thucan");
                thucan.transform.position = new Vector3(posMain.x, posMain.y + 2, 0);
                thucan.transform.GetChild(0).GetComponent<Text>().text = slvp.ToString();
                thucan.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
        }
        
    }
    /// <summary>
    /// Shows three sprites on child 1 at 0.1 s each, then hides it and restores child 0's scale,
    /// undoing what harvest did to both children.
    /// </summary>
    IEnumerator chiman() {
        transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sprite = chim3;
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sprite = chim2;
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sprite = chim1;
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(0).gameObject.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
    }
 
    private void OnTriggerEnter2D(Collider2D target)
    {
        // Feeding needs the matching tag, an idle animal and the matching id; other ids are never
        // fed here.
        if (target.tag == "phuongfod" && bl && id == 0)
        {
            if (PlayerPrefs.GetInt("slVatPham" + (id + 8).ToString()) > 0)
            {
                StartCoroutine(chiman());
                PlayerPrefs.SetInt("thuhoach" + id.ToString() + idsl.ToString(), 0);
                status.AnimationName = "animation";
                // Started before timestock is set, but the coroutine waits a second before its
                // first read, so it sees 120.
                StartCoroutine(timeThuNuoi());
                timestock = 120;
                timelon = 120;
                bl = false;
                check = true;
                PlayerPrefs.SetInt("slVatPham" + (id + 8).ToString(), PlayerPrefs.GetInt("slVatPham" + (id + 8).ToString()) - 1);
            }
            else {
                Language.instan.language("Không đủ thức ăn.", "Not enough food.");
            }
            
        }
        if (target.tag == "rongfod" && bl && id == 3)
        {
            if (PlayerPrefs.GetInt("slVatPham" + (id + 8).ToString()) > 0)
            {
                PlayerPrefs.SetInt("thuhoach" + id.ToString() + idsl.ToString(), 0);
                animator.SetBool("dragon2", true);
                StartCoroutine(timeThuNuoi());
                timestock = 200;
                timelon = 200;
                bl = false;
                check = true;
                PlayerPrefs.SetInt("slVatPham" + (id + 8).ToString(), PlayerPrefs.GetInt("slVatPham" + (id + 8).ToString()) - 1);
            }
            else {
                Language.instan.language("Không đủ thức ăn.", "Not enough food.");
            }
        
        }
        // Storage.instan.checkSl gates the whole harvest; when it fails nothing changes and only
        // the full-storage message shows.
        if (target.tag == "harvest" && timestock <=0 && check) {
            if (Storage.instan.checkSl())
            {
                // Instantiate copies bay as it is at that moment, so its sprite is set before each
                // copy: the product icon at item index id+57, then the experience icon for a copy
                // marked with Bay id 2.
                bay.GetComponent<SpriteRenderer>().sprite = SpriteIconSx.instan.item[id + 57];
                GameObject sanpham = Instantiate(bay, transform.position, Quaternion.identity);
                sanpham.transform.localScale = new Vector2(0.5f, 0.5f);
                bay.GetComponent<SpriteRenderer>().sprite = SpriteIconSx.instan.exp;
                GameObject exp = Instantiate(bay, transform.position, Quaternion.identity);
                exp.GetComponent<Bay>().id = 2;
                Level.instan.level(5);
                // Adds 2 to the product count under id+57, e.g. "slVatPham57" for id 0.
                PlayerPrefs.SetInt("slVatPham" + (id + 57).ToString(), PlayerPrefs.GetInt("slVatPham" + (id + 57).ToString()) + 2);
                PlayerPrefs.SetInt("thuhoach" + id.ToString() + idsl.ToString(), 1);
                if (id == 3)
                {
                    animator.SetBool("dragon1",true);
                    animator.SetBool("dragon4", false);                    
                }
                else {
                    status.AnimationName = null;
                    transform.GetChild(2).gameObject.SetActive(false);
                }
                timestock =1;
                bl = true;
                check = false;
                // For id 0, chiman at feeding and the growing ticks reverse this.
                transform.GetChild(0).gameObject.transform.localScale = Vector3.zero;
                transform.GetChild(1).gameObject.SetActive(true);
                ClickSetting.instance.amthanhthuhoach();
            }
            else {
                Language.instan.language("Nhà kho đầy!", "Storage is full!");
            }
        }
    }
    /// <summary>
    /// Each run waits a second, decrements, updates visuals and saved time, then starts a fresh run
    /// while time remains, so the chain ends on the tick that reaches 0.
    /// </summary>
    public IEnumerator timeThuNuoi()
    {
        yield return new WaitForSeconds(1f);
        timestock--;
        if (timestock > 1 && id == 0)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).gameObject.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
        }
        // The dragon's first tick moves the Animator from dragon2 to dragon3; reaching 0 moves it
        // to dragon4.
        if (id == 3 && timestock > 1) {
            animator.SetBool("dragon3", true);
            animator.SetBool("dragon2", false);
        }
        if (id == 3)
        {
            if (timestock < 1)
            {
                animator.SetBool("dragon4", true);
                animator.SetBool("dragon3", false);
            }
        }
        else
        if (timestock < 1)
        {
            transform.GetChild(2).gameObject.SetActive(true);           
            
        }
        if (PlayerPrefs.GetString("clickField") == gameObject.name)
        {
            
            // timestock is an int, so /60 and %60 already give whole minutes and seconds: 125
            // shows "2m. 5s.".
            mintes = Mathf.FloorToInt(timestock / 60);
            second = Mathf.FloorToInt(timestock % 60);
            GameObject.Find("txttime").GetComponent<Text>().text = mintes.ToString() + "m. " + second.ToString() +"s.";
            // tgOld should match the fed grow time; the fill rises toward 1 as time runs out, e.g.
            // tgOld 120 with 30 left gives 0.75.
            GameObject.Find("Slider (1)").GetComponent<Slider>().value = 1 - (float)timestock / tgOld;
        }
        // Saved every tick under this object's name so the remaining time persists.
        TimeSave.instan.saveTime(gameObject.name, timestock);
        if (timestock > 0)
        {
            
            StartCoroutine(timeThuNuoi());
        }
    }
    
}
