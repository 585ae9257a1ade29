/*
 * On a pointer press, turns camera touch back on. It hides storage, market and music by scaling
 * them to zero, and deactivates hopthu, hopqua and uplv. It then deactivates itself. The market
 * and music steps are wrapped in try/catch so that an exception there can't stop the final
 * deactivation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class clickNenden : MonoBehaviour, IPointerDownHandler {
    public GameObject storage;
    public GameObject hopthu;
    public GameObject market;
    public GameObject hopqua;
    public GameObject music;
    public GameObject uplv;
    public void OnPointerDown(PointerEventData eventData) {
        TouchCamera.instan.cam = true;
        storage.transform.localScale = Vector3.zero;
        hopthu.SetActive(false);
        hopqua.SetActive(false);
        uplv.SetActive(false);
        try {
        market.transform.localScale = Vector3.zero;
        }
        catch {

        }
        try {
        music.transform.localScale = Vector3.zero;
        }
        catch {

        }
        gameObject.SetActive(false);
    }
}
