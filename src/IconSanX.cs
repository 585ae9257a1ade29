/*
 * Makes an icon in a panel draggable into the three slots of the current production building.
 * Start and Update write the name, picture and stock count into the parent's child UI, and Update
 * hides the parent's lock child once total experience reaches the threshold for this id.
 * OnPointerDown stores the press point. OnDrag spawns a floating copy and, once the pointer passes
 * 1.4 world units to the right, fills the building's next free slot and deducts two units of
 * stock. OnPointerUp destroys the copy and rearms the flags for the next press. The building is
 * selected by the stored idhomesx and idslhomesx values and is found by the name stored under
 * homesx.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IconSanX : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler
{
    /// <summary>
    /// Overwritten in every instance's Start, so it refers to whichever icon started last.
    /// </summary>
    public static IconSanX instan;
    public int id;//id xx
    public Sprite icon;//hinh anh icon
    /// <summary>
    /// Prefab cloned as the floating drag copy; it must carry a SpriteRenderer, because OnDrag sets
    /// its sorting order and sprite.
    /// </summary>
    public GameObject sprite;
    /// <summary>
    /// True while no drag copy exists for the current press; OnDrag clears it after spawning, and
    /// OnPointerUp sets it again.
    /// </summary>
    private bool check;
    /// <summary>
    /// Floating copy that follows the pointer. Once it is destroyed on placement, Unity's
    /// overloaded null check makes the position update skip it.
    /// </summary>
    private GameObject obDrag;
    /// <summary>
    /// World position of the press, compared with the pointer on each drag frame to detect the
    /// rightward move.
    /// </summary>
    private Vector2 targetOld;
    /// <summary>
    /// Renderers for the building's three slots; a null sprite marks a slot as free.
    /// </summary>
    public SpriteRenderer spr1;
    public SpriteRenderer spr2;
    public SpriteRenderer spr3;
    private bool bl1;
    private bool bl2;
    public int exp;
    public int slvp;
    public string nameHomeSx;
    public int idHomeSx;

    /// <summary>
    /// True until the first placement attempt of a press, so one drag places at most once.
    /// </summary>
    private bool check1;

    /// <summary>
    /// Picture shown in the parent's child 2.
    /// </summary>
    public Sprite imgngl;
    public string tgCook;

    public string nameItem;
    public string tenItem;
    /// <summary>
    /// Appended to slNongSan or slVatPham to form the stock key that is read and decremented here.
    /// </summary>
    public int idNgLieu;

    // Use this for initialization
    void Start()
    {
        instan = this;
        check = true;
        check1 = true;
        bl1 = true;
        bl2 = false;
        // Expects the parent to hold a Text at children 1 and 3 and an Image at child 2. A
        // Vietnamese system language shows tenItem, and any other language shows nameItem.
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            transform.parent.gameObject.transform.GetChild(1).GetComponent<Text>().text = tenItem;
        }
        else
        {
            transform.parent.gameObject.transform.GetChild(1).GetComponent<Text>().text = nameItem;
        }
        transform.parent.gameObject.transform.GetChild(2).GetComponent<Image>().sprite=imgngl;

        // These id ranges read stock from slNongSan plus idNgLieu, and all other ids read from
        // slVatPham. The same test is repeated in Update and OnDrag, so a change must be made in
        // all three. Example: slNongSan3 holding 5 shows "5/2", and two units are used per
        // placement.
        if (id >= 8 && id <= 15 || (id >= 22 && id <= 31) || (id >= 37 && id <= 40) || id == 44 || (id >= 47 && id <= 56))
        {
            transform.parent.gameObject.transform.GetChild(3).GetComponent<Text>().text = PlayerPrefs.GetInt("slNongSan" + idNgLieu.ToString()).ToString() + "/2";
        }
        else
        {
            transform.parent.gameObject.transform.GetChild(3).GetComponent<Text>().text = PlayerPrefs.GetInt("slVatPham" + idNgLieu.ToString()).ToString() + "/2";
        }
    }

    /// <summary>
    /// Ends the press: removes the copy and rearms both flags, so the next drag can spawn a copy
    /// and place again.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        Destroy(obDrag);
        check = true;
        check1 = true;
    }

    private void Update()
    {
        // Re-reads the stock every frame, so the label follows deductions made here or anywhere
        // else.
        if (id >= 8 && id <= 15 || (id >= 22 && id <= 31) || (id >= 37 && id <= 40) || id == 44 || (id >= 47 && id <= 56))
        {
            transform.parent.gameObject.transform.GetChild(3).GetComponent<Text>().text = PlayerPrefs.GetInt("slNongSan" + idNgLieu.ToString()).ToString() + "/2";
        }
        else
        {
            transform.parent.gameObject.transform.GetChild(3).GetComponent<Text>().text = PlayerPrefs.GetInt("slVatPham" + idNgLieu.ToString()).ToString() + "/2";
        }
        // The thresholds on total experience are cumulative. A total of 500 passes the 50, 128,
        // 248 and 448 checks, which unlocks ids 9, 12, 10, 13, 0, 2, 4, 6, 14, 18, 15, 16, 19, 21
        // and 11. This method only ever hides the lock and never shows it again.
        if (PlayerPrefs.GetInt("tongkinhnghiem") >= 50)
        {
            if (id == 9 || id == 12)
            {
                transform.parent.GetChild(4).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("tongkinhnghiem") >= 128)
        {
            if (id == 10 || id == 13)
            {
                transform.parent.GetChild(4).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("tongkinhnghiem") >= 248)
        {
            if (id == 0 || id == 2 || id == 4 || id == 6 || id == 14 || id == 18)
            {
                transform.parent.GetChild(4).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("tongkinhnghiem") >= 448)
        {
            if (id == 15 || id == 16 || id == 19 || id == 21 || id == 11)
            {
                transform.parent.GetChild(4).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("tongkinhnghiem") >= 748)
        {
            if (id == 7 || id == 17)
            {
                transform.parent.GetChild(4).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("tongkinhnghiem") >= 1168)
        {
            if (id == 20)
            {
                transform.parent.GetChild(4).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("tongkinhnghiem") >= 3108)
        {
            if (id == 3 || id == 5)
            {
                transform.parent.GetChild(4).gameObject.SetActive(false);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Stored in world space so it can be compared with world positions during the drag.
        targetOld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (id >= 8 && id <= 15 || (id >= 22 && id <= 31) || (id >= 37 && id <= 40) || id == 44 || (id >= 47 && id <= 56))
        {
            // With fewer than two units the drag does nothing: no copy appears and no slot is
            // filled.
            if (PlayerPrefs.GetInt("slNongSan" + idNgLieu.ToString()) >= 2)
            {
                var target = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (check)
                {
                    //Init (obDrag), taoj ra đối tượng mới
                    obDrag = Instantiate(sprite, target, Quaternion.identity);
                    // A high sorting order keeps the copy drawn above the scene.
                    obDrag.GetComponent<SpriteRenderer>().sortingOrder = 600;
                    obDrag.GetComponent<SpriteRenderer>().sprite = icon;
                    check = false;
                }
                else
                {
                    //Cặp nhật vị trí
                    if (obDrag)
                        obDrag.transform.position = target;
                    // Fires once per press when the pointer is more than 1.4 units right of the
                    // press point. Example: a press at x 0.3 and a pointer now at x 1.8 gives 1.5,
                    // so the placement runs.
                    if (target.x - targetOld.x > 1.4f && check1)
                    {
                        // Slot cursor for the current building: 0 to 2 select spr1 to spr3, and
                        // any other value fills nothing.
                        int numbericon = PlayerPrefs.GetInt("iconsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString());
                        nameHomeSx = PlayerPrefs.GetString("homesx");

                        // Each slot fills only if its cursor value matches and its sprite is
                        // empty. themVatNau advances the cursor, so the later ifs in the same frame see
                        // the old local value and cannot also fire.
                        if (numbericon == 0 && spr1.sprite == null)//xử lí spr1,spr2,spr3,kiểm tra icon
                        {
                            // Stores the icon id under the building key plus the slot digit.
                            // Example: idhomesx 2, idslhomesx 1 and slot 0 give the key
                            // idiconsx210.
                            PlayerPrefs.SetInt("idiconsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString() + "0", id);//lưu id icon
                            themVatNau(numbericon);
                            spr1.sprite = icon;
                            // Only filling the first slot calls seed on the building.
                            GameObject.Find(nameHomeSx).GetComponent<HomeSx>().seed();
                            PlayerPrefs.SetInt("slNongSan" + idNgLieu.ToString(),PlayerPrefs.GetInt("slNongSan" + idNgLieu.ToString())-2);
                            // Ids on the slNongSan branch also lower the shared slLuongThuc total
                            // by two; the slVatPham branch leaves it alone.
                            PlayerPrefs.SetInt("slLuongThuc",PlayerPrefs.GetInt("slLuongThuc")-2);
                        }
                        if (numbericon == 1 && spr2.sprite == null)
                        {
                            PlayerPrefs.SetInt("idiconsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString() + "1", id);
                            themVatNau(numbericon);
                            spr2.sprite = icon;
                            PlayerPrefs.SetInt("slNongSan" + idNgLieu.ToString(), PlayerPrefs.GetInt("slNongSan" + idNgLieu.ToString()) - 2);
                            PlayerPrefs.SetInt("slLuongThuc", PlayerPrefs.GetInt("slLuongThuc") - 2);
                        }
                        if (numbericon == 2 && spr3.sprite == null)
                        {
                            // The third slot also needs this building's spr3 flag to be 1;
                            // otherwise nothing is placed or deducted.
                            if (PlayerPrefs.GetInt("spr3" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString()) == 1)
                            {
                                PlayerPrefs.SetInt("idiconsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString() + "2", id);
                                themVatNau(numbericon);
                                spr3.sprite = icon;
                                PlayerPrefs.SetInt("slNongSan" + idNgLieu.ToString(), PlayerPrefs.GetInt("slNongSan" + idNgLieu.ToString()) - 2);
                                PlayerPrefs.SetInt("slLuongThuc", PlayerPrefs.GetInt("slLuongThuc") - 2);
                            }
                        }
                        // Runs even when no slot was filled; with check1 false, no further attempt
                        // is made until release.
                        Destroy(obDrag);
                        check1 = false;
                    }
                }
            }
        }
        else
        {
            // Same flow as above, but it draws on slVatPham stock and leaves slLuongThuc
            // unchanged.
            if (PlayerPrefs.GetInt("slVatPham" + idNgLieu.ToString()) >= 2)
            {
                var target = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (check)
                {
                    //Init (obDrag);
                    obDrag = Instantiate(sprite, target, Quaternion.identity);
                    obDrag.GetComponent<SpriteRenderer>().sortingOrder = 600;
                    obDrag.GetComponent<SpriteRenderer>().sprite = icon;
                    check = false;
                }
                else
                {
                    //Cặp nhật vị trí
                    if (obDrag)
                        obDrag.transform.position = target;
                    if (target.x - targetOld.x > 1.4f && check1)
                    {
                        int numbericon = PlayerPrefs.GetInt("iconsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString());
                        nameHomeSx = PlayerPrefs.GetString("homesx");

                        if (numbericon == 0 && spr1.sprite == null)//xử lí spr1,spr2,spr3,kiểm tra icon
                        {
                            PlayerPrefs.SetInt("idiconsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString() + "0", id);//lưu id icon
                            themVatNau(numbericon);
                            spr1.sprite = icon;
                            GameObject.Find(nameHomeSx).GetComponent<HomeSx>().seed();
                            PlayerPrefs.SetInt("slVatPham" + idNgLieu.ToString(), PlayerPrefs.GetInt("slVatPham" + idNgLieu.ToString()) - 2);

                        }
                        if (numbericon == 1 && spr2.sprite == null)
                        {
                            PlayerPrefs.SetInt("idiconsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString() + "1", id);
                            themVatNau(numbericon);
                            spr2.sprite = icon;
                            PlayerPrefs.SetInt("slVatPham" + idNgLieu.ToString(), PlayerPrefs.GetInt("slVatPham" + idNgLieu.ToString()) - 2);
                        }
                        if (numbericon == 2 && spr3.sprite == null)
                        {
                            if (PlayerPrefs.GetInt("spr3" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString()) == 1)
                            {
                                PlayerPrefs.SetInt("idiconsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString() + "2", id);
                                themVatNau(numbericon);
                                spr3.sprite = icon;
                                PlayerPrefs.SetInt("slVatPham" + idNgLieu.ToString(), PlayerPrefs.GetInt("slVatPham" + idNgLieu.ToString()) - 2);
                            }
                        }
                        Destroy(obDrag);
                        check1 = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Records a placement. It appends this id to the building's idVatNau list and sets both the
    /// iconsx cursor and the counticonsx count to numbericon + 1, so cursor 0 becomes 1. nameHomeSx
    /// must already hold the building name read from homesx.
    /// </summary>
    private void themVatNau(int numbericon)
    {
        GameObject.Find(nameHomeSx).GetComponent<HomeSx>().idVatNau.Add(id);
        PlayerPrefs.SetInt("iconsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString(), numbericon + 1);//luu icon+1
        PlayerPrefs.SetInt("counticonsx" + PlayerPrefs.GetInt("idhomesx").ToString() + PlayerPrefs.GetInt("idslhomesx").ToString(), numbericon + 1);
    }

    /// <summary>
    /// Hides this object's child at index id − 19; for example, id 21 hides child 2. Ids below 19
    /// give a negative index, which GetChild rejects.
    /// </summary>
    public void officonHomesx()
    {
        transform.GetChild(id - 19).gameObject.SetActive(false);
    }
}
