/*
 * Sets the sprite's sorting order from its height so that lower objects draw in front, once in
 * Awake and again through SetOrderGO after a move. For example, y = 1.5 gives 2000 − 150 = 1850,
 * and y = −1.5 gives 150 + 2000 = 2150.
 */
using UnityEngine;

public class setOder : MonoBehaviour
{
    void Awake()
    {
        if ((int)transform.position.y < 0)
        {
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = Mathf.Abs((int)(gameObject.transform.position.y * 100))+2000;
		}
		else
		{
			
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2000- (int)(gameObject.transform.position.y * 100);
		}
    }
   

    public void SetOrderGO()
    {
		if ((int)transform.position.y < 0)
		{
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = Mathf.Abs((int)(gameObject.transform.position.y * 100))+2000;
		}
		else
		{
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2000- (int)(gameObject.transform.position.y * 100);
		}
    }

}
