/*
 * Wraps the GameUser singleton from the game namespace behind UserInterface. init must run first:
 * it fetches the singleton, marks the channel as debug from the plugin id, and registers a
 * MonoBehaviour and method name as the listener for SDK results. The other members forward to the
 * singleton. The two call helpers check isFunctionSupported first and skip any function the SDK
 * lacks.
 */
using game;
using System.Collections.Generic;
using UnityEngine;

namespace Game.External
{
    class UserAnySDK : UserInterface
    {
        public UserAnySDK()
        {

        }

        public void init(MonoBehaviour script, string function)
        {
            _instance = GameUser.getInstance();
            string pluginId = _instance.getPluginId();
            // An empty plugin id, or the fixed id compared here, makes this a debug channel.
            _isDebugChannel = string.IsNullOrEmpty(pluginId) || pluginId == "999999";
            _instance.setListener(script, function);
        }

		public bool isDebugChannel()
		{
			return _isDebugChannel;
		}

		public bool isLogoutSupported() {
			return _instance.isFunctionSupported("logout");
		}

        public bool isLogined()
        {
			return _instance.isLogined();
        }

        public string userID()
        {
            return _instance.getUserID() ;
        }

        public void login()
        {		
            _instance.login();
        }

        public void logout()
        {
			call("logout");
        }

        public void showToolBar()
        {
			call("showToolBar", new GameParam(3));
        }

        public void hideToolBar()
        {
			call("hideToolBar");
        }

        public void submitRoleInfo(Dictionary<string, string> info)
        {
			string zoneId = info["zoneId"];
			// zoneId and Server_Id both get the cooked value, so the two keys stay equal.
			info["zoneId"] = info["Server_Id"] = cookServerId(zoneId);

			call("submitLoginGameRole", new GameParam(info));
        }

		/// <summary>
		/// If the SDK supports "exit", it handles the exit and method is not invoked. Otherwise
		/// method runs with true, or the app quits when method is null.
		/// </summary>
		public void exitGame(UserDefine.DoExitInGame method)
		{
            if (_instance.isFunctionSupported("exit")) {
				call("exit");
				return;
			}
			if (method != null)
			{
				method(true);
			}
			else
			{
				Application.Quit();
			}
		}

		public void call(string functionName)
		{
			if (_instance.isFunctionSupported(functionName)) {
				// The null is cast to List<GameParam> to pick the list overload of
				// callFuncWithParam.
				_instance.callFuncWithParam(functionName, (List<GameParam>)null);
			}
		}

		private void call(string functionName, GameParam arg1)
		{
			if (_instance.isFunctionSupported(functionName)) {
				_instance.callFuncWithParam(functionName, arg1);
			}
		}
	

        /// <summary>
        /// Digits are stripped only when the game's custom param contains "sid". For example,
        /// "s1-23" becomes "123"; otherwise the id is returned unchanged.
        /// </summary>
        private string cookServerId(string sid)
        {
            game.Game sdkGame = game.Game.getInstance();
            string custom = sdkGame.getCustomParam();
            if (!string.IsNullOrEmpty(custom) && custom.Contains("sid"))
            {
                return System.Text.RegularExpressions.Regex.Replace(sid, "[^0-9]+", string.Empty);
            }
            return sid;
        }

		GameUser _instance;
		
		/// <summary>
		/// Stays true until init runs, so any query made before init reports a debug channel.
		/// </summary>
		bool _isDebugChannel = true;
    }    
}
