/*
 * Runs the client's login flow from the login scene to role selection. When map 508 is loaded, it
 * plays the intro CG (or skips it if already played), loads the login panel, reloads the server
 * list and restores the saved account from a JSON file before showing the login dialog. The player
 * can pick a server in a paged server list dialog, then EnterGame connects to the selected
 * server's "host:port" and, once connected, sends an account login request. The reply either saves
 * the account and moves to the role creation step, or shows an error and disconnects. mAccountInfo
 * carries user, channel and server between these steps, and m_bForceLogout and bLogoutAct decide
 * how a later disconnect is handled.
 */
using System.Collections.Generic;
using Game.External;
using Game.GameStep;
using Game.UI;
using Module;
using Net;
using PKit;
using System;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.C2FEP_Login;
using TELNERIO.Proto.C2WS_Login;
using TELNERIO.Proto.FEP2C_Login;
using TELNERIO.Proto.WS2C_Login;
using UnityEngine;
using VFS;
using World;
using World.AoI;
using Data;
using SystemInfo = UnityEngine.SystemInfo;

namespace Game.GameLogic
{
    /// <summary>
    /// Singleton logic object that also listens for scene events. It is added as a scene listener
    /// in Init and removed in Clear.
    /// </summary>
    public class LoginLogic : LogicBase, SceneListener
    {
        /// <summary>
        /// Created lazily by Instance(), so the message handlers registered in the constructor are
        /// registered once for the singleton.
        /// </summary>
        private static LoginLogic mInstance;
        /// <summary>
        /// Cached result of a scene lookup by name. The object is hidden as soon as it is found,
        /// and the lookup is retried on each call while it is still missing.
        /// </summary>
        private GameObject mEscapeObj;
        private LoginDialog mLoginDialog;
        /// <summary>
        /// Set once the area items are added to the current server list dialog. It is cleared when
        /// that dialog is disposed so that a recreated dialog gets filled again.
        /// </summary>
        private bool m_bInitServerList = false;
        private ServerListDialog mServerListDialog = null;
        private AccountInfo mAccountInfo = new AccountInfo();
        /// <summary>
        /// Set whenever a specific error or logout message has already been shown. While it is set,
        /// OnNetDisconnect skips the generic disconnect prompt. EnterGame and OnDisconnectCallBack
        /// clear it.
        /// </summary>
        private bool m_bForceLogout = false;
        /// <summary>
        /// The last successful account login reply. Its roles list backs GetAllRole and
        /// CheckRoleJob, and the role list and delete replies update it in place.
        /// </summary>
        private ReplyAccountLogin mLogin = null;

        // 登录失败重新登入
        private bool bLogoutAct = false;
        // 是否返回角色选择页面
        private bool bShowRoleSelectPage = false;
        /// <summary>
        /// Page boundaries built by initServerAreaPageNums: entry 0 is -1 and entry i is i*10, so
        /// page i covers server numbers entry[i-1]+1 through entry[i]. With a highest normal number
        /// of 25 the list is [-1,10,20,30], giving pages 0..10, 11..20 and 21..30.
        /// </summary>
        List<int> serverAreaPageNums = new List<int>();
        /// <summary>
        /// Server numbers per area page, used both for the page count and for the boundaries.
        /// </summary>
        private static int mEveryPageNum = 10;

        /// <summary>
        /// Subscribes every network reply this class handles. Later calls to Instance() reuse this
        /// object, so the subscriptions are not repeated.
        /// </summary>
        public LoginLogic()
        {
            MessageCenter.Instance().Register<ReplyAccountLogin>(OnNetFEPRepAccountLogin);
            MessageCenter.Instance().Register<ReplyAccountLogout>(OnNetFEPRepAccountLogout);
            MessageCenter.Instance().Register<NotifyQueue>(OnNetWSNotifyQueue);
            MessageCenter.Instance().Register<ReplyEnterScene>(OnNetReplyEnterScene);
            MessageCenter.Instance().Register<ReplyPlayerLogout>(OnNetReplyPlayerLogout);
            MessageCenter.Instance().Register<ReplyRoleList>(OnNetReplyRoleList);
            MessageCenter.Instance().Register<ReplyDeleteRole>(OnNetReplyDeleteRole);
            MessageCenter.Instance().Register<NetConnected>(OnNetConnect);
            MessageCenter.Instance().Register<NetDisconnect>(OnNetDisconnect);
            MessageCenter.Instance().Register<NetConnectFailed>(OnNetConnectionFailed);
        }

        public static LoginLogic Instance()
        {
            if (mInstance == null)
            {
                mInstance = new LoginLogic();
            }
            return mInstance;
        }

        /// <summary>
        /// Register touch and the scene listener before anything else. If map 508 is already
        /// loaded, no load event will arrive for it, so OnSceneLoaded is called directly here.
        /// </summary>
        public override void Init()
        {
            base.Init();
            Control.TouchController.Instance().RegisterTouch();
            // 添加场景监听
            WorldSingleton<SceneManager>.Instance().AddListener(this);
            //防二次沉迷
            AntiAddictionLogic.Instance().OpenAntiAddictionTipsDialog1();
            // 清理技能
            WorldSingleton<CreateSkillManager>.Instance().Clear();

            if (WorldSingleton<SceneManager>.Instance().GetMapID() == 508 && WorldSingleton<SceneManager>.Instance().IsLoaded())
            {
                OnSceneLoaded();
            }

            // 进入登录界面前就应该要初始化，否则切换账号角色创建场景拳打不动 +脚踢不动
            RoleCreateLogic.Instance().InitRoleCreateEntity(true);
        }

