/*
 * Keeps this sprite one sorting order above its parent's, once in Start and again whenever set is
 * called after the parent changes.
 */
using UnityEngine;

public class setOderChild : MonoBehaviour {

	void Start ()
	{
        var sortGrOder = transform.parent.GetComponent<SpriteRenderer>().sortingOrder;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = sortGrOder + 1;
    }

    public void set()
    {
        var sortGrOder = transform.parent.GetComponent<SpriteRenderer>().sortingOrder;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = sortGrOder + 1;
    }

}
