// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and Transform (scene tree, Find, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;
        public virtual string name { get => objName; set => objName = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        /// <summary>
        /// Plain reference equality here, unlike Unity, whose Equals treats a destroyed object as
        /// equal to null, as its == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Only the name here; Unity adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        // Takes effect at the end of the frame (EngineHost.Step).
        public static void Destroy(Object obj)
        {
            if (obj is not null && !EngineHost.Pending.Contains(obj)) EngineHost.Pending.Add(obj);
        }

        public static T Instantiate<T>(T original) where T : Object => Copy(original, null);
        /// <summary>
        /// The rotation argument is ignored, unlike Unity, which applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Copy(original, position);

        static T Copy<T>(T original, Vector3? position) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = position ?? src.transform.position;
            // References that point inside the copied tree are moved to the copy, as Unity does.
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object n))
                            f.SetValue(c, n);
            GameObject.Wake(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { layer = g.layer, activeSelf = g.activeSelf };
            copy.components.Clear();
            map[g] = copy;
            foreach (Component c in g.components)
            {
                Component k = c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
                if (k is Transform t) copy.transform = t;
                if (k is MonoBehaviour m) EngineHost.Behaviours.Add(m);
            }
            copy.transform.parentRaw = parent;
            parent?.children.Add(copy.transform);
            foreach (Transform ch in g.transform.children) CloneTree(ch.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        public Transform transform { get; internal set; }
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.Objects.Add(this);
        }

        // In the scene (not under a NewPrefab root), active and not destroyed: gets messages, is rendered and found.
        internal bool Live
        {
            get
            {
                Transform t = transform;
                while (t.parent is not null) t = t.parent;
                return !destroyed && !t.gameObject.prefab && activeInHierarchy;
            }
        }

        internal static void Wake(GameObject g)
        {
            if (!g.Live) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m && !m.awoken && !m.destroyed) { m.awoken = true; EngineHost.Send(m, "Awake"); }
            foreach (Transform ch in g.transform.children.ToArray()) Wake(ch.gameObject);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // No OnEnable or OnDisable message is sent here, unlike Unity, which sends them when
            // an object is activated or deactivated.
            if (value) Wake(this); else EngineHost.StopDeadCoroutines();
        }

        public T AddComponent<T>() where T : Component
        {
            // TextMesh and TextMeshPro require a MeshRenderer, as in Unity.
            if ((typeof(T) == typeof(TextMesh) || typeof(T) == typeof(TMPro.TextMeshPro)) && GetComponent<MeshRenderer>() is null)
                AddComponent<MeshRenderer>();
            T c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m)
            {
                EngineHost.Behaviours.Add(m);
                if (Live) { m.awoken = true; EngineHost.Send(m, "Awake"); }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found is not null) return found;
            foreach (Transform ch in transform.children)
                if ((found = ch.gameObject.GetComponentInChildren<T>()) is not null) return found;
            return default;
        }

        // "A/B/C": C whose parent is B whose parent is A; a leading '/' makes A a root.
        public static GameObject Find(string path)
        {
            bool root = path.StartsWith("/");
            string[] parts = path.TrimStart('/').Split('/');
            foreach (GameObject g in EngineHost.Objects)
            {
                if (g.name != parts[parts.Length - 1] || !g.Live) continue;
                Transform t = g.transform;
                int i = parts.Length - 1;
                while (i > 0 && t.parent is not null && t.parent.gameObject.name == parts[i - 1]) { t = t.parent; i--; }
                if (i == 0 && (!root || t.parent is null)) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public override string name { get => gameObject?.name; set { if (gameObject is not null) gameObject.name = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component Clone()
        {
            // Every field is copied as it stands, private and unserialized ones too, unlike
            // Unity's Instantiate, which copies only serialized fields and leaves the rest at
            // their initial values.
            var c = (Component)MemberwiseClone();
            c.destroyed = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRaw;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        internal Transform() { }

        // No rotation or scale: world position = parent's world position + localPosition.
        public Vector3 position
        {
            get => parentRaw is null ? localPosition : parentRaw.position + localPosition;
            set => localPosition = parentRaw is null ? value : value - parentRaw.position;
        }

        public Transform parent
        {
            get => parentRaw;
            set
            {
                if (ReferenceEquals(value, this)) return;
                Vector3 world = position;
                parentRaw?.children.Remove(this);
                parentRaw = value;
                value?.children.Add(this);
                position = world;
                GameObject.Wake(gameObject);
            }
        }

        public int childCount => children.Count;

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.Find(c => c.gameObject.name == part)) is null) return null;
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal override Component Clone()
        {
            var t = (Transform)base.Clone();
            t.children = new List<Transform>();
            t.parentRaw = null;
            return t;
        }
    }
}
