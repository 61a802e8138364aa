// Stand-in for the SDK's sign-in layer: login accepts the account typed in (set by the host or a
// test) and reports the result to the game's listener; functions it serves are kept, not sent.
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    public class GameUser
    {
        // Result codes the SDK sends in "code".
        public const int LOGIN_SUCCESS = 2;
        public const int LOGIN_CANCEL = 6;
        public const int LOGOUT_SUCCESS = 7;

        private static GameUser _instance;
        public static GameUser getInstance() { return _instance ?? (_instance = new GameUser()); }

        /// <summary>The channel plugin's id; empty means no channel plugin.</summary>
        public string pluginId = string.Empty;
        /// <summary>The account typed in.</summary>
        public string account = string.Empty;
        public bool toolBarVisible;
        /// <summary>Every function called, with its argument, in order.</summary>
        public readonly List<KeyValuePair<string, GameParam>> calls = new List<KeyValuePair<string, GameParam>>();

        private readonly HashSet<string> _supported = new HashSet<string> { "logout", "showToolBar", "hideToolBar", "submitLoginGameRole" };
        private MonoBehaviour _script;
        private string _function;
        private string _userID = string.Empty;
        private bool _logined;

        public string getPluginId() { return pluginId; }
        public void setListener(MonoBehaviour script, string function) { _script = script; _function = function; }
        public bool isFunctionSupported(string functionName) { return _supported.Contains(functionName); }
        public bool isLogined() { return _logined; }
        public string getUserID() { return _userID; }

        public void login()
        {
            if (string.IsNullOrEmpty(account))
            {
                GameUtil.Notify(_script, _function, LOGIN_CANCEL, "no account");
                return;
            }
            _userID = account;
            _logined = true;
            GameUtil.Notify(_script, _function, LOGIN_SUCCESS, string.Empty);
        }

        public void callFuncWithParam(string functionName, List<GameParam> param)
        {
            callFuncWithParam(functionName, param == null || param.Count == 0 ? null : param[0]);
        }

        public void callFuncWithParam(string functionName, GameParam param)
        {
            calls.Add(new KeyValuePair<string, GameParam>(functionName, param));
            switch (functionName)
            {
                case "logout":
                    _logined = false;
                    _userID = string.Empty;
                    GameUtil.Notify(_script, _function, LOGOUT_SUCCESS, string.Empty);
                    break;
                case "showToolBar":
                    toolBarVisible = true;
                    break;
                case "hideToolBar":
                    toolBarVisible = false;
                    break;
            }
        }
    }
}
