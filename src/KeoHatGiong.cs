/*
 * Drags a seed from UI into the world. Pressing turns off camera touch, beginning a drag spawns a
 * copy of tree at the pointer, each drag event hides PanelGieoHat and moves the copy, and
 * releasing destroys the copy and turns camera touch back on.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class KeoHatGiong : MonoBehaviour , IBeginDragHandler, IPointerDownHandler,IPointerUpHandler, IDragHandler
{
	public  int idTree;
    public GameObject tree;
    GameObject initObject;



    void Start()
    {

    }
    public void OnPointerDown(PointerEventData eventData)
    {
        TouchCamera.instan.cam = false;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        TouchCamera.instan.cam = true;
        Destroy(initObject);
    }
    public void OnDrag(PointerEventData eventData)
    {
        GameObject.Find("PanelGieoHat").transform.localScale = Vector3.zero;
        // The conversion to Vector2 drops z, so the copy is placed at z 0 rather than at the
        // camera's depth.
        Vector2 touch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        initObject.transform.position = touch;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        Vector2 touch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        initObject = Instantiate(tree, touch, Quaternion.identity);
    }

}
