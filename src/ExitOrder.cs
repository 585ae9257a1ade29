/*
 * Runs a 20-second cancel countdown. huy marks "huy2" as 1, sets timehuy to 20 and calls giong,
 * which hides children 0 to 6 of the parent, shows children 7 to 10 and starts time. Each tick of
 * time counts down, schedules the next tick while time remains, and sets "huy2" back to 0 at zero.
 * RandomMarket.Start can also set timehuy and call giong to resume a saved countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using System;

/// <summary>
/// Attribute whose constructor takes a Type and stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
	
	public MonoPInvokeCallbackAttribute(Type type ) {

	}
}
public class ExitOrder : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it refers to whichever ExitOrder woke last.
	/// </summary>
	public static ExitOrder instan;
	public int timehuy;
	public GameObject slider;

	private int mintes;
	private int second;

	public Text txtTime;
	void Awake(){
		instan = this;

		if (!PlayerPrefs.HasKey ("huy2")) {
			PlayerPrefs.SetInt ("huy2", 0);
		}
	}

	public void huy() {
		PlayerPrefs.SetInt ("huy2", 1);
		timehuy = 20;
		giong ();
	}
	IEnumerator time(){
		yield return new WaitForSeconds (1f);
		if (timehuy > 0) {
			timehuy--;
			StartCoroutine (time ());
		} else {
			PlayerPrefs.SetInt ("huy2", 0);
		}
		// timehuy is an int, so the division already truncates: 74 gives "1m. 14s.".
		mintes = Mathf.FloorToInt (timehuy / 60);
		second = Mathf.FloorToInt (timehuy % 60);
		txtTime.text = mintes.ToString () + "m. " + second.ToString () + "s.";
		// The slider fills as time runs out: 19 left gives 1 - 19/20 = 0.05, and 0 left gives 1.
		slider.GetComponent<UnityEngine.UI.Slider> ().value = 1 - (float)timehuy / 20;

		PlayerPrefs.SetInt ("timesell", timehuy);
		// Every tick saves the remaining time, the seconds since local midnight and the day of the
		// month, from one reading of the clock.
		System.DateTime now = System.DateTime.Now;
		int tg = now.Hour * 3600 + now.Minute * 60 + now.Second;
		PlayerPrefs.SetInt ("timeoutsell", tg);
		PlayerPrefs.SetInt ("daysell", now.Day);

	}

	public void giong(){
		// Indexes children 0 to 10, so the parent needs at least 11 children.
		for (int i = 0; i <= 10; i++) {
			Vector3 sale;
			if (i <= 6) {
				sale = Vector3.zero;
			} else {
				sale = Vector3.one;
			}
			transform.parent.GetChild (i).transform.localScale = sale;
		}

		StartCoroutine (time ());


	}
}
