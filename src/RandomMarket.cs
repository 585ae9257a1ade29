using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomMarket : MonoBehaviour {

	public static RandomMarket instan;
	int tien;
	int idvp;
	int day;
	int tgrun;
	int tgout;
	public Text txttien;
	public Text txtsl;
	public Image imgvp;

	public GameObject hang2;
	public GameObject hang3;
	public GameObject hang4;
	public GameObject hang5;
	public GameObject hang6;
	public void Start () {
		StartCoroutine(checklv());
	}

	/// <summary>
	/// Rows unlock at 50, 128, 248, 448 and 748 total experience. The check repeats every 20
	/// seconds and never hides a row again.
	/// </summary>
	IEnumerator checklv(){
		if (PlayerPrefs.GetInt ("tongkinhnghiem") >= 50) {
			hang2.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("tongkinhnghiem") >= 128) {
			hang3.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("tongkinhnghiem") >= 248) {
			hang4.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("tongkinhnghiem") >= 448) {
			hang5.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("tongkinhnghiem") >= 748) {
			hang6.SetActive (true);
		}
		yield return new WaitForSeconds (20);
		StartCoroutine(checklv());
	}
}
