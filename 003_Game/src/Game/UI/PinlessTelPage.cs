/*
 * A page built on the shared phone, code and password form that adds a terms checkbox, a terms
 * link and a confirm button, all routed to OfficialLoginLogic. It requests codes with the
 * PinlessTelAuthCode prompt type. Its return button closes the official login entirely instead of
 * going back to the login page.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class PinlessTelPage : SignInBasePage
    {
        private UIButton m_OpenPasswordBtn; // 修改密码
        private UIToggle m_Toggle; // 开关
        private UIButton m_UserTreatyBtn; // 用户服务协议

        protected override void Awake()
        {
            base.Awake();

            m_Toggle = GetChild<UIToggle>("Select", true);

            m_UserTreatyBtn = GetChild<UIButton>("UserTreaty", true);
            if (m_UserTreatyBtn != null)
            {
                EventDelegate.Add(m_UserTreatyBtn.onClick, OnTriggerUserTreatyBtn);
            }

            m_OpenPasswordBtn = GetChild<UIButton>("PinlessTelBtn", true);
            if (m_OpenPasswordBtn != null)
            {
                EventDelegate.Add(m_OpenPasswordBtn.onClick, OnTriggerPinlessBtn);
            }
        }

        protected override void OnGainAuthCodeBtn()
        {
            // Each page passes its own EPromptType value here; this argument is the only
            // difference between this request and the sign-in and reset requests.
            OfficialLoginLogic.Instance().OnGainAuthCode((int)EPromptType.PinlessTelAuthCode);
        }

        // 点击确定按钮
        public void OnTriggerPinlessBtn()
        {
            OfficialLoginLogic.Instance().PinlessTelBtn();
        }

        // 关闭按钮
        protected override void OnTriggerReturnBtn()
        {
            OfficialLoginLogic.Instance().CloseOfficialLogin();
        }

        // 服务条款
        private void OnTriggerUserTreatyBtn()
        {
            // Opens the terms page over this one, because ShowPage keeps the current page visible
            // when showing the terms page.
            OfficialLoginLogic.Instance().SetCurPage((int)EPageRender.TreatyPage);
        }

        // 是否服务协议
        public bool IsAgreeTreaty()
        {
            if (m_Toggle != null)
            {
                return m_Toggle.value;
            }
            // If the checkbox was not found, the terms count as not accepted.
            return false;
        }
    }
}
