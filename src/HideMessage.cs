/*
 * On a press, compares the count shown in txtsl with slmax, deletes "idvpThu" if it is enough, and
 * always hides the parent and "imgDen".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HideMessage : MonoBehaviour, IPointerDownHandler
{
	public int slmax;
	public Text txtsl;


	void Start () {
		int id = PlayerPrefs.GetInt ("idvpThu");
		txtsl.text = PlayerPrefs.GetInt ("slVatPham" + id).ToString();
	}
	public void OnPointerDown(PointerEventData eventData){

		// Reads the label text filled in Start, not the stored count.
		if (Convert.ToInt32 (txtsl.text) >= slmax) {
			Debug.Log ("tien");
			PlayerPrefs.DeleteKey ("idvpThu");
		} else {
			Debug.Log ("ko du vat pham");
		}
		gameObject.transform.parent.gameObject.SetActive (false);
		GameObject.Find ("imgDen").SetActive (false);


	}

}
