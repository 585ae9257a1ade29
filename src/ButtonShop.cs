/*
 * Opens and closes a shop panel and fills its item list by category. btnShop hides two scene
 * objects and turns camera touch off. When the "duynhat" pref is 1 it shows the structure list
 * with tay3 visible; otherwise it lists items 0 to 3. It then uses check and check1 to switch the
 * panel's Animator between "start" and "close". Each category method clears Container11 and asks
 * CreateScrollRect.createListShop for an index range.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonShop : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static ButtonShop instance;
	public GameObject panelShop;
	/// <summary>
	/// check and check1 form a toggle: check true means the next btnShop opens the panel, check1
	/// true means it closes it.
	/// </summary>
	public bool check = false;
	public bool check1 = false;
	public GameObject[] btnChange;
	public Sprite imageIcon;
	public Sprite imgstruct;
	public Sprite imageIconVNI;
	public Sprite imgstructVNI;
	public GameObject tay3;
	public GameObject cotrainer;
	// Use this for initialization
	void Start () {
		check = true;
		check1 = false;
		instance=this;
	}


	public void btnShop(){
		// Find returns null when no "Time" object exists, so the resulting exception is caught and
		// skipped.
		try{
			GameObject.Find("Time").transform.localScale=Vector3.zero;
		}catch {

		}
		try{
			GameObject.Find("iconSanXuat").transform.localScale=Vector3.zero;
		}catch {

		}
		TouchCamera.instan.cam=false;
		
		// When the pref is 1, the structure list is shown and the cotrainer is moved, instead of
		// the default livestock range 0 to 3.
		if(PlayerPrefs.GetInt("duynhat")==1){
			GameObject.Find("Map").GetComponent<ExitDialog>().enabled=false;
			transform.GetChild(0).gameObject.SetActive(false);
			tay3.SetActive(true);
			structure();
			if(Application.systemLanguage==SystemLanguage.Vietnamese){
				// This overwrites the icon sprite that structure() set through openButton.
				GameObject.Find("PanelShop").transform.GetChild(7).GetComponent<Image>().sprite=imgstructVNI;
			}
			else
				GameObject.Find("PanelShop").transform.GetChild(7).GetComponent<Image>().sprite=imgstruct;
			cotrainer.GetComponent<RectTransform>().localPosition=new Vector3(7,594,0);
		}
		else{
			if(Application.systemLanguage==SystemLanguage.Vietnamese){
				GameObject.Find("PanelShop").transform.GetChild(7).GetComponent<Image>().sprite=imageIconVNI;
			}
			else
				GameObject.Find("PanelShop").transform.GetChild(7).GetComponent<Image>().sprite=imageIcon;
			deleteitemContainer();
			GameObject.Find("GameController").GetComponent<CreateScrollRect>().createListShop(0,3);
		}
		// If both flags are false, neither branch runs and the panel keeps its state. Opening
		// leaves camera touch off; only closing turns it back on.
		if(check){
			panelShop.GetComponent<Animator>().enabled=true;
			panelShop.GetComponent<Animator>().SetBool("close",false);
			panelShop.GetComponent<Animator>().SetBool("start",true);
			check = false;
			check1 = true;
		}
		else if(check1){
			panelShop.GetComponent<Animator>().SetBool("start",false);
			panelShop.GetComponent<Animator>().SetBool("close",true);
			check1 = false;
			check = true;
			TouchCamera.instan.cam=true;
		}
		ClickSetting.instance.clickbutton();
	}
	public void resource(){
			deleteitemContainer();
			openButton(4,7);
		ClickSetting.instance.clickbutton();
	}
	public void decoration(){
			deleteitemContainer();
			openButton(8,16);
		ClickSetting.instance.clickbutton();
		
	}
	public void farm(){
			deleteitemContainer();
			openButton(17,18);
		ClickSetting.instance.clickbutton();
	}
	public void structure(){
			deleteitemContainer();
			// Only one clear runs, so both ranges stay listed: 21 to 30 first, then 19 to 20.
			openButton(21,30);
		 	openButton(19,20);
		ClickSetting.instance.clickbutton();
		
	}
	public void livestock(){
			deleteitemContainer();
			openButton(0,3);
		ClickSetting.instance.clickbutton();
	}
	public void deleteitemContainer(){
		GameObject containerBuild = GameObject.Find("Container11");
		int countBuild = containerBuild.transform.childCount;
		// Walks children from the last index down to 0, destroying each one.
		for (int i = countBuild - 1; i >= 0; i--) {
          		 GameObject.Destroy(containerBuild.transform.GetChild(i).gameObject);
        	}
	}
	/// <summary>
	/// Sets the language-specific icon on PanelShop's eighth child, then passes i and j unchanged
	/// to createListShop.
	/// </summary>
	void openButton(int i,int j){
		if(Application.systemLanguage==SystemLanguage.Vietnamese){
			GameObject.Find("PanelShop").transform.GetChild(7).GetComponent<Image>().sprite=imageIconVNI;
		}
		else
			GameObject.Find("PanelShop").transform.GetChild(7).GetComponent<Image>().sprite=imageIcon;
		GameObject.Find("GameController").GetComponent<CreateScrollRect>().createListShop(i,j);
	}
	/// <summary>
	/// Resets the flags like btnShop's closing branch, but leaves TouchCamera.instan.cam as it is.
	/// </summary>
	public void closeshop(){
		panelShop.GetComponent<Animator>().SetBool("start",false);
		panelShop.GetComponent<Animator>().SetBool("close",true);
		check1 = false;
		check = true;
	}
}
