/*
 * Each frame, hides child objects once the PlayerPrefs value "tongkinhnghiem" reaches a threshold.
 * With id 0, 50 hides child 3 and 128 hides child 4. With id 1, 248, 448 and 748 hide children 3,
 * 4 and 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class lockHatGiong : MonoBehaviour
{
    public int id;
    void Update()
    {
        if(id ==0)
        {

            if (PlayerPrefs.GetInt("tongkinhnghiem") >= 50)
            {
                transform.GetChild(3).gameObject.SetActive(false);
            }
            // The checks are independent, so a value of 128 hides both children in the same frame.
            // Nothing here shows them again.
            if (PlayerPrefs.GetInt("tongkinhnghiem") >= 128)
            {
                transform.GetChild(4).gameObject.SetActive(false);
            }
        }
        if (id == 1)
        {

            if (PlayerPrefs.GetInt("tongkinhnghiem") >= 248)
            {
                transform.GetChild(3).gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt("tongkinhnghiem") >= 448)
            {
                transform.GetChild(4).gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt("tongkinhnghiem") >= 748)
            {
                transform.GetChild(5).gameObject.SetActive(false);
            }
        }
    }
}
