// Stand-in for the Unity engine's player loop, scene loading, time and PlayerPrefs. Engine is not
// Unity's API: it holds what the engine itself does (the scene builders by name, one frame step and
// a reset for tests), so that example/ and the tests can play the engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Builds each scene by name, as the editor's saved scenes do.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static bool loading;
        internal static string pendingScene;

        /// <summary>
        /// Takes a just-built object out of the scene, as a prefab asset that only Instantiate copies.
        /// </summary>
        public static GameObject Asset(GameObject prefab)
        {
            roots.Remove(prefab.transform);
            return prefab;
        }

        public static IEnumerable<GameObject> ActiveObjects() => All(roots).Where(g => g.activeInHierarchy);

        /// <summary>
        /// One frame: a pending scene load first, then due Starts, then Updates.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.frameTime = seconds;
            if (pendingScene != null) Load();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && Due(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && Due(behaviour)) behaviour.Send("Update");
            }
        }

        public static void Reset()
        {
            foreach (Transform root in roots.ToList()) root.gameObject.Destroy();
            pendingScene = null;
            Time.timeScale = 1f;
            Advertisements.Advertisement.Clear();
        }

        static void Load()
        {
            string scene = pendingScene;
            pendingScene = null;
            foreach (Transform root in roots.ToList())
            {
                if (!root.gameObject.kept) root.gameObject.Destroy();
            }
            List<Transform> kept = roots.ToList();
            loading = true;
            scenes[scene]();
            loading = false;
            foreach (Transform root in roots.Except(kept).ToList())
            {
                if (root.gameObject.activeInHierarchy) Enable(root.gameObject);
            }
        }

        internal static GameObject Arrived(GameObject clone)
        {
            if (clone.activeInHierarchy && !loading) Enable(clone);
            return clone;
        }

        /// <summary>
        /// Awake (the first time) and OnEnable for an object that became active in the hierarchy,
        /// then for its active children.
        /// </summary>
        internal static void Enable(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) Wake(behaviour);
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy) Enable(child.gameObject);
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.gameObject.activeInHierarchy) return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) behaviour.Send("OnEnable");
        }

        internal static void Disable(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.awoken && behaviour.enabled) behaviour.Send("OnDisable");
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Disable(child.gameObject);
            }
        }

        static bool Due(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours() => All(roots).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static IEnumerable<GameObject> All(IEnumerable<Transform> level) => level.SelectMany(t => All(t.children).Prepend(t.gameObject));
    }

    public static class Time
    {
        internal static float frameTime;
        public static float timeScale = 1f;
        public static float deltaTime => frameTime * timeScale;
    }

    /// <summary>
    /// Kept in a plain text file, one key=value a line, written on each set; the environment
    /// variable PLAYERPREFS_FILE names it.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(path)) return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
