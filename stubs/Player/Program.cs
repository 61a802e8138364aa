// Stands in for the Unity player: it builds the blank placeholders of the start scene that the game
// looks up by name, with the components the scene held, adds the Game component and runs frames
// until it is stopped. Game's own code does the rest. It plays the user's part too: it types the
// account into the login dialog and clicks the login button, then names and creates a role.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Engine;
using Engine.Audio;
using Engine.UI;
using Game.Control;
using Game.GameLogic;
using Game.GameStep;
using Game.UI;
using UnityEngine;
using VFS;

namespace Player
{
    public static class Program
    {
        private const string USAGE = "usage: Player [--settings player.txt] [--data DIR] [--server-list URL] [--gift-code URL] [--game-event URL] [--account NAME] [--role NAME] [--class N]"
            + " [--log info|error] [--fps 30] [--fast] [--frames N] [--until-play N] [--until-world N]"
            + " [--script FILE] [--also]";

        private static readonly Dictionary<string, string> settings = new Dictionary<string, string>();

        public static int Main(string[] args)
        {
            try { ReadArgs(args); }
            catch (FormatException e) { Console.Error.WriteLine(e.Message); Console.Error.WriteLine(USAGE); return 2; }

            if (Get("data", null) != null) Environment.SetEnvironmentVariable("GAME_DATA", Path.GetFullPath(Get("data", null)));
            GameConfig.SERVER_LIST_URL = Get("server-list", null);
            if (GameConfig.SERVER_LIST_URL == null) { Console.Error.WriteLine("no server list: give --server-list URL or server-list in the settings"); return 2; }
            GameConfig.GIFT_CODE_URL = Get("gift-code", null);
            GameConfig.GAME_EVENT_URL = Get("game-event", null);

            int fps = Int("fps", 30), budget = Int("frames", 0), afterPlay = Int("until-play", -1), afterWorld = Int("until-world", -1);
            bool fast = Get("fast", null) != null;
            Say("data " + Application.dataPath + ", server list " + GameConfig.SERVER_LIST_URL);

            bool stop = false;
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop = true; };
            BuildScene();
            // Game.Awake sets the game's log level (errors); --log overrides it for this run.
            string level = Get("log", null);
            if (level != null) Module.Log.logLevel = level == "info" ? Module.Log.LogLevel.Info : level == "warning" ? Module.Log.LogLevel.Warning : Module.Log.LogLevel.Error;

