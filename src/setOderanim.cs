/*
 * Gives any Renderer a height-based sorting order around a base of 1800, in Start and again
 * through odergo. For example, y = 2 gives 1800 − 200 = 1600, so it draws behind a setOder sprite
 * at the same height.
 */
using UnityEngine;

public class setOderanim : MonoBehaviour {

	void Start ()
	{
		if ((int)transform.position.y < 0)
		{
			gameObject.GetComponent<Renderer>().sortingOrder = Mathf.Abs((int)(gameObject.transform.position.y * 100))+1800;
		}
		else
		{

			gameObject.GetComponent<Renderer>().sortingOrder = 1800- (int)(gameObject.transform.position.y * 100);
		}
	}

    public void odergo()
    {
		if ((int)transform.position.y < 0)
		{
			gameObject.GetComponent<Renderer>().sortingOrder = Mathf.Abs((int)(gameObject.transform.position.y * 100))+1800;
		}
		else
		{

			gameObject.GetComponent<Renderer>().sortingOrder = 1800- (int)(gameObject.transform.position.y * 100);
		}
    }
}
