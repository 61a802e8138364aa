/*
 * Quick-login page that shows the last used account in a label filled through SetAccount. Its
 * login button only asks OfficialLoginLogic to close the official login; the page sends no
 * credentials itself. Its second button moves to the PinlessTel page.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;


/// <summary>
/// 快速登录界面(使用上次的账号登录)
/// </summary>
namespace Game.UI
{
    public class QuickLoginPage : UIPage
    {
        private UILabel m_AccountInfo; // 上次使用的账号信息
        private UIButton m_LoginBtn; // 快速登录按钮
        private UIButton m_OpenPasswordBtn; // 忘记密码按钮

        protected override void Awake()
        {
            base.Awake();
            m_AccountInfo = GetChild<UILabel>("AccountInfo", true);
            m_LoginBtn = GetChild<UIButton>("LoginBtn", true);
            if (m_LoginBtn != null)
            {
                EventDelegate.Add(m_LoginBtn.onClick, OnTriggerLoginBtn);
            }

            m_OpenPasswordBtn = GetChild<UIButton>("PinlessBtn", true);
            if (m_OpenPasswordBtn != null)
            {
                EventDelegate.Add(m_OpenPasswordBtn.onClick, OnTriggerPasswordBtn);
            }
        }

        // 关闭登录界面，使用上次登录的账号登录
        private void OnTriggerLoginBtn()
        {
            // No account data is passed from this page; what happens after the close is left to
            // OfficialLoginLogic.
            OfficialLoginLogic.Instance().CloseOfficialLogin();
        }

        // 跳转到忘记密码页面
        private void OnTriggerPasswordBtn()
        {
            // The field is named for the password, but it is bound to the "PinlessBtn" child, and
            // this handler leads to the PinlessTel page.
            OfficialLoginLogic.Instance().SetCurPage((int)EPageRender.PinlessTelPage);
        }

        public void SetAccount(string infoStr)
        {
            if (m_AccountInfo != null)
            {
                // Null-guarded, so a missing label makes this call a no-op.
                m_AccountInfo.text = infoStr;
            }
        }
    }
}
