// Stand-in for Unity: input, time, application, screen, debug log, PlayerPrefs (kept in a file)
// and scene loading, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27 }

    public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Vector3 mousePoint;
        static bool mouseDown, mouseHeld, mouseUp;

        public static Vector3 mousePosition { get { return mousePoint; } }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        /// <summary>
        /// Only the left button (0) is ever reported; unlike Unity, the other buttons always read
        /// as up.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void Press(Vector2 position) { mousePoint = position; mouseDown = mouseHeld = true; }
        internal static void Release(Vector2 position) { mousePoint = position; mouseHeld = false; mouseUp = true; }
        internal static void ReleaseMouse() { mouseHeld = false; }

        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
            keysDown.Clear();
            touchList.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Player.platform; } }

        /// <summary>
        /// Nothing is opened, unlike Unity; the URL is only recorded in Player.opened and logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            Player.opened.Add(url);
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Player.quit = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// <summary>
        /// fullscreen is ignored, and the size changes at once, while Unity applies a new
        /// resolution when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    // Kept in a file (UNITY_PLAYERPREFS, else one in the user's local application-data folder),
    // read at first use and written on every change, so progress survives a restart.
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(path)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Mahdiyar", "PlayerPrefs.json")
                    : path;
            }
        }

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
        {
            return values.TryGetValue(key, out T value) ? value : defaultValue;
        }

        /// <summary>
        /// Each change is written to the file at once, while Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            values[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(Data.ints, key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(Data.floats, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(Data.strings, key, defaultValue); }
        public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Data.floats, key, value); }
        public static void SetString(string key, string value) { Set(Data.strings, key, value); }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }

        public static void LoadScene(string sceneName) { Request(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Request(sceneName) ? Engine.pendingLoad = new AsyncOperation() : null;
        }

        // The load happens at the end of the frame; an unknown scene loads nothing.
        static bool Request(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            Engine.pendingScene = sceneName;
            Engine.pendingLoad = null;
            return true;
        }
    }
}
