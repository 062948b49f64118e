// Stand-in for the Unity engine: Application (sandbox path, log callbacks), Debug (to the console
// and to the registered callbacks), Screen and SystemInfo (values the host sets), Input (mouse and
// touches that the host feeds) and PlayerPrefs (kept as JSON in a file under the sandbox).
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        static LogCallback logCallbacks;
        static string dataPath;

        // The sandbox; the environment variable GAME_SANDBOX points it elsewhere.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Environment.GetEnvironmentVariable("GAME_SANDBOX") ?? Path.Combine(Directory.GetCurrentDirectory(), ".sandbox");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; PlayerPrefs.Reload(); }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallbacks = handler;
        }

        // Unity's OnApplicationFocus message, to every behaviour of the scene.
        public static void SendFocus(bool focus)
        {
            foreach (GameObject root in GameObject.Roots.ToArray())
                foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>())
                    mb.SendEngineMessage("OnApplicationFocus", focus);
        }

        internal static void Report(string message, string stackTrace, LogType type)
        {
            LogCallback call = logCallbacks;
            if (call == null) return;
            // As in Unity, a callback that throws does not break the code that logged.
            try { call(message, stackTrace, type); }
            catch (Exception e) { Console.WriteLine("[log callback] " + e.GetType().Name + ": " + e.Message); }
        }
    }

    public static class Debug
    {
        public static bool toConsole = true;

        static void Write(object message, LogType type, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (toConsole) Console.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text);
            Application.Report(text, stackTrace, type);
        }

        public static void Log(object message) { Write(message, LogType.Log, Environment.StackTrace); }
        public static void LogWarning(object message) { Write(message, LogType.Warning, Environment.StackTrace); }
        public static void LogError(object message) { Write(message, LogType.Error, Environment.StackTrace); }
        public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message + (Environment.GetEnvironmentVariable("GAME_TRACE") == "1" ? "\n" + e.StackTrace : ""), LogType.Exception, e.StackTrace); }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Stand-in Phone";
        public static string deviceUniqueIdentifier = Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "standin-" + Environment.MachineName.ToLowerInvariant();
    }

    public static class Input
    {
        static bool held, down, up;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return held ? 1 : 0; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        // Fed by the host: the pointer's position and whether the button (or one finger) is down.
        public static void SetPointer(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !held) down = true;
            if (!pressed && held) up = true;
            held = pressed;
        }

        internal static void EndFrame() { down = false; up = false; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    JsonData data = JsonMapper.ToObject(File.ReadAllText(FilePath));
                    foreach (string key in data.Keys) values[key] = (string)data[key];
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; Save(); }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void DeleteKey(string key) { Values.Remove(key); Save(); }

        public static void Save()
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Object);
            foreach (KeyValuePair<string, string> pair in Values) data[pair.Key] = pair.Value;
            File.WriteAllText(FilePath, data.ToJson());
        }
    }
}
