// Stands in for the Unity engine: Application, Time, Input, Screen, Debug, PlayerPrefs, Resources and GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Reports the host's flag, not the device's network, and when reachable always says local
        /// area network.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get { return EngineHost.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }
        public static void LoadLevel(int index) { EngineHost.RequestLevel(index); }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { level = index };
            EngineHost.asyncOps.Add(op);
            return op;
        }
        /// <summary>
        /// Only prints the link, where Unity hands it to the system browser.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.Print("OpenURL: " + url); }
    }

    public static class Time
    {
        internal const float frameLength = 1f / 30f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        static float scale = 1f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
    }

    public static class Input
    {
        internal class Button { public bool queued, cur, prev, down, up; }
        internal static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Button Get(string name)
        {
            if (!buttons.TryGetValue(name, out var b)) buttons[name] = b = new Button();
            return b;
        }
        internal static void NextFrame()
        {
            foreach (var b in buttons.Values)
            {
                b.cur = b.queued;
                b.down = b.cur && (!b.prev || b.queued);
                b.up = !b.cur && b.prev;
                b.prev = b.cur;
                b.queued = false;
            }
        }
        public static Vector3 mousePosition { get; internal set; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }
        public static bool GetButtonDown(string buttonName) { return Get(buttonName).down; }
        public static bool GetButtonUp(string buttonName) { return Get(buttonName).up; }
        public static bool GetMouseButtonDown(int button) { return GetButtonDown("mouse" + button); }
        public static bool GetMouseButtonUp(int button) { return GetButtonUp("mouse" + button); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless the host changes it, where Unity reports the real screen.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Print(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { EngineHost.Print("Warning: " + message); }
        public static void LogError(object message) { EngineHost.Print("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                // Without GAME_PREFS_FILE nothing is loaded or written, so values last only for
                // the run, unlike Unity's PlayerPrefs, which persist between runs.
                var file = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        var p = line.Split(new[] { '\t' }, 3);
                        if (p.Length < 3) continue;
                        var v = Uri.UnescapeDataString(p[2]);
                        data[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
                    }
                return data;
            }
        }
        static void Write()
        {
            var file = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
            if (string.IsNullOrEmpty(file)) return;
            File.WriteAllLines(file, Data.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        static void Set(string key, object value) { Data[key] = value; Write(); }
        internal static void Clear() { data = null; }

        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void DeleteAll() { Data.Clear(); Write(); }
        internal static IEnumerable<KeyValuePair<string, object>> All() { return Data; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return EngineHost.resources.TryGetValue(path, out var o) && o ? o : null; }
    }

    public class GUI
    {
        public static GUISkin skin { get; set; }
    }
}
