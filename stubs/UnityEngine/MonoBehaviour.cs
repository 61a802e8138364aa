// Stand-in for the Unity engine: MonoBehaviour's messages and coroutines, and the frame loop that drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public bool useGUILayout = true;

        internal MethodInfo FindMethod(string name)
        {
            string key = GetType().FullName + ":" + name;
            MethodInfo m;
            if (!methodCache.TryGetValue(key, out m))
            {
                for (Type t = GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
                methodCache[key] = m;
            }
            return m;
        }

        internal object InvokeMessage(string name, object arg = null)
        {
            MethodInfo m = FindMethod(name);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator) StartCoroutine((IEnumerator)r);
                return r;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal override void OnAwake() { InvokeMessage("Awake"); }
        internal override void OnEnabled() { InvokeMessage("OnEnable"); }
        internal override void OnDisabled()
        {
            // Every OnDisabled call here ends all coroutines and pending invokes, while Unity
            // keeps coroutines running when only the component's enabled flag is set false and
            // stops them when the GameObject is deactivated or destroyed.
            foreach (Coroutine c in coroutines) c.stopped = true;
            coroutines.Clear();
            CancelInvoke();
            InvokeMessage("OnDisable");
        }
        internal override void OnDestroyed() { InvokeMessage("OnDestroy"); }

        internal void FrameUpdate(string message)
        {
            if (!isEnabledNow || destroyed) return;
            if (!started)
            {
                started = true;
                InvokeMessage("Start");
                if (!isEnabledNow || destroyed) return;
            }
            InvokeMessage(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = FindMethod(methodName);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var c = StartCoroutine(routine);
            c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.stopped = true; coroutines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => { if (c.routine == routine) c.stopped = true; return c.stopped; }); }
        public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => { if (c.methodName == methodName) c.stopped = true; return c.stopped; }); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.stopped = true; coroutines.Clear(); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(methodName, time, repeatRate)).methodName = "invoke:" + methodName;
        }
        private IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            // With a delay of zero or less, StartCoroutine's first step runs the method at once,
            // inside the Invoke call; Unity's Invoke always defers the call to a later point in
            // the frame loop.
            if (time > 0f) yield return new WaitForSeconds(time);
            do
            {
                InvokeMessage(methodName);
                if (repeatRate < 0f) yield break;
                yield return new WaitForSeconds(repeatRate);
            } while (true);
        }
        public void CancelInvoke() { coroutines.RemoveAll(c => { if (c.methodName != null && c.methodName.StartsWith("invoke:")) c.stopped = true; return c.stopped; }); }
        public void CancelInvoke(string methodName) { StopCoroutine("invoke:" + methodName); }
        public bool IsInvoking(string methodName) { return coroutines.Exists(c => c.methodName == "invoke:" + methodName && !c.stopped); }

        public static void print(object message) { Debug.Log(message); }
    }

    public partial class YieldInstruction { }

    public partial class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public partial class WaitForEndOfFrame : YieldInstruction { }
    public partial class WaitForFixedUpdate : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public partial class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority;
        /// <summary>
        /// Nothing here reads priority or allowSceneActivation; in Unity, setting
        /// allowSceneActivation false holds a scene load back from finishing.
        /// </summary>
        public bool allowSceneActivation = true;
    }

    /// <summary>A running coroutine; the frame loop steps it once a frame, or when what it waits on is done.</summary>
    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string methodName;
        internal bool stopped, done;
        private object waiting;
        private float resumeAt;
        private int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        private bool Ready()
        {
            if (waiting == null) return true;
            if (waiting is WaitForSeconds) return Time.time >= resumeAt;
            if (waiting is Coroutine) return ((Coroutine)waiting).done || ((Coroutine)waiting).stopped;
            if (waiting is AsyncOperation) return ((AsyncOperation)waiting).isDone;
            if (waiting is WWW) return ((WWW)waiting).isDone;
            if (waiting is IEnumerator) return !((IEnumerator)waiting).MoveNext();
            // WaitForEndOfFrame, WaitForFixedUpdate, null and any other value end up here, so the
            // coroutine resumes at the next frame's coroutine pass, while Unity resumes
            // WaitForEndOfFrame at the end of the same frame and WaitForFixedUpdate after the next
            // fixed update.
            return true;
        }

        internal void Step()
        {
            if (stopped || done || steppedFrame == Time.frameCount || !Ready()) return;
            steppedFrame = Time.frameCount;
            waiting = null;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { done = true; owner.coroutines.Remove(this); return; }
            object cur = routine.Current;
            if (cur is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)cur).seconds;
            if (cur is IEnumerator && !(cur is CustomYieldInstruction)) cur = owner.StartCoroutine((IEnumerator)cur);
            waiting = cur;
        }
    }

    /// <summary>
    /// The host's frame loop (not a Unity API): the player or a test calls Frame to run one frame of
    /// Update, coroutines and LateUpdate over every live behaviour.
    /// </summary>
    public static partial class EngineLoop
    {
        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();

        internal static void Register(Behaviour b) { behaviours.Add(b); }
        internal static void Unregister(Behaviour b) { behaviours.Remove(b); }
        internal static void Schedule(float delay, Action action) { timers.Add(new KeyValuePair<float, Action>(Time.time + delay, action)); }

        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (var timer in timers.ToArray())
                if (timer.Key <= Time.time) { timers.Remove(timer); timer.Value(); }
            Behaviour[] live = behaviours.ToArray();
            foreach (Behaviour b in live) if (b is MonoBehaviour) ((MonoBehaviour)b).FrameUpdate("Update");
            foreach (Behaviour b in live)
                if (b is MonoBehaviour && b.isEnabledNow)
                    foreach (Coroutine c in ((MonoBehaviour)b).coroutines.ToArray()) c.Step();
            foreach (Behaviour b in live) if (b is MonoBehaviour) ((MonoBehaviour)b).FrameUpdate("LateUpdate");
            Input.EndFrame();
        }

        /// <summary>Runs frames of the given length until the condition holds or maxFrames pass; true if it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame(deltaTime);
            }
            return condition();
        }

        /// <summary>Destroys every object: a fresh scene.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.roots.ToArray()) Object.Destroy(go);
            behaviours.Clear();
            timers.Clear();
        }
    }

    public static partial class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        /// <summary>
        /// Nothing here reads this, and the frame loop sends no FixedUpdate, while Unity calls
        /// FixedUpdate at this interval.
        /// </summary>
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 0.3333333f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        /// <summary>
        /// No scene load resets this here, unlike Unity, where it counts from the last level load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // dt is used whole: Unity caps deltaTime at maximumDeltaTime, but nothing here reads
            // that field.
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }
}
