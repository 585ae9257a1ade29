/*
 * On every enable, shows four sprites in turn on this object's SpriteRenderer, 0.2 seconds apart,
 * leaving the last one displayed.
 */
using UnityEngine;
using System.Collections;

public class hoada : MonoBehaviour
{
    public Sprite chim1;
    public Sprite chim2;
    public Sprite chim3;
    public Sprite chim4;

    private void OnEnable()
    {
        // Re-enabling restarts the sequence from the first sprite.
        StartCoroutine(hieuung());
    }

    IEnumerator hieuung()
    {

        gameObject.GetComponent<SpriteRenderer>().sprite = chim1;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().sprite = chim2;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().sprite = chim3;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().sprite = chim4;
    }
}
