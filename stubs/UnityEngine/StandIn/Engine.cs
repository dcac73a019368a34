// Stand-in machinery (not Unity's): the frame loop, time, scenes and object registry of the Unity stand-in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

namespace StandIn
{
    public static class Engine
    {
        // Build index -> the action that builds the scene's root objects (the player fills it).
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        // Resources path -> what that prefab holds (the player's prefab table fills it): such a prefab is exact, not a
        // placeholder; null for blank art, which Resources.LoadAll finds in its folder.
        public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();
        // Lines that Debug.Log and Application.OpenURL printed since the last reset.
        public static readonly List<string> Log = new List<string>();
        // Print log lines to standard output as they come (the player).
        public static bool Echo;
        // Milliseconds each frame of Run/RunUntil sleeps, so that other threads get on.
        public static int FrameSleep = 1;
        public static bool QuitRequested { get; internal set; }

        // Hooks for the other stand-ins: after the Updates, at the end of each frame, at a reset.
        public static event Action Updating;
        public static event Action FrameEnded;
        public static event Action Resetting;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<UnityEngine.Object, float>> Doomed = new List<KeyValuePair<UnityEngine.Object, float>>();
        internal static readonly List<AsyncOperation> SceneLoads = new List<AsyncOperation>();
        internal static int ActiveScene = -1;
        internal static int PendingScene = -1;
        internal static float TimeNow, DeltaTime, UnscaledTime, UnscaledDelta, TimeScale = 1;
        internal static int FrameCount;
        internal static System.Random Random = new System.Random(0);

        private static readonly ConcurrentQueue<Action> Posted = new ConcurrentQueue<Action>();
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static double _lastFrame;
        private static int _mainThread = Thread.CurrentThread.ManagedThreadId;

        static Engine()
        {
            Settings.Load();
            Http.HostsSetting = () => Settings.Hosts;
            Http.OfflineSetting = () => Settings.Offline;
            System.Net.WebRequest.DefaultWebProxy = new HostMapProxy();
        }

        public static float RealTime
        {
            get { return (float)Clock.Elapsed.TotalSeconds; }
        }

        public static bool OnMainThread
        {
            get { return Thread.CurrentThread.ManagedThreadId == _mainThread; }
        }

        // Runs an action on the next frame (any thread may post).
        public static void Post(Action action)
        {
            Posted.Enqueue(action);
        }

        // Destroys every object, reads the settings again and starts from frame 0 with no scene.
        public static void Reset()
        {
            _mainThread = Thread.CurrentThread.ManagedThreadId;
            foreach (GameObject go in Objects.ToArray())
            {
                if (go != null && go.transform.parent == null)
                {
                    Guard(() => UnityEngine.Object.DestroyImmediate(go));
                }
            }
            Objects.Clear();
            Behaviours.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Doomed.Clear();
            SceneLoads.Clear();
            Action dropped;
            while (Posted.TryDequeue(out dropped))
            {
            }
            Log.Clear();
            ActiveScene = PendingScene = -1;
            TimeNow = DeltaTime = UnscaledTime = UnscaledDelta = 0;
            TimeScale = 1;
            FrameCount = 0;
            _lastFrame = Clock.Elapsed.TotalSeconds;
            Random = new System.Random(0);
            QuitRequested = false;
            Settings.Load();
            PlayerPrefs.Unload();
            Resources.Forget();
            Http.Reset();
            ImGui.Reset();
            Resetting?.Invoke();
        }

        // Loads a scene now (the player's start).
        public static void LoadScene(int index)
        {
            PendingScene = index;
            LoadPending();
        }

        // A scene's root object with its components: a placeholder, as the scene's objects are (DESIGN.md rules 1-2).
        public static GameObject Root(string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.placeholder = true;
            foreach (Type t in components)
            {
                go.AddComponent(t);
            }
            return go;
        }

        // A child of a prefab of the prefab table, with its components: exact, as the prefab is.
        public static GameObject Child(GameObject prefab, string name, params Type[] components)
        {
            GameObject go = Placeholders.Child(prefab, name);
            go.placeholder = false;
            foreach (Type t in components)
            {
                go.AddComponent(t);
            }
            return go;
        }

        // The root objects of the scene, in the order they were made.
        public static GameObject[] Roots()
        {
            return Objects.FindAll(go => go.transform.parent == null).ToArray();
        }

