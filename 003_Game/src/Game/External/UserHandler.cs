/*
 * Connects the login SDK to the game's login flow. On mobile, Awake creates a UserAnySDK and
 * registers this component with the method name UserExternalCall, so SDK results come back as
 * strings holding a code and a message. Off mobile, each member returns early, and each query
 * reports true, so the game runs on internal accounts. Login results save credentials through
 * LoginLogic. Logout, an invalid session, or an account switch clears the account and, at the
 * login step, starts a new SDK login. submitRoleInfo reports the player's role, and exitGame
 * routes quitting through the SDK unless the channel is debug.
 */
using Game.GameLogic;
using Game.GameStep;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using World;
using World.AoI;

namespace Game.External
{
    public class UserHandler : MonoBehaviour
    {
        /// <summary>
        /// _instance stays null off mobile; every member that touches it checks IsMobilePlatform
        /// first.
        /// </summary>
        void Awake()
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            _instance = new UserAnySDK();
            // This name must match the UserExternalCall method, which receives the SDK results.
            _instance.init(this, "UserExternalCall");
        }

		public bool UseInternalAccount()
		{
			if (!ExtSDK.IsMobilePlatform())
				return true;

			return _instance.isDebugChannel();
		}

		public bool IsLogined()
		{
			if (!ExtSDK.IsMobilePlatform())
				return true;

			return _instance.isLogined();
		}
		public bool IsLogoutSupported() {
			if (!ExtSDK.IsMobilePlatform())
				return true;

			return _instance.isLogoutSupported();
		}

        [Obfuscation(Exclude = true)]
        void UserExternalCall(string msg)
        {
			if (!ExtSDK.IsMobilePlatform())
                return;

			Module.Log.Info("UserExternalCall(" + msg + ")");

            // The message must contain "code" and "msg" keys; the dictionary indexer throws if one
            // is missing.
            Dictionary<string, string> dict = game.GameUtil.stringToDictionary(msg);
            int code = Convert.ToInt32(dict["code"]);
            string str = dict["msg"];
            switch (code)
            { 				
				case (int)UserDefine.ResultCode.kInitSuccess:
					postInit();
					break;
				case (int)UserDefine.ResultCode.kInitFail:
					break;
				case (int)UserDefine.ResultCode.kLoginSuccess:
                // A login that is not needed is treated like a success: the credentials are saved
                // and the toolbar is shown.
                case (int)UserDefine.ResultCode.kLoginNoNeed:
					postLogin(str);
					showToolBar();
                    break;
				case (int)UserDefine.ResultCode.kLoginNetworkError:
				case (int)UserDefine.ResultCode.kLoginCancel:
					break;
				// An invalid session returns to login. A missing Weixin shows system info 479. The
				// channel compared below logs out. Any other failure is ignored.
				case (int)UserDefine.ResultCode.kLoginFail:
					if (str == "SESSION_INVALID") {
						hideToolBar();
						returnToLogin();
					}
					else if (str == "Weixin NOT Installed") {
						SystemInfoManager.Instance().ShowSystemInfo(479);
						hideToolBar();
					}
					else if (ExtSDK.GetChannelID() == "000550"){
						logout();
					}
                    break;
				case (int)UserDefine.ResultCode.kLogoutSuccess:
					hideToolBar();
					returnToLogin();
					break;
				case (int)UserDefine.ResultCode.kLogoutFail:			//logout fail
					// A failed logout calls logout again.
					logout();
					break;
				case (int)UserDefine.ResultCode.kPlatformEnter:			//Enter Platform
				{

					break;
				}
				case (int)UserDefine.ResultCode.kPlatformBack:			//BackPlatform
				{
								
					break;
				}
				case (int)UserDefine.ResultCode.kPausePage:			//PausePage
				{

					break;
				}
				case (int)UserDefine.ResultCode.kExitPage:			//ExitPage
				{					
					// Only the message "onGameExit" selects the confirm path.
					doExitInGame(str == "onGameExit");
					break;
				}	
				case (int)UserDefine.ResultCode.kAntiAddictionQuery:			//AntiAddictionQuery
				{					
					break;
				}
				case (int)UserDefine.ResultCode.kRealNameRegister:			//RealNameRegister
				{					
					break;
				}	
				case (int)UserDefine.ResultCode.kAccountSwitchSuccess:			//Switch To Another Account Success
				{			
					// The new account's credentials are saved before returnToLogin clears the
					// session.
					postLogin(str);
					returnToLogin();
					break;
				}	
				case (int)UserDefine.ResultCode.kAccountSwitchFail:			//Switch To Another Account Fail
				{
					hideToolBar();
					returnToLogin();
					break;
				}			
				case (int)UserDefine.ResultCode.kOpenShop:			//Open Store
				{					
					
					break;
				}
                default:
                    break;            
            }
        }

