/*
 * Turns camera touch on, then forwards the click to the ButtonShop on "ShopBtn", which toggles the
 * shop.
 */
using UnityEngine;

public class ButtonShop1 : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	public void btnShop1(){
		TouchCamera.instan.cam=true;
		GameObject.Find("ShopBtn").GetComponent<ButtonShop>().btnShop();
		ClickSetting.instance.clickbutton();
	}
}
