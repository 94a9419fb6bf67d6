// Stand-in for the Unity engine's player loop: simulated frames of 1/50 s, lifecycle messages,
// coroutines, Invoke, end-of-frame Destroy and scene loading. The host drives it with Step/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static event Action Frame;

        /// <summary>Exceptions that Unity would have logged and survived, in order.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string ActiveScene = "";

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        class InvokeCall { public MonoBehaviour owner; public string method; public float at, repeat; }

        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

        internal static void Register(GameObject go) { objects.Add(go); }

        public static void Step()
        {
            Time.time += FrameTime;
            foreach (AsyncOperation op in sceneLoads.ToArray()) op.Progress();
            foreach (Action a in nextFrame.ToArray()) { nextFrame.Remove(a); Guard(a); }
            RunStarts();
            // FixedUpdate runs exactly once per frame here, while Unity runs it as many times as
            // fixed steps fit into the frame's elapsed time.
            Broadcast("FixedUpdate");
            // LateUpdate is never sent, while Unity calls it after Update in every frame.
            Broadcast("Update");
            foreach (InvokeCall c in invokes.ToArray())
            {
                if (!invokes.Contains(c) || c.at > Time.time + 1e-4f) continue;
                if (!c.owner) { invokes.Remove(c); continue; }
                c.at += Math.Max(c.repeat, FrameTime);
                Call(c.owner, c.method);
            }
            RunCoroutines(false);
            Guard(() => Frame?.Invoke());
            RunCoroutines(true);
            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= Time.time + 1e-4f) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            Input.EndFrame();
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.EndOfFrame == endOfFrame && co.Ready()) Advance(co);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds / FrameTime); i < n; i++) Step();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabledState).ToArray();
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.enabledState) { b.started = true; Call(b, "Start"); }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabledState) Call(b, message);
        }

        /// <summary>Sends a message such as OnApplicationPause to every active behaviour.</summary>
        public static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours()) Call(b, message, args);
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Errors.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Replace("\n", " "));
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            return methods[key] = found;
        }

        /// <summary>Calls a method by name, private or not, as Unity's messages do. False when there is none.</summary>
        internal static bool Call(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length) ?? (args.Length == 1 ? FindMethod(target.GetType(), name, 0) : null);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(target, routine);
            }
            catch (Exception e) { LogException(e); }
            return true;
        }

        /// <summary>Brings each behaviour under go in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Transform t in go.transform.Subtree())
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour b) Refresh(b);
        }

        internal static void Refresh(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || b.destroyed) return;
            GameObject go = b.gameObject;
            if (go.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool on = go.activeInHierarchy && b.enabled && !b.destroyed;
            if (on && !b.enabledState)
            {
                b.enabledState = true;
                Call(b, "OnEnable");
            }
            else if (!on && b.enabledState)
            {
                b.enabledState = false;
                Call(b, "OnDisable");
                if (!go.activeInHierarchy) StopCoroutines(b);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner).ToArray()) StopCoroutine(co);
        }

        internal static void StopCoroutine(Coroutine co)
        {
            coroutines.Remove(co);
            co.done = true;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; coroutines.Remove(co); return; }
            }
            catch (Exception e) { LogException(e); co.done = true; coroutines.Remove(co); return; }
            object current = co.routine.Current;
            if (current is IEnumerator nested) current = StartCoroutine(co.owner, nested);
            co.Wait(current);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            invokes.RemoveAll(c => c.owner == owner);
        }

        internal static void QueueDestroy(Object obj, float at)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, at));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                GameObject[] all = go.transform.Subtree().Select(t => t.gameObject).ToArray();
                go.SetActive(false);
                foreach (GameObject g in all)
                {
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                        if (b.awoken) Call(b, "OnDestroy");
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.Attach(null);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    if (b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    StopCoroutines(b);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static AsyncOperation LoadScene(string name)
        {
            if (!sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation { scene = name };
            sceneLoads.Add(op);
            return op;
        }

        internal static void ActivateScene(AsyncOperation op)
        {
            sceneLoads.Remove(op);
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(root);
            ActiveScene = op.scene;
            Guard(sceneBuilders[op.scene]);
        }

        public static string PathOf(GameObject go)
        {
            Transform p = go.transform.parent;
            return (p == null ? "" : PathOf(p.gameObject)) + "/" + go.name.Replace("(Clone)", "");
        }

        /// <summary>
        /// An active object by path of names ("A/B/C", "(Clone)" ignored), or by bare name; "B[2]"
        /// is the third active child named B.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            return objects.FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, parts, parts.Length - 1));
        }

        static bool Matches(Transform t, string[] parts, int i)
        {
            if (i < 0) return true;
            if (t == null) return false;
            string part = parts[i], name = t.name.Replace("(Clone)", "");
            int bracket = part.IndexOf('[');
            if (bracket < 0) return name == part && Matches(t.parent, parts, i - 1);
            if (name != part.Substring(0, bracket) || t.parent == null) return false;
            var same = t.parent.children.Where(c => c.gameObject.activeSelf && c.name.Replace("(Clone)", "") == name).ToList();
            return same.IndexOf(t) == int.Parse(part.Substring(bracket + 1).TrimEnd(']')) && Matches(t.parent, parts, i - 1);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object waitFor;
        float resumeAt;

        internal bool EndOfFrame { get { return waitFor is WaitForEndOfFrame; } }

        internal void Wait(object current)
        {
            waitFor = current;
            if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        internal bool Ready()
        {
            if (waitFor is WaitForSeconds) return Time.time >= resumeAt - 1e-4f;
            if (waitFor is AsyncOperation op) return op.isDone;
            if (waitFor is Coroutine co) return co.done;
            // Any other value, WaitForFixedUpdate included, is ready at the next coroutine pass
            // after Update, while Unity resumes WaitForFixedUpdate after FixedUpdate.
            return true;
        }
    }
}
