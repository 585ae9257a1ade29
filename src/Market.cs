/*
 * Shows bat for the first 3 seconds. A click opens the market only when press and release map to
 * world points under 0.05 units apart. It then disables camera control, scales "Market" to full
 * size, asks RandomMarket for an order and shows imgden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Market : MonoBehaviour {

	public GameObject imgden;
	public Vector3 vt1;
	public Vector3 vt2;

	public GameObject bat;
	IEnumerator hieuung(){
		bat.SetActive (true);
		yield return new WaitForSeconds (3);
		bat.SetActive (false);
	}
	void Start () {
		StartCoroutine (hieuung ());
	}
	void OnMouseDown(){
		vt1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}
	void OnMouseUp(){
		vt2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// A 0.2-unit drag counts as a pan, so nothing opens.
		if (Vector3.Distance (vt1, vt2) < 0.05) {
			TouchCamera.instan.cam = false;

			GameObject.Find ("Market").transform.localScale = Vector3.one;
			RandomMarket.instan.donHang ();
			imgden.SetActive (true);
		}
	}
}
