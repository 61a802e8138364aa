/*
 * Holds the quest UI panels. QuestAcceptDialog is an NPC conversation window with a quest
 * description, four reward slots and an accept/submit button. QuestBasePage provides reward slots
 * and a transfer button to three tab pages: QuestAcceptPage, QuestCanAcceptPage and
 * QuestDailyPage. Game logic fills each panel through its setters, and button clicks go to the
 * QuestLogic or LoopQuestLogic singletons. A reward click is reported as the slot's list position,
 * the same index SetReward takes. Each subclass ClearPage calls the base first, which hides
 * rewards and the transfer button, then empties its own labels.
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
    /// <summary>
    /// Conversation window for accepting or handing in a quest. It shows the NPC portrait and name,
    /// the quest text, reward slots and one button whose label the caller sets.
    /// </summary>
    public class QuestAcceptDialog : Dialog
    {
        private UIImage m_npcIcon = null;
        private UILabel m_npcName = null;
        private UILabel m_questDesc = null;
        private List<UIItemSlot> m_rewards = null;
        private UIButton m_acceptButton = null;
        private UILabel m_acceptLabel = null;

        private GameObject m_npcAvatar = null;

        protected override void Awake()
        {
            base.Awake();

            m_npcIcon = AddComponentToChild<UIImage>("NPCIcon", true);
            m_npcName = GetChild<UILabel>("NPCName", true);
            m_questDesc = GetChild<UILabel>("QuestDesc", true);

            // Collects slots QuestReward1 to QuestReward4 and skips any that are missing. A
            // missing slot moves the later indices down by one for both SetReward and reward
            // clicks.
            m_rewards = new List<UIItemSlot>();
            {
                UIItemSlot slot;
                for (int i = 0; i < 4; i++)
                {
                    slot = AddComponentToChild<UIItemSlot>("QuestReward" + (i + 1), true);
                    if (slot != null)
                    {
                        EventDelegate.Add(slot.onClick, this.OnTriggerReward);
                        m_rewards.Add(slot);
                    }
                }
            }
            m_acceptButton = GetChild<UIButton>("AcceptButton", true);
            m_acceptLabel = GetChild<UILabel>("AcceptButton/Label", true);
            EventDelegate.Add(m_acceptButton.onClick, this.OnTriggerAnccept);
            m_npcAvatar = GetChildObject("NPCAvatar" , true);
        }

        public GameObject NpcAvatar
        {
            get { return m_npcAvatar; }
        }

        /// <summary>
        /// A single click handler covers both accepting and submitting, and QuestLogic decides
        /// which applies.
        /// </summary>
        private void OnTriggerAnccept()
        {
            QuestLogic.Instance().OnTriggerAcceptOrSubmit();
        }

        /// <summary>
        /// Clicks the accept button from code so the same onClick path runs as for a player click.
        /// Unity's bool conversion makes the check false both for null and for a destroyed button.
        /// </summary>
        public void ManualAcceptOrSumbit()
        {
            if(m_acceptButton)
                m_acceptButton.ManualTriggerClick();
        }

        public void SetAcceptButtonText(string text)
        {
            if(m_acceptLabel != null)
            {
                m_acceptLabel.text = text;
            }
        }

        public void SetQuestDesc(string data)
        {
            if (m_questDesc != null)
            {
                m_questDesc.text = data;
            }
        }

        public void SetNPCIcon(string iconName)
        {
            if (m_npcIcon != null)
            {
                m_npcIcon.SetTexture(iconName, 500);
            }
        }

        public void SetNPCName(string name)
        {
            if (m_npcName != null)
            {
                m_npcName.text = name;
            }
        }

        /// <summary>
        /// Finds which of this dialog's slots raised the click and sends its position to
        /// QuestLogic. A slot not in m_rewards is ignored.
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

        /// <summary>
        /// Shows a reward in the slot at the index, or hides that slot when the icon is null or
        /// empty. An index with no slot is logged by GetReward and changes nothing.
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
        /// Returns null before Awake has built the list. An index at or past the slot count is
        /// logged and also returns null.
        /// </summary>
        private UIItemSlot GetReward(int index)
        {
            if (m_rewards == null)
            {
                return null;
            }
            if (index >= m_rewards.Count)
            {
                Log.Error("QuestAcceptDialog.GetReward index out of range:"+index);
                return null;
            }
            return m_rewards[index];
        }
    }

    /// <summary>
    /// Tab page for an accepted quest. It adds a description, a trace button with a changeable
    /// label and a go button to the base reward slots.
    /// </summary>
    public class QuestAcceptPage : QuestBasePage
    {
        private UILabel m_questDesc = null;
        private UIButton m_traceButton = null;
        private UILabel m_traceLabel = null;

        private UIButton m_goButton = null;

        protected override void Awake()
        {
            base.Awake();

            m_questDesc = GetChild<UILabel>("QuestDesc", true);
            m_traceButton = GetChild<UIButton>("TraceButton", true);
            m_traceLabel = GetChild<UILabel>("TraceButton/Label", true);
            m_goButton = GetChild<UIButton>("GoButton", true);
            // Trace clicks go to QuestLogic.OnTriggerTrace and go clicks to
            // OnTriggerGotoQuestCondition. The page holds no quest state of its own.
            EventDelegate.Add(m_traceButton.onClick, this.OnTriggerTrace);
            EventDelegate.Add(m_goButton.onClick, this.OnTriggerGo);

        }
        private void OnTriggerTrace()
        {
            QuestLogic.Instance().OnTriggerTrace();
        }

        private void OnTriggerGo()
        {
            QuestLogic.Instance().OnTriggerGotoQuestCondition();
        }

        public void SetQuestDesc(string desc)
        {
            if(m_questDesc != null)
            {
                m_questDesc.text = desc;
            }
        }

        public void SetTraceText(string text)
        {
            if(m_traceLabel != null)
            {
                m_traceLabel.text = text;
            }
        }

        /// <summary>
        /// After the base hides rewards and the transfer button, this empties the description and
        /// resets the trace label to the default QUEST_TRACE string.
        /// </summary>
        public override void ClearPage()
        {
            base.ClearPage();
            if(m_questDesc != null)
            {
                m_questDesc.text = string.Empty;
            }
            SetTraceText(Data.GlobalStringData.QUEST_TRACE);
        }
    }

    /// <summary>
    /// Shared base for the quest tab pages: four reward slots that report clicks by index, and an
    /// optional transfer button that calls a registered delegate. QuestDialog keeps all its tabs as
    /// this type and calls ClearPage on them.
    /// </summary>
    public class QuestBasePage : UIPage
    {
        /// <summary>
        /// This delegate type is nested here and is a separate type from
        /// FactionQuestPage.TransferDelegate, even though both have the same shape.
        /// </summary>
        public delegate void TransferDelegate();
        private List<UIItemSlot> m_rewards = null;
        private UIButton m_transferButton = null;

        protected override void Awake()
        {
            base.Awake();
            m_rewards = new List<UIItemSlot>();
            {
                UIItemSlot slot;
                for (int i = 0; i < 4; i++)
                {
                    slot = AddComponentToChild<UIItemSlot>("QuestReward" + (i + 1), true);
                    if (slot != null)
                    {
                        // Slots start hidden, so only those later given an icon through SetReward
                        // appear.
                        slot.Visible = false;
                        EventDelegate.Add(slot.onClick, this.OnTriggerReward);
                        m_rewards.Add(slot);
                    }
                }
            }
            // The transfer button may be absent, so ShowTransferButton and clicks both check for
            // null.
            m_transferButton = GetChild<UIButton>("QuestTransferButton", false);
            if (m_transferButton != null)
            {
                EventDelegate.Add(m_transferButton.onClick, this.OnTrrigerTransfer);
            }

        }
        public void ShowTransferButton(bool isShow)
        {
            if(m_transferButton!=null)
            {
                m_transferButton.isVisible = isShow;
            }
        }

        private TransferDelegate mTranferDelegate = null;
        /// <summary>
        /// Stores one callback for transfer clicks and replaces any earlier one. With null, clicks
        /// do nothing.
        /// </summary>
        public void SetTransferDelegate(TransferDelegate transferDg)
        {
            mTranferDelegate = transferDg;
        }

        private void OnTrrigerTransfer()
        {
            if (mTranferDelegate != null)
            {
                mTranferDelegate();
            }
        }

        /// <summary>
        /// Turns the clicked slot into its index in m_rewards for QuestLogic.OnTriggerQuestReward.
        /// Clicks from slots outside this page give -1 and are dropped.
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

        /// <summary>
        /// A null or empty icon hides the slot. Otherwise the slot is shown and its atlas, icon,
        /// count, quality and quality effect are applied in that order. For example, SetReward(0,
        /// atlas, "x", "3", q, fx) fills the first slot.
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
        /// An index at or past the slot count is logged as an error and yields null, which
        /// SetReward treats as nothing to do.
        /// </summary>
        private UIItemSlot GetReward(int index)
        {
            if (index >= m_rewards.Count)
            {
                Log.Error("QuestBasePage.GetReward index out of range:" + index);
                return null;
            }
            return m_rewards[index];
        }

        /// <summary>
        /// Overrides call this first. It hides all rewards and also the transfer button, so callers
        /// that want the button must call ShowTransferButton(true) after clearing.
        /// </summary>
        public virtual void ClearPage()
        {
            if (m_rewards != null)
            {
                foreach (UIItemSlot slot in m_rewards)
                {
                    // No null check is needed here because Awake only adds slots that were found.
                    slot.Visible = false;
                }
            }

            ShowTransferButton(false);
        }
    }

    /// <summary>
    /// Tab page for a quest the player can still take. Its accept button asks QuestLogic to head to
    /// the NPC who gives the quest.
    /// </summary>
    public class QuestCanAcceptPage : QuestBasePage
    {
        private UILabel m_questDesc = null;
        private UIButton m_acceptButton = null;

        protected override void Awake()
        {
            base.Awake();

            m_questDesc = GetChild<UILabel>("QuestDesc", true);
            m_acceptButton = GetChild<UIButton>("AcceptButton", true);
            EventDelegate.Add(m_acceptButton.onClick, this.OnTriggerGo);
        }

        private void OnTriggerGo()
        {
            QuestLogic.Instance().OnTriggerGotoAcceptNPC();
        }

        public void SetQuestDesc(string desc)
        {
            if (m_questDesc != null)
            {
                m_questDesc.text = desc;
            }
        }

        /// <summary>
        /// Hides rewards and the transfer button through the base, then empties the description.
        /// </summary>
        public override void ClearPage()
        {
            base.ClearPage();
            if (m_questDesc != null)
            {
                m_questDesc.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Tab page for loop quests of a set type, with condition, finish count, rule, go-button label,
    /// and refresh, go and pay buttons. All three buttons send m_questType to LoopQuestLogic, so
    /// SetQuestType must be called before they send the intended type.
    /// </summary>
    public class QuestDailyPage : QuestBasePage
    {
        private UILabel m_questCondition = null;
        private UILabel m_rule = null;
        private UIButton m_refreshButton = null;
        private UIButton m_goButton = null;
        private UILabel m_goButtonLabel = null;
        private UIButton m_payButton = null;
        private UILabel m_questFinishCount = null;

        /// <summary>
        /// Starts at 0 and is cast to ushort on each click. For example, after SetQuestType(2) a
        /// refresh click calls RefreshQuest(2).
        /// </summary>
        private int m_questType = 0;

        private UIButton m_payFinishButton;

        protected override void Awake()
        {
            base.Awake();

            m_questCondition = GetChild<UILabel>("QuestCondition", true);
            m_questFinishCount = GetChild<UILabel>("QuestFinishCount", true);
            m_rule = GetChild<UILabel>("Rule", true);
            m_refreshButton = GetChild<UIButton>("RefreshButton", true);
            m_goButton = GetChild<UIButton>("GoButton", true);
            m_payButton = GetChild<UIButton>("PayButton", true);
            m_goButtonLabel = GetChild<UILabel>("GoButton/Label", true);
            EventDelegate.Add(m_refreshButton.onClick, this.OnTriggerRefresh);
            EventDelegate.Add(m_goButton.onClick, this.OnTriggerGo);
            EventDelegate.Add(m_payButton.onClick, this.OnTriggerPay);
        }

        public void SetQuestType(int questType)
        {
            m_questType = questType;
        }

        private void OnTriggerRefresh()
        {
            LoopQuestLogic.Instance().RefreshQuest((ushort)m_questType);
        }

        private void OnTriggerGo()
        {
            LoopQuestLogic.Instance().QuickGo((ushort)m_questType);
        }
        private void OnTriggerPay()
        {
            LoopQuestLogic.Instance().RequestPayFinish((ushort)m_questType);
        }

        public void SetQuestCondition(string desc)
        {
            if (m_questCondition != null)
            {
                m_questCondition.text = desc;
            }
        }

        public void SetQuestFinishCount(string data)
        {
            if (m_questFinishCount != null)
            {
                m_questFinishCount.text = data;
            }
        }

        public void SetGoButtonText(string text)
        {
            if (m_goButtonLabel != null)
            {
                m_goButtonLabel.text = text;
            }
        }

        /// <summary>
        /// Besides the base clearing, only the condition label is emptied. The finish count, rule
        /// and go label keep their text.
        /// </summary>
        public override void ClearPage()
        {
            base.ClearPage();
            if (m_questCondition != null)
            {
                m_questCondition.text = string.Empty;
            }
        }

        public void SetRule(string data)
        {
            if (m_rule != null)
            {
                m_rule.text = data;
            }
        }
    }
}
