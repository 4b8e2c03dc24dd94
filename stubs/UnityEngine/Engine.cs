// Stand-in for Unity's engine services: simulated Time, PlayerPrefs saved to a file, Resources and scene
// registries, Input set by the host, Screen, Application and Debug printing to the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A simulated clock: 1/60 s a frame, scaled by timeScale; no wall clock.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Equals deltaTime in this stub, unlike Unity, which gives a smoothed frame time.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        internal static void Reset() { timeScale = 1; time = deltaTime = unscaledTime = timeSinceLevelLoad = 0; }
    }

    /// <summary>A dictionary saved to the file named by PLAYERPREFS (else playerprefs.txt) on every Set.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string File => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string v = string.Join("\t", p.Skip(2)).Replace("\\n", "\n");
                        prefs[p[0]] = p[1] == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : p[1] == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return prefs;
            }
        }

        /// <summary>
        /// Rewrites the whole file on every Set, unlike Unity, which writes PlayerPrefs to disk on
        /// Save or on quitting.
        /// </summary>
        static void Set(string key, object value)
        {
            Prefs[key] = value;
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string")
                + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\n", "\\n")));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        /// <summary>Clears every key and re-reads the file named by PLAYERPREFS at next use (tests).</summary>
        public static void DeleteAll()
        {
            prefs = new Dictionary<string, object>();
            System.IO.File.Delete(File);
        }
        internal static void Reload() { prefs = null; }
    }

    /// <summary>What the start registered under a path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static int targetFrameRate = 60;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit() { Console.WriteLine("Application.Quit"); Host.quit = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, which reports the real screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Keys pressed by the host's `key` command: down (and held) for one frame, up the frame after.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        /// <summary>
        /// Always the screen centre in this stub, unlike Unity, which gives the pointer's position.
        /// </summary>
        public static Vector3 mousePosition => new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        /// <summary>
        /// True only in the frame a key is pressed in this stub, unlike Unity, which keeps it true
        /// while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        internal static void Press(KeyCode k) => down.Add(k);
        internal static void EndFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void Register(string sceneName, Action build) => Runtime.RegisterScene(sceneName, build);
        /// <summary>Like Unity, the scene changes at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Runtime.LoadScene(sceneName);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
