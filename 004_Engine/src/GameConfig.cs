/*
 * Holds process-wide static settings: the platform name, the language, the data and persistent
 * locations in URL form, and a set of flags. Init runs its steps in a fixed order. InitPathURL
 * reads LANG and VFS, so it has to run after InitLang. InitLogFile builds its path from
 * PERSISTENT_PATH, so it belongs after Init. On Android and iOS it also deletes the previous log
 * and routes Unity log messages into that file.
 */
using System;
using System.IO;

using UnityEngine;

public sealed class GameConfig
{
    public static string VERSION = "";

    public static string PLATFORM = "";

    public static string LANG = "zhCN";

    public static string DATA_URL;

    public static string PERSISTENT_PATH;

    public static string PERSISTENT_URL;

    public static string SERVER_LIST_URL;

    public static string GIFT_CODE_URL;

    public static string GAME_EVENT_URL;

    public static bool Offline = false;

    public static int OfflineMapID = 0;

    public static bool BETA = false;

    public static bool VFS = false;

    public static bool REVIEW = false;

    public static bool GOV_REVIEW = false;

    public static bool PAYMENT = true;

    public static void Init(string langSettingFile = "Sword.lang")
    {
        InitCommonEnv();
        InitPlatform();
        InitLang(langSettingFile);
        InitPathURL();
    }

    public static void InitLogFile()
    {
        // If Init has not run, PERSISTENT_PATH is null and this concatenation gives just
        // "log.txt", a relative path.
        _logFile = PERSISTENT_PATH + "log.txt";
        try {
            // Each run starts with an empty log; any failure to delete is ignored.
            File.Delete(_logFile);
        } catch (Exception) {}

        switch (Application.platform) {
        case RuntimePlatform.Android:
        case RuntimePlatform.IPhonePlayer:
            Application.RegisterLogCallback(LogCallback);
            Application.RegisterLogCallbackThreaded(LogCallback);
            break;
        }
    }

    private static void InitCommonEnv()
    {
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;

        switch (Application.platform) {
        case RuntimePlatform.Android:
        case RuntimePlatform.IPhonePlayer:
            // On mobile the frame rate is capped at 30 with vSync off, because Unity only honours
            // targetFrameRate when vSyncCount is 0.
            Application.targetFrameRate = 30;
            QualitySettings.vSyncCount = 0;
            break;
        }
    }

    /// <summary>
    /// Only the editor and desktop players read the setting file. On mobile, and under VFS, LANG
    /// keeps its earlier value and REVIEW stays unchanged.
    /// </summary>
    private static void InitLang(string langSettingFile)
    {
        // 使用新版 vfs 时不能用！
        if (VFS) {
            return;
        }

        string settingDir = null;

        switch (Application.platform) {
        case RuntimePlatform.OSXEditor:
        case RuntimePlatform.WindowsEditor:
            // In the editor the file sits three directories above the project's Assets folder.
            settingDir = Application.dataPath + "/../../../product/client/";
            break;

        case RuntimePlatform.OSXPlayer:
        case RuntimePlatform.WindowsPlayer:
            settingDir = Application.dataPath + "/../";
            break;
        }

        if (settingDir == null) {
            return;
        }

        try {
            // Line one holds the language code and line two may hold "REVIEW". An empty first line
            // sets LANG to "", and InitPathURL then treats it like zhCN.
            var lines = File.ReadAllLines(settingDir + langSettingFile);
            if (lines == null || lines.Length < 1) {
                return;
            }

            LANG = lines[0].Trim();

            if (lines.Length >= 2) {
                REVIEW = lines[1].Trim() == "REVIEW";
            }
        } catch (Exception) {
            // Any read failure, including a missing file, puts LANG back to zhCN; REVIEW is left
            // unchanged.
            LANG = "zhCN";
        }
    }

    private static void InitPlatform()
    {
        // macOS targets also map to "windows". Platforms not listed here leave PLATFORM as "".
        switch (Application.platform) {
        case RuntimePlatform.OSXEditor:
        case RuntimePlatform.OSXPlayer:
        case RuntimePlatform.WindowsPlayer:
        case RuntimePlatform.WindowsEditor:
            PLATFORM = "windows";
            break;

        case RuntimePlatform.IPhonePlayer:
            PLATFORM = "ios";
            break;

        case RuntimePlatform.Android:
            PLATFORM = "android";
            break;
        }
    }

    private static void InitPathURL()
    {
        // With LANG "enUS", prefix becomes "enUS-" and the desktop DATA_URL ends in ".../enUS-",
        // so any name appended to DATA_URL carries the language prefix.
        string prefix = "";
        if (!VFS && LANG != "" && LANG != "zhCN") {
            prefix = LANG + '-';
        }

        switch (Application.platform) {
        case RuntimePlatform.OSXEditor:
        case RuntimePlatform.WindowsEditor:
            if (VFS) {
                DATA_URL = Path2URL(Application.dataPath + "/../../../product/client/Sword_Data/StreamingAssets/");
            } else {
                DATA_URL = Path2URL(Application.dataPath + "/../../../product/client/" + prefix);
            }
            break;

        case RuntimePlatform.OSXPlayer:
        case RuntimePlatform.WindowsPlayer:
            DATA_URL = Path2URL(Application.dataPath + "/../" + prefix);
            break;

        case RuntimePlatform.IPhonePlayer:
        case RuntimePlatform.Android:
        default:
            // Mobile and every other platform use streaming assets, whatever the language.
            DATA_URL = Path2URL(Application.streamingAssetsPath + '/');
            break;
        }

        PERSISTENT_PATH = Application.persistentDataPath + '/';
        PERSISTENT_URL = Path2URL(PERSISTENT_PATH);
    }

    private static string Path2URL(string path)
    {
        if (path.StartsWith("jar")) {
            return path;
        } else if (path.StartsWith("/")) {
            return "file://" + path;
        } else {
            return "file:///" + path;
        }
    }

    /// <summary>
    /// Each message is written as one line such as "[Error] text", with the stack trace on the
    /// lines after it. Messages are ignored until InitLogFile has set _logFile, and write errors
    /// are swallowed.
    /// </summary>
    private static void LogCallback(string message, string stackTrace, LogType type)
    {
        if (_logFile == null) {
            return;
        }

        try {
            File.AppendAllText(_logFile, string.Format("[{0}] {1}\n", type.ToString(), message));
            if (!String.IsNullOrEmpty(stackTrace)) {
                File.AppendAllText(_logFile, stackTrace + "\n");
            }
        } catch (Exception) {}
    }

    private static string _logFile = null;
    private static int _logLevel = 0;
}
