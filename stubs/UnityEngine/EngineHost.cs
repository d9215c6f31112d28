// Stand-in for the Unity engine: the frame loop (messages, coroutines, Invoke, animator, Destroy) and the text screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public struct ScreenItem
    {
        public string Camera;
        public GameObject Object;
        public float X, Y;
        public string Text;
    }

    public static class EngineHost
    {
        // All engine state; Reset replaces it.
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> Coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, float due)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(Animator animator, int frame, bool enter)> AnimatorEvents = new List<(Animator, int, bool)>();
        internal static List<Object> Pending = new List<Object>();
        internal static int Frame;
        static double clock;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Reset()
        {
            Objects = new List<GameObject>();
            Behaviours = new List<MonoBehaviour>();
            Coroutines = new List<Coroutine>();
            Invokes.Clear();
            AnimatorEvents.Clear();
            Pending = new List<Object>();
            Frame = 0;
            clock = 0;
            Time.time = Time.deltaTime = 0f;
            PlayerPrefs.prefs = null;
        }

        public static GameObject NewPrefab(string name) => new GameObject(name) { prefab = true };

        public static void Step(float deltaTime = 1f / 60f)
        {
            Frame++;
            clock += deltaTime;
            Time.time = (float)clock;
            Time.deltaTime = deltaTime;
            // Behaviours added during this frame wait for the next one.
            MonoBehaviour[] snapshot = Behaviours.ToArray();
            foreach (MonoBehaviour m in snapshot)
                if (!m.started && Runs(m)) { m.started = true; Send(m, "Start"); }
            foreach (MonoBehaviour m in snapshot)
                if (m.started && Runs(m)) Send(m, "Update");

            StopDeadCoroutines();
            foreach (Coroutine c in Coroutines.ToArray())
                if (!c.done && c.frame != Frame && Ready(c)) Advance(c);
            Coroutines.RemoveAll(c => c.done);

            foreach (var i in Invokes.ToArray())
                if (i.due <= Time.time)
                {
                    Invokes.Remove(i);
                    if (!i.owner.destroyed) Send(i.owner, i.method);
                }

            foreach (var e in AnimatorEvents.ToArray())
                if (e.frame <= Frame)
                {
                    AnimatorEvents.Remove(e);
                    if (e.animator.destroyed) continue;
                    foreach (StateMachineBehaviour b in e.animator.Behaviours.ToArray())
                        try
                        {
                            // The state info passed is always default and the layer index always
                            // 0, unlike Unity, which passes the entered or exited state's info and
                            // its layer.
                            if (e.enter) b.OnStateEnter(e.animator, default, 0);
                            else b.OnStateExit(e.animator, default, 0);
                        }
                        catch (Exception x) { Debug.Log(x); }
                }

            FlushDestroys();
        }

        // A real-time loop at about 60 frames a second.
        public static void Run(Func<bool> afterFrame)
        {
            var watch = Stopwatch.StartNew();
            double last = 0;
            do
            {
                double wait = last + 1.0 / 60 - watch.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                double now = watch.Elapsed.TotalSeconds;
                Step((float)(now - last));
                last = now;
            } while (afterFrame());
        }

        static bool Runs(MonoBehaviour m) => m.awoken && m.enabled && !m.destroyed && m.gameObject.Live;

        // Calls a (private) parameterless message; an exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour m, string message)
        {
            if (!methods.TryGetValue((m.GetType(), message), out MethodInfo mi))
            {
                for (Type t = m.GetType(); mi is null && t != typeof(MonoBehaviour); t = t.BaseType)
                    mi = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(m.GetType(), message)] = mi;
            }
            try { mi?.Invoke(m, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested in it.
        internal static void Advance(Coroutine c)
        {
            c.frame = Frame;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.Log(e); c.done = true; break; }
                if (c.done) break;
                if (!more)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current;
                if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
                break;
            }
        }

        static bool Ready(Coroutine c) => c.wait switch
        {
            WaitForSeconds _ => Time.time >= c.until,
            Coroutine other => other.done,
            WWW www => www.isDone,
            _ => true
        };

        // Coroutines of destroyed or inactive objects stop, as in Unity.
        internal static void StopDeadCoroutines()
        {
            foreach (Coroutine c in Coroutines)
                if (c.owner.destroyed || c.owner.gameObject is not null && !c.owner.gameObject.Live) c.done = true;
        }

        static void FlushDestroys()
        {
            while (Pending.Count > 0)
            {
                Object o = Pending[0];
                Pending.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject g)
                {
                    var tree = new List<GameObject>();
                    Collect(g, tree);
                    foreach (GameObject x in tree)
                        foreach (MonoBehaviour m in x.components.OfType<MonoBehaviour>().ToArray())
                            if (m.awoken) Send(m, "OnDestroy");
                    foreach (GameObject x in tree)
                    {
                        x.destroyed = true;
                        Objects.Remove(x);
                        foreach (Component k in x.components)
                        {
                            k.destroyed = true;
                            if (k is MonoBehaviour m) Behaviours.Remove(m);
                        }
                    }
                    g.transform.parentRaw?.children.Remove(g.transform);
                }
                else if (o is Component c)
                {
                    if (c is MonoBehaviour m)
                    {
                        if (m.awoken) Send(m, "OnDestroy");
                        Behaviours.Remove(m);
                    }
                    // Any component is destroyed here, a Transform included, and taken off its
                    // GameObject; Unity refuses to destroy a Transform and logs an error instead.
                    c.destroyed = true;
                    c.gameObject?.components.Remove(c);
                }
                else o.destroyed = true;
            }
        }

        static void Collect(GameObject g, List<GameObject> tree)
        {
            tree.Add(g);
            foreach (Transform t in g.transform.children) Collect(t.gameObject, tree);
        }

        static IEnumerable<Camera> Cameras() =>
            Objects.Where(g => g.Live).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled);

        static IEnumerable<ScreenItem> CameraItems(Camera cam)
        {
            Vector3 centre = cam.transform.position;
            // Every camera is treated as orthographic and unrotated here: it sees the rectangle
            // around its position that is orthographicSize high each way and aspect times that
            // wide each way, whatever projection Unity would use.
            float halfH = cam.orthographicSize, halfW = halfH * cam.aspect;
            var items = new List<ScreenItem>();
            foreach (GameObject g in Objects)
            {
                if ((cam.cullingMask & (1 << g.layer)) == 0 || !g.Live) continue;
                Vector3 p = g.transform.position;
                string text = Shown(g);
                // Behind the camera (smaller z) is not seen: the last-game frame hides at z -4 behind z -3.
                if (text is not null && p.z >= centre.z && Math.Abs(p.x - centre.x) <= halfW && Math.Abs(p.y - centre.y) <= halfH)
                    items.Add(new ScreenItem { Camera = cam.name, Object = g, X = p.x, Y = p.y, Text = text });
            }
            return items.OrderByDescending(i => i.Y).ThenBy(i => i.X);
        }

        static string Shown(GameObject g)
        {
            Renderer r = g.GetComponent<Renderer>();
            if (r is null || !r.enabled) return null;
            TextMesh tm = g.GetComponent<TextMesh>();
            if (tm is not null) return string.IsNullOrEmpty(tm.text) || tm.color.a <= 0f ? null : tm.text;
            TMPro.TextMeshPro tmp = g.GetComponent<TMPro.TextMeshPro>();
            if (tmp is not null) return string.IsNullOrEmpty(tmp.text) ? null : tmp.text;
            if (r is SpriteRenderer s) return s.sprite ? "[" + s.sprite.name + "]" : null;
            return r.mat is not null && r.mat.mainTexture ? "[" + r.mat.mainTexture.name + "]" : null;
        }

        static IEnumerable<ScreenItem> UiItems() =>
            from g in Objects where g.Live
            from t in g.components.OfType<UI.Text>() where t.enabled && !string.IsNullOrEmpty(t.text)
            select new ScreenItem { Camera = "UI", Object = g, X = g.transform.position.x, Y = g.transform.position.y, Text = t.text };

        public static List<ScreenItem> ScreenItems() => Cameras().SelectMany(CameraItems).Concat(UiItems()).ToList();

        /// <summary>
        /// Unity draws pixels; this stub writes, for each enabled camera, one text line per seen
        /// object with its x, y and shown text, then the UI Text strings under a UI heading.
        /// </summary>
        public static string RenderScreen()
        {
            var sb = new StringBuilder();
            foreach (Camera cam in Cameras())
            {
                sb.Append("== ").Append(cam.name).Append(" ==\n");
                foreach (ScreenItem i in CameraItems(cam))
                    sb.Append(string.Format(CultureInfo.InvariantCulture, "{0:F2} {1:F2} {2}\n", i.X, i.Y, i.Text));
            }
            sb.Append("== UI ==\n");
            foreach (ScreenItem i in UiItems()) sb.Append(i.Text).Append('\n');
            return sb.ToString();
        }
    }
}
