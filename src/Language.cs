/*
 * Shows a short message in the Vietnamese or English form, chosen at Awake from the system
 * language. The message is written into textAnim, and that object is shown for two seconds through
 * a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Language : MonoBehaviour
{
    public static Language instan;
    public bool checkLg;
    string str;
    public GameObject textAnim;

    private void Awake()
    {
        checkLg = false;
        instan = this;

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            checkLg = true;
        }
    }
    /// <summary>
    /// ng gọi
    /// Language.instan.language("anh a","anh b");
/// </summary>
/// <param name="tv"></param>
/// <param name="ta"></param>
/// 
    public void language(string tv,string ta)
    {
        if (checkLg)
        {
            //format tiếng việt
            str = tv;
        }
        else
        {
            //format tiếng anh
            str = ta;
        }
        textAnim.GetComponent<Text>().text = str;
        StartCoroutine(text());
    }

    /// <summary>
    /// Hides the message after two seconds of scaled game time, since WaitForSeconds follows
    /// Time.timeScale.
    /// </summary>
    public IEnumerator text()
    {
        textAnim.SetActive(true);
        yield return new WaitForSeconds(2f);
        textAnim.SetActive(false);
    }
}
