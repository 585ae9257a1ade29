/*
 * Lets a tap spend one of item id to destroy the object named in "tendoituong". Each destroyed
 * name is saved under "destroycay" plus an index, and Start removes all saved names again on load.
 * "checkhuy" is cleared while phahuy plays, so taps in those 2.3 seconds do nothing. Update hides
 * this menu when a touch begins outside the UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class HieuUngPha : MonoBehaviour, IPointerDownHandler
{
	public int id;
	public bool check;

	public GameObject samset;
	public GameObject bay;
	void Start ()
	{
		PlayerPrefs.SetInt ("checkhuy", 1);
		// The bound is inclusive, so with "demdestroy" at 2 it looks up indices 0, 1 and 2.
		for (int i = 0; i <= PlayerPrefs.GetInt ("demdestroy"); i++) {
			Destroy (GameObject.Find (PlayerPrefs.GetString ("destroycay" + i.ToString ())));
		}
	}
	

	public void OnPointerDown(PointerEventData eventData){
		if (PlayerPrefs.GetInt ("checkhuy") == 1) {
			if (PlayerPrefs.GetInt ("slVatPham" + id.ToString ()) > 0) {
				// The first removal takes index 0 and later ones take 1, 2 and so on, matching the
				// loop in Start.
				if (!PlayerPrefs.HasKey ("demdestroy")) {
					PlayerPrefs.SetInt ("demdestroy", 0);
				} else {
					PlayerPrefs.SetInt ("demdestroy", PlayerPrefs.GetInt ("demdestroy") + 1);
				}
				// Writes the name under the index just set.
				PlayerPrefs.SetString ("destroycay" + PlayerPrefs.GetInt ("demdestroy").ToString (), PlayerPrefs.GetString ("tendoituong"));

				PlayerPrefs.SetInt ("slVatPham" + id.ToString (), PlayerPrefs.GetInt ("slVatPham" + id.ToString ()) - 1);

				gameObject.transform.localScale = Vector3.zero;
				ClickSetting.instance.phahuycay ();
				StartCoroutine (phahuy ());
			} else {
				gameObject.transform.localScale = Vector3.zero;
				Language.instan.language ("Không đủ vật phẩm!", "Not enough item!");
			}
		}

	}

	IEnumerator phahuy(){
		PlayerPrefs.SetInt ("checkhuy", 0);
		// Turns on the target's first child, then waits 2 seconds before spawning samset at the
		// target.
		GameObject.Find (PlayerPrefs.GetString ("tendoituong")).transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds (2);
		GameObject pha = Instantiate (samset, GameObject.Find (PlayerPrefs.GetString ("tendoituong")).transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.3f);
		Level.instan.level (4);
		bay.GetComponent<SpriteRenderer> ().sprite = SpriteIconSx.instan.exp;
		GameObject exp = Instantiate (bay, transform.position, Quaternion.identity);
		exp.GetComponent<Bay> ().id = 2;
		// The samset copy lives about 0.3 seconds before it and the target are destroyed.
		Destroy (pha);
		Destroy (GameObject.Find (PlayerPrefs.GetString ("tendoituong")));
		PlayerPrefs.SetInt ("checkhuy", 1);
	}
	void Update ()
	{
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				// Checks the first touch's fingerId, so touches on UI elements keep the menu open.
				if (!EventSystem.current.IsPointerOverGameObject (Input.GetTouch (0).fingerId)) {
					gameObject.transform.localScale = Vector3.zero;
				}
			}
		}
	}
}
