/*
 * Drives a mailbox offer. When "homthu" is 1, homthu rolls a portrait, a produce index ns and a
 * price, saves them to "nshomthu" and "goldhomthu", then sets "homthu" to 0 so reopening shows the
 * same offer. ban sells 8 of that produce and pays the price. It then sets "homthu" back to 1 and
 * locks the mailbox for 120 seconds through demnguoc. Update shows lockhomthu while time is
 * positive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HopThuBtn : MonoBehaviour {

	public Text txttTb;
	public Sprite[] imgPeople;
	public GameObject imgPeople1;
	public GameObject HopThu;
	public GameObject imgDen;
	public GameObject lockhomthu;
	public Sprite[] nongSan;
	int ns;
	int timeRandom;
	int idvp;
	public int time = 0;

	public GameObject bay;
	void Start () {
		time = 0;
		PlayerPrefs.SetInt ("homthu", 1);
	}
	

	IEnumerator demnguoc(){
		yield return new WaitForSeconds (1);
		time--;
		// Seconds are not padded: 65 shows "1:5".
		lockhomthu.transform.GetChild (0).GetComponent<Text> ().text = (time / 60).ToString () + ":" + (time % 60).ToString ();
		if (time > 0) {
			StartCoroutine (demnguoc ());
		}
	}
	void Update(){
		if (time < 1) {
			lockhomthu.SetActive (false);
		}
		if (time > 0) {
			lockhomthu.SetActive (true);
		}
	}
	public void homthu(){
	    TouchCamera.instan.cam = false;
		if (PlayerPrefs.GetInt ("homthu") == 1) {
			HopThu.transform.GetChild (0).gameObject.SetActive (true);
			// The upper bound is exclusive, so this picks 0 to 5 and imgPeople needs six sprites.
			int pp = Random.Range (0, 6);
			imgPeople1.GetComponent<Image> ().sprite = imgPeople [pp];
			if (PlayerPrefs.GetString ("level") == "1") {
				ns = 0;
			}
			if (PlayerPrefs.GetString ("level") == "2") {
				// With integer bounds, level "n" gives indices 0 to n-2, so "2" still yields only
				// 0 and "5" yields 0 to 3.
				ns = Random.Range (0, 1);
			}
			if (PlayerPrefs.GetString ("level") == "3") {
				ns = Random.Range (0, 2);
			}
			if (PlayerPrefs.GetString ("level") == "4") {
				ns = Random.Range (0, 3);
			}
			if (PlayerPrefs.GetString ("level") == "5") {
				ns = Random.Range (0, 4);
			}
			// Any other level string, including an unset key read as "", draws from all of
			// nongSan.
			if (PlayerPrefs.GetString ("level") != "5" && PlayerPrefs.GetString ("level") != "1" && PlayerPrefs.GetString ("level") != "2" && PlayerPrefs.GetString ("level") != "3" && PlayerPrefs.GetString ("level") != "4") {
				ns = Random.Range (0, nongSan.Length);
			}

			// Price is 90 to 149 gold.
			int cn = Random.Range (90, 150);
			PlayerPrefs.SetInt ("goldhomthu", cn);
			PlayerPrefs.SetInt ("nshomthu", ns);
			HopThu.transform.GetChild (1).GetComponent<Image> ().sprite = nongSan [ns];
			HopThu.transform.GetChild (3).GetComponent<Text> ().text = PlayerPrefs.GetInt ("slNongSan" + ns).ToString ();
			HopThu.transform.GetChild (8).GetComponent<Text> ().text = cn.ToString ();
			PlayerPrefs.SetInt ("homthu", 0);
			imgDen.SetActive (true);
			HopThu.SetActive (true);
		} else {
			imgDen.SetActive (true);
			HopThu.SetActive (true);
			// Shows the held count for the ns field, the last produce rolled in this session.
			HopThu.transform.GetChild (3).GetComponent<Text> ().text = PlayerPrefs.GetInt ("slNongSan" + ns).ToString ();
		}
		ClickSetting.instance.clickbutton();

	}
	public void ban(){
		TouchCamera.instan.cam = true;
		// A sale locks the mailbox; the panel still shows for a second, and a press then sells nothing.
		if (time > 0) return;
		// More than 7 means at least 8, the amount removed below.
		if (PlayerPrefs.GetInt ("slNongSan" + PlayerPrefs.GetInt ("nshomthu")) > 7) {
			
			Level.instan.level (5);
			Language.instan.language ("Đã bán!", "sold!");

			PlayerPrefs.SetInt ("slNongSan" + PlayerPrefs.GetInt ("nshomthu"), PlayerPrefs.GetInt ("slNongSan" + PlayerPrefs.GetInt ("nshomthu")) - 8);
			// The total food count drops by the same 8.
			PlayerPrefs.SetInt ("slLuongThuc", PlayerPrefs.GetInt ("slLuongThuc") - 8);
			CoinText.instance.congvang (PlayerPrefs.GetInt ("goldhomthu"));
			PlayerPrefs.SetInt ("homthu", 1);

			bay.GetComponent<SpriteRenderer>().sprite = SpriteIconSx.instan.exp;
			GameObject exp = Instantiate (bay, transform.position, Quaternion.identity);
			exp.GetComponent<Bay> ().id = 2;
			StartCoroutine (bienmat ());
			time = 120;
			lockhomthu.SetActive (true);
			StartCoroutine (demnguoc ());
			ClickSetting.instance.banthanhcong ();
		} else {
			Language.instan.language ("không đủ nông sản!", "Not enough item!");
			StartCoroutine (bienmat ());
		}


	}

	/// <summary>
	/// Starts the "chuyen" animation and hides the panel and overlay after 1 second.
	/// </summary>
	IEnumerator bienmat(){
		HopThu.transform.GetChild (0).GetComponent<Animator> ().SetBool ("chuyen", true);
		yield return new WaitForSeconds (1);
		HopThu.SetActive (false);
		imgDen.SetActive (false);
	}


}
