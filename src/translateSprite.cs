/*
 * When Start runs, sets the SpriteRenderer's sprite to sprVni on Vietnamese systems and to sprEng
 * on all others.
 */
using UnityEngine;

public class translateSprite : MonoBehaviour
{
    public Sprite sprEng;
    public Sprite sprVni;
	void Start ()
    {
		if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprVni;
        }
	    else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprEng;
        }
	}
}
