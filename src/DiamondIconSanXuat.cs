/*
 * Works only through PlayerPrefs keys that other scripts write. "homesx" names the building whose
 * idVatNau queue decides whether the icon shows. "clickField" names the object to act on, and
 * "clickDiamond" picks which of its components receives clickKimCuong. The icon is hidden by zero
 * scale, not by deactivation.
 */
using UnityEngine;

/// <summary>
/// The diamond speed-up: shown while the chosen building cooks; a click finishes the timer of the
/// object last tapped for 1 diamond.
/// </summary>
public class DiamondIconSanXuat : MonoBehaviour
{
    public void check()
    {
        GameObject home = GameObject.Find(PlayerPrefs.GetString("homesx"));
        if (home && home.GetComponent<HomeSx>().idVatNau.Count > 0)
        {
            transform.localScale = Vector3.one;
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }
    public void kimcuong()
    {
        if (PlayerPrefs.GetInt("cointKimC") < 1)
        {
            Language.instan.language("Không đủ kim cương!", "Not enough diamonds!");
            return;
        }
        GameObject ob = GameObject.Find(PlayerPrefs.GetString("clickField"));
        // If no active object has that name, the click ends here before any diamond is charged.
        if (!ob)
        {
            return;
        }
        // The values 0 to 4 choose HamDaoMo, Filed, Livestock, Chuong or HomeSx, in that order. A
        // value outside that range matches no branch.
        int loai = PlayerPrefs.GetInt("clickDiamond");
        if (loai == 0)
        {
            ob.GetComponent<HamDaoMo>().clickKimCuong();
        }
        if (loai == 1)
        {
            ob.GetComponent<Filed>().clickKimCuong();
        }
        if (loai == 2)
        {
            ob.GetComponent<Livestock>().clickKimCuong();
        }
        if (loai == 3)
        {
            ob.GetComponent<Chuong>().clickKimCuong();
        }
        if (loai == 4)
        {
            ob.GetComponent<HomeSx>().clickKimCuong();
        }
        CoinText.instance.kimcuongUpdate(1);
    }
}
