using UnityEngine;

public class oderChild : MonoBehaviour {
    // Update is called once per frame
    void Update () {
    // This runs every frame, so the child keeps drawing one order above its parent after the
    // parent changes.
    int sortingOreder =transform.parent.GetComponent<SpriteRenderer>().sortingOrder;
    	gameObject.GetComponent<SpriteRenderer>().sortingOrder =  sortingOreder + 1; 
	}
}