        /// <summary>
        /// Acts only on map 508. If the intro was already played, it goes straight to
        /// PlayIntroCGComplete; otherwise that method becomes the completion callback, so the login
        /// UI appears only after the CG finishes or is skipped.
        /// </summary>
        public void OnSceneLoaded()
        {
            if (WorldSingleton<SceneManager>.Instance().GetMapID() != 508)
                return;

            Main.Game.Instance().HideSplash();

            IntroCG.Instance().Init();

            // Shows the escape object for the duration of the CG. PlayIntroCGComplete and
            // OnAnyTouch hide it again.
            ShowAnimationEscape();
            if (IntroCG.Instance().IsPlayed())
            {
                PlayIntroCGComplete();
            }
            else
            {
                IntroCG.Instance().OnComplete = PlayIntroCGComplete;
                IntroCG.Instance().Play();
            }
        }

        /// <summary>
        /// Hides the object on first discovery, so it stays hidden until ShowAnimationEscape
        /// switches it on explicitly.
        /// </summary>
        void searchEscape()
        {
            if (mEscapeObj == null)
            {
                mEscapeObj = GameObject.Find("EscapeDialog");
                if (mEscapeObj != null)
                {
                    mEscapeObj.SetActive(false);
                }
            }
        }

        public void ShowAnimationEscape()
        {
            searchEscape();
            if (mEscapeObj != null)
            {
                mEscapeObj.SetActive(true);
            }
        }

        public void CloseAnimationEscape()
        {
            if (mEscapeObj != null)
            {
                mEscapeObj.SetActive(false);
            }
        }

        public void OnScenePreUnload()
        {
        }

        /// <summary>
        /// Starts the external SDK login only when internal accounts are not in use, and then opens
        /// the login UI in both cases.
        /// </summary>
        private void PlayIntroCGComplete()
        {
            // 账号登录  
            if (!ExtSDK.User().UseInternalAccount())
            {
                ExtSDK.User().login();
            }

            CloseAnimationEscape();

            ShowLoginUI();

            Ark.CameraManager.Instance().UseCamera("Camera_Default", null, 0.00f - 10000000000, 0.00f - 10000000000);
        }

        /// <summary>
        /// Advances the role creation scene loading every frame while this logic is active.
        /// </summary>
        public override void Update(float f)
        {
            base.Update(f);
            RoleCreateLogic.Instance().UpdateSceneLoading();
        }

        /// <summary>
        /// Undoes what Init set up: the scene listener and touch registration. It also closes the
        /// login notification and staff list windows.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            // 删除场景监听
            WorldSingleton<SceneManager>.Instance().RemoveListener(this);

            LoginNotification.Instance().Close();
            StaffList.Instance().Close();
            global::Game.Control.TouchController.Instance().UnRegisterAllTouch();
        }

        /// <summary>
        /// Reuses an existing dialog without reloading the panel asset. Otherwise the asset loads
        /// asynchronously and Progress continues once loading completes.
        /// </summary>
        private void ShowLoginUI()
        {
            if (mLoginDialog != null)
            {
                showLoginUI();
                return;
            }
            UIAssets.LoadUIPanel("LoginPanel.dat", Progress);
        }

        void Progress(float progress)
        {
            // Only a value of 1.0 or more moves on; lower progress reports are ignored.
            if (progress >= 1.0f)
            {
                showLoginUI();
            }
        }
        /// <summary>
        /// Creates the dialog once and hooks its disposal so the field is cleared. If creation
        /// fails, it returns before fetching the server list, so no login dialog is opened.
        /// </summary>
        private void showLoginUI()
        {
            if (mLoginDialog == null)
            {
                mLoginDialog = UIAssets.CreateDialog<LoginDialog>("LoginPanel.dat", "LoginDialog");
                if (mLoginDialog == null)
                {
                    return;
                }
                AddDialog(mLoginDialog);
                mLoginDialog.disposeHandle += OnLoginDisposed;
            }
            FetchServerList();
        }

        void OnLoginDisposed()
        {
            mLoginDialog = null;
        }

        // 是否填入老的服务器id
        bool m_bHadFillInOldSid = false;
        /// <summary>
        /// Resets the fill-in flag and empties the server list dialog, because the list is about to
        /// be reloaded. The loading status is shown only for external accounts. When loading ends,
        /// FetchServerListFinish runs and reopens the login dialog.
        /// </summary>
        private void FetchServerList()
        {
            m_bHadFillInOldSid = false;
            if (mServerListDialog != null)
            {
                mServerListDialog.RemoveAllServerInfo();
                mServerListDialog.RemoveAllServerArea();
            }
            if (!External.ExtSDK.User().UseInternalAccount())
            {
                ConfirmDialogManager.Instance().ShowGameStatus(GlobalStringData.GAME_STATUS_SEVERLIST);
            }
            ServerListData.Instance().Load(FetchServerListFinish);
        }

        /// <summary>
        /// 查看服务器列表完成
        /// </summary>
        private void FetchServerListFinish()
        {
            // Closes the status dialog opened in FetchServerList, then fetches the notification
            // list the game config selects.
            ConfirmDialogManager.Instance().CloseGameStatusDialog();
            if (GameConfig.GOV_REVIEW)
            {
                LoginNotification.Instance().GovFetchInfo();
            }
            else
            {
                LoginNotification.Instance().FetchInfo();//登陆通知列表
            }

            OpenLoginDialog();
        }

