// Stand-in for the Unity engine: time, screen, input, console, application, player preferences,
// scene management, and the networking names only unused code mentions.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return UnityHost.FrameTime * timeScale; } }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// <summary>A 1080 x 1920 portrait phone at 480 dpi.</summary>
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static float dpi { get; private set; }
        public static ScreenOrientation orientation { get; set; }

        static Screen() { Reset(); }

        internal static void Reset()
        {
            width = 1080;
            height = 1920;
            dpi = 480f;
            orientation = ScreenOrientation.Portrait;
        }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    public static class Input
    {
        internal static bool _down, _up;
        internal static KeyCode _key;

        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == _key; }

        internal static void Clear()
        {
            _down = _up = false;
            _key = KeyCode.None;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { UnityHost.Print(message == null ? "Null" : message.ToString()); }
    }

    public enum SystemLanguage { Dutch, English, French, German, Italian, Portuguese, Spanish, Unknown }

    public static class Application
    {
        /// <summary>The machine's UI language; English when it is none of the listed ones.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "nl": return SystemLanguage.Dutch;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "pt": return SystemLanguage.Portuguese;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static void OpenURL(string url) { UnityHost.Print("OpenURL: " + url); }
        public static void Quit() { UnityHost.Quit = true; }
    }

    /// <summary>Kept in memory for the life of the world.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { _values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { _values[key] = value; }

        internal static void Clear() { _values.Clear(); }
    }

    /// <summary>Only named by unused code.</summary>
    public static class Network
    {
        public static void Disconnect() { }
    }

    /// <summary>Only named by unused code.</summary>
    public class WWW
    {
        public string error;
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { UnityHost.RequestScene(sceneName); }

        internal static void RaiseLoaded(string name)
        {
            Action<Scene, LoadSceneMode> handlers = sceneLoaded;
            if (handlers == null) return;
            foreach (Action<Scene, LoadSceneMode> h in handlers.GetInvocationList())
            {
                try { h(new Scene { name = name }, LoadSceneMode.Single); }
                catch (Exception e) { UnityHost.Report(e); }
            }
        }

        internal static void Clear() { sceneLoaded = null; }
    }
}