        // The active objects whose path of names ends with the given one.
        public static List<GameObject> Find(string path)
        {
            return Objects.FindAll(go => go.activeInHierarchy && go.transform.PathEndsWith(path, false));
        }

        public static string PathOf(GameObject go)
        {
            return go.transform.Path;
        }

        // Runs frames until the simulated time has advanced by the given seconds.
        public static void Run(float seconds)
        {
            RunUntil(() => false, seconds);
        }

        // Runs frames until the condition holds (true) or the simulated seconds pass (false).
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            float end = TimeNow + seconds;
            while (true)
            {
                if (condition())
                {
                    return true;
                }
                if (TimeNow >= end || QuitRequested)
                {
                    return false;
                }
                Frame();
                if (FrameSleep > 0)
                {
                    Thread.Sleep(FrameSleep);
                }
            }
        }

        // One frame: what was destroyed since the last, posted actions, Start, Update, invokes, coroutines, LateUpdate, OnGUI, end of frame, destroys, scene load.
        public static void Frame()
        {
            // What an action or a scene load between frames destroyed goes first: in Unity it was asked within a frame,
            // which ends it, so no coroutine of the next frame still finds it.
            DestroyDoomed();
            double now = Clock.Elapsed.TotalSeconds;
            float dt = Math.Min(Math.Max((float)(now - _lastFrame), 1f / 60), 1f / 3);
            _lastFrame = now;
            FrameCount++;
            UnscaledTime += dt;
            UnscaledDelta = dt;
            DeltaTime = dt * TimeScale;
            TimeNow += DeltaTime;

            Action action;
            while (Posted.TryDequeue(out action))
            {
                Guard(action);
            }
            Guard(Http.Pump);
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in Behaviours.ToArray())
                {
                    if (!b.started && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        any = true;
                        b.Message("Start");
                    }
                }
                if (!any)
                {
                    break;
                }
            }
            Each("FixedUpdate");
            Each("Update");
            foreach (Invocation inv in Invokes.ToArray())
            {
                if (inv.At <= TimeNow && Invokes.Contains(inv))
                {
                    if (inv.Rate > 0)
                    {
                        inv.At += inv.Rate;
                    }
                    else
                    {
                        Invokes.Remove(inv);
                    }
                    if (inv.Owner != null)
                    {
                        inv.Owner.Message(inv.Method);
                    }
                }
            }
            StepCoroutines(false);
            Guard(() => Updating?.Invoke());
            Each("LateUpdate");
            foreach (AsyncOperation op in SceneLoads.ToArray())
            {
                op.Advance();
            }
            ImGui.Pass(Behaviours.ToArray());
            StepCoroutines(true);
            Guard(() => FrameEnded?.Invoke());
            DestroyDoomed();
            LoadPending();
        }

        private static void DestroyDoomed()
        {
            foreach (KeyValuePair<UnityEngine.Object, float> doomed in Doomed.ToArray())
            {
                if (doomed.Value <= TimeNow)
                {
                    Doomed.Remove(doomed);
                    Guard(() => UnityEngine.Object.DestroyImmediate(doomed.Key));
                }
            }
        }

        internal static void LoadPending()
        {
            if (PendingScene < 0)
            {
                return;
            }
            int index = PendingScene;
            PendingScene = -1;
            if (!Scenes.ContainsKey(index))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not in the player's scene table");
                return;
            }
            foreach (GameObject go in Objects.ToArray())
            {
                if (go != null && go.transform.parent == null && !go.dontDestroy)
                {
                    Guard(() => UnityEngine.Object.DestroyImmediate(go));
                }
            }
            ActiveScene = index;
            Guard(Scenes[index]);
        }

        private static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    b.Message(message);
                }
            }
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (c.done)
                {
                    Coroutines.Remove(c);
                }
                else if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                {
                    c.Stop();
                }
                else if (c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
        }

        // Runs engine-called user code as Unity does: an exception is logged and the frame goes on.
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is System.Reflection.TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Debug.LogException(e);
            }
        }

        internal static void Print(string line)
        {
            lock (Log)
            {
                Log.Add(line);
            }
            if (Echo)
            {
                Console.WriteLine(line);
            }
        }
    }

    internal sealed class Invocation
    {
        public MonoBehaviour Owner;
        public string Method;
        public float At;
        public float Rate;
    }
}