        /// <summary>
        /// Order matters here. LoadAccountInfo resolves the sid before SetCurrentServer reads it,
        /// and Show must come first because SetCurrentServer does nothing while the dialog is
        /// hidden.
        /// </summary>
        private void OpenLoginDialog()
        {
            if (mLoginDialog == null)
            {
                return;
            }

            LoadAccountInfo();
            mLoginDialog.Show();
            SetLogo();
            SetAccountInfo();
            SetCurrentServer();
        }

        private void SetLogo()
        {
            // The logo flag is fixed to true here.
            bool bLogoToggle = true;
            if (mLoginDialog != null)
            {
                mLoginDialog.ShowLogo(bLogoToggle);
            }
        }

        /// <summary>
        /// Takes names separated by ';' and hides each object found. Names with no matching object
        /// are skipped silently.
        /// </summary>
        public void HideObject(string objectNames)
        {
            string[] names = objectNames.Split(';');
            foreach (string name in names)
            {
                HideSingleObject(name);
            }
        }

        private void HideSingleObject(string name)
        {
            GameObject obj = GameObject.Find(name);
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }

        void CloseLoginDialog()
        {
            if (mLoginDialog != null)
            {
                mLoginDialog.Close();
            }
        }

        /// <summary>
        /// An empty user name is replaced with DefaultAccount() before it is passed to the dialog.
        /// </summary>
        private void SetAccountInfo()
        {
            if (string.IsNullOrEmpty(mAccountInfo.user))
            {
                mAccountInfo.user = DefaultAccount();
            }

            mLoginDialog.SetAccountInfo(mAccountInfo.user);
        }

        /// <summary>
        /// A sid the server list does not know produces an empty server name rather than an error.
        /// </summary>
        private void SetCurrentServer()
        {
            if (mLoginDialog == null || !mLoginDialog.IsShow())
            {
                return;
            }
            ServerInfo info = ServerListData.Instance().GetServerInfoBySid(mAccountInfo.sid);
            string name = info == null ? string.Empty : info.name;
            mLoginDialog.SetCurrentServer(name);
        }

        private string DefaultAccount()
        {
            
            return string.Empty;
        }


        //所有角色列表信息，未创建角色则列表为空
        public List<RoleSelectData> GetAllRole()
        {
            // Returns null until an account login succeeds, and the role list afterwards, which
            // may be empty when no role exists.
            if (mLogin == null)
                return null;
            return mLogin.roles;
        }

        /// <summary>
        /// User and channel are trimmed. An empty signature code becomes string.Empty, and an empty
        /// sign time becomes "0" because OnNetConnect parses signTime with uint.Parse.
        /// </summary>
        public void SaveLoginParam(string user, string channel = "", string signCode = "", string signTime = "0")
        {
            mAccountInfo.user = user.Trim();
            mAccountInfo.channel = channel.Trim();
            mAccountInfo.signCode = (string.IsNullOrEmpty(signCode) == true) ? string.Empty : signCode;
            mAccountInfo.signTime = (string.IsNullOrEmpty(signTime) == true) ? "0" : signTime;
        }

        public void SelectServer()
        {
            OpenServerListDialog();
        }

        /// <summary>
        /// Clears the forced-logout flag so that a disconnect during this attempt shows the generic
        /// prompt unless an error handler sets the flag again.
        /// </summary>
        public void EnterGame()
        {
            m_bForceLogout = false;
            Connect();
        }

        /// <summary>
        /// Creates and hooks the dialog once. Area items are added only on the first open of each
        /// dialog instance, while the login server label is refreshed on every open.
        /// </summary>
        public void OpenServerListDialog()
        {
            if (mServerListDialog == null)
            {
                mServerListDialog = UIAssets.CreateDialog<ServerListDialog>("LoginPanel.dat", "ServerListDialog");
                if (mServerListDialog == null)
                {
                    return;
                }
                AddDialog(mServerListDialog);
                mServerListDialog.openDialogHandle += OnServerListDialogOpen;    //关闭登陆通知列表
                mServerListDialog.disposeHandle += OnServerListDialogDispose;
            }
            mServerListDialog.Show();
            if (!m_bInitServerList)
            {
                InitServerList();
            }
            UpdateServerListDialog();
        }

        private void OnServerListDialogDispose()
        {
            mServerListDialog = null;
            m_bInitServerList = false;
        }

        private void OnServerListDialogOpen()
        {
            LoginNotification.Instance().Close();
        }

        public void CloseServerListDialog()
        {
            if (mServerListDialog != null)
            {
                mServerListDialog.Close();
            }
        }

