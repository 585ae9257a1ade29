/*
 * Hides this object on any mouse press whose 2D raycast at the pointer hits a different transform
 * or nothing at all.
 */
using UnityEngine;

public class hideTay : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero).transform!=this.transform)
            {
                gameObject.transform.localScale = Vector3.zero;
            }
        }
    }
}
