/*
 * Toggles mute on this object's AudioSource and relabels a button in Vietnamese or English.
 */
using UnityEngine;
using UnityEngine.UI;

public class nhacnen : MonoBehaviour
{
    public Text text;
    public AudioSource source;
    /// <summary>
    /// Starts false, so the first call takes the second branch and shows the "Off" label.
    /// </summary>
    bool check;
    void Start()
    {
        // Replaces any source set in the Inspector with the one on this object.
        source = GetComponent<AudioSource>();
    }
    public void battat()
    {
        // Both branches flip mute; the flag only chooses which label is shown next.
        if (check)
        {
            source.mute = !source.mute;
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                text.text = "Bật nhạc";
            else
                text.text = "On";
            check = false;
        }
        else
        {
            source.mute = !source.mute;
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                text.text = "Tắt nhạc";
            else
                text.text = "Off";
            check = true;
        }
    }
}
