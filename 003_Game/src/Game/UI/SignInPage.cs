/*
 * Registration page built on the shared form, adding a terms checkbox, a terms link and a register
 * button. Registration, code requests with SignInAuthCode, and opening the terms page all go
 * through OfficialLoginLogic, and the return button goes back to the login page. IsAgreeTreaty
 * lets the caller check the checkbox before registering.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;


namespace Game.UI
{
    public class SignInPage : SignInBasePage
    {
        private UIButton m_UserTreatyBtn; // 服务条款
        private UIToggle m_toggle; // 是否同意服务协议
        private UIButton m_ReturnBtn; // 返回
        private UIButton m_signInBtn; // 注册

        protected override void Awake()
        {
            base.Awake();
            m_toggle = GetChild<UIToggle>("AgreeTreaty", true);
            m_UserTreatyBtn = GetChild<UIButton>("UserTreaty", true);
            if (m_UserTreatyBtn != null)
            {
                EventDelegate.Add(m_UserTreatyBtn.onClick, OnTriggerUserTreatyBtn);
            }

            m_ReturnBtn = GetChild<UIButton>("ReturnBtn", true);
            if (m_ReturnBtn != null)
            {
                EventDelegate.Add(m_ReturnBtn.onClick, OnTriggerReturnBtn);
            }

            m_signInBtn = GetChild<UIButton>("SignInBtn", true);
            if (m_signInBtn != null)
            {
                EventDelegate.Add(m_signInBtn.onClick, OnTriggerSignInBtn);
            }
        }

        // 返回按钮
        protected override void OnTriggerReturnBtn()
        {
            OfficialLoginLogic.Instance().SetCurPage((int)EPageRender.LoginPage);
        }
       
        // 获取验证码
        protected override void OnGainAuthCodeBtn()
        {
            OfficialLoginLogic.Instance().OnGainAuthCode((int)EPromptType.SignInAuthCode);
        }

        // 点击确定按钮
        private void OnTriggerSignInBtn()
        {
            // No inputs are passed with the call; they stay on the page, to be read through the
            // getters and IsAgreeTreaty.
            OfficialLoginLogic.Instance().OnSignInBtn();
        }

        // 显示服务条款页面
        public void OnTriggerUserTreatyBtn()
        {
            // Shows the terms page on top of this one, because ShowPage keeps the current page
            // visible for the terms index.
            OfficialLoginLogic.Instance().SetCurPage((int)EPageRender.TreatyPage);
        }

        public bool IsAgreeTreaty()
        {
            if (m_toggle != null)
            {
                return m_toggle.value;
            }
            // A missing checkbox counts as not agreed, so the terms are unaccepted by default.
            return false;
        }
    }
}
