// Stand-in for Unity's player loop (not Unity's code), and the host's side of it for the example and
// the tests: load a scene, step frames on a simulated clock, press, drag and release, press a key,
// read what was printed. Messages go to scripts as Unity sends them: Awake, OnEnable, Start, Update,
// OnMouseDown/Up, OnTriggerEnter2D/Exit2D, and coroutines resumed after WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Player
    {
        public const long FrameMs = 100;
        public static Action<int> buildScene;
        public static Action onFrame;
        public static int scene;
        public static bool quit;
        public static double offset;
        public static readonly List<string> output = new List<string>();
        public static DateTime Now { get { return start.AddSeconds(ms / 1000.0 + offset); } }

        internal static long ms;
        internal static int pendingLoad = -1;
        internal static Vector3 mouse;
        internal static bool held, down, up, overUI;
        internal static KeyCode key;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly DateTime start = DateTime.Today.AddHours(9);
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static GameObject pressed;
        static Action events;

        public static void Load(int index)
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); touching.Clear(); destroyQueue.Clear();
            pressed = null; held = down = up = overUI = false; key = KeyCode.None;
            pendingLoad = -1;
            scene = index;
            building = true;
            try { buildScene(index); } finally { building = false; }
            foreach (var b in behaviours.ToArray())
                if (b.gameObject.inScene && b.gameObject.activeInHierarchy) Wake(b);
            foreach (var g in objects.ToArray())
                if (g.inScene && g.activeInHierarchy) PlayOnAwake(g);
        }

        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name);
            g.prefab = true;
            return g;
        }

        public static IEnumerable<GameObject> Objects()
        {
            foreach (var g in objects.ToArray()) if (g.inScene) yield return g;
        }

        public static void Step()
        {
            ms += FrameMs;
            foreach (var b in behaviours.ToArray())
                if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
            Triggers();
            var e = events; events = null;
            if (e != null) e();
            foreach (var b in behaviours.ToArray())
                if (Runs(b) && b.started) Send(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (c.due <= ms && coroutines.Contains(c)) Resume(c);
            Flush();
            if (onFrame != null) onFrame();
            down = up = false; key = KeyCode.None;
            if (!held) overUI = false;
            if (pendingLoad >= 0) Load(pendingLoad);
        }

        public static void Wait(float seconds)
        {
            long end = ms + (long)Math.Round(seconds * 1000.0);
            while (ms < end && !quit) Step();
        }

        public static void Press(Vector2 point)
        {
            mouse = point; held = down = true; overUI = false;
            var hit = Physics2D.Raycast(point, Vector2.zero).collider;
            pressed = hit ? hit.gameObject : null;
            var target = pressed;
            if (target) events += () => SendAll(target, "OnMouseDown", null);
            Step();
        }

        public static void Move(Vector2 point) { mouse = point; Step(); }

        public static void Release()
        {
            held = false; up = true;
            var target = pressed; pressed = null;
            if (target) events += () => { if (target) SendAll(target, "OnMouseUp", null); };
            Step();
        }

        public static void Tap(Vector2 point) { Press(point); Release(); }

        public static bool Shown(GameObject ui)
        {
            if (ui.activeInHierarchy) return true;
            output.Add(ui.name + " is not shown");
            return false;
        }

        public static bool PressUI(GameObject ui)
        {
            if (!Shown(ui)) return false;
            mouse = ui.transform.position; held = down = overUI = true;
            events += () => Handle<IPointerDownHandler>(ui, h => h.OnPointerDown(new PointerEventData { position = mouse }));
            Step();
            return true;
        }

        public static void ReleaseUI(GameObject ui)
        {
            held = false; up = true;
            events += () => { if (ui.activeInHierarchy) Handle<IPointerUpHandler>(ui, h => h.OnPointerUp(new PointerEventData { position = mouse })); };
            Step();
        }

        public static void DragUI(GameObject ui, params Vector2[] points)
        {
            if (!PressUI(ui)) return;
            for (int i = 0; i < points.Length; i++)
            {
                mouse = points[i];
                bool first = i == 0;
                events += () =>
                {
                    if (!ui.activeInHierarchy) return;
                    var data = new PointerEventData { position = mouse };
                    // OnBeginDrag fires on the first move whatever its distance. Unity's
                    // EventSystem waits until the pointer passes its drag threshold.
                    if (first) Handle<IBeginDragHandler>(ui, h => h.OnBeginDrag(data));
                    Handle<IDragHandler>(ui, h => h.OnDrag(data));
                };
                Step();
            }
            ReleaseUI(ui);
        }

        public static void Enable(GameObject g)
        {
            g.SetActive(true);
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.enabled)
                {
                    b.enabled = true;
                    if (b.awoken && g.activeInHierarchy) Send(b, "OnEnable");
                }
        }

        public static void Key(KeyCode k) { key = k; Step(); }

        internal static void Print(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string at = "";
            foreach (var line in (e.StackTrace ?? "").Split('\n'))
                if (!line.Trim().StartsWith("at System.")) { at = line.Trim(); break; }
            output.Add(e.GetType().Name + ": " + e.Message + (at == "" ? "" : " (" + at + ")"));
        }

        internal static GameObject Find(string name)
        {
            foreach (var g in objects) if (g.name == name && g.inScene && g.activeInHierarchy) return g;
            return null;
        }

        internal static IEnumerable<Collider2D> Colliders()
        {
            foreach (var g in objects.ToArray())
                foreach (var c in g.components)
                    if (c is Collider2D col && !col.destroyed && col.live) yield return col;
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            behaviours.Add(b);
            if (!building && b.gameObject.inScene && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (building || !g.inScene) return;
            var tree = new List<GameObject>();
            Collect(g, tree);
            foreach (var o in tree)
            {
                if (nowActive && o.activeInHierarchy) PlayOnAwake(o);
                foreach (var c in o.components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || c.destroyed) continue;
                    // Going inactive only drops the behaviour's coroutines. No OnDisable is sent,
                    // unlike Unity, which sends OnDisable to each enabled behaviour that becomes
                    // inactive.
                    if (!nowActive) coroutines.RemoveAll(r => r.owner == b);
                    else if (o.activeInHierarchy) Wake(b);
                }
            }
        }

        /// <summary>
        /// Only the first AudioSource on the object is checked. Unity plays every AudioSource on an
        /// activated object that has playOnAwake set.
        /// </summary>
        static void PlayOnAwake(GameObject g)
        {
            var a = g.GetComponent<AudioSource>();
            if (a != null && a.enabled && a.playOnAwake) a.Play();
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed) Send(b, "OnEnable");
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (var t in g.transform.children) Collect(t.gameObject, into);
        }

        static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && m == null; k = k.BaseType)
                foreach (var x in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && x.GetParameters().Length <= 1) { m = x; break; }
            methods[(t, name)] = m;
            return m;
        }

        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var m = Method(b.GetType(), message);
            if (m == null) return;
            try
            {
                var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (Exception e) { Print(e); }
        }

        static void SendAll(GameObject g, string message, object arg)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour b && Runs(b)) Send(b, message, arg);
        }

        static void Handle<T>(GameObject ui, Action<T> call)
        {
            for (var t = ui.transform; t != null; t = t.parent)
            {
                bool found = false;
                foreach (var c in t.gameObject.components.ToArray())
                    if (c is T h && !c.destroyed)
                    {
                        found = true;
                        try { call(h); } catch (Exception e) { Print(e); }
                    }
                if (found) return;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                output.Add("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(r => r.owner == owner); }

        static void Resume(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Print(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            // Any yielded value other than WaitForSeconds resumes on the next frame. A yielded
            // Coroutine or IEnumerator is therefore not awaited, while Unity waits for it to
            // finish.
            c.due = c.routine.Current is WaitForSeconds w ? ms + w.ms : ms + 1;
        }

        static void Triggers()
        {
            var live = new List<Collider2D>(Colliders());
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                // Any overlapping pair where at least one side has a Rigidbody2D gets trigger
                // messages, because these colliders have no isTrigger flag. Unity sends
                // OnTriggerEnter2D and OnTriggerExit2D only when one of the two colliders is a
                // trigger.
                if (live[i].GetComponent<Rigidbody2D>() == null) continue;
                for (int j = 0; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || (j < i && b.GetComponent<Rigidbody2D>() != null)) continue;
                    if (a.Overlaps(b)) now.Add(j < i ? (b, a) : (a, b));
                }
            }
            foreach (var p in now)
                if (!touching.Contains(p)) { touching.Add(p); Pair(p, "OnTriggerEnter2D"); }
            foreach (var p in new List<(Collider2D, Collider2D)>(touching))
                if (!now.Contains(p)) { touching.Remove(p); Pair(p, "OnTriggerExit2D"); }
        }

        static void Pair((Collider2D a, Collider2D b) p, string message)
        {
            if (p.a) SendAll(p.a.gameObject, message, p.b);
            if (p.b && p.a) SendAll(p.b.gameObject, message, p.a);
        }

        static void Flush()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject g) Remove(g);
                    else if (o is Component c && !(c is Transform)) RemoveComponent(c);
                }
            }
        }

        static void Remove(GameObject g)
        {
            var tree = new List<GameObject>();
            Collect(g, tree);
            g.transform.SetParent(null, false);
            foreach (var o in tree)
            {
                o.destroyed = true;
                foreach (var c in o.components.ToArray()) RemoveComponent(c);
                objects.Remove(o);
            }
        }

        static void RemoveComponent(Component c)
        {
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
            // Removal sends neither OnDisable nor OnDestroy. Unity calls both on a destroyed
            // enabled behaviour.
            if (c is MonoBehaviour b) { behaviours.Remove(b); coroutines.RemoveAll(r => r.owner == b); }
        }

        internal static T Copy<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject copy = Clone(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            if (!building)
                foreach (var (_, to) in pairs)
                    if (to is MonoBehaviour b && b.gameObject.activeInHierarchy) Wake(b);
            return (T)map[original];
        }

        static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var n = new GameObject(g.name) { tag = g.tag, active = g.active };
            map[g] = n;
            map[g.transform] = n.transform;
            if (parent != null) n.transform.SetParent(parent, false);
            n.transform.localPosition = g.transform.localPosition;
            n.transform.localScale = g.transform.localScale;
            foreach (var c in g.components)
            {
                if (c is Transform || c.destroyed) continue;
                var k = (Component)Activator.CreateInstance(c.GetType());
                n.Attach(k);
                if (k is MonoBehaviour b) behaviours.Add(b);
                map[c] = k;
                pairs.Add((c, k));
            }
            foreach (var t in g.transform.children.ToArray()) Clone(t.gameObject, n.transform, map, pairs);
            return n;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private and non-serialized ones included, and a
            // Dictionary gets its entries copied. Unity's Instantiate copies only serialized
            // fields and leaves the rest as the new instance initializes them.
            for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "awoken" || f.Name == "started") continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IDictionary d)
            {
                var n = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in d) n[e.Key] = e.Value;
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(Remap(x, map));
                return n;
            }
            return v;
        }
    }
}
