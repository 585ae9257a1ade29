/*
 * Sets the UI Text on this object to the vni string on Vietnamese systems and to eng otherwise,
 * once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class translateLanguage : MonoBehaviour
{
    public string eng;
    public string vni;
    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            transform.GetComponent<UnityEngine.UI.Text>().text = vni;
        }
        else
        {
            transform.GetComponent<UnityEngine.UI.Text>().text = eng;
        }
    }

}
