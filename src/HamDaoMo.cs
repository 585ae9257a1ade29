/*
 * Runs a per-object harvest countdown for a clickable field. timeDaoMo ticks time down once a
 * second, shows child 0 when it ends and saves the value through TimeSave. For the field named in
 * the clickField pref, it also updates the shared txttime text and slider. A release with time at
 * 0 collects one item into a slVatPham counter and restarts the countdown from tgNew; otherwise it
 * opens the Time panel with the item's name. Objects with id 4 never count down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HamDaoMo : MonoBehaviour {
	
	public static HamDaoMo instan;
	public int id;
	public int idsl;
	public int time;
	int mintes;
	int second;
	int tgOld;
	public int tgNew;

	// Use this for initialization
	void Start () {
		instan = this;
		// tgOld keeps the full duration as the slider's denominator.
		tgOld = tgNew;
		if (id!=4)
			StartCoroutine (timeDaoMo ());
	}
	public void clickKimCuong(){
		// Leaves one second so the running countdown ends on its next tick.
		if (time>1) {
			time=1;
		}
		
	}
	void OnMouseDown(){
		// The first press adds the CheckTrung; later presses reuse it.
		if (GetComponent<CheckTrung> () == null)
			gameObject.AddComponent<CheckTrung> ();
		CheckTrung check = GetComponent<CheckTrung>();
		check.id = id;
		check.idSl = idsl;
	}
	void OnMouseUp(){
		if (id!=4) {
			PlayerPrefs.SetInt ("clickDiamond", 0);
			// Reaching 0 means ready; collecting hides the ready marker (child 0) and flashes
			// child 1 for two seconds.
			if (time <= 0) {
				StartCoroutine (tg ());
				transform.GetChild (0).gameObject.SetActive (false);
				time = tgNew;
				StartCoroutine (timeDaoMo ());
				if (id == 5) {
					PlayerPrefs.SetInt ("slVatPham61", PlayerPrefs.GetInt ("slVatPham61") + 1);
				}
				if (id == 6) {
					PlayerPrefs.SetInt ("slVatPham62", PlayerPrefs.GetInt ("slVatPham62") + 1);
				}
				if (id == 7) {
					PlayerPrefs.SetInt ("slVatPham63", PlayerPrefs.GetInt ("slVatPham63") + 1);
				}
			} else {
				GameObject.Find ("Time").transform.localScale = Vector3.one;
				if(Application.systemLanguage == SystemLanguage.Vietnamese){
					if (id == 5) {
						GameObject.Find ("Time").transform.GetChild (5).GetComponent<Text> ().text = "Pha lê";
					}
					if (id == 6) {
						GameObject.Find ("Time").transform.GetChild (5).GetComponent<Text> ().text = "Hoa sự sống";
					}
					if (id == 7) {
						GameObject.Find ("Time").transform.GetChild (5).GetComponent<Text> ().text = "Đá sấm sét";
					}
				}else{
					if (id == 5) {
						GameObject.Find ("Time").transform.GetChild (5).GetComponent<Text> ().text = "Crystal";
					}
					if (id == 6) {
						GameObject.Find ("Time").transform.GetChild (5).GetComponent<Text> ().text = "Flower of life";
					}
					if (id == 7) {
						GameObject.Find ("Time").transform.GetChild (5).GetComponent<Text> ().text = "Thunder orb";
					}
				}

			}
			// Marks this field as the one whose countdown drives the shared text and slider.
			PlayerPrefs.SetString ("clickField", gameObject.name);
		}
	}

	IEnumerator tg(){
		this.transform.GetChild (1).gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		this.transform.GetChild (1).gameObject.SetActive (false);
	}
	public IEnumerator timeDaoMo(){
		
		yield return new WaitForSeconds (1f);
		time--;
		if (time > 0) {
			StartCoroutine(timeDaoMo());
		} else if(time<1){
			this.transform.GetChild (0).gameObject.SetActive (true);
		}
		if (PlayerPrefs.GetString ("clickField") == this.gameObject.name) {
			// Example: with time 125 and tgOld 200 the text reads 2m. 5s. and the slider 0.375.
			mintes = Mathf.FloorToInt (time / 60);
			second = Mathf.FloorToInt (time % 60);
			GameObject.Find ("txttime").GetComponent<Text> ().text = mintes.ToString () + "m. " + second.ToString () + "s.";
			GameObject.Find ("Slider (1)").GetComponent<Slider> ().value = 1-(float)time/tgOld;
		}
		TimeSave.instan.saveTime (this.gameObject.name, time);
	}
}
