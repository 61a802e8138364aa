/*
 * Connects the system settings panel's toggles, slider and buttons to SystemConfigLogic in both
 * directions. Awake looks up the controls and registers NGUI change and click handlers. It also
 * builds index-ordered lists for the quality, aux bot and numbered option toggles. User changes go
 * out through the private handlers as indices or values. SystemConfigLogic pushes state back
 * through the public Select and Set methods, which address controls by those same indices.
 */
using System;
using System.Collections.Generic;
using Engine.UI;
using Data;
using Game.GameLogic;
using UnityEngine;

namespace Game.UI
{
    public class SystemConfigDialog : Dialog
    {
        private UIToggle m_ToggleSound;
        private UIToggle m_ToggleMusic;
        private UIToggle m_ToggleHightQuality;
        private UIToggle m_ToggleMiddleQuality;
        private UIToggle m_ToggleLowQuality;
        /// <summary>
        /// Ordered low, middle, high, so each toggle's list index equals the quality level the
        /// handlers send (0 to 2). This lets SelectQuality index the list directly.
        /// </summary>
        private List<UIToggle> m_QualityList;
        private UIButton m_GmButton;
        private UIButton m_ExitGameButton;
        private UIButton m_ExchangeRoleButton;
        private UISlider m_LockPlayerNumSlider;
        private UILabel m_LockPlayerLabel;
        /// <summary>
        /// Kept parallel to m_CloseNearbyPlayerToggleList: both lists gain an entry in the same
        /// loop step, so index i names the same option in each.
        /// </summary>
        private List<UILabel> m_ToggleOptionLabelList;
        private List<UIToggle> m_CloseNearbyPlayerToggleList;
        /// <summary>
        /// Holds only the AuxBot toggles that were found, in name order. A toggle's list index is
        /// the bot type sent to SystemConfigLogic.
        /// </summary>
        private List<UIToggle> m_ToggleAuxBotList;
        private UIToggle m_ToggleAuxBotUseGodWeapon;

        protected override void Awake()
        {
            base.Awake();
            m_ToggleSound = GetChild<UIToggle>("Sound");
            m_ToggleMusic = GetChild<UIToggle>("BreakgroundMusic");
            m_ToggleHightQuality = GetChild<UIToggle>("ScreenHigh");
            m_ToggleMiddleQuality = GetChild<UIToggle>("ScreenMiddle");
            m_ToggleLowQuality = GetChild<UIToggle>("ScreenLow");
            m_GmButton = GetChild<UIButton>("CustomerServiceButton");
            m_ExchangeRoleButton = GetChild<UIButton>("ExchangeRoleButton");
            m_ExitGameButton = GetChild<UIButton>("LoginAgainButton");
            m_LockPlayerNumSlider = GetChild<UISlider>("LimitPeopleNum");
            m_LockPlayerLabel = GetChild<UILabel>("LimitPeopleLable");
            m_CloseNearbyPlayerToggleList = new List<UIToggle>();

            m_ToggleOptionLabelList = new List<UILabel>();

            m_ToggleAuxBotList = new List<UIToggle>();

            m_QualityList = new List<UIToggle>();
            m_QualityList.Add(m_ToggleLowQuality);
            m_QualityList.Add(m_ToggleMiddleQuality);
            m_QualityList.Add(m_ToggleHightQuality);

            // Looks up AuxBot1 to AuxBot3 as optional children and skips any that are missing. A
            // gap shifts later indices down: without AuxBot1, AuxBot2 becomes type 0.
            for (int index = 0; index < 3; ++index)
            {
                var aux = GetChild<UIToggle>("AuxBot" + (index + 1), false);
                if (aux)
                {
                    EventDelegate.Add(aux.onChange, SeAuxBotType);

                    m_ToggleAuxBotList.Add(aux);
                }
            }

            // Optional child; when it is absent, no god-weapon handler is registered and
            // SelectGodWeapon does nothing.
            m_ToggleAuxBotUseGodWeapon = GetChild<UIToggle>("UseGodWeapon", false);

            if (null != m_ToggleAuxBotUseGodWeapon)
            {
                EventDelegate.Add(m_ToggleAuxBotUseGodWeapon.onChange, OnTriggerUseGodWeaponStatus);
            }

            // Scans SystemSettingOption1 to SystemSettingOption12. An option without a toggle is
            // skipped together with its label, so list indices close up over gaps, as with the aux
            // bots.
            for (int index = 0; index < 12; ++index)
            {
                UIToggle toggle = GetChild<UIToggle>("DetailPanel/SystemSettingOption" + (index + 1),true);
                UILabel label = GetChild<UILabel>("DetailPanel/SystemSettingOption" + (index + 1) + "/Label",true);
                // The label is looked up before this check but is stored only when its toggle
                // exists, which keeps the two lists aligned.
                if(null == toggle)
                {
                    continue;
                }

                EventDelegate.Add(toggle.onChange, OnClickOptionButton);
                m_CloseNearbyPlayerToggleList.Add(toggle);
                m_ToggleOptionLabelList.Add(label);
            }

            if (null != m_LockPlayerNumSlider)
            {
                EventDelegate.Add(m_LockPlayerNumSlider.onChange, OnTriggerLockPlayerNumSlider);
            }

            if (null != m_GmButton)
            {
                EventDelegate.Add(m_GmButton.onClick, OnTriggerGMButton);
            }

            if (null != m_ExchangeRoleButton)
            {
                EventDelegate.Add(m_ExchangeRoleButton.onClick, OnTriggerExchangeRole);
            }

            if (null != m_ExitGameButton)
            {
                EventDelegate.Add(m_ExitGameButton.onClick, OnTriggerReLogin);
            }

            if (null != m_ToggleSound)
            {
                EventDelegate.Add(m_ToggleSound.onChange, OnTriggerToggleSound);
            }

            if (null != m_ToggleMusic)
            {
                EventDelegate.Add(m_ToggleMusic.onChange, OnTriggerToggleMusic);
            }

            if (null != m_ToggleHightQuality)
            {
                EventDelegate.Add(m_ToggleHightQuality.onChange, OnTriggerHightQuality);
            }

            if (null != m_ToggleMiddleQuality)
            {
                EventDelegate.Add(m_ToggleMiddleQuality.onChange, OnTriggerMiddleQuality);
            }

            if (null != m_ToggleLowQuality)
            {
                EventDelegate.Add(m_ToggleLowQuality.onChange, OnTriggerLowQuality);
            }
        }

