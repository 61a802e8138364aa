// Stand-in for the Unity engine: Debug (to the console), Application, PlayerPrefs, Screen, Input and settings.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static partial class Debug
    {
        public static bool isDebugBuild = true;
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }
        public static void LogException(Exception e, Object context) { Write(LogType.Exception, e); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        /// <summary>
        /// The draw calls and Break do nothing here, whereas Unity draws lines in the Scene view
        /// and Break pauses the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string stack = message is Exception ? ((Exception)message).StackTrace ?? "" : "";
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Report(text, stack, type);
        }
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        private static LogCallback callback, threadedCallback;
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        public static bool isPlaying = true;
        /// <summary>
        /// These platform values are fixed for every run, whereas Unity reports the real editor,
        /// device and engine version.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool runInBackground = true;
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string unityVersion { get { return "4.7.2"; } }
        public static string version = "1.0.0";
        public static string productName = "Game";
        public static string bundleIdentifier = "game";
        /// <summary>
        /// Comes from the GAME_DATA environment variable, or the working folder if that is unset,
        /// made absolute; Unity gives the player's own data folder.
        /// </summary>
        public static string dataPath { get { return Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "."); } }
        public static string streamingAssetsPath { get { return dataPath; } }
        public static string persistentDataPath
        {
            // Per checkout (the data folder's, ignored by git), so runs of two checkouts keep their own saved settings.
            get { string p = Path.Combine(dataPath, "persistent"); Directory.CreateDirectory(p); return p; }
        }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        /// <summary>
        /// Always Simplified Chinese here, whereas Unity reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void RegisterLogCallback(LogCallback handler) { callback = handler; }
        public static void RegisterLogCallbackThreaded(LogCallback handler) { threadedCallback = handler; }
        internal static void Report(string text, string stack, LogType type)
        {
            if (callback != null) callback(text, stack, type);
            if (threadedCallback != null) threadedCallback(text, stack, type);
            if (logMessageReceived != null) logMessageReceived(text, stack, type);
            if (logMessageReceivedThreaded != null) logMessageReceivedThreaded(text, stack, type);
        }
        public static event Action onQuit;
        /// <summary>
        /// Only marks the run as stopped and raises onQuit, whereas Unity ends the player.
        /// </summary>
        public static void Quit() { isPlaying = false; if (onQuit != null) onQuit(); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void LoadLevel(string name) { Debug.Log("LoadLevel " + name); AssetBundle.LoadLevel(name); }
    }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    /// <summary>Preferences kept in memory for the run.</summary>
    public static partial class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Nothing is written, so the values are lost when the process ends; Unity stores
        /// preferences on disk.
        /// </summary>
        public static void Save() { }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
    }

    public static partial class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static partial class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 96f;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static bool fullScreen;
        /// <summary>
        /// Takes effect at once here, whereas Unity applies a new resolution when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32, Alpha0 = 48, A = 97, D = 100, H = 104, I = 105, J = 106, O = 111, P = 112, Q = 113, S = 115, U = 117, V = 118, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F1 = 282, LeftControl = 306, Mouse0 = 323, Mouse1 = 324, Joystick1Button0 = 350, Joystick1Button1 = 351, Joystick1Button2 = 352, Joystick1Button3 = 353, Joystick1Button4 = 354, Joystick1Button5 = 355, Joystick1Button7 = 357 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public partial struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    /// <summary>
    /// The devices as the host (the player) works them: keys, mouse buttons (KeyCode.Mouse0 ...)
    /// and touches it feeds; a key goes down or up for the one frame after it is fed, a touch that
    /// began or moved stays still after that frame and one that ended is gone. Touching with the
    /// first finger moves the pointer and holds the left button, as Unity does with touches.
    /// </summary>
    public static partial class Input
    {
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        private static readonly List<Touch> fingers = new List<Touch>();

        public static int touchCount { get { return fingers.Count; } }
        public static Touch[] touches { get { return fingers.ToArray(); } }
        public static Touch GetTouch(int index) { return fingers[index]; }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Parses KeyCode member names, ignoring case, and gives false for a name it cannot parse;
        /// Unity uses its own key names and throws on an unknown one.
        /// </summary>
        public static bool GetKeyDown(string key) { KeyCode k; return Enum.TryParse(key, true, out k) && GetKeyDown(k); }
        /// <summary>The keyboard axes, without smoothing: -1, 0 or 1.</summary>
        public static float GetAxis(string axis)
        {
            if (axis == "Horizontal") return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            if (axis == "Vertical") return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
            // Any other axis gives 0 here, whereas Unity throws when the axis is not set up in its
            // input settings.
            return 0f;
        }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        /// <summary>The host presses (or releases) a key or mouse button.</summary>
        public static void Feed(KeyCode key, bool pressed)
        {
            if (pressed ? held.Add(key) : held.Remove(key)) (pressed ? down : up).Add(key);
        }

        /// <summary>The host puts a finger down, moves or lifts it (by its phase) at a screen position.</summary>
        public static void Feed(int fingerId, Vector2 position, TouchPhase phase)
        {
            int i = fingers.FindIndex(t => t.fingerId == fingerId);
            Touch touch = new Touch { fingerId = fingerId, position = position, phase = phase, tapCount = 1 };
            if (i >= 0) { touch.deltaPosition = position - fingers[i].position; fingers[i] = touch; }
            else fingers.Add(touch);
            if (fingerId != 0) return;
            mousePosition = position;
            Feed(KeyCode.Mouse0, phase != TouchPhase.Ended && phase != TouchPhase.Canceled);
        }

        /// <summary>After each frame: what went down or up is past, a fed touch rests or is gone.</summary>
        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            fingers.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < fingers.Count; i++) { Touch t = fingers[i]; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; fingers[i] = t; }
        }
    }

    public partial struct LayerMask
    {
        private static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            // A name not yet listed is appended and given the next index, so GetMask adds layers
            // too; Unity returns -1 for an undefined layer.
            if (i < 0 && !string.IsNullOrEmpty(layerName)) { names.Add(layerName); i = names.Count - 1; }
            return i;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) m |= 1 << NameToLayer(n); return m; }
    }

    public static partial class QualitySettings
    {
        public static int vSyncCount;
        public static int antiAliasing;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        private static int level;
    }

    public static partial class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 8192; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string graphicsDeviceName { get { return "None"; } }
    }
}