		/// <summary>
		/// Expects "channel;adult;token". For example, "c1;1;abc" gives channel c1, adult "1", and
		/// token abc. With fewer than three parts, the channel comes from ExtSDK, adult stays "0",
		/// and the token stays empty. Nothing is saved unless the SDK reports a login.
		/// </summary>
		private void postLogin(string result)
		{	
	
			if (!ExtSDK.IsMobilePlatform())
				return;
			
			if(IsLogined()){
				string uid    	= _instance.userID();
				string channel  = ExtSDK.GetChannelID();
				string token 	= string.Empty;
				string adult 	= "0"; 
                string[] results = result.Split(';');
                if (results != null && results.Length >= 3)
                {
                    channel = results[0];
                    adult   = results[1];
                    token   = results[2];
                }

				LoginLogic.Instance().SaveLoginParam(uid, channel, token, adult);
			}
		}

        /// <summary>
        /// After the account logout, login is requested only when the current step is the login
        /// step.
        /// </summary>
        private void returnToLogin()
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            LoginLogic.Instance().RequestAccountLogout(true);
            if (GameStepManager.Instance().GetCurrentStep() == GameStep.GameStep.GAMESTEP_LOGIN)
            {
                login();
            }
        }

        private void postInit()
        {
			// The coroutine waits one fixed update before asking for announcement info, and debug
			// channels skip the request.
			StartCoroutine(postInitImpl());
        }

		System.Collections.IEnumerator postInitImpl()
		{
			yield return new WaitForFixedUpdate();

			if (ExtSDK.IsMobilePlatform() && !_instance.isDebugChannel())
				_instance.call("getAnnouncementInfo");
		}

		public void login()
		{
					
			if (!ExtSDK.IsMobilePlatform())
				return;

			// An SDK that is already logged in is not asked to log in again.
			if (_instance.isLogined())
				return;

            _instance.login();
		}

		public void logout()
		{
			if (!ExtSDK.IsMobilePlatform())
				return;

			_instance.logout();
		}

        public void showToolBar()
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            _instance.showToolBar();
        }

        public void hideToolBar()
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            _instance.hideToolBar();
        }

        /// <summary>
        /// Skipped off mobile, on debug channels, without a current server id, or without a valid
        /// main player. Each value goes under two key spellings, such as Role_Id and roleId.
        /// </summary>
        public void submitRoleInfo(int when)
        {
			
			if (!ExtSDK.IsMobilePlatform())
				return;

			if (_instance.isDebugChannel())
				return;

			string sid = LoginLogic.Instance().GetCurrentServerID();
			if(string.IsNullOrEmpty(sid)) return;
			string serverName = sid;
			Data.ServerInfo server = Data.ServerListData.Instance().GetServerInfoBySid(sid);
			// The server name falls back to the sid when no server info or name is found.
			if(server!=null && !string.IsNullOrEmpty(server.name)) serverName = server.name;

            MainPlayer main = MainPlayer.Instance();
            if (main == null || !MainPlayer.isValid)
                return;

            string roleId = main.GetRoleID().ToString();
            string roleName = main.GetName();
            string roleLevel = main.GetLevel().ToString();
            string roleCreateTime = main.GetRoleData().role_create_time.ToString();
            Dictionary<string, string> info = new Dictionary<string, string>
            {
                { "dataType", when.ToString() },
                { "Role_Id", roleId },
                { "roleId", roleId },
                { "Role_Name", roleName },
                { "roleName", roleName },
                { "Role_Grade", roleLevel },
                { "roleLevel", roleLevel },
                { "Server_Id", sid },
                { "zoneId", sid },
                { "Server_Name", serverName },
                { "zoneName", serverName },
                { "Role_CreateTime", roleCreateTime },
                { "roleCTime", roleCreateTime },
                { "balance", main.GetSMoney().ToString() },
                { "vipLevel", "0" },
                { "partyName", string.Empty }
            };
            // Only level-up reports carry the server's real time; every other kind sends "-1".
            if (when == (int)UserDefine.ROLEINFO_LEVELUP)
            {
                info["Role_LevelupTime"] = ServerTime.Instance().GetRealTime().ToString();
            }
            else
            {
                info["Role_LevelupTime"] = "-1";
            }
            info["roleLevelMTime"] = info["Role_LevelupTime"];
            _instance.submitRoleInfo(info);
        }

        public void exitGame()
        {
            // On a non-debug mobile channel the SDK decides the exit, with doExitInGame as the
            // fallback when it has no exit function; elsewhere the confirm path runs directly.
            if (ExtSDK.IsMobilePlatform() && !_instance.isDebugChannel())
            {
                _instance.exitGame(doExitInGame);
            }
            else
            {
                doExitInGame(true);
            }
        }

        /// <summary>
        /// true asks for confirmation before quitting; false quits at once.
        /// </summary>
        private void doExitInGame(bool confirm)
        {
            if (confirm)
            {
                DebugLogic.Instance().QuitGameWithConfirm();
            }
            else
            {
                DebugLogic.Instance().QuitGame();
            }
        }

        UserInterface _instance;
	}
}
