// Stand-in for UnityEngine (engine): the player loop (frames, lifecycle messages, coroutines, Invoke, deferred
// Destroy), Time, Application and Debug, plus the host API (not Unity's) that sets the folders, registers what a
// scene builds, steps frames and resets the world between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "SaveData");
        public static event Action<float> FixedTick;
        public static event Action<float> Tick;
        public static event Action Resetting;

        internal const double Eps = 1e-5;
        internal static double now;
        internal static int defer, assetMode;
        internal static bool quiet;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> deferred = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void Step(int frames = 1, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.deltaTime = deltaTime;
                now += deltaTime;
                Time.frameCount++;
                for (bool any = true; any;)
                {
                    any = false;
                    foreach (var mb in behaviours.ToArray())
                        if (mb.live && !mb.started && !mb.destroyed) { mb.started = any = true; Send(mb, "Start"); }
                }
                // Each stepped frame runs FixedUpdate exactly once, with Time.deltaTime equal to
                // the frame's step; Unity runs it zero or more times per frame at its fixed
                // timestep and gives fixedDeltaTime there.
                Each("FixedUpdate");
                FixedTick?.Invoke(deltaTime);
                Each("Update");
                RunCoroutines(false);
                Tick?.Invoke(deltaTime);
                Each("LateUpdate");
                RunCoroutines(true);
                DestroyDue();
                foreach (var inv in invokes.ToArray())
                    if (inv.due <= now + Eps && invokes.Remove(inv) && !inv.mb.destroyed) Send(inv.mb, inv.method);
            }
        }

        public static void StepSeconds(float seconds) => Step((int)Math.Ceiling(seconds / (1f / 60f) - 1e-4));

        public static void Reset()
        {
            quiet = true;
            try
            {
                foreach (var g in GameObject.all.ToArray())
                    if (!g.destroyed && g.tf.parentTf == null) Object.DestroyNow(g);
            }
            finally { quiet = false; }
            GameObject.all.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); deferred.Clear();
            defer = assetMode = 0;
            Resources.cache.Clear();
            now = 0; Time.frameCount = 0; Time.deltaTime = 1f / 60f;
            SceneManager.activeName = "";
            Resetting?.Invoke();
        }

        static void Each(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed) Send(mb, message);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) c.done = true;
                else if (endOfFrame ? c.eof : c.Ready) { c.eof = false; c.Advance(); }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void DestroyDue()
        {
            for (int guard = 0; guard < 16; guard++)
            {
                var due = doomed.FindAll(d => d.due <= now + Eps);
                if (due.Count == 0) return;
                doomed.RemoveAll(d => d.due <= now + Eps);
                foreach (var d in due) Object.DestroyNow(d.obj);
            }
        }

        // Runs a build with the lifecycle held back, then wakes every object it created (Awake, OnEnable) in order,
        // as a loaded scene or an instantiated hierarchy comes alive only once complete.
        internal static void Defer(Action build)
        {
            defer++;
            try { build(); }
            finally
            {
                if (--defer == 0)
                    while (deferred.Count > 0)
                    {
                        var list = deferred.ToArray();
                        deferred.Clear();
                        foreach (var g in list) g.pending = false;
                        foreach (var g in list)
                            if (!g.destroyed) g.RefreshSelf();
                    }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && c.GetParameters().Length == argc) { m = c; break; }
            return methods[(type, name, argc)] = m;
        }

        // Calls a Unity message if the object declares it; an exception is logged, as the engine does, and the frame goes on.
        internal static void Send(MonoBehaviour target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                if (m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e) target.StartCoroutine(e);
            }
            catch (Exception e) { if (!quiet) LogException(e); }
        }

        internal static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n",
            (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_") && !l.Contains("EngineHost.Send"))).TrimEnd());
    }

    public static class Time
    {
        public static float time => (float)EngineHost.now;
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            // This points at DataFolder, which defaults to SaveData under the working directory,
            // and creates that folder on every read; Unity's path is a per-user folder chosen by
            // the platform.
            get { Directory.CreateDirectory(EngineHost.DataFolder); return EngineHost.DataFolder; }
        }

        /// <summary>
        /// This stub only logs the URL; Unity's Application.OpenURL hands it to the system's
        /// default handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go only to standard output as one line, with no stack trace or context object;
        /// Unity sends them to its Console and player log with a stack trace.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.WriteLine("WARNING: " + (message ?? "Null"));
        public static void LogError(object message) => Console.WriteLine("ERROR: " + (message ?? "Null"));
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
    }
}
