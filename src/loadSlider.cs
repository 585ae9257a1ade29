/*
 * Fills a loading bar over waitTime seconds after a one-second delay, then shows img and btn and
 * hides itself; Image clamps fillAmount, so it reaches exactly 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class loadSlider : MonoBehaviour {

	public GameObject img;
	public GameObject btn;
	public Image fill;
	public bool check;
	public float waitTime=4f;
	// Use this for initialization
	void Start () {
		StartCoroutine (run());
	}
	public void Update(){
		if (check) {
			fill.fillAmount += 1 / waitTime * Time.deltaTime;
		}
		if (fill.fillAmount == 1) {
			check = false;
			img.SetActive (true);
			btn.SetActive (true);
			this.gameObject.SetActive (false);
		}
	}
	IEnumerator run(){
		yield return new WaitForSeconds (1f);
		check = true;
	}
}
