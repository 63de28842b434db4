// Stand-in for the engine's runtime services: Time, Debug, Application, Resources, PlayerPrefs,
// Input and Screen. Device state (touches, keys, tilt, screen) is set by the host or a test.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// These are writable fields here, set by the host; in Unity, time, deltaTime and
        /// frameCount are read-only.
        /// </summary>
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount;

        internal static void Reset()
        {
            time = deltaTime = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Prints to standard output; Unity sends the message to its console and log file instead.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        /// <summary>Set by the host: whether the game runs in the editor.</summary>
        public static bool isEditor;
        /// <summary>Stand-in record of every address OpenURL was asked to open.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static void LoadLevel(string name) { Host.RequestLoad(name); }
        /// <summary>
        /// Only records and logs the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }

        internal static void Reset()
        {
            loadedLevelName = "";
            isEditor = false;
            openedURLs.Clear();
            Screen.width = 480;
            Screen.height = 320;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.LoadPrefab(path); }
    }

    /// <summary>Kept in memory for the process; DeleteAll clears it.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Only six keys, numbered 0 to 5; Unity's numbers differ (Escape is 27 there).
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown
    }

    public enum ScreenOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        AutoRotation
    }

    /// <summary>The user's part: the host or a test sets touches, mouse, keys, axes and tilt.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly bool[] mouseHeld = new bool[3];
        private static readonly bool[] mouseBefore = new bool[3];
        private static readonly bool[] mouseNow = new bool[3];
        private static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Length; } }

        /// <summary>
        /// Reads keysHeld at once, while GetKeyDown and the mouse calls see only what the last
        /// BeginFrame copied; Unity updates all of them once per frame.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key) && !keysBefore.Contains(key); }
        /// <summary>
        /// An axis that was never set gives 0 here; Unity throws for an axis that is not set up in
        /// its input manager.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static bool GetMouseButton(int button) { return mouseNow[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseNow[button] && !mouseBefore[button]; }
        public static bool GetMouseButtonUp(int button) { return !mouseNow[button] && mouseBefore[button]; }

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                mouseBefore[i] = mouseNow[i];
                mouseNow[i] = mouseHeld[i];
            }
            keysBefore.Clear();
            keysBefore.UnionWith(keysNow);
            keysNow.Clear();
            keysNow.UnionWith(keysHeld);
        }

        internal static void Reset()
        {
            touches = new Touch[0];
            mousePosition = acceleration = Vector3.zero;
            deviceOrientation = DeviceOrientation.LandscapeLeft;
            keysHeld.Clear();
            keysBefore.Clear();
            keysNow.Clear();
            axes.Clear();
            for (int i = 0; i < 3; i++) mouseHeld[i] = mouseBefore[i] = mouseNow[i] = false;
        }
    }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 320;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }
}
