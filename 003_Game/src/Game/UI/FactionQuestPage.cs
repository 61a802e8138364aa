/*
 * Displays one loop quest on a page: finish count, name, rule, condition text, up to four reward
 * slots, and buttons for go, refresh, pay-to-finish and transfer. Awake looks up the child widgets
 * and attaches click handlers, and outside game logic then fills the page through the setter
 * methods. The go, refresh and pay clicks go to the LoopQuestLogic singleton with a fixed type
 * argument of 1. A reward click sends that slot's position to QuestLogic, and a transfer click
 * calls whatever delegate was last registered. Until Awake has found the widgets, the label
 * setters do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;
using Module;

namespace Game.UI
{
    public class FactionQuestPage : UIPage
    {
        private UILabel m_questFinishCount = null;
        private UILabel m_questName = null;
        private UILabel m_rule = null;
        private UILabel m_questCondition = null;
        private List<UIItemSlot> m_rewards = null;
        private UIButton m_questRefresh = null;
        private UIButton m_goButton = null;
        private UILabel m_goButtonLabel = null;
		private UIButton m_transferButton = null;

        private UIButton m_payAchieveBtn = null;

        protected override void Awake()
        {
            base.Awake();

            m_questFinishCount = GetChild<UILabel>("QuestFinishCount", true);

            m_payAchieveBtn = GetChild<UIButton>("PayAchieve", true);

            m_questName = GetChild<UILabel>("QuestName", true);

            m_rule = GetChild<UILabel>("Rule", true);

            m_questCondition = GetChild<UILabel>("QuestCondition", true);

            m_questRefresh = GetChild<UIButton>("QuestRefresh", true);

            m_goButton = GetChild<UIButton>("GoButton", true);
            m_goButtonLabel = GetChild<UILabel>("GoButton/Label", true);

            // Reward slots come from children Reward1 to Reward4 under QuestReward, and a missing
            // child is skipped. The list can therefore hold fewer than four slots, and the later
            // slots move down: if Reward2 is absent, Reward3 sits at index 1 for both SetReward
            // and the click index.
            m_rewards = new List<UIItemSlot>(4);
            {
                UIItemSlot slot;
                for (int i = 0; i < 4; i++)
                {
                    slot = AddComponentToChild<UIItemSlot>("QuestReward/Reward" + (i + 1), true);
                    if (slot != null)
                    {
                        // All slots share one handler, and OnTriggerReward works out which slot
                        // was clicked from UIItemSlot.current.
                        EventDelegate.Add(slot.onClick, this.OnTriggerReward);
                        m_rewards.Add(slot);
                    }
                }
            }
            if (m_payAchieveBtn != null)
            {
                EventDelegate.Add(m_payAchieveBtn.onClick, this.OnPayAchieveFinish);
            }
            if (m_goButton != null)
            {
                EventDelegate.Add(m_goButton.onClick, this.OnGo);
            }

            if (m_questRefresh != null)
            {
                EventDelegate.Add(m_questRefresh.onClick, this.OnRefresh);
            }

            // The transfer button may be absent, so every use of it checks for null first.
            m_transferButton = GetChild<UIButton>("QuestTransferButton", false);
            if (m_transferButton != null)
            {
                EventDelegate.Add(m_transferButton.onClick, OnTrrigerTransfer);
            }

        }

        /// <summary>
        /// Shows or hides the transfer button. If the button does not exist, nothing happens.
        /// </summary>
        public void ShowTransferButton(bool isShow)
        {
            if (m_transferButton != null)
            {
                m_transferButton.isVisible = isShow;
            }
        }

        public delegate void TransferDelegate();

        private TransferDelegate mTranferDelegate = null;

        /// <summary>
        /// Only one delegate is held, so each call replaces the previous one. Passing null makes
        /// transfer clicks do nothing.
        /// </summary>
        public void SetTransferDelgate(TransferDelegate transferDg)
        {
            mTranferDelegate = transferDg;
        }

        private void OnTrrigerTransfer()
        {
            if(mTranferDelegate != null)
            {
                mTranferDelegate();
            }
        }

        /// <summary>
        /// Turns the clicked slot into its position in m_rewards, the same index SetReward uses. A
        /// click from a slot not in this list gives -1 and is ignored.
        /// </summary>
        private void OnTriggerReward()
        {
            UIItemSlot currSlot = UIItemSlot.current;
            if (currSlot == null)
            {
                return;
            }
            int slotIdx = m_rewards.IndexOf(currSlot);
            if (slotIdx == -1)
            {
                return;
            }
            QuestLogic.Instance().OnTriggerQuestReward(slotIdx);
        }

        private void OnPayAchieveFinish()
        {
            // Sends the constant 1 as the type argument, where QuestDailyPage sends its stored
            // m_questType instead.
            LoopQuestLogic.Instance().RequestPayFinish(1);
        }

        private void OnRefresh()
        {
            LoopQuestLogic.Instance().RefreshQuest(1);
        }

        private void OnGo()
        {
            LoopQuestLogic.Instance().QuickGo(1);
        }

        public void SetGoButtonText(string text)
        {
            if (m_goButtonLabel != null)
            {
                m_goButtonLabel.text = text;
            }
        }

        public void SetQuestFinishCount(string data)
        {
            if (m_questFinishCount != null)
            {
                m_questFinishCount.text = data;
            }
        }

        public void SetQuestName(string text)
        {
            if (m_questName != null)
            {
                m_questName.text = text;
            }
        }

        public void SetRule(string data)
        {
            if(m_rule != null)
            {
                m_rule.text = data;
            }
        }

        public void SetQuestCondition(string data)
        {
            if (m_questCondition != null)
            {
                m_questCondition.text = data;
            }
        }

        /// <summary>
        /// An empty or null icon hides the slot and leaves its other contents untouched. For
        /// example, SetReward(2, atlas, "", ...) hides the third slot. Otherwise the slot is shown
        /// and its atlas, icon, count, quality and quality effect are set, with the atlas set
        /// before the icon.
        /// </summary>
        public void SetReward(int index, UIAtlas atlas, string icon, string count, string quality, string qualityFx)
        {
            UIItemSlot slot = GetReward(index);
            if (slot == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(icon))
            {
                slot.Visible = false;
                return;
            }
            slot.Visible = true;
            slot.SetAtlas(atlas);
            slot.SetIcon(icon);
            slot.SetCount(count);
            slot.SetQuality(quality);
            slot.SetQualityFX(qualityFx);
        }

        /// <summary>
        /// An index at or past the slot count logs an error and returns null, and SetReward then
        /// returns without changes. With four slots, index 4 takes this path.
        /// </summary>
        private UIItemSlot GetReward(int index)
        {
            if (index >= m_rewards.Count)
            {
                Log.Error("FactionQuestPage.GetReward index out of range:" + index);
                return null;
            }
            return m_rewards[index];
        }

        /// <summary>
        /// Hides every reward slot and empties the condition label. The name, rule, finish count
        /// and go-button labels keep their text.
        /// </summary>
        public void ClearPage()
        {
            foreach (UIItemSlot slot in m_rewards)
            {
                if (slot != null)
                {
                    slot.Visible = false;
                }
            }
            SetQuestCondition(string.Empty);
        }
    }
}