        //使用神兵态机器人状态
        private void OnTriggerUseGodWeaponStatus()
        {
            // Sends the toggle's current state on every change, whether it is being checked or
            // unchecked.
            SystemConfigLogic.Instance().SetAuxbotUseGodWeapon(m_ToggleAuxBotUseGodWeapon.value);
        }

        //设置机器人类型
        private void SeAuxBotType()
        {
            // UIToggle.current is the toggle raising onChange, which lets this one handler serve
            // every aux bot toggle.
            var toggle = UIToggle.current;
            int index = m_ToggleAuxBotList.IndexOf(toggle);

            // A toggle not in the list reports nothing.
            if (-1 == index)
            {
                return;
            }

            // onChange fires both on checking and on unchecking. Only the toggle being switched on
            // reports its index, so an unchecking toggle sends nothing.
            if(!toggle.value)
            {
                return;
            }

            SystemConfigLogic.Instance().SetAuxBotType(index);
        }

        public void SelectGodWeapon(bool select)
        {
            if (null != m_ToggleAuxBotUseGodWeapon)
            {
                m_ToggleAuxBotUseGodWeapon.value = select;
            }
        }

        /// <summary>
        /// Checks the toggle at position type and clears every other one. A type outside the list's
        /// range, such as -1 or 3, leaves every aux bot toggle unchecked.
        /// </summary>
        public void SelectAuxBotType(int type)
        {
            for (int index = 0; index < 3; ++index)
            {
                if (null != m_ToggleAuxBotList && m_ToggleAuxBotList.Count > index)
                {
                    m_ToggleAuxBotList[index].value = (index == type);
                }
            }
        }

        public void SelectSound(bool bSelect)
        {
            if(null != m_ToggleSound)
            {
                m_ToggleSound.value = bSelect;
            }
        }

        public void SelectMusic(bool bSelect)
        {
            if(null != m_ToggleMusic)
            {
                m_ToggleMusic.value = bSelect;
            }
        }

