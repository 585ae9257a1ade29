/*
 * Lets a shop row be dragged onto the map as a new object and settles the purchase on release.
 * OnPointerDown records the press point. OnDrag checks that the row is below its cap and level;
 * once the pointer is more than 2 world units to the right, it clones SaveGame.instance.obSave[id]
 * and hides the row and the shop panel, and after that it snaps the clone to a 0.25 grid.
 * OnPointerUp sets sorting and hands the clone to a manager chosen by id range through
 * checkObject, which charges coins, counts the purchase and saves the position. It then locks the
 * row when the cap is reached.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Item : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler
{
    /// <summary>
    /// Overwritten in each row's Start, so it refers to the row that started last.
    /// </summary>
    public static Item instance;
    public int id;
    public GameObject img;
    public Text title;
    public Text txtslKeo;
    public Text txtslMax;
    public Text txtLevel;
    public Text txtCoin;
    /// <summary>
    /// Set on press and cleared once the clone is spawned; false on release means a clone exists
    /// for this press.
    /// </summary>
    bool check;
    GameObject init;
    Vector2 vitriOld;
    Rigidbody2D ribody;
    int idob;
    Vector2 target;

    void Start()
    {
        // The level is stored as a string and parsed here. A row whose required level is at or
        // below it hides its lock child.
        int level = Convert.ToInt32(PlayerPrefs.GetString("level"));
        if (Convert.ToInt32(txtLevel.text) <= level)
        {
            transform.parent.GetChild(4).gameObject.SetActive(false);
        }
        instance = this;
        // Seeds the counter only when the key is absent, leaving a saved value untouched.
        if (!PlayerPrefs.HasKey("demkeo" + id.ToString()))
        {
            PlayerPrefs.SetInt("demkeo" + id.ToString(), 0);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Restores the row that OnDrag hid, whether or not a clone was made.
        transform.parent.transform.localScale = Vector3.one;

        // On an object that the drag spawned, id 19 is an animated animal and gets the animation
        // sort component. Every other id gets the sprite sort component.
        if (!check && id == 19)
        {
            init.AddComponent<setOderanim>();
        }
        if (!check && id != 19)
        {
            init.AddComponent<setOder>();
        }

        // Ids 1 and 2 are excluded here, and id 19 goes through the general Renderer below.
        if (!check && id != 1 && id != 2 && id != 19)
        {
            init.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        }
        if (!check && id == 19)//animal
        {
            init.GetComponent<Renderer>().sortingLayerName = "Default";
        }

        // Each id range reports to its own manager, whose idsl receives checkObject's result: 0 or
        // 3 go to Livestock, 4–7 to HamDaoMo, 8–16 to Decoration, 17–18 to Chuong and 19–31 to
        // HomeSx.
        if (!check)
        {
            //check up
            if (id == 0 || id == 3)
            {
                Livestock.instan.idsl=checkObject(init.GetComponent<CheckTrung>().check);
            }
            else
                if (id > 3 && id < 8)
            {
                HamDaoMo.instan.idsl=checkObject(init.GetComponent<CheckTrung>().check);

            }else
                if (id > 7 && id < 17)
            {
                Decoration.instan.idsl=checkObject(init.GetComponent<CheckTrung>().check);
            }else
                if (id > 16 && id < 19)
            {
                Chuong.instan.idsl = checkObject(init.GetComponent<CheckTrung>().check);
                if (id == 17)
                {
                    init.transform.GetChild(1).gameObject.AddComponent<setOderChild>();
                    init.transform.GetChild(2).gameObject.AddComponent<setOderChild>();
                }
            }else
                if (id > 18 && id < 32)
            {
                init.transform.GetChild(0).gameObject.AddComponent<setOderChild>();
                HomeSx.instan.idsl = checkObject(init.GetComponent<CheckTrung>().check);
                // So prebuild runs only for ids 20 to 31.
                if (id != 19)//ko check chuong
                {
                    HomeSx.instan.prebuild();
                }
            }

            // Ids 1 and 2 bypass checkObject: they are charged and counted only when checkvat is
            // 1, their clone is always destroyed, and the flag is cleared.
            if (id == 1 || id == 2)
            {
                if (PlayerPrefs.GetInt("checkvat") == 1)//pos
                {
                    CoinText.instance.cointUpdate(Convert.ToInt32(txtCoin.text));
                    int demKeo = PlayerPrefs.GetInt("slKeo" + id.ToString());
                    PlayerPrefs.SetInt("slKeo" + id.ToString(), demKeo + 1);
                    txtslKeo.text = (demKeo + 1).ToString();
                }
                Destroy(init);
                PlayerPrefs.DeleteKey("checkvat");
            }
            // The physics body and CheckTrung are only needed while placing, so they are removed
            // from the object that stays.
            Destroy(ribody);
            Destroy(init.GetComponent<CheckTrung>());
        }

        // When a purchase brings the count to the cap, the row is locked and the cap and level
        // counters are raised.
        if (!check && Convert.ToInt32(txtslKeo.text) == Convert.ToInt32(txtslMax.text))
        {
            transform.parent.GetChild(4).gameObject.SetActive(true);
            PlayerPrefs.SetInt("slKeoMax" + id.ToString(), PlayerPrefs.GetInt("slKeoMax" + id.ToString()) + 1);
            PlayerPrefs.SetInt("levelSDungShop" + id.ToString(), PlayerPrefs.GetInt("levelSDungShop" + id.ToString()) + 4);

        }
        GameObject.Find("PanelShop").transform.localScale = Vector3.one;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        check = true;
        vitriOld= Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Read on every drag frame, so a level change during the drag is picked up.
        int level = Convert.ToInt32(PlayerPrefs.GetString("level"));
        target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Both labels are parsed as integers: spawning is allowed only below the cap and at or
        // above the row's required level.
        if (Convert.ToInt32(txtslKeo.text) < Convert.ToInt32(txtslMax.text)
            && Convert.ToInt32(txtLevel.text) <= level)
        {
            if (check)
            {
                //kiểu object 
                if (target.x - vitriOld.x > 2.0f)
                {
                    // Reached only once the pointer is more than 2 units right of the press, so
                    // short drags spawn nothing.
                    init = Instantiate(SaveGame.instance.obSave[id], new Vector3(target.x, target.y, 0), Quaternion.identity);
                    if (id != 1 && id != 2)//id animal
                    {
                        init.AddComponent<CheckTrung>();
                    }
                    // Kinematic with rotation frozen, so only the code moves the body and it never
                    // rotates.
                    ribody=init.AddComponent<Rigidbody2D>();
                    ribody.isKinematic = true;
                    ribody.constraints = RigidbodyConstraints2D.FreezeRotation;
                    check = false;
                    transform.parent.transform.localScale = Vector3.zero;
                    GameObject.Find("PanelShop").transform.localScale = Vector3.zero;

                }

            }
            else
            {
                // Snaps to a 0.25 grid by truncating toward zero: (1.37, −0.6) becomes (1.25,
                // −0.5).
                init.transform.position = new Vector3((int)(target.x / 0.25f) * 0.25f, (int)(target.y / 0.25f) * 0.25f, 0);
            }
        }
    }

    /// <summary>
    /// Returns the save index given to the placed object, or 0 when the object was removed. A true
    /// flag destroys the clone without a charge. Otherwise the price in txtCoin is compared with
    /// cointText and, if covered, charged, counted and saved.
    /// </summary>
    int checkObject(bool bl)
    {
        idob = 0;
        //check trùng
        if (bl)
        {
            Destroy(init);
        }
        else
        {
            //check cointext
            int checkcointext = PlayerPrefs.GetInt("cointText") - Convert.ToInt32(txtCoin.text);
            // Example: 120 coins and a price of 100 leave 20, so the purchase goes through; a
            // price of 150 gives −30, so the clone is destroyed and a message is shown.
            if (checkcointext >= 0)
            {
                CoinText.instance.cointUpdate(Convert.ToInt32(txtCoin.text));
                int demKeo = PlayerPrefs.GetInt("slKeo" + id.ToString());
                PlayerPrefs.SetInt("slKeo" + id.ToString(), demKeo + 1);
                txtslKeo.text = (demKeo + 1).ToString();
                // Id 2 skips position saving, so its placement is not restored from "posx"/"posy".
                if (id <= 1 || id >= 3)
                {
                    //save position
                    int dem = PlayerPrefs.GetInt("demKeo" + id.ToString());
                    // Example: id 4 with demKeo4 at 2 writes posx42 and posy42, appends 2 to the
                    // object name, returns 2 and advances demKeo4 to 3.
                    PlayerPrefs.SetFloat("posx" + id.ToString() + dem.ToString(), init.transform.position.x);
                    PlayerPrefs.SetFloat("posy" + id.ToString() + dem.ToString(), init.transform.position.y);
                    init.gameObject.name = init.gameObject.name + dem.ToString();
                    idob = dem;

                    //đếm key vitri(idke0,1), ga,bo,devil,ram,duck
                    PlayerPrefs.SetInt("demKeo" + id.ToString(), dem+1);
                }
                // Runs only while a tay3 object is active, since Find skips inactive objects. It
                // hides tay3, shows the guide panel at half size, centres the camera on the new
                // object and calls btnShop on ShopBtn.
                if (GameObject.Find("tay3"))
                {
                    GameObject.Find("tay3").SetActive(false);
                    GameObject.Find("Panelhuongdan").transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    GameObject.Find("Panelhuongdan").transform.GetChild(1).gameObject.SetActive(true);
                    GameObject.Find("Main Camera").transform.position = new Vector3(init.transform.position.x, init.transform.position.y, -10);
                    GameObject.Find("Map").GetComponent<ExitDialog>().enabled = true;
                    PlayerPrefs.SetInt("duynhat", 0);
                    GameObject.Find("ShopBtn").GetComponent<ButtonShop>().btnShop();
                }
            }
            else
            {
                Language.instan.language("Bạn không đủ tiền mua!", "You have not enought money");
                Destroy(init);
            }
        }
        return idob;
    }
}
