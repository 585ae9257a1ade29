/*
 * Opens a storage panel when this object is tapped and fills it with item cells read from
 * PlayerPrefs. A tap picks a header sprite by language and clears old cells. It then totals the
 * item counts with tong1 and shows that total against the stored maximum as text and on a slider.
 * The riu, dragon and thuoc buttons rebuild the list from fixed index ranges through createListNS.
 * checkSl tells callers whether the stored total plus two stays within the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class Storage : MonoBehaviour
{
    public static Storage instan;
    public GameObject storage;
    public GameObject[] ob;
    public GameObject slider;
    public Text txtsl;
    public Text txtMax;
    public GameObject itemNS;
    public Transform cotainerParent;
    public Sprite sprdialog;
    public Sprite imgnhakho;
    public GameObject imgchange;
    public GameObject imgnenden;
    private int tong = 0;
    public bool bl = false;
    public Vector3 vt1;
    public Vector3 vt2;
    void Start ()
    {
        instan = this;
        // Defaults are written only when the keys are missing: a total of 0 and a maximum of 50.
        if (!PlayerPrefs.HasKey("slkho"))
        {
            PlayerPrefs.SetInt("slkho",0);
        }
        if (!PlayerPrefs.HasKey("slkhoMax"))
        {
            PlayerPrefs.SetInt("slkhoMax", 50);
        }
    }

    void OnMouseDown()
    {
        vt1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    void OnMouseUp()
    {
        vt2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A release 0.05 world units or more from the press counts as a drag and opens nothing.
        if (Vector3.Distance(vt1,vt2) < 0.05f)
        {

            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                imgchange.GetComponent<UnityEngine.UI.Image>().sprite = imgnhakho;
            }

            else
            {
                imgchange.GetComponent<UnityEngine.UI.Image>().sprite = sprdialog;
            }
            // Old cells are cleared first, as the category buttons do.
            CreateScrollRect.instance.deleteitemNongSanPanel();
            int max = PlayerPrefs.GetInt("slkhoMax");
            storage.transform.localScale = Vector3.one;
            imgnenden.SetActive(true);
            ob[0].SetActive(true);
            ob[1].SetActive(true);
            ob[2].SetActive(true);
            // tong1 must run before txtsl and the slider are set, because it recomputes tong and
            // stores it as slkho.
            tong1();
            txtMax.text = max.ToString();
            txtsl.text = tong.ToString();
            // The float cast keeps the ratio fractional: 30 stored with a maximum of 50 gives 0.6.
            slider.GetComponent<Slider>().value = (float)tong / max;
            GameObject.Find("Storage").transform.localScale = Vector3.one;
            TouchCamera.instan.cam = false;
            TouchCamera.instan.obGo = gameObject.name;
            TouchCamera.instan.check = true;

        }
    }
    public void riu()
    {
        CreateScrollRect.instance.deleteitemNongSanPanel();
        // Ranges are inclusive, so this lists items 12 through 15.
        createListNS(12, 15);
    }
    public void dragon()
    {
        CreateScrollRect.instance.deleteitemNongSanPanel();
        createListNS(8,11);
        createListNS(57,60);
    }
    public void thuoc()
    {
        CreateScrollRect.instance.deleteitemNongSanPanel();
        createListNS(0,7);
        createListNS(16,56);
        createListNS(61,63);
    }
    /// <summary>
    /// Walks indices i to j inclusive and adds one half-scale cell for each item whose slVatPham
    /// count is positive. The index also picks the sprite in SpriteIconSx.item. Zero or missing
    /// counts add nothing, and i greater than j adds nothing.
    /// </summary>
    public void createListNS(int i,int j)
    {
        while (i <= j)
        {
            int gt = PlayerPrefs.GetInt("slVatPham" + i);
            if (gt > 0)
            {
                GameObject g = Instantiate(itemNS);
                g.GetComponent<Image>().sprite = SpriteIconSx.instan.item[i];
                g.transform.GetChild(0).GetComponent<Text>().text = gt.ToString();
                g.transform.SetParent(cotainerParent);
                g.transform.localScale = new Vector3(0.5f, 0.5f,0f);
            }
            i++;
        }
    }
    public void tong1()
    {
        tong = 0;
        // Sums positive counts over indices 0 to 63 and skips negative ones. slkho is rewritten on
        // each pass, so the full sum is what remains after the loop.
        for (int i = 0; i < 64; i++)
        {
            int gt = PlayerPrefs.GetInt("slVatPham" + i);
            if (gt > 0)
            {
                tong = tong + gt;
            }
            PlayerPrefs.SetInt("slkho",tong);
        }
    }
    public bool checkSl()
    {
        bl = false;
        // With a maximum of 50, a stored 48 passes (48 + 2 = 50) and 49 fails.
        if (PlayerPrefs.GetInt("slkho") + 2 <= PlayerPrefs.GetInt("slkhoMax"))
        {
            bl = true;
        }
        return bl;
    }
}
