/*
 * Escape shows the quit dialog over a dim overlay. OK hides the dialog, shows a thank-you image
 * picked at random, tries a full-screen ad and quits half a second later. No hides the dialog and
 * overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ExitGame : MonoBehaviour
{
    public GameObject dialog,imgden,thankyou;
    public  Sprite[] mangnv;
    public Image img;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            dialog.transform.localScale = Vector3.one;
            imgden.SetActive(true);
        }
    }
    IEnumerator thoat()
    {
        // Keeps the thank-you image on screen before Application.Quit.
        yield return new WaitForSeconds(0.5f);
        Application.Quit();
    }

    public void btnok()
    {
        // The integer Random.Range excludes its upper bound, so i is 0 to 4 and mangnv needs at
        // least five sprites.
        int i = Random.Range(0, 5);
        dialog.transform.localScale = Vector3.zero;
        img.GetComponent<Image>().sprite = mangnv[i];
        thankyou.SetActive(true);
        // An exception from the ad call is caught, so the quit coroutine still starts.
        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch {}
        StartCoroutine(thoat());
    }
    public void btnNo()
    {
        dialog.transform.localScale = Vector3.zero;
        imgden.SetActive(false);
    }
}
