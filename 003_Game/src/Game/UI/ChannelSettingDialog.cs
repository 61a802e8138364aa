/*
 * Shows one toggle per chat channel and one per voice channel, up to seven of each, and reports
 * each change to ChatLogic together with a mask from s_bitFlag. A toggle's position in
 * m_chanelList or m_voiceList chooses its mask, so the i-th toggle found uses s_bitFlag[i].
 * SetCurChannelFlag and SetAutoPlayFlag work the other way, setting each toggle from a packed flag
 * word. They read s_bitFlag, which holds zeros until Awake fills it. Two auto-play toggles and a
 * background button also report to ChatLogic.
 */
using ProtoTable;
using System.Collections.Generic;
using Engine.Utility;

namespace Game.UI
{
    public class ChannelSettingDialog : Dialog
    {
        const int s_maxChatTabCount = 7;

        UIButton m_button;
        List<UIToggle> m_chanelList;
        List<UIToggle> m_voiceList;
        UIToggle m_autoPlayOn4G;
        UIToggle m_autoPlayOnWifi;

        /// <summary>
        /// Maps a toggle's list index to the mask sent to ChatLogic and tested in the flag words;
        /// it is filled at the end of Awake.
        /// </summary>
        uint[] s_bitFlag = new uint[s_maxChatTabCount];

        protected override void Awake()
        {
            base.Awake();

            m_chanelList = new List<UIToggle>();
            m_voiceList = new List<UIToggle>();
            for (int i = 0; i < s_maxChatTabCount; i++)
            {
                UIToggle item = GetChild<UIToggle>("Channel" + (i + 1), false);
                if (item != null)
                {
                    EventDelegate.Add(item.onChange, OnChannelToggleChange);
                    // Toggles that are not found are skipped, so later toggles take lower indices
                    // and therefore other masks from s_bitFlag.
                    m_chanelList.Add(item);
                }

                item = GetChild<UIToggle>("Voice" + (i + 1), false);
                if (item != null)
                {
                    EventDelegate.Add(item.onChange, OnVoiceToggleChange);
                    m_voiceList.Add(item);
                }
            }

            m_autoPlayOn4G = GetChild<UIToggle>("AutoPlayOn4G", false);
            if (m_autoPlayOn4G != null)
            {
                EventDelegate.Add(m_autoPlayOn4G.onChange, OnAutoPlayOn4GToggleChange);
            }

            m_autoPlayOnWifi = GetChild<UIToggle>("AutoPlayOnWifi", false);
            if (m_autoPlayOnWifi != null)
            {
                EventDelegate.Add(m_autoPlayOnWifi.onChange, OnAutoPlayOnWifiToggleChange);
            }

            m_button = GetChild<UIButton>("Background", true);
            if (m_button != null)
            {
                EventDelegate.Add(m_button.onClick, OnClickBackground);
            }

            // The list index selects one of these fixed values; they are not in ascending order.
            s_bitFlag[0] = 1u;
            s_bitFlag[1] = 4096u;
            s_bitFlag[2] = 64u;
            s_bitFlag[3] = 512u;
            s_bitFlag[4] = 32u;
            s_bitFlag[5] = 128u;
            s_bitFlag[6] = 8u;
        }

        void OnClickBackground()
        {
            Game.GameLogic.ChatLogic.Instance().OnClickedChannelSettingDialog();
        }

        public void SetAutoPlayOnWifi(bool b)
        {
            m_autoPlayOnWifi.value = b;
        }

        public void SetAutoPlayOn4G(bool b)
        {
            m_autoPlayOn4G.value = b;
        }

        void OnChannelToggleChange()
        {
            // NGUI sets UIToggle.current to the toggle whose onChange is firing, so one handler
            // serves all seven channel toggles.
            UIToggle t = UIToggle.current;
            if (t == null)
            {
                return;
            }

            int index = m_chanelList.IndexOf(t);
            if (index == -1)
            {
                return;
            }

            uint flag = s_bitFlag[index];
            // Both checking and unchecking are reported, with t.value giving the new state.
            Game.GameLogic.ChatLogic.Instance().OnTriggerChannelFlag(flag, t.value);
        }

        void OnVoiceToggleChange()
        {
            UIToggle t = UIToggle.current;
            if (t == null)
            {
                return;
            }

            int index = m_voiceList.IndexOf(t);
            if (index == -1)
            {
                return;
            }

            uint flag = s_bitFlag[index];
            Game.GameLogic.ChatLogic.Instance().OnTriggerVoiceFlag(flag, t.value);
        }

        void OnAutoPlayOn4GToggleChange()
        {
            Game.GameLogic.ChatLogic.Instance().SetAutoPlayOn4G(m_autoPlayOn4G.value);
            // The new setting is stored first, and then ChatLogic.PreventChannelClickClose is
            // called.
            Game.GameLogic.ChatLogic.Instance().PreventChannelClickClose();
        }

        void OnAutoPlayOnWifiToggleChange()
        {
            Game.GameLogic.ChatLogic.Instance().SetAutoPlayOnWifi(m_autoPlayOnWifi.value);
            Game.GameLogic.ChatLogic.Instance().PreventChannelClickClose();
        }

        /// <summary>
        /// Sets toggle i on when BitHelper.CheckBit returns nonzero for s_bitFlag[i], and off
        /// otherwise. For example, a word built as s_bitFlag[0] | s_bitFlag[2] checks the first and
        /// third toggles only. A toggle whose value changes fires onChange, which reports back to
        /// ChatLogic.
        /// </summary>
        public void SetCurChannelFlag(uint channel_flag)
        {
            for (int i = 0; i < s_maxChatTabCount; i++)
            {
                if (BitHelper.CheckBit(channel_flag, s_bitFlag[i]) != 0)
                {
                    m_chanelList[i].value = true;
                }
                else
                {
                    m_chanelList[i].value = false;
                }
            }
        }

        /// <summary>
        /// Does the same as SetCurChannelFlag, but for the voice toggles and the auto-play word.
        /// </summary>
        public void SetAutoPlayFlag(uint play_flag)
        {
            for (int i = 0; i < s_maxChatTabCount; i++)
            {
                if (BitHelper.CheckBit(play_flag, s_bitFlag[i]) != 0)
                {
                    m_voiceList[i].value = true;
                }
                else
                {
                    m_voiceList[i].value = false;
                }
            }
        }
    }
}
