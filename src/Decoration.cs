using UnityEngine;

/// <summary>
/// A tree or decoration: a tap names it under "tendoituong" for HieuUngPha and brings the thunder
/// button up at it.
/// </summary>
public class Decoration : MonoBehaviour
{
    public static Decoration instan;
    public int idsl;
    public Vector3 vt1;
    public Vector3 vt2;

    void Start()
    {
        instan = this;
    }
    void OnMouseDown()
    {
        vt1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    void OnMouseUp()
    {
        vt2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Vector3.Distance(vt1, vt2) < 0.05)
        {
            PlayerPrefs.SetString("tendoituong", gameObject.name);
            GameObject pha = GameObject.Find("PhaHuy");
            pha.transform.position = transform.position;
            pha.transform.localScale = Vector3.one;
        }
    }
}
