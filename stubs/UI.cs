// Stand-in for Unity's UI and event system (not Unity's code): texts, images, sliders and the pointer
// handler interfaces; the host sends the pointer events (see Player.cs).
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Slider : Behaviour
    {
        float min, max = 1, current;
        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
    }

    public class ContentSizeFitter : Behaviour
    {
        public enum FitMode { Unconstrained, MinSize }
        public FitMode verticalFit;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position; }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        void Awake() { current = this; }
        /// <summary>
        /// Both overloads return the host's overUI flag and ignore the pointer id, unlike Unity,
        /// which reports whether that pointer's raycast is over a UI object.
        /// </summary>
        public bool IsPointerOverGameObject() { return Player.overUI; }
        public bool IsPointerOverGameObject(int pointerId) { return Player.overUI; }
    }
}
