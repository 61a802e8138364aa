/*
 * Shared form for the sign-in, PinlessTel and reset-password pages. It holds phone number,
 * verification code and password inputs, a code-request button with a countdown, and a return
 * button, all bound in Awake. Subclasses override OnGainAuthCodeBtn to request a code with their
 * own prompt type, and they may override OnTriggerReturnBtn. Outside code reads the fields through
 * the getters and fills them through the setters. It also drives the request button and countdown
 * through SetGainAutnCodeEnabled and SetAutoCodeCD.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

/// <summary>
/// 注册的基类
/// </summary>

namespace Game.UI
{
    public class SignInBasePage : UIPage
    {
        private UIInput m_TelNumberInput; // 手机号输入框
        private UIInput m_AuthCodeInput; // 验证码输入框
        private UIInput m_PasswordInput; // 密码
        private UIButton m_GainAuthCodeBtn; // 获取验证码
        private UIButton m_ReturnBtn; // 返回
        private UILabel m_UITimerLable; // 获取验证码倒计时
        private Engine.UI.UIDigitCountDown m_UIDigitCountDown; // 时间显示

        protected override void Awake()
        {
            base.Awake();

            m_TelNumberInput = GetChild<UIInput>("TelNumberInput", true);
            m_AuthCodeInput = GetChild<UIInput>("AuthCodeInput", true);
            m_PasswordInput = GetChild<UIInput>("PasswordInput", true);
            // The countdown component is added to the RemainTime child, while the label bound next
            // sits under the request button.
            m_UIDigitCountDown = AddComponentToChild<UIDigitCountDown>("RemainTime", true);
            m_UITimerLable = GetChild<UILabel>("GainAuthCodeBtn/Label", true);

            m_ReturnBtn = GetChild<UIButton>("ReturnBtn", true);
            if (m_ReturnBtn != null)
            {
                // The delegate calls the virtual method, so a subclass's override is the code that
                // actually runs.
                EventDelegate.Add(m_ReturnBtn.onClick, OnTriggerReturnBtn);
            }

            m_GainAuthCodeBtn = GetChild<UIButton>("GainAuthCodeBtn", true);
            if (m_GainAuthCodeBtn != null)
            {
                // The base handler is empty, so on a page that does not override OnGainAuthCodeBtn
                // the code button does nothing.
                EventDelegate.Add(m_GainAuthCodeBtn.onClick, OnGainAuthCodeBtn);
            }
        }

        /// <summary>
        /// Default return path to the login page; PinlessTelPage replaces it with closing the whole
        /// official login.
        /// </summary>
        protected virtual void OnTriggerReturnBtn()
        {
            OfficialLoginLogic.Instance().SetCurPage((int)EPageRender.LoginPage);
        }

        // 获取验证码
        protected virtual void OnGainAuthCodeBtn()
        {
            
        }

        public string GetAccountInput()
        {
            if (m_TelNumberInput != null)
            {
                return m_TelNumberInput.value;
            }
            // A null result means the input is missing, while an empty string means the field
            // exists but is blank.
            return null;
        }

        public string GetAuthCode()
        {
            if (m_AuthCodeInput != null)
            {
                return m_AuthCodeInput.value;
            }
            return null;
        }
        
        public string GetPassword()
        {
            if (m_PasswordInput != null)
            {
                return m_PasswordInput.value;
            }
            return null;
        }
        
        public void SetGainAutnCodeEnabled(bool enabled)
        {
            if (m_GainAuthCodeBtn != null)
            {
                // Disabling the button also hides its label and enabling it shows the label again,
                // so the two always change together.
                m_GainAuthCodeBtn.isEnabled = enabled;
            }

            if (m_UITimerLable != null)
            {
                m_UITimerLable.isVisible = enabled;
            }
        }

        public void SetAutoCodeCD(int time)
        {
            if (m_UIDigitCountDown!=null)
            {
                // The time is handed to UIDigitCountDown unchanged, so it is in whatever unit that
                // component expects.
                m_UIDigitCountDown.SetRemainTime(time);
            }
        }

        // 设置验证码
        public void SetAuthCode(string m_strCode)
        {
            if (m_AuthCodeInput!=null)
            {
                m_AuthCodeInput.value = m_strCode;
            }
        }

        // 设置密码
        public void SetPassword(string password)
        {
            if (m_PasswordInput != null)
            {
                m_PasswordInput.value = password;
            }
        }

        // 设置账号输入框
        public void SetTelNumber(string telNum)
        {
            if (m_TelNumberInput != null)
            {
                m_TelNumberInput.value = telNum;
            }
        }
    }
}
