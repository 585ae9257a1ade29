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
		instan = this;
		// A cancel countdown left running on quit ends on another day or once the time away
		// covers it; otherwise it resumes with what is left.
		if (PlayerPrefs.GetInt ("huy2") == 1) {
			day = PlayerPrefs.GetInt ("daysell");
			tgrun = PlayerPrefs.GetInt ("timesell");
			System.DateTime now = System.DateTime.Now;
			tgout = now.Hour * 3600 + now.Minute * 60 + now.Second - PlayerPrefs.GetInt ("timeoutsell");
			if (day != now.Day || tgout >= tgrun) {
				PlayerPrefs.SetInt ("huy2", 0);
			} else {
				ExitOrder.instan.timehuy = tgrun - tgout;
				ExitOrder.instan.giong ();
			}
		}
		StartCoroutine(checklv());
	}

	/// <summary>
	/// Rolls a new order of 4 of a random item for 40 to 79 gold, unless a cancel countdown runs.
	/// </summary>
	public void donHang(){
		if (PlayerPrefs.GetInt ("huy2") == 1) {
			return;
		}
		idvp = Random.Range (0, 64);
		tien = Random.Range (40, 80);
		imgvp.sprite = SpriteIconSx.instan.item [idvp];
		txtsl.text = "4";
		txttien.text = tien.ToString ();
		PlayerPrefs.SetInt ("idvpsell", idvp);
		PlayerPrefs.SetInt ("tienvpsell", tien);
		Transform hang = txttien.transform.parent;
		hang.localScale = Vector3.one;
		for (int i = 0; i <= 10; i++) {
			hang.GetChild (i).localScale = i <= 6 ? Vector3.one : Vector3.zero;
		}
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
