// Stand-in for the Unity engine's player loop: the life-cycle messages (Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy and the application events), coroutines, Invoke and deferred
// Destroy. EngineLoop is the one part Unity does not expose: the host calls Frame() once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Game time that one frame advances (before Time.timeScale).</summary>
        public const float FrameSeconds = 1f / 30f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly HashSet<MonoBehaviour> awakened = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> enabledNow = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        /// <summary>Number of WWW requests still waiting for their answer.</summary>
        public static int PendingRequests { get { return WWW.pending; } }

        /// <summary>Number of WWW requests started so far.</summary>
        public static int StartedRequests { get { return WWW.started; } }

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, then the frame's Destroy calls.</summary>
        public static void Frame()
        {
            // Every frame advances a fixed FrameSeconds scaled by Time.timeScale, so game time
            // does not follow the wall clock; in Unity deltaTime is measured from the real time
            // between frames.
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in behaviours.ToArray())
            {
                if (IsRunning(b) && started.Add(b)) Send(b, "Start");
            }
            foreach (var b in behaviours.ToArray())
            {
                if (IsRunning(b)) Send(b, "Update");
            }
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.Ready()) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (Object.Alive(i.owner)) Send(i.owner, i.method);
            }
            EndOfFrame();
            Input.keysDown.Clear();
        }

        /// <summary>Presses a key for the next frame, as Input.GetKeyDown will report it.</summary>
        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        /// <summary>Sends OnApplicationFocus(focus) to every active script.</summary>
        public static void ApplicationFocus(bool focus) { Broadcast("OnApplicationFocus", focus); }

        /// <summary>Sends OnApplicationPause(paused) to every active script.</summary>
        public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

        /// <summary>Sends OnApplicationQuit, saves PlayerPrefs and destroys every object.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            Clear();
        }

        /// <summary>Destroys every object and forgets pending work, as unloading the scene does.</summary>
        public static void Clear()
        {
            // Every root object is destroyed here; unloading a scene in Unity leaves objects
            // marked DontDestroyOnLoad alive.
            foreach (var root in roots.ToArray()) Object.Destroy(root);
            EndOfFrame();
            invokes.Clear();
            coroutines.Clear();
            // Unity leaves PlayerPrefs untouched when a scene unloads; here Clear also calls
            // PlayerPrefs.Reload.
            PlayerPrefs.Reload();
        }

        private static void Broadcast(string message, params object[] args)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.gameObject.activeInHierarchy) Send(b, message, args);
            }
        }

        private static bool IsRunning(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
        }

        internal static IEnumerable<GameObject> Walk(GameObject root)
        {
            yield return root;
            for (int i = 0; i < root.transform.children.Count; i++)
            {
                foreach (var g in Walk(root.transform.children[i].gameObject)) yield return g;
            }
        }

        /// <summary>Runs Awake and OnEnable for a component on an active object.</summary>
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed) return;
            if (awakened.Add(b)) Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy && enabledNow.Add(b)) Send(b, "OnEnable");
        }

        private static void Sleep(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (enabledNow.Remove(b)) Send(b, "OnDisable");
        }

        internal static void Activate(GameObject root)
        {
            if (!root.activeInHierarchy) return;
            foreach (var g in Walk(root).ToList())
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray()) Wake(c);
            }
        }

        /// <summary>Sends the messages for an object whose place in the active hierarchy may have changed.</summary>
        internal static void HierarchyChanged(GameObject g, bool wasActive)
        {
            bool isActive = g.activeInHierarchy;
            if (isActive == wasActive) return;
            if (isActive)
            {
                Activate(g);
                return;
            }
            foreach (var o in Walk(g).ToList())
            {
                foreach (var c in o.components.ToArray())
                {
                    Sleep(c);
                    if (c is MonoBehaviour b) StopCoroutines(b);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabled) Wake(b);
            else Sleep(b);
        }

        private static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject g) DestroyObject(g);
                    else if (o is Component c) DestroyComponent(c);
                }
            }
        }

        private static void DestroyObject(GameObject g)
        {
            var t = g.transform;
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            else roots.Remove(g);
            t.parentTransform = null;
            var all = Walk(g).ToList();
            // As in Unity, every component of the objects gets OnDisable before any of them is gone.
            foreach (var o in all)
            {
                foreach (var c in o.components.ToArray()) Sleep(c);
            }
            foreach (var o in all)
            {
                foreach (var c in o.components.ToArray()) DestroyComponent(c);
                o.destroyed = true;
                roots.Remove(o);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour b)
            {
                Sleep(b);
                if (awakened.Remove(b)) Send(b, "OnDestroy");
                StopCoroutines(b);
                invokes.RemoveAll(i => i.owner == b);
                behaviours.Remove(b);
                enabledNow.Remove(b);
                started.Remove(b);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        /// <summary>Calls a message method, public or private, declared on the type or a base type.</summary>
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var type = b.GetType();
            if (!messages.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                messages[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                var result = method.Invoke(b, args);
                // Any message that returns an IEnumerator starts a coroutine here, Update
                // included; Unity does not run Update as a coroutine.
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines) if (c.owner == owner) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new PendingInvoke { owner = owner, method = method, time = Time.time + time });
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of nested enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingFor;
        private float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (waitingFor is WaitForSeconds) return Time.time >= resumeAt;
            if (waitingFor is WWW www) return www.isDone;
            if (waitingFor is Coroutine inner) return inner.done;
            return true;
        }

        internal void Step()
        {
            while (!done)
            {
                if (!Object.Alive(owner)) { done = true; return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                waitingFor = top.Current;
                if (waitingFor is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (waitingFor is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
                return;
            }
        }
    }
}
