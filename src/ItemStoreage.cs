/*
 * Counts instances through "fliter". Awake clears the key, each Start adds one, and once the count
 * passes 8 the parent's ContentSizeFitter fits vertically to its minimum size.
 */
using UnityEngine;

public class ItemStoreage : MonoBehaviour {

	void Awake(){
		PlayerPrefs.DeleteKey ("fliter");
	}
	void Start () {
		if (!PlayerPrefs.HasKey ("fliter")) {
			PlayerPrefs.SetInt ("fliter",0);
		}
		PlayerPrefs.SetInt ("fliter",PlayerPrefs.GetInt ("fliter")+1);
		if (PlayerPrefs.GetInt ("fliter") > 8) {
			transform.parent.GetComponent<UnityEngine.UI.ContentSizeFitter> ().verticalFit = UnityEngine.UI.ContentSizeFitter.FitMode.MinSize;
		}
	}
}
