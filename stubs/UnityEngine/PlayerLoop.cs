// Stand-in for the Unity engine (UnityEngine): the player loop, the host's side of the engine. The player
// program and the tests call PlayerLoop.Tick (one frame), BeginScene/EndScene (a scene load: Awake and
// OnEnable of the components added in between wait until the whole scene exists) and Reset (for tests).
// Life-cycle methods (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) are found by name,
// public or not, as Unity does. Also Time, driven by the loop, and coroutines with their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<MonoBehaviour> sceneQueue;

        // Unity logs an exception thrown by a script and carries on; tests may ask for it to be thrown instead.
        public static bool ThrowExceptions;

        // The live scene objects, in creation order.
        public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }

        // One frame: time, Start of new components, Update, coroutines, LateUpdate, end-of-frame destroys,
        // then a level load that the code asked for (Application.LoadLevel).
        public static void Tick(float deltaTime)
        {
            // Unlike Unity, this loop never calls FixedUpdate: a frame has no fixed-timestep step.
            Time.Advance(deltaTime);
            Input.BeginFrame();
            RunStarts();
            CallAll("Update");
            RunCoroutines();
            CallAll("LateUpdate");
            Input.EndFrame();
            ProcessDestroys();
            ProcessLevelLoad();
        }

        public static void BeginScene()
        {
            if (sceneQueue == null) sceneQueue = new List<MonoBehaviour>();
        }

        public static void EndScene()
        {
            List<MonoBehaviour> queue = sceneQueue;
            sceneQueue = null;
            if (queue == null) return;
            foreach (MonoBehaviour b in queue) b.queued = false;
            foreach (MonoBehaviour b in queue)
            {
                if (!Object.IsNull(b) && b.gameObject.activeInHierarchy) Activate(b);
            }
        }

        // Destroys every object and clears the engine's state.
        public static void Reset()
        {
            sceneQueue = null;
            bool rethrow = ThrowExceptions;
            ThrowExceptions = false;
            try
            {
                foreach (GameObject g in objects.ToArray())
                {
                    if (!g.destroyed && g.transform.parentT == null) DestroyGameObject(g);
                }
            }
            finally
            {
                ThrowExceptions = rethrow;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Time.ResetClock();
            Input.ResetState();
            Screen.ResetState();
            Application.ResetState();
            Resources.ClearCache();
            PlayerPrefs.DropCache();
            TouchScreenKeyboard.ResetState();
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static GameObject FindObject(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject g in objects)
                {
                    if (g.name == name && g.activeInHierarchy) return g;
                }
                return null;
            }
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in objects)
            {
                if (g.name != parts[0] || !g.activeInHierarchy || (fromRoot && g.transform.parentT != null)) continue;
                Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // ---- life cycle ----

        internal static void ComponentAdded(MonoBehaviour b)
        {
            if (b.gameObject.isAsset) return;
            behaviours.Add(b);
            if (sceneQueue != null)
            {
                b.queued = true;
                sceneQueue.Add(b);
            }
            else if (b.gameObject.activeInHierarchy)
            {
                Activate(b);
            }
        }

        private static void Activate(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && !Object.IsNull(b) && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
        }

        private static void Deactivate(MonoBehaviour b)
        {
            StopCoroutines(b, c => true);
            if (b.enableCalled)
            {
                b.enableCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!b.awoken || b.queued || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.enableCalled)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
            else if (!b.enabled && b.enableCalled)
            {
                b.enableCalled = false;
                Call(b, "OnDisable");
            }
        }

        // Runs a change of activity or parent, then wakes or puts to sleep the objects whose
        // activeInHierarchy it changed.
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            List<GameObject> tree = new List<GameObject>();
            Subtree(root, tree);
            bool[] before = new bool[tree.Count];
            for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool after = tree[i].activeInHierarchy;
                if (after == before[i] || tree[i].isAsset) continue;
                foreach (Component c in tree[i].components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.queued || b.destroyed) continue;
                    if (after) Activate(b);
                    else Deactivate(b);
                }
            }
        }

        private static void Subtree(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform c in g.transform.children) Subtree(c.gameObject, into);
        }

        private static void RunStarts()
        {
            for (int round = 0; round < 16; round++)
            {
                List<MonoBehaviour> pending = new List<MonoBehaviour>();
                foreach (MonoBehaviour b in behaviours)
                {
                    if (!b.started && CanRun(b, false)) pending.Add(b);
                }
                if (pending.Count == 0) return;
                foreach (MonoBehaviour b in pending)
                {
                    if (b.started || !CanRun(b, false)) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        private static bool CanRun(MonoBehaviour b, bool mustHaveStarted)
        {
            return !b.destroyed && b.awoken && !b.queued && b.enabled && (b.started || !mustHaveStarted)
                && b.gameObject.activeInHierarchy;
        }

        private static void CallAll(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (CanRun(b, true)) Call(b, method);
            }
        }

        private static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method);
            if (m == null) return;
            object result;
            try
            {
                result = m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return;
            }
            if (result is IEnumerator routine && method == "Start") StartCoroutine(b, routine);
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
            }
            methods[key] = found;
            return found;
        }

        internal static void Report(Exception e)
        {
            Debug.LogException(e);
            if (ThrowExceptions) ExceptionDispatchInfo.Capture(e).Throw();
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object o, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + Math.Max(0f, delay)));
        }

        private static void ProcessDestroys()
        {
            List<Object> due = new List<Object>();
            destroyQueue.RemoveAll(e =>
            {
                if (e.Value > Time.time) return false;
                due.Add(e.Key);
                return true;
            });
            foreach (Object o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g) DestroyGameObject(g);
            else if (o is Transform) Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject.");
            else if (o is Component c) DestroyComponent(c);
            else o.destroyed = true;
        }

        private static void DestroyGameObject(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToArray()) DestroyGameObject(child.gameObject);
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is Transform)) DestroyComponent(c);
            }
            Transform t = g.transform;
            if (t.parentT != null) t.parentT.children.Remove(t);
            t.parentT = null;
            t.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Deactivate(b);
                if (b.awoken) Call(b, "OnDestroy");
                behaviours.Remove(b);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        private static void ProcessLevelLoad()
        {
            string level = Application.TakePendingLevel();
            if (level == null) return;
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.destroyed && g.transform.parentT == null && !g.keepOnLoad) DestroyGameObject(g);
            }
            Application.FinishLevelLoad(level);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }
            if (owner.gameObject != null && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner && which(c)) c.done = true;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                MonoBehaviour o = c.owner;
                if (o.destroyed || (o.gameObject != null && !o.gameObject.activeInHierarchy)) c.done = true;
                else if (c.Ready()) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        // A coroutine that finishes resumes at once the coroutines that were waiting for it.
        internal static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.wait == (object)finished && c.Ready()) c.Step();
            }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Returns the last frame's deltaTime unsmoothed, unlike Unity, which averages it over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        // Advanced by the loop's frames (unscaled), so that runs are repeatable.
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            // The step is not capped here; Unity limits deltaTime to Time.maximumDeltaTime, so one
            // long Tick gives scaled time the whole dt.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        private volatile bool done;
        private float progressValue;

        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : progressValue; } }

        internal void SetProgress(float p) { progressValue = p; }
        internal void Complete() { progressValue = 1f; done = true; }
    }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs as a sub-coroutine) and what
    // it waits for. null or an unknown value: the next frame; WaitForSeconds: scaled time; Coroutine: its end;
    // WWW and AsyncOperation: isDone.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        private int yieldFrame;
        private float resumeTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (Time.frameCount <= yieldFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= resumeTime;
            if (wait is Coroutine c) return c.done;
            if (wait is AsyncOperation a) return a.isDone;
            if (wait is WWW w) return w.isDone;
            return true;
        }

        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    done = true;
                    PlayerLoop.ResumeWaiters(this);
                    return;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    done = true;
                    PlayerLoop.Report(e);
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator sub && !(y is YieldInstruction))
                {
                    stack.Push(sub);
                    continue;
                }
                wait = y;
                yieldFrame = Time.frameCount;
                if (y is WaitForSeconds ws) resumeTime = Time.time + ws.seconds;
                return;
            }
        }
    }
}
