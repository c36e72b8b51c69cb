// Stand-in for Unity's static services: Time (1/60 s a frame, scaled), Input (what the host hands
// in), Screen, PlayerPrefs (kept in memory for the run), Debug (a line on standard output),
// Application, LayerMask and KeyCode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float time { get { return Engine.time; } }

        public static float timeScale
        {
            get { return Engine.timeScale; }
            set { Engine.timeScale = value; }
        }
    }

    public static class Input
    {
        internal static Vector3 position;
        internal static bool held, down;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>Where the pointer last was; kept after it is released.</summary>
        public static Vector3 mousePosition { get { return position; } }

        /// <summary>
        /// Only button 0 is ever reported, and any other button is always false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// These can be set here and start at 1080 by 1920. Unity's Screen.width and height are
        /// read-only and give the real display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer, whatever the host runs on, unlike Unity, which reports the running
        /// platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitRequested = true;
        }

        /// <summary>No browser or store app here: the address is printed.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class LayerMask
    {
        /// <summary>The layer's index from the project's layer settings, or -1.</summary>
        public static int NameToLayer(string layerName)
        {
            int index;
            return Engine.layers.TryGetValue(layerName, out index) ? index : -1;
        }
    }
}
