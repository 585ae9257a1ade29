/*
 * On each left-button release, casts a 2D ray at that point. If it hits no collider, it collapses
 * the listed panels by scaling them to zero, closes the shop and gives drag control back to
 * TouchCamera.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour {
    Vector3 target;
	void Start () {
        target = Vector3.zero;
	}

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(vec, Vector2.zero);
            if (hit.collider == null)
            {
                off("iconSanXuat");
                off("Time");
                off("thucan");
                off("Storage");
                off("DialogSetting");
                off("Market");
                off("PanelGieoHat");
                GameObject.Find("ShopBtn").GetComponent<ButtonShop>().closeshop();
                TouchCamera.instan.cam = true;
            }

        }
    }
    /// <summary>
    /// GameObject.Find sees only active objects, so names that are missing or inactive are skipped.
    /// </summary>
    void off(string str)
    {
        if (GameObject.Find(str))
        {
            GameObject.Find(str).transform.localScale = target;
        }
    }
}
