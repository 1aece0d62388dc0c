// Stand-in for Unity's static services: Application and the device facts (settings with a phone's
// defaults), Time, Input, Debug, PlayerPrefs (kept in memory, saved to a file) and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        English,
        Spanish,
        Portuguese,
        ChineseSimplified,
        ChineseTraditional
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url)
        {
            // The address is only printed, unlike Unity, which opens it.
            Engine.Print("OpenURL " + url);
        }

        public static void Quit()
        {
            Engine.Quit();
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Google Pixel 3";
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        // The start program releases a key; the game sees it in the next frame's Update.
        public static void Release(KeyCode key)
        {
            up.Add(key);
        }

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void EndFrame()
        {
            up.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message?.ToString() ?? "Null");
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        // The start program's setting: where the saved values are kept between runs.
        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (File.Exists(file))
            {
                foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                {
                    values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
                }
            }
        }

        public static void Save()
        {
            // Nothing is written until Open has given a path, unlike Unity, which keeps
            // PlayerPrefs in the platform's own storage.
            if (path != null)
            {
                File.WriteAllText(path, JsonSerializer.Serialize(values));
            }
        }

        // The start program's listing of the saved values.
        public static IEnumerable<string> Keys => values.Keys.ToList();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void DeleteKey(string key) => values.Remove(key);
    }

    public static class Resources
    {
        // Text files copied from the game's Assets/Resources to the output's Resources folder.
        public static Object Load(string path)
        {
            // Only text files directly in the output's Resources folder are found, matched by file
            // name alone and always returned as a TextAsset, unlike Unity, which loads any asset
            // type by its path.
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }
}
