/*
 * Each time the object is enabled, its SpriteRenderer steps through four sprites 0.2 seconds apart
 * and stays on the fourth.
 */
using UnityEngine;
using System.Collections;

public class cuuhoada : MonoBehaviour
{

    public Sprite cuu1;
    public Sprite cuu2;
    public Sprite cuu3;
    public Sprite cuu4;

    public void OnEnable()
    {
        // A new coroutine starts on every enable, so the sequence restarts from the first sprite.
        StartCoroutine(hieuung());
    }

    IEnumerator hieuung()
    {

        gameObject.GetComponent<SpriteRenderer>().sprite = cuu1;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().sprite = cuu2;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().sprite = cuu3;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().sprite = cuu4;
    }
}
