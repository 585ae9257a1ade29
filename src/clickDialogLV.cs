/*
 * On a pointer press, hides the imgden object and then deactivates this object itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class clickDialogLV : MonoBehaviour, IPointerDownHandler{
		public GameObject imgden;
   public void OnPointerDown(PointerEventData eventData) {
   						imgden.SetActive(false);
              			gameObject.SetActive(false);
                    }
}
