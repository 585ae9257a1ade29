/*
 * Hides its object when the first touch begins off the UI, scaling it to zero and hiding child 1.
 * Unlike hideLiem, camera touch is left unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class hideLiem2 : MonoBehaviour
{
    void Update()
    {
        if (Input.touchCount > 0)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    gameObject.transform.localScale = Vector3.zero;
                    transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
    }
}
