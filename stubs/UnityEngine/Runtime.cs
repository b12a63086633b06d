// Stand-in for the Unity engine (UnityEngine): frame loop, life cycle, coroutines, Invoke, scenes, Time, Input, Debug. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;
        public static void Frame()
        {
            Engine.inFrame = true;
            try
            {
                Time.frameCount++; Engine.clock += FrameTime; Time.time = (float)Engine.clock; Time.deltaTime = FrameTime;
                Physics.Step();
                foreach (Component c in Engine.comps.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null || b.started || !b.enabled || b.destroyed || !Engine.Live(b.go, false)) continue;
                    if (!b.awoken) Engine.Awake(b);
                    b.started = true;
                    Engine.Call(b, Engine.Method(b.GetType(), "Start", 0), null);
                }
                foreach (Component c in Engine.comps.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.enabled && !b.destroyed && Engine.Live(b.go, false)) b.EngineTick();
                }
                foreach (Engine.Inv i in Engine.invokes.Where(i => i.time <= Time.time + 1e-4f).ToArray())
                {
                    Engine.invokes.Remove(i);
                    if (i.target != null) Engine.Destroy(i.target);
                    else if (!i.owner.destroyed) Engine.Call(i.owner, Engine.Method(i.owner.GetType(), i.method, 0), null);
                }
                foreach (Coroutine r in Engine.routines.ToArray())
                    if (!r.done && r.eof < 0 && (r.wait != null ? r.wait.done : r.yieldFrame < Time.frameCount && Time.time >= r.due - 1e-4f)) r.Step();
                foreach (Coroutine r in Engine.routines.ToArray())
                    if (!r.done && r.eof >= 0 && r.eof <= Time.frameCount) r.Step();
                if (Engine.pendingScene >= 0) Engine.LoadScene();
                Engine.objects.RemoveAll(g => g.destroyed);
                Engine.comps.RemoveAll(c => c.destroyed);
                Engine.routines.RemoveAll(r => r.done);
            }
            finally { Engine.inFrame = false; }
        }
        public static void Run(float seconds)
        {
            double end = Engine.clock + seconds;
            do Frame(); while (Engine.clock < end - 1e-6);
        }
        public static void Reset()
        {
            foreach (GameObject g in Engine.objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
            foreach (Coroutine r in Engine.routines) r.done = true;
            Engine.objects.Clear(); Engine.comps.Clear(); Engine.routines.Clear(); Engine.invokes.Clear(); Engine.overlaps.Clear();
            Engine.pendingScene = -1; Engine.building = false;
            Engine.clock = 0; Time.time = 0; Time.frameCount = 0; Time.deltaTime = 0;
            Input.SetTouches();
            PlayerPrefs.cache = null;
            RenderTexture.active = null;
        }
        public static void MakePrefab(GameObject go)
        {
            if (go.transform.parent != null) go.transform.SetParent(null, true);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.prefab = true;
        }
    }

    internal static class Engine
    {
        internal class Inv { public MonoBehaviour owner; public string method; public float time; public Object target; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> comps = new List<Component>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Inv> invokes = new List<Inv>();
        internal static HashSet<long> overlaps = new HashSet<long>();
        internal static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static bool building, inFrame;
        internal static double clock;
        internal static int pendingScene = -1, activeScene = -1, seq;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static bool Live(GameObject g, bool inactiveToo) => g != null && !g.destroyed && !g.prefab && (inactiveToo || g.activeInHierarchy);

        // First method of that name (public or not) up the hierarchy; params: exact count, or -1 for 0 or 1.
        internal static MethodInfo Method(Type type, string name, int args)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && (args < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == args));
            return methods[key] = m;
        }

        internal static object Call(object target, MethodInfo m, object arg)
        {
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                object r = m.Invoke(target, ps.Length == 0 ? null : new object[] { Convert(arg, ps[0].ParameterType) });
                MonoBehaviour b = target as MonoBehaviour;
                if (r is IEnumerator && b != null && m.ReturnType == typeof(IEnumerator) && m.Name == "Start") b.StartCoroutine((IEnumerator)r);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogError("Exception in " + m.DeclaringType.Name + "." + m.Name + ": " + e.InnerException); return null; }
        }

        internal static object Convert(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            if (t.IsEnum) return Enum.ToObject(t, v);
            return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void Awake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is MonoBehaviour) Call(c, Method(c.GetType(), "Awake", 0), null);
        }

        internal static List<GameObject> Tree(GameObject g)
        {
            return g.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
        }

        internal static void AwakeTree(GameObject g)
        {
            foreach (Component c in Tree(g).SelectMany(o => o.comps).OrderBy(c => c.seq).ToList())
                if (c.go.activeInHierarchy) Awake(c);
        }

        internal static void StopTree(GameObject g)
        {
            var tree = new HashSet<GameObject>(Tree(g));
            foreach (Coroutine r in routines) if (tree.Contains(r.owner.go)) r.done = true;
        }

        internal static void Destroy(Object o)
        {
            if (o == null) return;
            GameObject g = o as GameObject;
            Component c = o as Component;
            if (g != null)
            {
                StopTree(g);
                Transform t = g.transform;
                if (t.parentT != null) { t.parentT.children.Remove(t); t.parentT = null; }
                foreach (GameObject x in Tree(g)) { x.destroyed = true; foreach (Component k in x.comps) k.destroyed = true; }
            }
            else if (c is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (c != null)
            {
                c.go.comps.Remove(c); c.destroyed = true;
                foreach (Coroutine r in routines) if (r.owner == c) r.done = true;
            }
            else o.destroyed = true;
        }

        internal static void Later(MonoBehaviour owner, string method, float t, Object target)
        {
            invokes.Add(new Inv { owner = owner, method = method, time = Time.time + t, target = target });
        }

        internal static void LoadScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && !g.prefab && !g.keep && g.transform.parentT == null) Destroy(g);
            activeScene = index;
            Action build;
            if (!scenes.TryGetValue(index, out build)) { Debug.LogError("Scene " + index + " is not registered."); return; }
            building = true;
            try { build(); }
            finally { building = false; }
            for (int i = 0; i < comps.Count; i++)
                if (Live(comps[i].go, false)) Awake(comps[i]);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Coroutine wait;
        internal int yieldFrame, eof = -1;
        internal float due;

        internal void Step()
        {
            wait = null; eof = -1; due = 0;
            while (!done)
            {
                if (owner.destroyed || !owner.go.activeInHierarchy) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError("Exception in coroutine " + name + ": " + e); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                yieldFrame = Time.frameCount;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine) wait = (Coroutine)y;
                else if (y is WaitForSeconds) due = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WaitForEndOfFrame) eof = Engine.inFrame ? Time.frameCount : Time.frameCount + 1;
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal override void OnCloned() { started = false; }
        internal override void EngineTick() { if (started) Engine.Call(this, Engine.Method(GetType(), "Update", 0), null); }

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.Method(GetType(), methodName, value == null ? -1 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            if (!gameObject.activeInHierarchy) return Begin(null, methodName);
            return Begin(Engine.Call(this, m, value) as IEnumerator, methodName);
        }
        Coroutine Begin(IEnumerator routine, string name)
        {
            if (!Engine.Live(go, false))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + go.name + "' is inactive!");
                return null;
            }
            if (routine == null) return null;
            Coroutine c = new Coroutine { owner = this, name = name };
            c.stack.Push(routine);
            Engine.routines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in Engine.routines) if (c.owner == this && c.name == methodName) c.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.routines) if (c.owner == this && c.stack.Contains(routine)) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Engine.routines) if (c.owner == this) c.done = true; }
        public void Invoke(string methodName, float time) { Engine.Later(this, methodName, time, null); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == this && i.method == methodName);
        public static void print(object message) { Debug.Log(message); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId, tapCount;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }
    public static class Input
    {
        static Touch[] current = new Touch[0];
        public static void SetTouches(params Touch[] touches) { current = (Touch[])(touches ?? new Touch[0]).Clone(); }
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static Touch[] touches => (Touch[])current.Clone();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static void Register(int buildIndex, Action build) { Engine.scenes[buildIndex] = build; }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}
