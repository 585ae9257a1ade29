/*
 * Closes the shop when the first touch begins off the UI. It sets the Animator's start to false
 * and close to true, sets check1 false and check true on btnshop's ButtonShop, and restores camera
 * touch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class hideShop : MonoBehaviour
{
    public GameObject btnshop;
    void Update()
    {
        if (Input.touchCount > 0)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    gameObject.GetComponent<Animator>().SetBool("start", false);
                    gameObject.GetComponent<Animator>().SetBool("close", true);
                    btnshop.GetComponent<ButtonShop>().check1 = false;
                    btnshop.GetComponent<ButtonShop>().check = true;
                    TouchCamera.instan.cam = true;
                }
            }
        }
    }
}
