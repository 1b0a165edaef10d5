// Stand-in for the Unity engine's player loop. Engine is the host's only extra surface: Run or
// Frames play frames of a fixed length (so runs repeat), PressKey feeds input, Prefab makes an
// object the loop does not run, Load holds Awake back while a scene is being put together, and
// Reset starts over. Everything else here is how the engine calls scripts: Awake, OnEnable,
// Start, FixedUpdate, Update, Invoke, coroutines, OnDisable and Destroy at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameLength = 0.02f;

        internal class PendingInvoke
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public readonly float due;
            public PendingInvoke(MonoBehaviour target, string method, float due) { this.target = target; this.method = method; this.due = due; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int loading;
        static float fixedTime;
        internal static int frame;

        /// <summary>Clears the scene, the time and the pending work, for a fresh run.</summary>
        public static void Reset()
        {
            objects.Clear(); invokes.Clear(); coroutines.Clear(); keysDown.Clear(); destroys.Clear(); pendingAwake.Clear();
            loading = 0; fixedTime = 0; frame = 0;
            Time.Reset();
            SceneManager.Reset();
        }

        /// <summary>An object that is not in the scene: the loop never runs it, Instantiate copies it.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.isPrefab = true;
            return prefab;
        }

        /// <summary>Builds objects as a scene file would: Awake and OnEnable run once all are set.</summary>
        public static void Load(Action build)
        {
            loading++;
            try { build(); }
            finally
            {
                if (--loading == 0)
                {
                    Component[] ready = pendingAwake.ToArray();
                    pendingAwake.Clear();
                    foreach (Component c in ready)
                        if (!c.awoken && c.owner.activeInHierarchy) Awake(c);
                }
            }
        }

        /// <summary>The scene's objects, active or not, for the host that finds and shows them.</summary>
        public static GameObject[] SceneObjects() { return objects.Where(go => go.InScene).ToArray(); }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        public static void Run(float seconds) { Frames((int)Math.Round(seconds / FrameLength)); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        static void Frame()
        {
            frame++;
            Time.Advance(FrameLength);
            SceneManager.Progress();
            foreach (MonoBehaviour b in Scripts().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 0.0001f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (MonoBehaviour b in Scripts().Where(b => b.started)) Call(b, "FixedUpdate", null);
                Time.inFixedStep = false;
            }
            foreach (MonoBehaviour b in Scripts().Where(b => b.started)) Call(b, "Update", null);
            keysDown.Clear();
            foreach (PendingInvoke i in invokes.Where(i => i.due <= Time.time).ToArray())
            {
                if (!invokes.Remove(i) || i.target.destroyed) continue;
                Call(i.target, i.method, null);
            }
            ResumeCoroutines(false);
            ResumeCoroutines(true);
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.destroyed && b.awoken && b.enabled && go.activeInHierarchy) yield return b;
        }

        internal static void Added(Component c)
        {
            if (loading > 0) pendingAwake.Add(c);
            else if (c.owner.activeInHierarchy) Awake(c);
        }

        static void Awake(Component c)
        {
            c.awoken = true;
            if (!(c is MonoBehaviour)) return;
            Call(c, "Awake", null);
            if (((MonoBehaviour)c).enabled && c.owner.activeInHierarchy) Call(c, "OnEnable", null);
        }

        internal static void Activated(GameObject go)
        {
            if (loading > 0) return;
            foreach (Component c in go.Live().ToArray())
            {
                if (!c.awoken) Awake(c);
                else if (c is MonoBehaviour b && b.enabled) Call(b, "OnEnable", null);
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (MonoBehaviour b in go.Live().OfType<MonoBehaviour>().ToArray())
            {
                StopCoroutines(b);
                if (b.awoken && b.enabled) Call(b, "OnDisable", null);
            }
        }

        /// <summary>Runs the named method, of any access, if the script's class has one.</summary>
        internal static bool Call(Component target, string name, object arg)
        {
            MethodInfo method = Find(target.GetType(), name, arg != null);
            if (method == null) return false;
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + name); }
            return true;
        }

        static MethodInfo Find(Type type, string name, bool withArg)
        {
            string key = type.FullName + "." + name + withArg;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (withArg ? 1 : 0));
            return methods[key] = found;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// OnDestroy is never called on the scripts removed here, which Unity does for each
        /// destroyed MonoBehaviour.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b) { StopCoroutines(b); if (b.awoken && b.enabled && b.owner.activeInHierarchy) Call(b, "OnDisable", null); }
                c.destroyed = true;
                invokes.RemoveAll(i => i.target.destroyed);
                return;
            }
            GameObject go = obj is GameObject g ? g : ((Component)obj).gameObject;
            if (go.activeInHierarchy) go.SetActive(false);
            foreach (GameObject part in go.Subtree().ToArray())
            {
                foreach (Component part2 in part.components) part2.destroyed = true;
                part.destroyed = true;
                objects.Remove(part);
            }
            invokes.RemoveAll(i => i.target.destroyed);
            go.transform.SetParent(null);
        }

        /// <summary>The old scene goes when a new one is loaded.</summary>
        internal static void Unload()
        {
            foreach (GameObject go in objects.Where(go => go.InScene && go.transform.parent == null).ToArray()) DestroyNow(go);
            destroys.Clear();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner)) c.done = true;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.endOfFrame == endOfFrame && co.frame < frame && co.resumeAt <= Time.time) Step(co);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        static void Step(Coroutine co)
        {
            co.frame = frame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine " + co.name); more = false; }
            if (!more) { co.done = true; return; }
            object wait = co.routine.Current;
            // Any yield value other than WaitForSeconds or WaitForEndOfFrame resumes on the next
            // frame, a nested Coroutine included. Unity waits for a yielded Coroutine to finish
            // first.
            co.endOfFrame = wait is WaitForEndOfFrame;
            co.resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (co.endOfFrame) co.frame = frame - 1;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string name;
        internal bool done, endOfFrame;
        internal float resumeAt;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            string typeName = routine.GetType().Name;
            name = typeName.StartsWith("<") ? typeName.Substring(1, typeName.IndexOf('>') - 1) : typeName;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public static class Time
    {
        static float scaledDelta;
        internal static bool inFixedStep;

        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedDeltaTime { get; set; } = Engine.FrameLength;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } }

        internal static void Advance(float frameLength)
        {
            scaledDelta = frameLength * timeScale;
            time += scaledDelta;
            timeSinceLevelLoad += scaledDelta;
        }

        internal static void Reset()
        {
            time = 0; timeSinceLevelLoad = 0; scaledDelta = 0; timeScale = 1f; fixedDeltaTime = Engine.FrameLength;
        }
    }

    /// <summary>
    /// There are only four keys, and their numbers differ from Unity's, where Escape is 27, Space
    /// 32 and Return 13. A key cast from an int therefore does not match Unity's.
    /// </summary>
    public enum KeyCode { None, Escape, Space, Return }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }
}
