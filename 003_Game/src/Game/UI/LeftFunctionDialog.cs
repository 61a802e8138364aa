using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// The main screen's left function buttons: the auto-battle and ride toggles and the rebirth
    /// button; AuxBotLogic drives them.
    /// </summary>
    public class LeftFunctionDialog : Dialog
    {
        UIToggle m_auxBot;
        UIToggle m_ride;
        UIButton m_reincarnate;
        bool m_settingAuxBot;

        protected override void Awake()
        {
            base.Awake();
            m_auxBot = GetChild<UIToggle>("AuxBot");
            m_ride = GetChild<UIToggle>("Ride");
            m_reincarnate = GetChild<UIButton>("Reincarnate");
            if (m_auxBot != null)
                EventDelegate.Add(m_auxBot.onChange, OnAuxBotChange);
            if (m_ride != null)
                EventDelegate.Add(m_ride.onChange, OnRideChange);
            if (m_reincarnate != null)
                EventDelegate.Add(m_reincarnate.onClick, OnReincarnateClick);
        }

        void OnAuxBotChange()
        {
            // A value set by the logic itself is not handed back to it.
            if (!m_settingAuxBot)
                AuxBotLogic.Instance().OnTriggerAuxBot(m_auxBot.value);
        }

        void OnRideChange()
        {
            AuxBotLogic.Instance().OnTriggerRide(m_ride.value);
        }

        void OnReincarnateClick()
        {
            RoleReincarnateLogic.Instance().OpenReincarnateDialog();
        }

        /// <summary>
        /// Flips the auto-battle toggle as a click would.
        /// </summary>
        public void ToggleAuxBot()
        {
            if (m_auxBot != null)
                m_auxBot.value = !m_auxBot.value;
        }

        public void SetAuxBot(bool open)
        {
            if (m_auxBot == null)
                return;
            m_settingAuxBot = true;
            m_auxBot.value = open;
            m_settingAuxBot = false;
        }

        public void SetRideCheck(bool ride)
        {
            if (m_ride != null)
                m_ride.value = ride;
        }

        public void ShowRide(bool show)
        {
            if (m_ride != null)
                m_ride.isVisible = show;
        }

        public void ShowRoleReincarnate(bool show)
        {
            if (m_reincarnate != null)
                m_reincarnate.isVisible = show;
        }
    }
}
