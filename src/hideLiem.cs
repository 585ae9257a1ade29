/*
 * Closes a panel when a touch starts off the UI. On the first touch's Began frame, if that finger
 * is not over a UI element, the panel is scaled to zero and camera touch is restored. With id 1,
 * child 1 is also hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class hideLiem : MonoBehaviour
{
    public int id;
    void Update()
    {
        if (id ==1)
        {
            if (Input.touchCount > 0)
            {

                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    // Passing fingerId tests this touch rather than the mouse. A touch on UI
                    // leaves the panel open, so its buttons still work.
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        gameObject.transform.localScale = Vector3.zero;
                        transform.GetChild(1).gameObject.SetActive(false);
                        TouchCamera.instan.cam = true;
                    }
                }
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {

                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        gameObject.transform.localScale = Vector3.zero;
                        TouchCamera.instan.cam = true;
                    }
                }
            }
        }
        
    }
}
