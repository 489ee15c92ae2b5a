// Stand-in for Unity: the host's frame loop, scenes and messages, with time, screen, cursor and prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static string activeScene, pendingScene;
        internal static bool loading, inFrame;
        // Real seconds since the run began; audio plays by it.
        internal static float clock;
        static float fixedTime;

        /// <summary>
        /// Stand-in only: the host registers how a scene is built, as its scene file would hold it.
        /// </summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        internal static void Load(string name)
        {
            foreach (GameObject go in objects)
                go.destroyed = true;
            objects.Clear();
            routines.Clear();
            Physics.contacts.Clear();
            activeScene = name;
            Console.WriteLine($"Scene {name} loaded");
            loading = true;
            scenes[name]();
            loading = false;
            Wake();
        }

        /// <summary>
        /// Stand-in only: one frame of the given real seconds. Start, FixedUpdate steps with physics,
        /// Update, then coroutines; a scene asked for during the frame loads at its end.
        /// </summary>
        public static void Frame(float seconds)
        {
            inFrame = true;
            Input.NextFrame();
            // A coroutine resumes from the frame after the one it started in.
            var resuming = routines.ToArray();
            clock += seconds;
            float delta = seconds * Time.timeScale;
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }

            for (fixedTime += delta; fixedTime >= Time.fixedDeltaTime - 0.0001f; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour behaviour in Behaviours())
                    if (behaviour.started)
                        Send(behaviour, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }

            Time.deltaTime = delta;
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started)
                    Send(behaviour, "Update");

            foreach (var entry in resuming)
            {
                // A coroutine stops with its object or when stopped, and waits while its WaitUntil
                // does not hold.
                if (!routines.Contains(entry))
                    continue;
                else if (!entry.owner.gameObject.activeInHierarchy)
                    routines.Remove(entry);
                else if (!(entry.routine.Current is WaitUntil wait) || wait.condition())
                    if (!entry.routine.MoveNext())
                        routines.Remove(entry);
            }

            inFrame = false;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        // Behaviours on active objects, each checked as it is reached.
        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                    if (go.activeInHierarchy)
                        yield return behaviour;
        }

        // Awake runs once for each behaviour on an active object, after the scene is built.
        internal static void Wake()
        {
            if (loading)
                return;
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine));
        }

        internal static void SendMessage(GameObject go, string message, object argument)
        {
            if (go.activeInHierarchy)
                foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                    Send(behaviour, message, argument);
        }

        // A script's exception is logged, and the frame goes on.
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            try
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public struct RefreshRate
    {
        public double value;
    }

    public struct Resolution
    {
        public int width, height;
        public RefreshRate refreshRateRatio;
    }

    /// <summary>
    /// The stand-in display is 1920x1080 at 60 Hz.
    /// </summary>
    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;

        public static Resolution currentResolution =
            new Resolution { width = 1920, height = 1080, refreshRateRatio = new RefreshRate { value = 60 } };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key, float defaultValue) => floats.GetValueOrDefault(key, defaultValue);
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static void DeleteAll() => floats.Clear();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        /// <summary>
        /// Ends the current scene's objects and builds the named one; asked for inside a frame, at
        /// that frame's end.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.inFrame)
                Engine.pendingScene = sceneName;
            else
                Engine.Load(sceneName);
        }
    }
}
