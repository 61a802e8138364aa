/*
 * Drives the entry login panel. Awake binds the account, server, version, credits, notification
 * and logo widgets, hooks up the button clicks, and then calls UpdateBtnByPlatform. That call
 * chooses between the typed-account row and the SDK switch-account button, based on
 * ExtSDK.User().UseInternalAccount(). Outside code fills the panel through SetAccountInfo and
 * SetCurrentServer, and the click handlers hand control to LoginLogic, StaffList,
 * LoginNotification or the SDK user object. The login and switch-account handlers repeat the same
 * UseInternalAccount check, so what a click does matches the controls that are shown.
 */
using UnityEngine;
using Engine.UI;
using Engine.Utility;
using Game.External;
using Game.GameLogic;

namespace Game.UI
{
    // 登录面板
    public class LoginDialog : Dialog
    {
        // 按钮
        private UIButton m_LoginBtn; // 登录按钮
        private UIInput m_AccountInput; // 账号输入框
        private UILabel m_CurrentServerName; // 当前服务器名称
        private UIButton m_ChangeServerBtn; // 更换服务器按钮
        /// <summary>
        /// Filled once in Awake with GameConfig.VERSION; nothing else in this class writes to it.
        /// </summary>
        private UILabel m_versionLbl;

        // 另一个dialog的内容
        private UIButton m_CreditLabel;  // 游戏反馈按钮
        private UIButton m_SwitchAccount; // 切换账号按钮
        private GameObject m_SelAccount; // 账号
        private UIButton m_NotificationBtn; // 弹出提示面板
		private UISprite m_LogoSprite; // logo图片

		protected override void Awake()
        {
            base.Awake();
            m_LoginBtn = GetChild<UIButton>("LoginButton", true);

            m_SelAccount = GetChildObject("Account", true);
            // 默认账号
            m_AccountInput = GetChild<UIInput>("Account/AccountInput", true);

            // 当前服务器名称
            m_CurrentServerName = GetChild<UILabel>("Server/CurrentServer", true);
            // 更换服务器按钮
            m_ChangeServerBtn = GetChild<UIButton>("Server/ChangeServerBtn",true);

            // 套用另一个dialog
            m_versionLbl = GetChild<UILabel>("Version", true);

            m_CreditLabel = GetChild<UIButton>("CreditLabel", true);
            m_SwitchAccount = GetChild<UIButton>("SwitchAccount", true);
            m_NotificationBtn = GetChild<UIButton>("Notification", true);
			m_LogoSprite = GetChild<UISprite>("Logo", true);

            // Any child lookup may return null, so each wiring step is guarded, and a prefab that
            // lacks an element just leaves that feature off.
            if (m_versionLbl!=null)
            {
                m_versionLbl.text = GameConfig.VERSION;
            }

            if (m_LoginBtn != null)
            {
                EventDelegate.Add(m_LoginBtn.onClick, OnTriggerLogin);
            }

            if (m_ChangeServerBtn != null)
            {
                EventDelegate.Add(m_ChangeServerBtn.onClick, OnTriggerChangeServer);
            }

            if (m_CreditLabel != null)
            {
                EventDelegate.Add(m_CreditLabel.onClick, OnTriggerCreditLabel);
            }

            if (m_NotificationBtn != null)
            {
                EventDelegate.Add(m_NotificationBtn.onClick, OnTriggerNotification);
            }

			// 初始化部分平台的显示和隐藏功能
			UpdateBtnByPlatform();
        }

		/// <summary>
		/// 显示Logo组件
		/// </summary>
		/// <param name="show"></param>
		public void ShowLogo(bool show)
		{
			if (m_LogoSprite != null)
			{
				m_LogoSprite.isVisible = show;
			}
		}

		#region 根据平台初始化按钮
		/// <summary>
		/// Runs once from Awake after the widgets are bound. In internal-account mode the account
		/// row is shown and the switch button is hidden. In SDK mode the row is hidden, the switch
		/// button is visible only when the SDK reports logout support, and the button's click
		/// handler is attached only in this SDK branch.
		/// </summary>
		private void UpdateBtnByPlatform()
        {
            if (ExtSDK.User().UseInternalAccount())
            {
                // 内建用户系统
                m_SelAccount.SetActive(true);

				if (m_SwitchAccount != null)
				{
					m_SwitchAccount.gameObject.SetActive(false);
				}
            }
            else
            {
                // SDK用户系统
                m_SelAccount.SetActive(false);

				if (m_SwitchAccount != null)
				{
					m_SwitchAccount.gameObject.SetActive(ExtSDK.User().IsLogoutSupported());
				}

				// 切换账号
                if (m_SwitchAccount != null)
                {
                    EventDelegate.Add(m_SwitchAccount.onClick, OnTriggerSwitchAccount);
                }
            }
        }
        #endregion

        #region 公共属性
        // 设置账号信息
        public void SetAccountInfo(string text)
        {
            // Writes straight into the input with no null check, so it must only be called after
            // Awake has found "Account/AccountInput".
            m_AccountInput.value = text;
        }

        // 设置服务器名称 
        public void SetCurrentServer(string name)
        {
            // Same precondition as SetAccountInfo: the server label must have been found in Awake.
            m_CurrentServerName.text = name;
        }
        #endregion

        #region 事件

        private void OnTriggerCreditLabel()
        {
            StaffList.Instance().OpenStaffListDialog();
        }

        private void OnTriggerNotification()
        {
            LoginNotification.Instance().OpenNotificationDialog();            
        }

        /// <summary>
        /// 基于官方的登录流程
        /// </summary>
        private void OnTriggerLogin()
        {
            // In internal mode the typed account is trimmed (for example "  abc " becomes "abc")
            // and saved with the channel from the current AccountInfo, and then EnterGame runs at
            // once. In SDK mode the game is entered if the SDK already has a logged-in user;
            // otherwise an SDK login is started and nothing else happens here.
            if (ExtSDK.User().UseInternalAccount())
            {
                // 内建登录模式
                string account = m_AccountInput.value;
                AccountInfo accountInfo = LoginLogic.Instance().GetAccountInfo();
                LoginLogic.Instance().SaveLoginParam(account.Trim(),accountInfo.channel,string.Empty, "0");
                LoginLogic.Instance().EnterGame();
            }
            else
            {
                // SDK登录模式
                if (ExtSDK.User().IsLogined())
                {
                    // 已经登录
                    LoginLogic.Instance().EnterGame();
                }
                else
                {
                    // 没有登录
                    ExtSDK.User().login();
                }
            }
        }
        // 选择服务器
        private void OnTriggerChangeServer()
        {
            LoginLogic.Instance().SelectServer();
        }

        // 切换账号
        private void OnTriggerSwitchAccount()
        {
            // 内建登录模式
            if (ExtSDK.User().UseInternalAccount())
            {
                // Internal accounts have no SDK session to switch, so the click is ignored.
                return;
            }

            // A logged-in SDK user is logged out after the toolbar is hidden. With no user logged
            // in, the same click starts an SDK login instead.
            if (ExtSDK.User().IsLogined())
            {
                ExtSDK.User().hideToolBar();
                ExtSDK.User().logout();
			}
            else
            {
                ExtSDK.User().login();
            }
        }
        #endregion
    }
}