        /// <summary>
        /// Adds the test area first, as page 0, when test servers exist. Normal pages are then
        /// added from the highest page down, skipping ranges with no servers. With boundaries
        /// [-1,10,20,30] the order is 21..30, 11..20, 0..10. Area index 0 is the first item added.
        /// </summary>
        private void InitServerList()
        {
            m_bInitServerList = true;
            if (ServerListData.Instance().HasTestServer())
            {
                ServerAreaItemData testServer = Engine.Pool.SimplePool<ServerAreaItemData>.FromPool();
                testServer.page = 0;
                testServer.info = GlobalStringData.SERVER_TEST_SERVER;
                mServerListDialog.AddServerAreaItem(testServer);
            }
            initServerAreaPageNums(); // 设置按服务器每页显示个数分页
            for (int i = serverAreaPageNums.Count - 1; i >= 1; i--)
            {
                int startIndex = serverAreaPageNums[i - 1] + 1;
                int endIndex = serverAreaPageNums[i];
                if (!ServerListData.Instance().HasServerInfo(startIndex, endIndex))
                {
                    continue;
                }
                ServerAreaItemData normalServer = Engine.Pool.SimplePool<ServerAreaItemData>.FromPool();
                normalServer.page = i;
                normalServer.info = string.Format(GlobalStringData.SERVER_AREA_INFO, startIndex, endIndex);
                mServerListDialog.AddServerAreaItem(normalServer);
            }
            //默认选择第一个
            mServerListDialog.SetCurAreaIndex(0);
        }

        /// <summary>
        /// 整理分服下拉列表
        /// </summary>
        void initServerAreaPageNums()
        {
            // Rebuilt from scratch on each call, so stale boundaries from an earlier server list
            // do not survive.
            serverAreaPageNums.Clear();

            //最大服务器编号
            int maxNumberOfNormalServer = ServerListData.Instance().GetMaxNumberOfNormalServer();

            int minNumberOfNormal = ServerListData.Instance().GetMinNumberOfNormal();
            // Returning here leaves the list empty. InitServerList then adds no normal pages, and
            // UpdateServerByPage accepts only page 0.
            if (maxNumberOfNormalServer < minNumberOfNormal)
            {
                return;
            }
            int maxPage = 1;
            int startIndex = 1;
            // Ceiling division by the page size: 25 gives (25+9)/10 = 3 pages, 30 gives 3, and 31
            // gives 4.
            int pageCount = (maxNumberOfNormalServer + mEveryPageNum - 1) / mEveryPageNum;
            // A highest number of 0 still yields a single page.
            if (maxNumberOfNormalServer == 0) pageCount = 1;//当编号为0时代表没有正常服，只按测试服处理
            startIndex = 0;

            maxPage = pageCount;
            if (maxPage < 1)
            {
                return;
            }
            // 默认添加第0页【包含测试服】
            serverAreaPageNums.Add(startIndex - 1);
            // 添加其他页
            for (int i = 1; i <= maxPage; i++)
            {
                startIndex = i * mEveryPageNum;
                serverAreaPageNums.Add(startIndex);
            }
        }

        //更新所有服务器数据，用于AB服切换后的显示
        public void UpdateServerListDialog()
        {
            // Cleared first so that an unknown or empty sid leaves no stale server name on the
            // label.
            mServerListDialog.SetLoginServer(string.Empty);
            if (!string.IsNullOrEmpty(mAccountInfo.sid))
            {
                ServerInfo info = ServerListData.Instance().GetServerInfoBySid(mAccountInfo.sid);
                if (info != null)
                {
                    mServerListDialog.SetLoginServer(info.name);
                }
            }
        }

        /// <summary>
        /// Page 0 lists test servers between the test minimum and maximum. Other pages use the
        /// stored boundaries. Numbers are walked from high to low, so the highest-numbered server
        /// is added first, and numbers without a server are skipped. The server status is used as
        /// an index into SERVER_STATUS_IMAGE.
        /// </summary>
        public void UpdateServerByPage(int page)
        {
            if (mServerListDialog == null || mServerListDialog.IsShow() == false) return;

            // Page 0 is always accepted, even when no boundaries exist. Any other page must be
            // below the boundary count.
            if (page < 0 || (page > 0 && page >= serverAreaPageNums.Count))
            {
                return;
            }
            mServerListDialog.RemoveAllServerInfo();
            int startNumber = 0;
            int endNumber = 0;
            if (page == 0)
            {
                startNumber = ServerListData.Instance().GetMinNumberOfTest();
                endNumber = ServerListData.Instance().GetMaxNumberOfTestServer();
            }
            else
            {
                startNumber = serverAreaPageNums[page - 1] + 1;
                endNumber = serverAreaPageNums[page];
            }
            for (int i = endNumber; i >= startNumber; i--)
            {
                ServerInfo info;
                if (page == 0)
                {
                    info = ServerListData.Instance().GetTestServerInfoByNumber(i);
                }
                else
                {
                    info = ServerListData.Instance().GetNormalServerInfoByNumber(i);
                }
                if (info == null)
                {
                    continue;
                }
                ServerInfoItemData item = Engine.Pool.SimplePool<ServerInfoItemData>.FromPool();
                item.sid = info.sid;
                item.name = info.name;
                item.status = GlobalStringData.SERVER_STATUS_IMAGE[info.status];
                mServerListDialog.AddServerInfoItem(item);
            }
        }

        /// <summary>
        /// 设置上次的服务器，本地保存的
        /// </summary>
        public void SelectLastServer()
        {
            // Passes the sid already stored, so ChangeLoginServer returns after closing the server
            // list and the current selection stays unchanged.
            ChangeLoginServer(mAccountInfo.sid);
        }

