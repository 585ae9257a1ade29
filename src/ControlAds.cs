/*
 * Runs a reward-ad dialog. btnGift opens the dialog over a dark backdrop and turns off camera
 * touch input. btnYes shows the rewarded video if it is loaded; otherwise it closes its parent
 * panel and shows a connection warning. hien closes both and turns camera input back on. Awake
 * sets the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class ControlAds : MonoBehaviour
{
    public static ControlAds instance;
    public GameObject dialogAds;
    public GameObject imgden;
	public void Awake ()
    {
        instance = this;
       
    }

	void Start ()
    {	
	}
    public void btnGift()
    {
        imgden.SetActive(true);
        dialogAds.SetActive(true);
        TouchCamera.instan.cam = false;
    }
    public void btnYes()
    {
        if(MobileRewardAd.instance.rewardBasedVideoAd.IsLoaded())
        {
            transform.parent.gameObject.SetActive(false);
            MobileRewardAd.instance.rewardBasedVideoAd.Show();
        }
        else
        {
            transform.parent.gameObject.SetActive(false);
            imgden.SetActive(false);
            Language.instan.language("Kiểm tra kết nối internet", "Check internet connection");
        }
    }
    public void hien()
    {
        // Passes minus three to kimcuongUpdate before the dialog closes.
        CoinText.instance.kimcuongUpdate(-3);
        dialogAds.SetActive(false);
        imgden.SetActive(false);
        TouchCamera.instan.cam = true;
    }
    public void btnReWard()
    {
        dialogAds.SetActive(true);
    }
}
