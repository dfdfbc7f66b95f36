// A plain stand-in for the Unity engine, written to run these scripts outside Unity: input, application, prefs, resources and scenes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape, W, S }
    public enum TouchPhase { Began, Ended }
    public enum RuntimePlatform { LinuxPlayer, Android }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
        /// <summary>
        /// Only button 0 can read as pressed here, unlike Unity, which also reports buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;
        public static Vector3 mousePosition => Host.mousePosition;
        public static Touch[] touches => (Touch[])Host.touches.Clone();
        public static int touchCount => Host.touches.Length;
        public static Touch GetTouch(int index) => Host.touches[index];
    }

    public static class Application
    {
        public static RuntimePlatform platform => Host.platform;
        /// <summary>
        /// Quit only sets a flag on Host here, unlike a Unity player, which closes.
        /// </summary>
        public static void Quit() { Host.quitCalled = true; }
        public static void OpenURL(string url) { Host.openedURL = url; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    // The game's art is not in the repository: a load gives a blank placeholder named after the path.
    public static class Resources
    {
        /// <summary>
        /// Types other than Sprite give null here, unlike Unity, which loads assets of any type.
        /// </summary>
        public static T Load<T>(string path) where T : Object => typeof(T) == typeof(Sprite) ? (T)(Object)new Sprite(path) : null;
        public static void UnloadAsset(Object assetToUnload) { }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            AsyncOperation operation = new AsyncOperation();
            Host.pendingOperations.Add(operation);
            return operation;
        }

        internal static void Loaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
    }
}