        /// <summary>
        /// quality is a list index (0 low, 1 middle, 2 high). Values at or past the list length are
        /// ignored.
        /// </summary>
        public void SelectQuality(int quality, bool bSelect)
        {
            if(quality >= m_QualityList.Count)
            {
                return;
            }

            m_QualityList[quality].value = bSelect;
        }

        /// <summary>
        /// index follows the compacted option order built in Awake, not the number in the child's
        /// name.
        /// </summary>
        public void SetOptionText(int index, string sText)
        {
            if(index >= m_ToggleOptionLabelList.Count)
            {
                return ;
            }

            m_ToggleOptionLabelList[index].text = sText;
        }

        /// <summary>
        /// Turns the toggle component on or off rather than hiding it. Indices past the list end
        /// are ignored.
        /// </summary>
        public void EnableOption(int index, bool bEnable)
        {
            if(index >= m_CloseNearbyPlayerToggleList.Count)
            {
                return ;
            }

            m_CloseNearbyPlayerToggleList[index].enabled = bEnable;
        }

        public void SelectOption(int index, bool bSelect)
        {
            UIToggle toggle = GetToggleOptionByIndex(index);
            if(null == toggle)
            {
                return;
            }

            toggle.value = bSelect;
        }

        /// <summary>
        /// Returns null for an index at or past the end of the option list, which makes
        /// SelectOption do nothing.
        /// </summary>
        private UIToggle GetToggleOptionByIndex(int index)
        {
            if(index >= m_CloseNearbyPlayerToggleList.Count)
            {
                return null;
            }

            return m_CloseNearbyPlayerToggleList[index];
        }

        /// <summary>
        /// Unlike the aux bot handler, this reports both checked and unchecked states, passing the
        /// option's list index with its new value.
        /// </summary>
        private void OnClickOptionButton()
        {
            UIToggle toggle = UIToggle.current;
            int index = m_CloseNearbyPlayerToggleList.IndexOf(toggle);
            if(-1 == index)
            {
                return;
            }

            SystemConfigLogic.Instance().OnSystemSetingConfigChange(index, toggle.value);
        }

        private void OnTriggerLockPlayerNumSlider()
        {
            // Passes the slider's 0 to 1 value unchanged.
            SystemConfigLogic.Instance().OnPlayerBarChange(m_LockPlayerNumSlider.value);
        }

        /// <summary>
        /// percent uses the same 0 to 1 range that the slider reports through
        /// OnTriggerLockPlayerNumSlider.
        /// </summary>
        public void SetLimitPlayerBar(float percent)
        {
            if(null != m_LockPlayerNumSlider)
            {
                m_LockPlayerNumSlider.value = percent;
            }
        }

        /// <summary>
        /// The count arrives as ready-made text and is shown as given.
        /// </summary>
        public void SetLimitPlayerCount(string sCount)
        {
            if(null != m_LockPlayerLabel)
            {
                m_LockPlayerLabel.text = sCount;
            }
        }

        private void OnTriggerLowQuality()
        {
            // Only the quality toggle being switched on reports. A change from low to high
            // therefore sends SetSystemConfigQuality(2) alone, with no call for the low toggle
            // turning off.
            if (m_ToggleLowQuality.value)
            {
                SystemConfigLogic.Instance().SetSystemConfigQuality(0);
            }
        }

        private void OnTriggerMiddleQuality()
        {
            if (m_ToggleMiddleQuality.value)
            {
                SystemConfigLogic.Instance().SetSystemConfigQuality(1);
            }
        }

        private void OnTriggerHightQuality()
        {
            if (m_ToggleHightQuality.value)
            {
                SystemConfigLogic.Instance().SetSystemConfigQuality(2);
            }
        }

        private void OnTriggerToggleMusic()
        {
            SystemConfigLogic.Instance().SetBackgroundMusic(m_ToggleMusic.value);
        }

        private void OnTriggerToggleSound()
        {
            SystemConfigLogic.Instance().SetSound(m_ToggleSound.value);
        }

        private void OnTriggerGMButton()
        {
            SystemConfigLogic.Instance().OnTriggerGMButton();
        }

        private void OnTriggerExchangeRole()
        {
            SystemConfigLogic.Instance().OnTriggerExchangeRole();
        }

        private void OnTriggerReLogin()
        {
            // The LoginAgainButton is wired to this handler, which forwards to OnTriggerGameExit.
            SystemConfigLogic.Instance().OnTriggerGameExit();
        }
    }
}
