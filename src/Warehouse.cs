/*
 * Seeds two saved counters on start, then treats a press and release on this object with almost no
 * pointer movement as a tap that opens the storage panel. On a tap it empties the panel's list and
 * refills it with each of six saved produce counts above zero, summing them. It shows the total,
 * the cap and the fill ratio on a slider, then tells TouchCamera to stop camera control and
 * records this object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Warehouse : MonoBehaviour
{
    public GameObject storage;
    public Sprite spr;
    public Sprite imgkhochua;

    public GameObject[] ob;
    public GameObject slider;
    public Text txtsl;
    public Text txtMax;

    public GameObject imgden;
    /// <summary>
    /// Pointer world positions at press and at release, compared to tell a tap from a drag.
    /// </summary>
    public Vector3 vt1;
    public Vector3 vt2;
    void Start()
    {
        // The cap defaults to 50 only the first time, so a saved cap is never reset.
        if (!PlayerPrefs.HasKey("slLuongThuc"))
        {
            PlayerPrefs.SetInt("slLuongThuc", 0);
        }
        if (!PlayerPrefs.HasKey("slLuongThucMax"))
        {
            PlayerPrefs.SetInt("slLuongThucMax", 50);
        }
    }
    void OnMouseDown()
    {
        vt1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    void OnMouseUp()
    {
        vt2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Only a movement under 0.05 world units counts as a tap; drags fall through and do
        // nothing.
        if (Vector3.Distance(vt1, vt2) < 0.05)
        {
            CreateScrollRect.instance.deleteitemNongSanPanel();
            int Max = PlayerPrefs.GetInt("slLuongThucMax");
            int TongSoLuong = 0;
            imgden.SetActive(true);
            storage.transform.localScale = Vector3.one;
            // The header sprite is picked by system language.
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                storage.transform.GetChild(2).GetComponent<Image>().sprite = imgkhochua;
            }
            else
            {
                storage.transform.GetChild(2).GetComponent<Image>().sprite = spr;
            }
            ob[0].SetActive(false);
            ob[1].SetActive(false);
            ob[2].SetActive(false);
            // The saved total is rewritten only while summing positive counts, so if every count
            // is zero it keeps its old value.
            for (int i = 0; i < 6; i++)
            {
                int sln = PlayerPrefs.GetInt("slNongSan" + i.ToString());
                if (sln > 0)
                {
                    CreateScrollRect.instance.createListNS(i, sln);
                    TongSoLuong += sln;
                    PlayerPrefs.SetInt("slLuongThuc", TongSoLuong);
                }
            }
            txtMax.text = Max.ToString();
            txtsl.text = TongSoLuong.ToString();
            // The float cast avoids integer division: counts 10 and 5 under the default cap give
            // 15 / 50 = 0.3.
            slider.GetComponent<Slider>().value = (float)TongSoLuong / Max;
            GameObject.Find("Storage").transform.localScale = Vector3.one;
            TouchCamera.instan.cam = false;
            TouchCamera.instan.obGo = gameObject.name;
            TouchCamera.instan.check = true;
        }
    }
}
