/*
 * Shows the txt object, then loads build scene index 1.
 */
using UnityEngine;

public class loadGame : MonoBehaviour {

	public GameObject txt;
	public void load(int level){
		txt.SetActive (true);
		Application.LoadLevel(1);
	}
}
