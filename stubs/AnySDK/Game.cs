// Stand-in for the SDK layer behind Game/External (namespace game): the game's channel settings,
// the parameters handed to SDK functions, and the callbacks the SDK sends the game by name.
// Nothing leaves the machine: each part keeps what it is told.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>The channel the game was packaged for; the host or a test sets the values.</summary>
    public class Game
    {
        private static Game _instance;
        public static Game getInstance() { return _instance ?? (_instance = new Game()); }

        public string channelId = string.Empty;
        public string customParam = string.Empty;

        public string getChannelId() { return channelId; }
        public string getCustomParam() { return customParam; }
    }

    /// <summary>One argument of an SDK function: a string, a number or a key/value map.</summary>
    public class GameParam
    {
        public readonly object value;
        public GameParam(string value) { this.value = value; }
        public GameParam(int value) { this.value = value; }
        public GameParam(Dictionary<string, string> value) { this.value = new Dictionary<string, string>(value); }
    }

    public static class GameUtil
    {
        /// <summary>Reads "key=value&amp;key=value" with escaped values, the form SDK callbacks use.</summary>
        public static Dictionary<string, string> stringToDictionary(string text)
        {
            var dict = new Dictionary<string, string>();
            foreach (string pair in (text ?? string.Empty).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    dict[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return dict;
        }

        /// <summary>Sends the game's listener (script, function) a result code and message, as the SDK does.</summary>
        internal static void Notify(MonoBehaviour script, string function, int code, string msg)
        {
            if (script == null || string.IsNullOrEmpty(function))
                return;
            script.gameObject.SendMessage(function, "code=" + code + "&msg=" + Uri.EscapeDataString(msg ?? string.Empty), SendMessageOptions.DontRequireReceiver);
        }
    }
}
