/*
 * Shows the Vietnamese sprite on the UI Image when the system language is Vietnamese and the
 * English sprite for every other language, once at Start.
 */
using UnityEngine;

public class translateIMG : MonoBehaviour
{
    public Sprite imgEng;
    public Sprite imgVni;
	void Start ()
    {
	    if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = imgVni;
        }
	    else
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = imgEng;
        }
	}
}
