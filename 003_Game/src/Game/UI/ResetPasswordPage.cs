/*
 * Password-reset page built on the shared phone, code and password form. It adds a confirmation
 * password input, exposed through GetConfirmrPassword and SetConfirmPassword alongside the base
 * getters, and a reset button. The reset click and the code requests go to OfficialLoginLogic, and
 * the return button goes to the login page.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;


namespace Game.UI
{
    public class ResetPasswordPage : SignInBasePage
    {
        private UIInput m_CensorPasswordInput; // 密码确认输入框
        private UIButton m_ResetPasswordBtn; // 修改密码按钮
        private UIButton m_ReturnBtn; // 返回

        protected override void Awake()
        {
            base.Awake();

            m_CensorPasswordInput = GetChild<UIInput>("CensorPassword", true);

            m_ResetPasswordBtn = GetChild<UIButton>("ResetPassword", true);
            if (m_ResetPasswordBtn != null)
            {
                EventDelegate.Add(m_ResetPasswordBtn.onClick, OnTriggerResetPasswordBtn);
            }

            m_ReturnBtn = GetChild<UIButton>("ReturnBtn", true);
            if (m_ReturnBtn != null)
            {
                EventDelegate.Add(m_ReturnBtn.onClick, OnTriggerReturnBtn);
            }
        }

        // 重置密码
        private void OnTriggerResetPasswordBtn()
        {
            // The page does not compare the two password fields before handing over; it only
            // forwards the click.
            OfficialLoginLogic.Instance().ResetPasswordBtn();
        }

        // 返回按钮
        protected override void OnTriggerReturnBtn()
        {
            OfficialLoginLogic.Instance().SetCurPage((int)EPageRender.LoginPage);
        }

        public string GetConfirmrPassword()
        {
            if (m_CensorPasswordInput != null)
            {
                return m_CensorPasswordInput.value;
            }
            // Returns null, not an empty string, when the confirmation input is absent.
            return null;
        }

        public void SetConfirmPassword(string ConfirmPassword)
        {
            if (m_CensorPasswordInput != null)
            {
                m_CensorPasswordInput.value = ConfirmPassword;
            }
        }

        // 获取验证码
        protected override void OnGainAuthCodeBtn()
        {
            // Uses ResetPasswordAuthCode, which sets this request apart from the sign-in and
            // PinlessTel code requests.
            OfficialLoginLogic.Instance().OnGainAuthCode((int)EPromptType.ResetPasswordAuthCode);
        }
    }
}
