// Stand-in for the Unity player loop. Engine is the stand-in's own API (not Unity's), for the host and the tests:
// run frames for a span of time, settle until pending work is answered, and clear the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Action> later = new List<Action>();
        internal static readonly List<Func<bool>> frameHooks = new List<Func<bool>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Set by Application.Quit: the host ends.</summary>
        public static bool quitRequested;

        internal class Pending { public MonoBehaviour owner; public string method; public float at; }
        internal class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float resumeAt; public Coroutine handle; }

        /// <summary>The live root objects of the scene.</summary>
        public static IEnumerable<GameObject> Roots { get { return roots.Where(r => r).ToList(); } }

        /// <summary>Runs an action at the start of the next frame.</summary>
        public static void Later(Action action) { later.Add(action); }

        /// <summary>True while a coroutine waits on something to be answered, or work is queued for the next frame.</summary>
        public static bool Busy
        {
            get { return later.Count > 0 || routines.Any(r => r.wait is CustomYieldInstruction); }
        }

        /// <summary>Runs frames for a span of unscaled time, then until a frame starts and leaves nothing pending (at most ten seconds of real time).</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime) Frame();
            var until = DateTime.UtcNow.AddSeconds(10);
            while (DateTime.UtcNow < until)
            {
                bool wasBusy = Busy;
                Frame();
                if (!wasBusy && !Busy) break;
                if (Busy) Thread.Sleep(1);
            }
        }

        /// <summary>Destroys every live object and resets time, input and pending work.</summary>
        public static void Clear()
        {
            foreach (var root in roots.ToList()) Object.Destroy(root);
            ProcessDestroys();
            roots.Clear(); invokes.Clear(); routines.Clear(); later.Clear(); frameHooks.Clear();
            Time.time = 0; Time.timeScale = 1;
            quitRequested = false;
        }

        public static void Frame()
        {
            // Every frame advances a fixed 1/30 s here, scaled by timeScale for deltaTime and
            // Time.time, unlike Unity, where deltaTime is the measured length of the last frame.
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var actions = later.ToList(); later.Clear();
            foreach (var a in actions) Guard(a);
            var scripts = Behaviours();
            foreach (var b in scripts.Where(b => !b.started && Running(b))) { b.started = true; CallNamed(b, "Start"); }
            // FixedUpdate runs exactly once per frame whenever scaled time moves, unlike Unity,
            // which calls it on its own fixed step (0.02 s by default), zero, one or several times
            // a frame.
            if (Time.deltaTime > 0) foreach (var b in scripts.Where(Running)) CallNamed(b, "FixedUpdate");
            foreach (var b in scripts.Where(b => b.started && Running(b))) CallNamed(b, "Update");
            foreach (var r in routines.ToList()) if (routines.Contains(r) && Ready(r)) Step(r);
            foreach (var p in invokes.ToList().Where(p => Time.time >= p.at))
            {
                invokes.Remove(p);
                if (p.owner) CallNamed(p.owner, p.method);
            }
            foreach (var hook in frameHooks.ToList()) if (!hook()) frameHooks.Remove(hook);
            Input.EndFrame();
            ProcessDestroys();
        }

        static bool Running(MonoBehaviour b) { return b && b.onEnabled; }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var root in roots.ToList()) list.AddRange(root.GetComponentsInChildren<MonoBehaviour>(false));
            return list;
        }

        internal static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (!obj) continue;
                if (obj is GameObject go)
                {
                    var all = go.GetComponentsInChildren<Component>(true);
                    foreach (var mb in all.OfType<MonoBehaviour>()) { Deactivate(mb); if (mb.awoken) CallNamed(mb, "OnDestroy"); }
                    if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
                    roots.Remove(go);
                    foreach (var c in all) { c.destroyed = true; c.gameObject.destroyed = true; }
                }
                else if (obj is Component c)
                {
                    if (c is MonoBehaviour mb) { Deactivate(mb); if (mb.awoken) CallNamed(mb, "OnDestroy"); }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
        }

        /// <summary>Brings the scripts of an object and its children in line with its active state.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Refresh(mb);
        }
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.gameObject.live && mb.gameObject.activeInHierarchy) Activate(mb); else Deactivate(mb);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; CallNamed(mb, "Awake"); }
            if (mb && mb.enabled && !mb.onEnabled && mb.gameObject.activeInHierarchy) { mb.onEnabled = true; CallNamed(mb, "OnEnable"); }
            else if (!mb.enabled) Deactivate(mb);
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            // Routines also stop here when only the script is disabled, unlike Unity, where a
            // disabled script keeps its coroutines and only deactivating or destroying its object
            // stops them.
            StopRoutines(mb);
            CallNamed(mb, "OnDisable");
        }

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.FullName + "." + name + "/" + argc;
            if (methods.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (argc < 0 ? m.GetParameters().Length <= 1 && m.GetParameters().All(p => p.IsOptional) : m.GetParameters().Length == argc));
            return methods[key] = found;
        }

        static void CallNamed(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m != null) Call(mb, m, null);
        }

        /// <summary>An exception in a script's callback is logged and the frame goes on, as in Unity.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args == null && m.GetParameters().Length > 0 ? new object[] { Type.Missing } : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Routine { owner = owner, handle = new Coroutine() };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (var r in routines.Where(r => r.owner == (object)owner).ToList()) { routines.Remove(r); r.handle.done = true; }
        }

        static bool Ready(Routine r)
        {
            if (!r.owner) { routines.Remove(r); return false; }
            if (r.wait is WaitForSeconds) return Time.time >= r.resumeAt;
            if (r.wait is AsyncOperation op) return op.isDone;
            if (r.wait is CustomYieldInstruction c) return !c.keepWaiting;
            if (r.wait is Coroutine co) return co.done;
            return true;
        }

        static void Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                var top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (!moved) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = top.Current;
                if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                return;
            }
            routines.Remove(r);
            r.handle.done = true;
        }
    }

    public sealed class Coroutine : YieldInstruction { internal bool done; }
}