            var user = new User(Get("account", "player"), Get("role", null), Int("class", 1));
            Script script = Get("script", null) == null ? null : new Script(Get("script", null), Get("also", null) != null);
            bool scriptOn = false;
            float scriptAt = -1f;
            int frame = 0, playFrame = -1, worldFrame = -1;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!stop && Application.isPlaying)
            {
                EngineLoop.Frame(1f / fps);
                frame++;
                user.Watch();
                if (playFrame < 0 && user.step == GameStep.GAMESTEP_PLAY) playFrame = frame;
                if (worldFrame < 0 && user.inWorld) worldFrame = frame;
                if (script != null)
                {
                    // The script begins a moment (a second) after the main interface is open in the world.
                    if (scriptAt < 0f && user.inWorld && Script.Shown("MainUIPanel") != null) scriptAt = Time.time + 1f;
                    if (!scriptOn && scriptAt >= 0f && Time.time >= scriptAt) scriptOn = true;
                    if (scriptOn) script.Frame();
                    if (script.exit >= 0) { Say("script " + (script.exit == 0 ? "done" : "stopped")); break; }
                }
                if (afterPlay >= 0 && playFrame >= 0 && frame - playFrame >= afterPlay) { Say(afterPlay + " frames in the play step: stopping"); break; }
                if (afterWorld >= 0 && worldFrame >= 0 && frame - worldFrame >= afterWorld) { Say(afterWorld + " frames in the world: stopping"); break; }
                if (budget > 0 && frame >= budget) { Say("frame budget " + budget + " spent at step " + user.step); break; }
                if (!fast)
                {
                    int wait = (int)(frame * 1000L / fps - clock.ElapsedMilliseconds);
                    if (wait > 0) Thread.Sleep(wait);
                }
            }
            Say("quit after " + frame + " frames");
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) go.SendMessage("OnApplicationQuit");
            if (script != null && script.exit < 0) Say(script.AllDone() ? "script done" : "the game quit before the script's end");
            if (script != null) return script.AllDone() ? 0 : 1;
            return (afterPlay >= 0 && playFrame < 0) || (afterWorld >= 0 && worldFrame < 0) ? 1 : 0;
        }

        /// <summary>
        /// The start scene: the game's root "Sword" holding the managers and Game (and its "World"
        /// child), the cameras, the interface root with the splash and the stats overlay, and the
        /// scene roots.
        /// </summary>
        private static void BuildScene()
        {
            Node("Main Camera", typeof(Camera)).tag = "MainCamera";
            Node("Scene/Entity");
            Node("Scene/Loot");
            Node("RecylePool");
            Node("GUIRoot", typeof(UIRoot));
            Node("GUIRoot/2DUICamera", typeof(Camera), typeof(UICamera));
            // The interface camera looks straight at the interface, one unit a pixel (the interface root has no scale here).
            Camera ui = Node("GUIRoot/2DUICamera").GetComponent<Camera>();
            ui.orthographic = true;
            ui.orthographicSize = Screen.height / 2f;
            foreach (string layer in new[] { "CommonLayer", "MaskLayer", "ExcludeLayer", "AlwaysShowLayer" }) Node("GUIRoot/2DUICamera/DialogManager/" + layer);
            Node("GUIRoot/2DUICamera/DialogManager", typeof(DialogManager));
            Node("GUIRoot/2DUICamera/PanelManager", typeof(PanelManager));
            Node("GUIRoot/3DUICamera", typeof(Camera));
            Node("GUIRoot/Splash/SplashProgress/Label", typeof(UILabel));
            Node("GUIRoot/Splash/SplashProgress", typeof(UIProgressBar), GameType("Game.UI.UpdateProgressBar"));
            Node("GUIRoot/Splash/LogoDialog/Logo", typeof(UISprite), typeof(TweenAlpha)).GetComponent<TweenAlpha>().enabled = false;
            Node("GUIRoot/Splash/LogoDialog", GameType("Game.UI.LogoDialog"));
            Node("GUIRoot/Splash", typeof(TweenAlpha));
            Node("GUIRoot/2DUICamera/Loading/Background", typeof(UITexture));
            // The frame and network overlay that the ShowFPS command opens: it registers itself, then hides until then.
            Node("GUIRoot/StatsPanel/Text", typeof(UILabel), typeof(UIButton));
            Node("GUIRoot/StatsPanel", GameType("Game.UI.StatsPanel")).SetActive(false);
            Node("Sword/World");
            Node("Main Camera", typeof(CameraController));
            Node("Sword", typeof(AssetBundleManager), typeof(AssetLoadManager), typeof(ResourceManager), typeof(EntityComponentManager),
                typeof(EntityManager), typeof(AudioSystem), typeof(UIManager), typeof(GameStepManager),
                typeof(TouchController), typeof(MainPlayerController), typeof(MoveRequestController), typeof(PathController),
                typeof(DebugLogic), typeof(LoadingLogic), typeof(LocalNotificationLogic), typeof(Game.Main.Game));
        }

        /// <summary>A scene component the game keeps internal, by its full name.</summary>
        private static Type GameType(string name) { return typeof(Game.Main.Game).Assembly.GetType(name, true); }

        /// <summary>The object at the path (made, with its parents, when missing), given the components.</summary>
        private static GameObject Node(string path, params Type[] components)
        {
            Transform t = null;
            foreach (string name in path.Split('/'))
            {
                Transform next = t == null ? Root(name) : t.Find(name);
                if (next == null)
                {
                    next = new GameObject(name).transform;
                    if (t != null) next.SetParent(t, false);
                }
                t = next;
            }
            foreach (Type type in components)
                if (t.gameObject.GetComponent(type) == null) t.gameObject.AddComponent(type);
            return t.gameObject;
        }

        private static Transform Root(string name)
        {
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                if (go.name == name && go.transform.parent == null) return go.transform;
            return null;
        }

        private static readonly string[] KEYS = { "settings", "data", "server-list", "gift-code", "game-event", "account", "role", "class", "log", "fps", "fast", "frames", "until-play", "until-world", "script", "also" };

        /// <summary>Settings: the file given by --settings (or player.txt in the current folder), "key value" a line; the command line wins.</summary>
        private static void ReadArgs(string[] args)
        {
            var given = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (!args[i].StartsWith("--")) throw new FormatException("unknown argument " + args[i]);
                string key = args[i].Substring(2);
                if (Array.IndexOf(KEYS, key) < 0) throw new FormatException("unknown option " + args[i]);
                bool flag = key == "fast" || key == "also";
                if (!flag && i + 1 >= args.Length) throw new FormatException(args[i] + " needs a value");
                given[key] = flag ? "1" : args[++i];
            }
            string file;
            if (!given.TryGetValue("settings", out file)) file = "player.txt";
            if (given.ContainsKey("script") && !File.Exists(given["script"])) throw new FormatException("no script file " + given["script"]);
            if (File.Exists(file))
                foreach (string raw in File.ReadAllLines(file))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line[0] == '#') continue;
                    int space = line.IndexOfAny(new[] { ' ', '\t' });
                    string key = space < 0 ? line : line.Substring(0, space);
                    if (Array.IndexOf(KEYS, key) < 0) throw new FormatException(file + ": unknown setting " + key);
                    settings[key] = space < 0 ? "1" : line.Substring(space + 1).Trim();
                }
            else if (given.ContainsKey("settings")) throw new FormatException("no settings file " + file);
            foreach (var kv in given) settings[kv.Key] = kv.Value;
        }

        private static string Get(string key, string fallback) { string v; return settings.TryGetValue(key, out v) ? v : fallback; }

        private static int Int(string key, int fallback)
        {
            string v = Get(key, null);
            int n;
            if (v == null) return fallback;
            if (!int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) throw new FormatException(key + " must be a number");
            return n;
        }

        internal static void Say(string line) { Console.WriteLine("[Player] " + line); }
    }
}
