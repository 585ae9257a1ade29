// Stand-in for Unity's input, camera and physics queries (not Unity's code): the host sets the pointer,
// the touch and the keys for each frame (see Player.cs); the screen is the world (no projection).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public int fingerId;
        public Vector2 position;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Player.mouse; } }
        public static bool GetMouseButton(int button) { return button == 0 && Player.held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Player.down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Player.up; }
        public static bool GetKeyDown(KeyCode key) { return Player.key == key; }
        /// <summary>
        /// At most one touch is reported, and it is built from the mouse state. Unity counts real
        /// fingers and reports no touch for a mouse.
        /// </summary>
        public static int touchCount { get { return Player.held || Player.up ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            var phase = Player.down ? TouchPhase.Began : Player.up ? TouchPhase.Ended : TouchPhase.Moved;
            return new Touch { phase = phase, fingerId = 0, position = Player.mouse };
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var g in Player.objects)
                    if (g.tag == "MainCamera" && g.inScene && g.activeInHierarchy) return g.GetComponent<Camera>();
                return null;
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public enum RigidbodyConstraints2D { None, FreezeRotation }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        internal bool live { get { return enabled && gameObject.inScene && gameObject.activeInHierarchy; } }
        internal bool Holds(Vector2 p)
        {
            Vector3 c = transform.position, s = transform.localScale;
            return System.Math.Abs(p.x - c.x) <= size.x * System.Math.Abs(s.x) / 2 && System.Math.Abs(p.y - c.y) <= size.y * System.Math.Abs(s.y) / 2;
        }
        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position, sa = transform.localScale, sb = o.transform.localScale;
            float w = (size.x * System.Math.Abs(sa.x) + o.size.x * System.Math.Abs(sb.x)) / 2;
            float h = (size.y * System.Math.Abs(sa.y) + o.size.y * System.Math.Abs(sb.y)) / 2;
            return System.Math.Abs(a.x - b.x) < w && System.Math.Abs(a.y - b.y) < h;
        }
    }
    public class BoxCollider2D : Collider2D { }
    /// <summary>
    /// Polygon colliders are tested as axis-aligned boxes of size times scale, the same as
    /// BoxCollider2D. Unity tests the polygon's own points.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D hit = null;
            // The direction is ignored. The last live collider in object order that holds the
            // origin wins, whereas Unity casts along the direction and returns the nearest hit.
            foreach (var c in Player.Colliders()) if (c.Holds(origin)) hit = c;
            return new RaycastHit2D { collider = hit };
        }
    }
}
