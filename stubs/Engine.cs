// The host's side of the stand-in engine (no Unity API): the one static world, the fixed-step
// frame, the lifecycle messages, Invoke and coroutines, scenes by index and name, and the
// settings (data folder, web root, app identifier).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Stubs
{
    public static class Engine
    {
        internal class Pending { public Action act; public float at; }

        // Settings; environment variables give the defaults.
        public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Environment.CurrentDirectory, "data");
        public static string WebRoot = Environment.GetEnvironmentVariable("GAME_WEB_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "web");
        public static string Identifier = Environment.GetEnvironmentVariable("GAME_APP_ID") ?? "com.example.policeracing";
        public const float Step = 0.02f;

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static int? sceneToLoad;
        internal static int activeScene = -1;
        public static bool QuitRequested;

        // A fresh world: no objects, time 0, prefs read again from the data folder.
        public static void Reset()
        {
            roots.Clear(); pendingDestroy.Clear(); invokes.Clear(); coroutines.Clear(); scenes.Clear();
            sceneToLoad = null; activeScene = -1; QuitRequested = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Load(); AudioListener.volume = 1;
        }

        // Runs the work that many seconds of game time from now: Invoke, and the stand-ins' own.
        internal static void After(float seconds, Action act) => invokes.Add(new Pending { act = act, at = Time.time + seconds });

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);
        internal static string SceneName(int index) => scenes.TryGetValue(index, out var s) ? s.name : "";
        internal static void RequestLoad(int index) => sceneToLoad = index;
        /// <summary>
        /// An unknown scene name makes First throw InvalidOperationException here; Unity logs an
        /// error and loads nothing.
        /// </summary>
        internal static void RequestLoad(string name) => sceneToLoad = scenes.First(s => s.Value.name == name).Key;

        public static void LoadNow(int index)
        {
            // Objects dropped by a scene load get no OnDisable or OnDestroy here; Unity sends
            // both.
            foreach (GameObject go in roots.Where(g => !g.dontDestroy).ToList()) DestroyNow(go);
            activeScene = index;
            scenes[index].build();
        }

        // Plays whole frames for that many seconds of real (unscaled) time.
        public static void Play(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Step) && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            // Each frame advances game time by exactly Step (0.02 s) here, while Unity's deltaTime
            // varies with the frame rate.
            Time.Advance(Step);
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start", null); }
            // No FixedUpdate message is sent here; Unity calls FixedUpdate at each physics step,
            // so code placed there never runs in this stub.
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "Update", null);
            foreach (Pending p in invokes.Where(p => p.at <= Time.time).ToList())
            {
                invokes.Remove(p);
                p.act();
            }
            foreach (Coroutine c in coroutines.ToList()) Resume(c);
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "LateUpdate", null);
            Input.EndFrame();
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            if (sceneToLoad is int next) { sceneToLoad = null; LoadNow(next); }
        }

        /// <summary>
        /// Destroying an object here only removes and flags it: no OnDisable or OnDestroy is
        /// called, unlike Unity.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                if (go.transform.parentT is null) roots.Remove(go);
                else go.transform.parentT.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
        }

        public static IEnumerable<GameObject> AllActive()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToList()) Collect(r, list);
            return list;
        }
        static void Collect(GameObject go, List<GameObject> list)
        {
            if (!go.activeSelf || go.destroyed) return;
            list.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, list);
        }

        static List<MonoBehaviour> Behaviours() =>
            AllActive().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed).ToList();

        // Awake, then OnEnable, for each behaviour of an object that has become active in the
        // hierarchy, then down its children.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) WakeBehaviour(b);
            foreach (Transform t in go.transform.children.ToList()) if (t.gameObject.activeSelf) Wake(t.gameObject);
        }
        internal static void WakeBehaviour(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }
        internal static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken && b.enabled) Call(b, "OnDisable", null);
            foreach (Transform t in go.transform.children.ToList()) if (t.gameObject.activeSelf) Sleep(t.gameObject);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Calls a script's message by name, as Unity does; an exception is printed as Unity's
        // console prints it and the frame goes on.
        internal static void Call(MonoBehaviour b, string name, object[] args)
        {
            int n = args?.Length ?? 0;
            var key = (b.GetType(), name, n);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == n);
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                object[] converted = args == null ? null : m.GetParameters().Select((p, i) => p.ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
                object result = m.Invoke(b, converted);
                // Only Start can become a coroutine here; Unity also runs collision and trigger
                // messages that return IEnumerator as coroutines.
                if (result is IEnumerator routine && name == "Start") Start(b, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        // Runs a coroutine on to its next yield, unless it still waits; it stops when its object
        // is deactivated or destroyed.
        static void Resume(Coroutine c)
        {
            if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); return; }
            object current = c.routine.Current;
            // Only WaitForSeconds holds a coroutine back here; any other yielded value, a nested
            // Coroutine included, resumes it on the next frame, whereas Unity waits for a nested
            // coroutine to finish.
            if (current is WaitForSeconds && Time.time < c.resumeAt) return;
            try
            {
                if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            }
            catch (Exception e) { coroutines.Remove(c); Report(e); return; }
            if (c.routine.Current is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
        }
    }
}
