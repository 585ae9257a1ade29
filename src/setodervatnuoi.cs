using UnityEngine;

public class setodervatnuoi : MonoBehaviour {

	// Update is called once per frame
	void Update ()
	{
        // This is redone every frame, so it follows a parent whose order keeps changing.
        var sortGrOder = transform.parent.GetComponent<SpriteRenderer>().sortingOrder;
        gameObject.GetComponent<Renderer>().sortingOrder = sortGrOder + 1;

	}
}
