using UnityEngine;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// Quest page logic for the daily loop: pushes the loop values into the quest dialog's daily
    /// page while that dialog is shown and keeps a cached red-dot flag.
    /// </summary>
    public class DailyQuestLogic : LogicBase, ILoopQuestCoreListener
    {
        private static DailyQuestLogic s_instance = null;
        private Dialog m_dialog = null;
        private QuestDailyPage m_page = null;
        private bool m_showRedPoint = false;

        public static DailyQuestLogic Instance()
        {
            return s_instance ?? (s_instance = new DailyQuestLogic());
        }

        public override void Clear()
        {
            base.Clear();
            m_showRedPoint = false;
        }

        /// <summary>
        /// Pass null when the dialog goes away so the page reference is dropped with it.
        /// </summary>
        public void SetQuestDialog(QuestDialog dialog)
        {
            SetQuestPage(dialog, dialog == null ? null : dialog.DailyPage);
        }

        protected void SetQuestPage(Dialog dialog, QuestDailyPage page)
        {
            m_dialog = dialog;
            m_page = page;
            if (m_page != null)
            {
                // The page is shared with other quest kinds; its buttons go to this core.
                m_page.SetQuestType(GetCoreIndex());
                m_page.SetTransferDelegate(HandleClickTransfer);
            }
        }

        /// <summary>
        /// Index of this core in LoopQuestLogic, which the page buttons pass back.
        /// </summary>
        protected virtual int GetCoreIndex()
        {
            return LoopQuestLogic.QUEST_DAILY;
        }

        protected virtual string GetRule()
        {
            return GlobalStringData.DAILY_QUEST_RULE;
        }

        /// <summary>
        /// Called when the cached red dot flips.
        /// </summary>
        protected virtual void OnRedPointChange()
        {
            QuestLogic.Instance().UpdateQuestRedPoint();
        }

        private void HandleClickTransfer()
        {
            LoopQuestLogic.Instance().TransferQuest(GetQuestType());
        }

        public void RefreshRedPoint()
        {
            bool show = LoopQuestLogic.Instance().ShouldShowRedPoint(this);
            if (m_showRedPoint == show)
            {
                return;
            }
            m_showRedPoint = show;
            OnRedPointChange();
        }

        public bool IsShowRedPoint()
        {
            return m_showRedPoint;
        }

        public virtual bool PreCheckRedPoint()
        {
            return true;
        }

        public void UpdateRule()
        {
            if (CanUpdateUI() && m_page != null)
            {
                m_page.SetRule(GetRule());
            }
        }

        public void ShowTransferButton(bool show)
        {
            if (CanUpdateUI() && m_page != null)
            {
                m_page.ShowTransferButton(show);
            }
        }

        public void ClearPage()
        {
            if (CanUpdateUI() && m_page != null)
            {
                m_page.ClearPage();
            }
        }

        public void SetReward(int rewardIndex, UIAtlas atlas, string icon, string count, string quality, string qualityFX)
        {
            if (CanUpdateUI() && m_page != null)
            {
                m_page.SetReward(rewardIndex, atlas, icon, count, quality, qualityFX);
            }
        }

        public void SetQuestFinishCount(string value)
        {
            if (CanUpdateUI() && m_page != null)
            {
                m_page.SetQuestFinishCount(value);
            }
        }

        public void SetQuestCondition(string value)
        {
            if (CanUpdateUI() && m_page != null)
            {
                m_page.SetQuestCondition(value);
            }
        }

        public void SetQuestButtonText(string value)
        {
            if (CanUpdateUI() && m_page != null)
            {
                m_page.SetGoButtonText(value);
            }
        }

        public virtual ushort GetQuestType()
        {
            return QuestTemplate.YY_DAYLY_XIEZHU;
        }

        /// <summary>
        /// Page setters check this first, so calls made while the dialog is hidden or gone are
        /// dropped.
        /// </summary>
        public bool CanUpdateUI()
        {
            return m_dialog != null && m_dialog.IsShow();
        }

        public virtual bool IsFitQuest(QuestTemplate questTemplate)
        {
            return questTemplate.IsDailyLoop();
        }
    }
}
