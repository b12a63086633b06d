// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, Transform, attributes. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        public virtual string name { get; set; } = "";
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
        public override int GetHashCode() => id;
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Clones the whole tree; fields pointing inside it point at the clones.
        public static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject g = CloneTree(src, null, map);
            g.name = src.name + "(Clone)";
            g.transform.localPosition = src.transform.position;
            g.transform.localRotation = src.transform.rotation;
            foreach (Component k in map.Values.OfType<Component>().ToList())
                for (Type t = k.GetType(); t != typeof(Transform) && !t.IsAssignableFrom(typeof(MonoBehaviour)); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Engine.All))
                    {
                        object v = f.GetValue(k), n = v == null ? null : Remap(v, map);
                        if (!ReferenceEquals(n, v)) f.SetValue(k, n);
                    }
            if (!Engine.building && g.activeInHierarchy) Engine.AwakeTree(g);
            return (Object)map[original];
        }

        // Objects in the tree become their clones; arrays and List<T> are copied.
        static object Remap(object v, Dictionary<object, object> map)
        {
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            Type t = v.GetType();
            IList l = v is Array ? (IList)((Array)v).Clone() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? (IList)Activator.CreateInstance(t, v) : null;
            if (l == null) return v;
            for (int i = 0; i < l.Count; i++) if (l[i] is Object && map.TryGetValue(l[i], out m)) l[i] = m;
            return l;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = (GameObject)src.MemberwiseClone();
            g.id = ++nextId; g.comps = new List<Component>(); g.prefab = g.keep = false;
            map[src] = g;
            foreach (Component c in src.comps)
            {
                // MemberwiseClone copies every field, including private non-serialised ones that
                // Unity's Instantiate leaves at their defaults; other nested collections stay
                // shared with the source.
                Component k = (Component)c.MemberwiseClone();
                k.id = ++nextId; k.awoken = false; k.OnCloned();
                g.Attach(k); map[c] = k;
            }
            Transform t = g.transform;
            t.children = new List<Transform>(); t.parentT = parent;
            if (parent != null) parent.children.Add(t);
            foreach (Transform ch in src.transform.children) CloneTree(ch.gameObject, t, map);
            return g;
        }

        /// <summary>
        /// This stub passes a Component through as null and does not destroy that component, as
        /// Unity would.
        /// </summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj as GameObject); }
        public static void DontDestroyOnLoad(Object obj) { ((obj as GameObject ?? ((Component)obj).gameObject).transform.root.gameObject).keep = true; }
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return Engine.comps.Where(c => c is T && c.go != null && !c.go.prefab && (includeInactive || c.go.activeInHierarchy)).Cast<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool prefab, keep, active = true;
        /// <summary>
        /// This stub accepts any string, whereas Unity throws when a tag is not defined.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public GameObject(string name) { this.name = name; Attach(new Transform()); }
        public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }
        internal void Attach(Component c) { c.go = this; c.seq = ++Engine.seq; comps.Add(c); Engine.comps.Add(c); }
        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy && !Engine.building && !prefab) Engine.AwakeTree(this);
            if (was && !activeInHierarchy) Engine.StopTree(this);
        }
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            Attach(c);
            if (!Engine.building && !prefab && activeInHierarchy) Engine.Awake(c);
            return c;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToArray();
        }
        public void SendMessage(string methodName, object value = null)
        {
            Component[] rs = comps.Where(c => Engine.Method(c.GetType(), methodName, -1) != null).ToArray();
            foreach (Component c in rs) Engine.Call(c, methodName, -1, value);
            if (rs.Length == 0) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        /// <summary>
        /// This stub matches the whole name only, whereas Unity's Find also accepts paths separated
        /// by '/'.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && Engine.Live(g));
    }

    public class Component : Object
    {
        internal GameObject go;
        internal int seq;
        internal bool awoken;
        internal virtual void OnCloned() { }
        internal bool live => Engine.Live(go);
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub enabled is a plain field, so setting it calls no OnEnable or OnDisable as
        /// Unity's property does.
        /// </summary>
        public bool enabled = true;
        internal virtual void EngineTick() { }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
        Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up => rotation * Vector3.up;
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position, sc = lossyScale;
            Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (!worldPositionStays) return;
            position = pos; rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(localRotation) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
        }
        public void LookAt(Vector3 target) { Vector3 d = target - position; if (d.sqr > 0) rotation = Quaternion.LookRotation(d); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
