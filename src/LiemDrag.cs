/*
 * Drags a copy of liem under the pointer. Press turns off camera control, begin drag creates the
 * copy, each drag hides "PanelLiem" and moves the copy, and release restores camera control and
 * destroys the copy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LiemDrag: MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler{

	//=====drag=========
	public GameObject liem;
	/// <summary>
	/// Created only in OnBeginDrag, which OnDrag relies on having run first.
	/// </summary>
	private GameObject initObject;

	private Vector3 targetBegin;
	void Start () {
		
	}
	public void OnPointerDown(PointerEventData eventData){
		targetBegin = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		TouchCamera.instan.cam = false;
	}
	public void OnPointerUp(PointerEventData eventData){
		GameObject.Find ("PanelLiem").transform.localScale = Vector3.zero;
		TouchCamera.instan.cam = true;
		Destroy (initObject);
	}
	public void OnDrag(PointerEventData eventData){
		GameObject.Find ("PanelLiem").transform.localScale = Vector3.zero;
		// Child 1 of the panel is turned off at every drag step, not just once.
		GameObject.Find ("PanelLiem").transform.GetChild(1).gameObject.SetActive (false);
		Vector2 curV = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		initObject.transform.position = curV;
	}
	public void OnBeginDrag(PointerEventData eventData){
		TouchCamera.instan.cam = false;
		Vector2 curV = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		initObject = Instantiate (liem, curV, Quaternion.identity);
	}
}
