// Stand-in for the Unity engine (not the real engine): Debug (to the console; errors and warnings
// prefixed "Error: " and "Warning: "), PlayerPrefs (in memory), Application.OpenURL (prints
// "OpenURL: <url>"), AudioSource (remembers Play and mute; no sound), TextAsset, UnityException and
// Resources.
// Resources.Load<TextAsset>(path) reads the data file "Resources/<path>.json" beside the running
// assembly (null when absent). Resources.Load<GameObject>(path) returns the prefab that the host
// registered with Resources.Register(path, prefab). Registering makes the GameObject an asset: it
// stays out of the live scene (counts as inactive, gets no messages, GameObject.Find does not see it)
// and Object.Instantiate (or NGUITools.AddChild) makes live copies of it. To keep Awake/OnEnable from
// running on the template itself, register it before adding its scripts and children. Any path will
// do for a prefab that is not loaded by path (one assigned to a script's field, for instance).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool mute { get; set; }

        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy)
                isPlaying = true;
            else
                Debug.LogWarning("Can not play a disabled audio source");
        }
    }

    public class TextAsset : Object
    {
        internal TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        public string text { get; }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static void Register(string path, GameObject prefab)
        {
            prefabs[path] = prefab;
            bool wasActive = prefab.activeInHierarchy;
            prefab.isAsset = true;
            if (wasActive)
                Engine.Notify(prefab, false);
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) && prefabs.TryGetValue(path, out GameObject prefab))
                return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
                return new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
            return null;
        }

        internal static void Clear() => prefabs.Clear();
    }
}
