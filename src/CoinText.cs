/*
 * Keeps the gold balance ("cointText") and the diamond balance ("cointKimC") in PlayerPrefs and
 * mirrors each into its Text label. Each method reads the stored value, adds or subtracts, writes
 * it back and refreshes the label from storage, so PlayerPrefs holds the real balance. instance is
 * set in Start, so callers need this Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinText : MonoBehaviour
{
    public static CoinText instance;
    public Text coinText;
    public Text coinKimC;
    public int blCoin;

    void Start()
    {
        instance = this;
        // First run seeds 1000 gold and 20 diamonds.
        if (!PlayerPrefs.HasKey("cointText"))
        {
            PlayerPrefs.SetInt("cointText", 1000);
        }
        if (!PlayerPrefs.HasKey("cointKimC"))
        {
            PlayerPrefs.SetInt("cointKimC", 20);
        }
        
        coinText.text = PlayerPrefs.GetInt("cointText").ToString();
        coinKimC.text = PlayerPrefs.GetInt("cointKimC").ToString();
    }
    public void coin()
    {
        blCoin = PlayerPrefs.GetInt("cointText");
        // Subtracts the price held in IdTree.instance.coin.
        blCoin -= IdTree.instance.coin;
        PlayerPrefs.SetInt("cointText", blCoin);
        coinText.text = PlayerPrefs.GetInt("cointText").ToString();
    }
    /// <summary>
    /// Subtracts gold, as cointUpdate also does. Placing an animal passes 120, so 1000 gold drops
    /// to 880.
    /// </summary>
    public void  coingieohat(int gold)
    {
      
        PlayerPrefs.SetInt("cointText", PlayerPrefs.GetInt("cointText") - gold);
        coinText.text = PlayerPrefs.GetInt("cointText").ToString();
    }
    public void cointUpdate(int coint)
    {

        PlayerPrefs.SetInt("cointText", PlayerPrefs.GetInt("cointText")-coint);
        coinText.text = PlayerPrefs.GetInt("cointText").ToString();
    }
    public void congvang(int gold)
    {
        PlayerPrefs.SetInt("cointText", PlayerPrefs.GetInt("cointText") + gold);
        coinText.text = PlayerPrefs.GetInt("cointText").ToString();
    }
    public void congkimcuong(int kc)
    {
        PlayerPrefs.SetInt("cointKimC", PlayerPrefs.GetInt("cointKimC") + kc);
        coinKimC.text = PlayerPrefs.GetInt("cointKimC").ToString();
    }
    /// <summary>
    /// Diamond counterpart of cointUpdate, while congkimcuong adds diamonds.
    /// </summary>
    public void kimcuongUpdate(int kc)
    {
        PlayerPrefs.SetInt("cointKimC", PlayerPrefs.GetInt("cointKimC")- kc);
        coinKimC.text = PlayerPrefs.GetInt("cointKimC").ToString();
    }

}
