/*
 * tien completes the current market order. If item "idvpsell" has at least 4 in stock, it passes
 * minus the saved price to CoinText, removes 4 and hides the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sell : MonoBehaviour {

	public void tien(){
		int n = PlayerPrefs.GetInt ("idvpsell");
		if (PlayerPrefs.GetInt ("slVatPham" + n) - 4 >= 0) {
			int tiengold = PlayerPrefs.GetInt ("tienvpsell");
			CoinText.instance.cointUpdate (-tiengold);
		
			PlayerPrefs.SetInt ("slVatPham" + n, PlayerPrefs.GetInt ("slVatPham" + n) - 4);
		
			PlayerPrefs.DeleteKey ("tienvpsell");
			transform.parent.transform.localScale = Vector3.zero;
		}
	}
}
