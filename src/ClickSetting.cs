/*
 * Keeps five AudioSource fields and plays one of them per method call. Awake stores the latest
 * instance in the static field, so other scripts reach these methods through
 * ClickSetting.instance.
 */
using UnityEngine;

public class ClickSetting : MonoBehaviour
{
    public static ClickSetting instance;
    public AudioSource click;
    public AudioSource thuhoach;
    public AudioSource phahuy;
    public AudioSource ban;
    public AudioSource lenLv;

    void Awake()
    {
        instance = this;
    }
    public void clickbutton()
    {
        click.Play();
    }
    public void amthanhthuhoach()
    {
        thuhoach.Play();
    }
    public void phahuycay()
    {
        phahuy.Play();
    }
    public void banthanhcong()
    {
        ban.Play();
    }
    public void lenlv()
    {
        lenLv.Play();
    }
}
