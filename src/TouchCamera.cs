using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On the main camera: while cam is true a drag on the map pans the camera; check moves it to the
/// object named obGo.
/// </summary>
public class TouchCamera : MonoBehaviour
{
    public static TouchCamera instan;
    public bool cam;
    public string obGo;
    public bool check;
    Vector3 vtOld;

    void Awake()
    {
        instan = this;
        cam = true;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            vtOld = Input.mousePosition;
        }
        if (Input.GetMouseButton(0) && cam && !EventSystem.current.IsPointerOverGameObject())
        {
            Vector3 vt = Input.mousePosition - vtOld;
            transform.position = new Vector3(transform.position.x - vt.x, transform.position.y - vt.y, transform.position.z);
        }
        vtOld = Input.mousePosition;
        if (check)
        {
            GameObject ob = GameObject.Find(obGo);
            if (ob)
            {
                transform.position = new Vector3(ob.transform.position.x, ob.transform.position.y, transform.position.z);
            }
            check = false;
        }
    }
}
