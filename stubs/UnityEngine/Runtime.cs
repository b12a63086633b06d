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
        public static void Frame() { Engine.Frame(); }
        public static void Run(float seconds)
        {
            double end = Engine.clock + seconds;
            do Frame(); while (Engine.clock < end - 1e-6);
        }
        public static void Reset() { Engine.Reset(); }
        public static void MakePrefab(GameObject go)
        {
            go.transform.SetParent(null, true);
            foreach (GameObject g in Engine.Tree(go)) g.prefab = true;
        }
    }

    internal static class Engine
    {
        internal class Inv { public MonoBehaviour owner; public string method; public float time; }
        // Every GameObject's Transform is in comps, in creation order.
        internal static IEnumerable<GameObject> Objects => comps.OfType<Transform>().Select(t => t.go);
        internal static List<Component> comps = new List<Component>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Inv> invokes = new List<Inv>();
        internal static HashSet<long> overlaps = new HashSet<long>();
        internal static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static bool building, inFrame;
        internal static double clock;
        internal static int pendingScene = -1, activeScene = -1, seq;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Frame()
        {
            inFrame = true;
            try
            {
                // Each frame advances time by a fixed 0.02 seconds, while Unity's deltaTime
                // follows the real frame length.
                Time.frameCount++; clock += Host.FrameTime; Time.time = (float)clock; Time.deltaTime = Host.FrameTime;
                Physics.Step();
                foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToArray())
                    if (!b.started && b.enabled && b.live) { Awake(b); b.started = true; Call(b, "Start", 0, null); }
                foreach (Behaviour b in comps.OfType<Behaviour>().ToArray())
                    if (b.enabled && b.live) b.EngineTick();
                foreach (Inv i in invokes.Where(i => i.time <= Time.time + 1e-4f).ToArray())
                    if (invokes.Remove(i) && !i.owner.destroyed) Call(i.owner, i.method, 0, null);
                foreach (Coroutine r in routines.ToArray())
                    if (!r.done && r.eof < 0 && (r.wait != null ? r.wait.done : r.yieldFrame < Time.frameCount && Time.time >= r.due - 1e-4f)) r.Step();
                foreach (Coroutine r in routines.ToArray())
                    if (!r.done && r.eof >= 0 && r.eof <= Time.frameCount) r.Step();
                if (pendingScene >= 0) LoadScene();
                comps.RemoveAll(c => c.destroyed);
                routines.RemoveAll(r => r.done);
            }
            finally { inFrame = false; }
        }

        internal static void Reset()
        {
            foreach (Component c in comps) c.destroyed = c.go.destroyed = true;
            foreach (Coroutine r in routines) r.done = true;
            comps.Clear(); routines.Clear(); invokes.Clear(); overlaps.Clear();
            pendingScene = -1; building = false;
            clock = 0; Time.time = 0; Time.frameCount = 0; Time.deltaTime = 0;
            Input.SetTouches();
            PlayerPrefs.cache = null;
            RenderTexture.active = null;
        }

        internal static bool Live(GameObject g) => g != null && !g.prefab && g.activeInHierarchy;

        // First method of that name (public or not) up the hierarchy; params: exact count, or -1 for 0 or 1.
        internal static MethodInfo Method(Type type, string name, int args)
        {
            string key = type + "|" + name + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && (args < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == args));
            return methods[key] = m;
        }

        internal static object Call(object o, string name, int args, object arg) => Call(o, Method(o.GetType(), name, args), arg);

        internal static object Call(object target, MethodInfo m, object arg)
        {
            if (m == null) return null;
            Type t = m.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
            if (t != null && !t.IsInstanceOfType(arg))
                arg = arg == null ? (t.IsValueType ? Activator.CreateInstance(t) : null) : Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture);
            try { return m.Invoke(target, t == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError("Exception in " + m.DeclaringType.Name + "." + m.Name + ": " + e.InnerException); return null; }
        }

        internal static void Awake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is MonoBehaviour) Call(c, "Awake", 0, null);
        }

        internal static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);

        internal static void AwakeTree(GameObject g)
        {
            foreach (Component c in Tree(g).SelectMany(o => o.comps).OrderBy(c => c.seq).ToList())
                if (c.go.activeInHierarchy) Awake(c);
        }

        internal static void StopTree(GameObject g)
        {
            var tree = Tree(g).ToList();
            foreach (Coroutine r in routines) r.done |= tree.Contains(r.owner.go);
        }

        internal static void Destroy(GameObject g)
        {
            if (g == null) return;
            StopTree(g);
            g.transform.SetParent(null, false);
            foreach (Object o in Tree(g).SelectMany(x => x.comps.Prepend<Object>(x))) o.destroyed = true;
        }

        internal static void LoadScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject g in Objects.ToArray())
                if (!g.destroyed && !g.prefab && !g.keep && g.transform.parentT == null) Destroy(g);
            activeScene = index;
            Action build;
            if (!scenes.TryGetValue(index, out build)) { Debug.LogError("Scene " + index + " is not registered."); return; }
            building = true;
            try { build(); }
            finally { building = false; }
            for (int i = 0; i < comps.Count; i++)
                if (comps[i].live) Awake(comps[i]);
        }
    }

    public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame { }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal Stack<IEnumerator> stack;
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
                if (!more) { stack.Pop(); done = stack.Count == 0; continue; }
                object y = top.Current;
                yieldFrame = Time.frameCount;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                wait = y as Coroutine;
                if (y is WaitForSeconds) due = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WaitForEndOfFrame) eof = Engine.inFrame ? Time.frameCount : Time.frameCount + 1;
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal override void OnCloned() { started = false; }
        /// <summary>
        /// Only Update is sent each frame; Unity also sends FixedUpdate and LateUpdate.
        /// </summary>
        internal override void EngineTick() { if (started) Engine.Call(this, "Update", 0, null); }

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.Method(GetType(), methodName, value == null ? -1 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Begin(gameObject.activeInHierarchy ? Engine.Call(this, m, value) as IEnumerator : null, methodName);
        }
        Coroutine Begin(IEnumerator routine, string name)
        {
            if (!live) { Debug.LogError("Coroutine couldn't be started because the game object '" + go.name + "' is inactive!"); return null; }
            if (routine == null) return null;
            Coroutine c = new Coroutine { owner = this, name = name, stack = new Stack<IEnumerator>(new[] { routine }) };
            Engine.routines.Add(c);
            c.Step();
            return c;
        }
        void Stop(Func<Coroutine, bool> which) { foreach (Coroutine c in Engine.routines) if (c.owner == this && which(c)) c.done = true; }
        public void StopCoroutine(string methodName) { Stop(c => c.name == methodName); }
        public void StopCoroutine(IEnumerator routine) { Stop(c => c.stack.Contains(routine)); }
        public void StopAllCoroutines() { Stop(c => true); }
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Inv { owner = this, method = methodName, time = Time.time + time }); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Log and LogError both write to standard output, errors with an "Error: " prefix, and
    /// DrawLine draws nothing, while Unity sends these to its console and draws the line in the
    /// Scene view.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public Vector2 position; public TouchPhase phase; }
    /// <summary>
    /// Touches come only from SetTouches, not from a device as in Unity.
    /// </summary>
    public static class Input
    {
        static Touch[] current = new Touch[0];
        public static void SetTouches(params Touch[] touches) { current = (Touch[])(touches ?? new Touch[0]).Clone(); }
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }
    public static class SceneManager
    {
        /// <summary>
        /// Only the index is recorded; the switch runs near the end of the current or next Frame,
        /// and an index with no registered builder still destroys the current scene before the
        /// error is logged, whereas Unity leaves the scene when the index is not in the build
        /// settings.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static void Register(int buildIndex, Action build) { Engine.scenes[buildIndex] = build; }
        /// <summary>
        /// Before any scene is loaded, this gives build index -1.
        /// </summary>
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
