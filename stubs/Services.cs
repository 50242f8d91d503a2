// Stand-in of the Unity engine's services that src/ calls: time, input, saved preferences, the
// application, logging, resources, scenes, and Unity's ad service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { Alpha0, Alpha1, Alpha2, Alpha8, Alpha9, Escape, F9, K, L, M, U, X }

    /// <summary>Keys and axes are pressed and set by the host (Host.Press, Axis).</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    /// <summary>Int and float keys; Save writes them to a file that the next run reads back.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static PlayerPrefs() => Read();

        internal static void Read()
        {
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
            {
                string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
                values[key] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture) : (object)float.Parse(value, CultureInfo.InvariantCulture);
            }
        }

        public static void Save() => File.WriteAllLines(file, values.Select(kv =>
            (kv.Value is int ? "i" : "f") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
            Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));

        // A key stored as the other type gives 0, as in Unity.
        static T Get<T>(string key) => values.TryGetValue(key, out object v) && v is T t ? t : default;
        public static int GetInt(string key) => Get<int>(key);
        public static float GetFloat(string key) => Get<float>(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

    public static class Application
    {
        // From the machine's culture; Chinese in traditional script is ChineseTraditional.
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "zh" => Traditional(CultureInfo.CurrentUICulture) ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified, "en" => SystemLanguage.English, "fr" => SystemLanguage.French,
            "de" => SystemLanguage.German, "ja" => SystemLanguage.Japanese, "ko" => SystemLanguage.Korean,
            "pt" => SystemLanguage.Portuguese, "ru" => SystemLanguage.Russian, "es" => SystemLanguage.Spanish,
            _ => SystemLanguage.Unknown
        };

        static bool Traditional(CultureInfo c) => c.Name.Contains("Hant") || c.Name is "zh-TW" or "zh-HK" or "zh-MO";

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public static class Debug
    {
        internal static void Log(object message) => Console.WriteLine(message);
        public static void Break() => Console.WriteLine("Debug.Break: the editor would pause here");
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    /// <summary>Gives the assets that the host registered (Host.Resource).</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Engine.resources.TryGetValue(path, out Object asset) ? asset as T : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    /// <summary>Builds the scene that the host registered under a build index (Host.Scene), at the next frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.scenes.ContainsKey(sceneBuildIndex)) Engine.sceneToLoad = sceneBuildIndex;
            else Debug.Log("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in the build settings");
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Stand-in of the ad service: an ad is always ready, and showing one prints that it was shown.</summary>
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId) => Console.WriteLine("Advertisement shown");
    }
}