        /// <summary>
        /// 切换登录服务器
        /// </summary>
        public void ChangeLoginServer(string sid)
        {
            // The dialog closes before the checks, so it closes even when the sid is unchanged or
            // unknown.
            CloseServerListDialog();
            if (mAccountInfo.sid == sid)
            {
                return;
            }
            ServerInfo info = ServerListData.Instance().GetServerInfoBySid(sid);
            if (info == null)
            {
                return;
            }
            // Copies sid, sid0 and fep together, keeping the connection target in Connect
            // consistent with the selected server.
            mAccountInfo.sid = info.sid;
            mAccountInfo.sid0 = info.sid0;
            mAccountInfo.fep = info.fep;
            SetCurrentServer();
        }

        /// <summary>
        /// Refused while the main player is in combat; a system message is shown instead of sending
        /// the request.
        /// </summary>
        public void RequestPlayerLogout()
        {
            if (MainPlayer.Instance().IsCombat())
            {
                SystemInfoManager.Instance().ShowSystemInfo(1010);
                return;
            }
            CommManager.Instance().Send(new RequestPlayerLogout());
        }

        #region 账户信息存储
        /// <summary>
        /// Any read or JSON failure, such as a missing file, is only logged and the saved data is
        /// ignored. Internal accounts take the whole saved record, while external accounts keep
        /// only the sid. The sid is then resolved against the server list, falling back to the
        /// default server. If neither resolves, sid, sid0 and fep keep their earlier values.
        /// </summary>
        private void LoadAccountInfo()
        {
            if (mAccountInfo == null)
            {
                mAccountInfo = new AccountInfo();
            }
            try
            {
                string fullName = GetAccountJsonName();
                string accountInfo = System.IO.File.ReadAllText(fullName);
                AccountInfo iterInfo = LitJson.JsonMapper.ToObject<AccountInfo>(accountInfo);
                if (iterInfo != null)
                {
                    if (External.ExtSDK.User().UseInternalAccount())
                    {
                        mAccountInfo = iterInfo;
                    }
                    else
                    {
                        mAccountInfo.sid = iterInfo.sid;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Info("LoginLogic.LoadAccountInfo error:" + e.Message);
            }

            ServerInfo info = ServerListData.Instance().GetServerInfoBySid(mAccountInfo.sid);
            if (info == null)
            {
                info = ServerListData.Instance().GetDefaultServerInfo();
            }
            if (info != null)
            {
                mAccountInfo.sid = info.sid;
                mAccountInfo.sid0 = info.sid0;
                mAccountInfo.fep = info.fep;
            }
        }   

        /// <summary>
        /// Mirrors LoadAccountInfo: internal accounts write the whole record, while external
        /// accounts write a fresh record holding only the sid. Write failures are logged and not
        /// rethrown.
        /// </summary>
        private void SaveAccountInfo()
        {
            if (mAccountInfo == null)
            {
                return;
            }
            try
            {
                AccountInfo info = null;
                if (External.ExtSDK.User().UseInternalAccount())
                {
                    info = mAccountInfo;
                }
                else
                {
                    info = new AccountInfo();
                    info.sid = mAccountInfo.sid;
                }
                string fullName = GetAccountJsonName();
                string accountInfo = LitJson.JsonMapper.ToJson(info);
                System.IO.File.WriteAllText(fullName, accountInfo);
            }
            catch (Exception e)
            {
                Log.Error("LoginLogic.SaveAccountInfo error:" + e.Message);
            }
        }
        public string GetCurrentServerID()
        {
            if (mAccountInfo == null)
            {
                return null;
            }
            return mAccountInfo.sid;
        }

        /// <summary>
        /// 获取账户信息
        /// </summary>
        public AccountInfo GetAccountInfo()
        {
            return mAccountInfo;
        }

        /// <summary>
        /// In the editor the file sits outside the project's data folder under a different name; on
        /// devices it lives in the persistent data path.
        /// </summary>
        private string GetAccountJsonName()
        {
            if (Application.isEditor)
            {
                return Application.dataPath + "/../../../product/client/GameLoader7e.json";
            }
            return string.Concat(GameConfig.PERSISTENT_PATH, "GameLoader7.json");
        }
        #endregion

        /// <summary>
        /// fep must split on ':' into exactly two parts, host and port. Anything else, or an empty
        /// server list, reloads the list, which reopens the login dialog. An empty host or port
        /// also shows a system message first. The port is parsed with Int32.Parse.
        /// </summary>
        public void Connect()
        {
            string[] fepInfo = null;
            if (!string.IsNullOrEmpty(mAccountInfo.fep))
            {
                fepInfo = mAccountInfo.fep.Split(':');
            }
            if (fepInfo == null || fepInfo.Length != 2 || ServerListData.Instance().IsEmpty())
            {
                FetchServerList();
                return;
            }
            if (string.IsNullOrEmpty(fepInfo[0]) || string.IsNullOrEmpty(fepInfo[1]))
            {
                SystemInfoManager.Instance().ShowSystemInfo(223);
                FetchServerList();
                return;
            }
            EventHelper.DoEvent(203, null, null, 1, 0.5f);
            External.ExtSDK.Analytics().onAccountLogin();
            External.ExtSDK.AdTrack().onRegister();
            Log.Info("connect server:" + fepInfo[0] + ":" + fepInfo[1]);
            ConfirmDialogManager.Instance().ShowGameStatus(GlobalStringData.GAME_STATUS_CONNECTTING);
            // The outcome arrives asynchronously as NetConnected or NetConnectFailed, which are
            // handled below.
            CommManager.Instance().Connect(fepInfo[0], Int32.Parse(fepInfo[1]));
        }

        /// <summary>
        /// Builds the login request from mAccountInfo once the socket is up. userFlag and signTime
        /// are parsed as ushort and uint, so they must hold numeric text. The flag is forced to 0
        /// when both the debug check and anti-addiction are on.
        /// </summary>
        private void OnNetConnect(NetConnected msg)
        {
            Log.Info("Connected, Login with " + mAccountInfo.user + "@" + mAccountInfo.channel);
            ConfirmDialogManager.Instance().ShowGameStatus(GlobalStringData.GAME_STATUS_AUTHORIZE);
            RequestAccountLogin info = new RequestAccountLogin();
            info.version = GameConfig.VERSION;
            info.account = mAccountInfo.user;
            info.platform_flag = mAccountInfo.channel;
            info.portal_flag = mAccountInfo.sid;
            info.flag = ushort.Parse(mAccountInfo.userFlag);
            info.sign_time = uint.Parse(mAccountInfo.signTime);
            info.sign_code = mAccountInfo.signCode;
            info.device_id = SystemInfo.deviceUniqueIdentifier;
            info.device_type = SystemInfo.deviceModel;
            info.idfa = ExtHelper.GetIDFA();
            info.mac = ExtHelper.GetMacAddress();
            if (DebugLogic.Instance().Isvt() && SystemParamLogic.Instance().IsAntiAddictionOpen())
            {
                info.flag = 0;
            }
            CommManager.Instance().Send(info);
        }

        /// <summary>
        /// Closes the connecting status and shows the failure message; the player stays on the
        /// login screen.
        /// </summary>
        private void OnNetConnectionFailed(NetConnectFailed msg)
        {
            Log.Info("连接失败");
            ConfirmDialogManager.Instance().CloseGameStatusDialog();
            SystemInfoManager.Instance().ShowSystemInfo(1003);
        }

        /// <summary>
        /// Schedules the login step with the current bShowRoleSelectPage and then resets the flag
        /// to true, so only the call right after RequestAccountLogout sees the caller's value.
        /// </summary>
        private void LogoutAccount()
        {
            CommManager.Instance().Disconnect();
            GameStepManager.Instance().SetNextStep(GameStep.GameStep.GAMESTEP_LOGIN, bShowRoleSelectPage);
            bShowRoleSelectPage = true;
        }

        /// <summary>
        /// A disconnect the player requested (bLogoutAct) goes straight to the login step without a
        /// prompt. Otherwise the status dialog is closed and the generic prompt shown, unless an
        /// error message has already set m_bForceLogout.
        /// </summary>
        private void OnNetDisconnect(NetDisconnect msg)
        {
            if (bLogoutAct)
            {
                bLogoutAct = false;
                GameStepManager.Instance().SetNextStep(GameStep.GameStep.GAMESTEP_LOGIN, true);
                return;
            }
            ConfirmDialogManager.Instance().CloseGameStatusDialog();
            if (!m_bForceLogout)
            {
                SystemInfoManager.Instance().ShowSystemInfo(1001, new Callback(OnDisconnectCallBack));
            }
        }

        /// <summary>
        /// Shows the same disconnect prompt without a real disconnect.
        /// </summary>
        public void TestDisonnect()
        {
            SystemInfoManager.Instance().ShowSystemInfo(1001, new Callback(OnDisconnectCallBack));
        }
        /// <summary>
        /// Clears the forced flag and returns to the login step with the role select page
        /// requested.
        /// </summary>
        private void OnDisconnectCallBack()
        {
            m_bForceLogout = false;
            GameStepManager.Instance().SetNextStep(GameStep.GameStep.GAMESTEP_LOGIN, true);
        }

        /// <summary>
        /// Result 1 counts as success. Any other result shows its message through ErrorChange and
        /// then disconnects. On success the account is saved only now, so a server that fails to
        /// log in is never persisted, and the stored reply supplies the roles for the role creation
        /// step.
        /// </summary>
        private void OnNetFEPRepAccountLogin(ReplyAccountLogin msg)
        {
            Log.Info("LoginLogic.OnNetFEPRepAccountLogin code:" + msg.result);
            ConfirmDialogManager.Instance().CloseGameStatusDialog();
            if (msg.result != 1)
            {
                ErrorChange(msg.result);
                LogoutAccount();
                return;
            }

            CloseLoginDialog();
            SaveAccountInfo();
            mLogin = msg;

            GameStepManager.Instance().SetNextStep(GameStep.GameStep.GAMESTEP_ROLECREATE, false);
        }

        // 通过职业进入游戏场景
        public bool CheckRoleJob(int job)
        {
            // Expects a prior successful login, since mLogin is read directly. Only the first role
            // with a matching job is sent an enter-scene request; false means no role matched and
            // nothing was sent.
            for (int i = 0, count = mLogin.roles.Count; i < count; ++i)
            {
                if (mLogin.roles[i].role_ws.job == job)
                {
                    RequestEnterScene req = new RequestEnterScene();
                    req.role_id = mLogin.roles[i].role_ws.id;
                    CommManager.Instance().Send(req);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 角色服请求退出处理【登出原因处理】
        /// </summary>
        private void OnNetFEPRepAccountLogout(ReplyAccountLogout msg)
        {
            // Result 1 hands the reason to RoleLogoutChange. Result 8 shows a message and marks
            // the logout as forced. The safe disconnect notice is sent for every result.
            switch (msg.result)
            {
                case 1: // 角色服请求退出
                    RoleLogoutChange(msg.reason);
                    break;
                case 8: //角色下线中，您已经发起过下线请求，排队时间X分XX秒
                    SystemInfoManager.Instance().ShowSystemInfo(216);
                    m_bForceLogout = true;
                    break;
                default:
                    break;
            }

            //安全断开连接
            CommManager.Instance().Send(new NotifySafeDisconnect());
        }

        /// <summary>
        /// 排队队列信息通知#下线排队提示处理
        ///当前角色服在线人数已达上线,您正在排队第[]位,预计需要等待[]秒
        /// 不可取消
        /// </summary>
        private void OnNetWSNotifyQueue(NotifyQueue msg)
        {
            ConfirmDialogManager.Instance().CloseGameStatusDialog();
            // Queue position times time per position, divided by 1000: 5 positions at 3000 each
            // give 15. The cast drops any fraction.
            int waitCount = (int)(msg.queue_number * msg.time_per_number / 1000);
            SystemInfoArgs args = new SystemInfoArgs(2);
            args.SetValue(0, msg.queue_number);
            args.SetValue(1, waitCount);
            // LogoutAccount is passed as the message callback, so the queue message has no way
            // back to the waiting state.
            SystemInfoManager.Instance().ShowSystemInfo(217, args, new Callback(LogoutAccount));
        }

        private void OnNetReplyEnterScene(ReplyEnterScene msg)
        {
            ushort errorCode = msg.err_code;
            // Any code other than 26 is only logged. Code 26 also shows a message to the player.
            if (errorCode != 26) // MSG_GS_BAN_LOGIN_ERROR
            {
                Log.Error("LoginLogic.OnNetReplyEnterScene errorCode:" + msg.err_code);
            }
            else
            {
                Log.Error("LoginLogic.OnNetReplyEnterScene banned");
                SystemInfoManager.Instance().ShowSystemInfo(224);
                return; // 你已被制裁，可至客服处申诉
            }
        }

        #region 登出逻辑

        /// <summary>
        /// Both flags are set before LogoutAccount so that OnNetDisconnect takes the quiet path to
        /// the login step.
        /// </summary>
        public void RequestAccountLogout(bool showRoleSelectPage = true)
        {
            bLogoutAct = true;
            bShowRoleSelectPage = showRoleSelectPage;

            LogoutAccount();
        }

        /// <summary>
        /// Unlisted codes, such as 1 or above 14, show no message. Every call sets m_bForceLogout,
        /// so the disconnect from LogoutAccount that follows does not add the generic prompt. For
        /// code 10, message 228 appears only for external accounts outside beta and review builds
        /// while server time is before SERVER_START_TIME; otherwise 223 appears.
        /// </summary>
        private void ErrorChange(int errorCode)
        {
            Log.Error("LoginFailed,error code:" + errorCode);
            switch (errorCode)
            {
                case 2://参数错误
                    SystemInfoManager.Instance().ShowSystemInfo(221);
                    break;
                case 3://用户无效
                    SystemInfoManager.Instance().ShowSystemInfo(222);
                    break;
                case 4:// 服务器维护中
                    SystemInfoManager.Instance().ShowSystemInfo(210);
                    break;
                case 7://服务器已满
                    SystemInfoManager.Instance().ShowSystemInfo(212);
                    break;
                case 8://配置出错
                    SystemInfoManager.Instance().ShowSystemInfo(229);
                    break;
                case 10://维护中
                    if (!ExtSDK.User().UseInternalAccount() && !GameConfig.BETA && !GameConfig.REVIEW && WorldSingleton<ServerTime>.Instance().GetRealTime() < GlobalValueData.SERVER_START_TIME)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(228);
                    }
                    else
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(223);
                    }
                    break;
                case 12://未实名认证或者被关小黑屋
                    SystemInfoManager.Instance().ShowSystemInfo(219);
                    break;
                case 13:// 账号被锁定
                    SystemInfoManager.Instance().ShowSystemInfo(220);
                    break;
                case 14://角色被锁定
                    SystemInfoManager.Instance().ShowSystemInfo(224);
                    break;
                case 0:
                case 5:
                case 6:
                case 9:
                case 11:
                    SystemInfoArgs args = new SystemInfoArgs(1);
                    args.SetValue(0, errorCode);
                    SystemInfoManager.Instance().ShowSystemInfo(227, args);
                    break;
            }
            m_bForceLogout = true;
        }

        /// <summary>
        /// Only reasons 3, 4, 10 and 13 show a message and set m_bForceLogout. Reason 3 logs out of
        /// the account when its message calls back, and reason 10 returns to the login step. The
        /// other listed reasons do nothing here.
        /// </summary>
        private void RoleLogoutChange(int reason)
        {
            switch (reason)
            {
                case 2://请先登出角色
                    return;
                case 3: //被管理员踢下线，您已经被踢下线
                    SystemInfoManager.Instance().ShowSystemInfo(214, new Callback(LogoutAccount));
                    m_bForceLogout = true;
                    break;
                case 4: //很抱歉，服务器维护中
                    SystemInfoManager.Instance().ShowSystemInfo(226);
                    m_bForceLogout = true;
                    break;
                case 13:// 账号被锁定
                    SystemInfoManager.Instance().ShowSystemInfo(224);
                    m_bForceLogout = true;
                    break;
                case 14://角色被锁定
                    break;
                case 5: //您在其他地方登录，您已被挤下线
                    break;
                case 6: //CS内部错误
                    break;
                case 7://到达收费时限
                    break;
                case 8: //核心服务器堵塞，请稍候再试
                    break;
                case 9://功能服务器请求退出
                    break;
                case 10://很抱歉，服务器维护中
                    SystemInfoManager.Instance().ShowSystemInfo(209, new Callback(OnDisconnectCallBack));
                    m_bForceLogout = true;
                    break;
                case 11://很抱歉, 账号已在其他服登录.
                    break;
                case 12:// 未实名认证
                    break;
                default:
                    break;
            }
        }
        #endregion


        #region 角色相关
        /// <summary>
        /// 角色登出返回处理
        /// </summary>
        private void OnNetReplyPlayerLogout(ReplyPlayerLogout msg)
        {
            // Result 1 re-requests the role list, whose reply returns to role creation. Other
            // results go to the exception handler.
            int result = msg.result;
            if (result == 1)
                this.RequestRoleList();
            else
                OnNetReplyPlayerlogoutExceptionalReason(msg.result);        //异常原因
        }
        /// <summary>
        /// 角色登出的异常原因
        /// </summary>
        /// <param name="logoutreason"></param>
        private void OnNetReplyPlayerlogoutExceptionalReason(int logoutreason)
        {
            // Only result 8 acts: it shows a message and marks the logout as forced.
            switch (logoutreason)
            {
                case 2:
                    break;
                case 8: //角色下线中，您已经发起过下线请求，排队时间X分XX秒
                    SystemInfoManager.Instance().ShowSystemInfo(1010);
                    m_bForceLogout = true;
                    break;
                default:
                    break;
            }
        }

        private void RequestRoleList()
        {
            CommManager.Instance().Send(new RequestRoleList());
        }

        /// <summary>
        /// Here result 0 is success, unlike the account login reply, where success is 1. The roles
        /// in the stored login reply are replaced, so GetAllRole sees the new list; without a
        /// stored reply the step still changes.
        /// </summary>
        private void OnNetReplyRoleList(ReplyRoleList msg)
        {
            ConfirmDialogManager.Instance().CloseGameStatusDialog();
            int errorCode = msg.result;
            if (errorCode == 0)
            {                
                if (mLogin != null)
                {
                    mLogin.roles = msg.roles;
                }
                GameStepManager.Instance().SetNextStep(GameStep.GameStep.GAMESTEP_ROLECREATE, false);
            }
            else
            {
                Log.Error("LoginLogic.OnNetReplyRoleList errorCode:" + msg.result);
            }
        }

        public void RequestDeleteRole(UInt64 roleId)
        {
            RequestDeleteRole req = new RequestDeleteRole();
            req.role_id = roleId;
            CommManager.Instance().Send(req);
        }

        /// <summary>
        /// Result 0 is success. The loop does not stop at a match, so every entry with the deleted
        /// id gets the new status and destroy time. Null entries are skipped. OnDeleteRole runs
        /// whenever a role list exists, even if no entry matched.
        /// </summary>
        private void OnNetReplyDeleteRole(ReplyDeleteRole msg)
        {
            int errorCode = msg.result;
            if (errorCode == 0)
            {
                List<RoleSelectData> roleList = GetAllRole();
                if (roleList != null)
                {
                    for (int i = 0; i < roleList.Count; i++)
                    {
                        RoleSelectData data = roleList[i];
                        if (data == null || data.role_ws.id != msg.role_id)
                        {
                            continue;
                        }
                        Log.Info("角色状态:" + msg.role_status + "角色倒计时时间:" + msg.destroy_overtime);
                        data.role_ws.role_status = (ushort)msg.role_status;
                        data.role_ws.destroy_time = msg.destroy_overtime;
                    }
                    RoleSelectLogic.Instance().OnDeleteRole();
                }
            }
            else
            {
                Log.Error("LoginLogic.OnNetReplyDeleteRole failed" + msg.result);
            }
        }
        #endregion

        /// <summary>
        /// A touch during the intro jumps the CG to its end, which fires its completion callback,
        /// and hides the escape object.
        /// </summary>
        public void OnAnyTouch()
        {
            if (IntroCG.Instance().IsPlaying())
            {
                IntroCG.Instance().GoToEnd();
            }
            CloseAnimationEscape();
        }
    }

    /// <summary>
    /// Account record written to and read from the JSON file by LitJson. Its public fields are what
    /// gets saved and restored.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    public class AccountInfo
    {
        public string user = string.Empty;                          //账号
        public string channel = string.Empty;                       //平台
        public string sid = string.Empty;                           //服id
        public string sid0 = string.Empty;                          //主服id
        public string fep = string.Empty;                           //角色服
        /// <summary>
        /// Parsed as ushort in OnNetConnect, so it must stay numeric; "1" is the default.
        /// </summary>
        public string userFlag = "1";
        /// <summary>
        /// Parsed as uint in OnNetConnect; "0" is the default and the value SaveLoginParam falls
        /// back to.
        /// </summary>
        public string signTime = "0";
        public string signCode = string.Empty;

        public AccountInfo()
        { 
        }

        //内部账户测试才有效，由渠道+账户唯一判定，默认为唯一
        public string GetUniqueUser()
        {
            // Joins user and channel with '@'; user "a" on channel "b" gives "a@b".
            return user + "@" + channel;
        }

        /// <summary>
        /// Only the user name decides emptiness; the server fields are not checked.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(user);
        }
    }
}
