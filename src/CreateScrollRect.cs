/*
 * Builds shop and farm-produce item lists for UI panels. Awake seeds per-item shop counters in
 * PlayerPrefs once. createListShop then instantiates shop rows from listItem and those stored
 * counters, while createListNS and deleteitemNongSanPanel fill and empty the produce panel under
 * cotainerParent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class itemNongSan{
	public int id;
	public string txtNonSan;
	public Sprite imgNongSan;
}

public class CreateScrollRect : MonoBehaviour {

	public static CreateScrollRect instance;
	public List<item> listItem;

	public GameObject itemShop;
	public Transform Container;

	public List<itemNongSan> listItemNS;
	public GameObject itemNS;
	public Transform cotainerParent;
	// Use this for initialization
	void Awake () {
		instance = this;
		// The bl key marks seeding as done, so later launches keep saved progress; listItem needs
		// at least 31 entries here.
		if(!PlayerPrefs.HasKey("bl")){
			//trong shop
			for (int i = 0; i < 31; i++) {
				PlayerPrefs.SetInt ("slKeo" + i.ToString (), System.Convert.ToInt32(listItem [i].txtslKeo));
				PlayerPrefs.SetInt ("slKeoMax" + i.ToString (), System.Convert.ToInt32(listItem[i].txtslMax));
				PlayerPrefs.SetInt ("levelSDungShop" + i.ToString (), System.Convert.ToInt32(listItem[i].txtLevel));
				PlayerPrefs.SetInt ("nhan5" + i.ToString (),5);
			}
			for (int i = 0; i < 6; i++) {
				PlayerPrefs.SetInt ("slNongSan" + i.ToString (), 0);
			}
			for (int i = 0; i < 64; i++) {
				PlayerPrefs.SetInt ("slVatPham" + i.ToString (), 0);
			}
			PlayerPrefs.SetInt ("bl", 1);
		}
	}
	/// <summary>
	/// The range is inclusive: createListShop(0, 2) builds rows for listItem 0, 1 and 2, reading
	/// the level and counters that Awake stored under that same index.
	/// </summary>
	public void createListShop(int i,int j){
		for (; i <= j; i++) {
			GameObject item = Instantiate(itemShop);
			//transform.GetChild (6) vì childl số 6 là cahs trình bày của cái items này mà thôi
			Item luuitem = item.transform.GetChild (6).GetComponent<Item> ();
			luuitem.id = listItem [i].id;
			luuitem.img.GetComponent<Image>().sprite=listItem[i].imageIcon;
			if (Application.systemLanguage == SystemLanguage.Vietnamese) {
				luuitem.title.text = listItem [i].tieude;
			} else {
				luuitem.title.text = listItem [i].title;
			}
			luuitem.txtCoin.text = listItem [i].txtCoin;
			luuitem.txtLevel.text =PlayerPrefs.GetInt("levelSDungShop"+i.ToString()).ToString();
			luuitem.txtslKeo.text =PlayerPrefs.GetInt("slKeo"+i.ToString()).ToString();
			luuitem.txtslMax.text =PlayerPrefs.GetInt("slKeoMax"+i.ToString()).ToString();
			item.transform.SetParent(Container);
			item.transform.localScale = new Vector3(1,1,0);
		}
	}

	/// <summary>
	/// Adds one produce tile showing slns in its first child's Text; call deleteitemNongSanPanel
	/// first to rebuild the panel rather than append to it.
	/// </summary>
	public void createListNS(int i,int slns){
		GameObject item = Instantiate(itemNS);
		item.GetComponent<Image>().sprite=listItemNS[i].imgNongSan;
		item.transform.GetChild(0).GetComponent<Text>().text=slns.ToString();
		item.transform.SetParent(cotainerParent);
		item.transform.localScale = new Vector3(0.5f,0.5f,0);
	}
	public void deleteitemNongSanPanel(){
		int childerCount = cotainerParent.transform.childCount;
		for (int i = childerCount - 1; i >= 0; i--) {
			Destroy (cotainerParent.transform.GetChild (i).gameObject);
		}
	}
}
