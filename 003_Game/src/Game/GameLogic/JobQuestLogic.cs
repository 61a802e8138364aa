/*
 * Acts as the loop quest listener for job loop quests. LoopQuestLogic decides what to show and
 * calls the setters here, which forward to the job dialog's quest page only while that page exists
 * and the dialog is shown. The dialog and page references are set together by JobLogic when the
 * dialog opens and cleared when it is disposed. The red dot is recomputed through LoopQuestLogic
 * and reported back to JobLogic only when it changes; JobLogic then reads it through
 * IsShowRedPoint.
 */
using UnityEngine;

namespace Game.GameLogic
{
    /// <summary>
    /// Quest page logic for the job loop quests on the job dialog; it pushes values into the page
    /// only while the dialog is shown and keeps a cached red-dot flag for JobLogic.
    /// </summary>
    public class JobQuestLogic : LogicBase, ILoopQuestCoreListener
    {
        private static JobQuestLogic s_instance = null;
        private UI.JobDialog m_dialog = null;
        private UI.QuestDailyPage m_page = null;
        private bool m_showRedPoint = false;

        public static JobQuestLogic Instance()
        {
            return s_instance ?? (s_instance = new JobQuestLogic());
        }

        public override void Clear()
        {
            base.Clear();
            m_showRedPoint = false;
        }

        /// <summary>
        /// Pass null when the dialog goes away so the page reference is dropped with it.
        /// </summary>
        public void SetQuestDialog(UI.JobDialog dialog)
        {
            m_dialog = dialog;
            m_page = dialog != null ? dialog.QuestDailyPage : null;
            if (m_page != null)
            {
                // Each new dialog gets the quest type and the transfer button handler set on its
                // page.
                m_page.SetQuestType(LoopQuestLogic.QUEST_JOB);
                m_page.SetTransferDelegate(HandleClickTransfer);
            }
        }

        private void HandleClickTransfer()
        {
            LoopQuestLogic.Instance().TransferQuest(GetQuestType());
        }

        public void RefreshRedPoint()
        {
            bool showRedPoint = LoopQuestLogic.Instance().ShouldShowRedPoint(this);
            // An unchanged flag returns early, so JobLogic and the system button are only
            // refreshed on a real change.
            if (m_showRedPoint == showRedPoint)
            {
                return;
            }
            // The flag is stored before notifying, since JobLogic.UpdateJobRedPoint reads it back
            // through IsShowRedPoint.
            m_showRedPoint = showRedPoint;
            JobLogic.Instance().UpdateJobRedPoint();
        }

        public bool IsShowRedPoint()
        {
            return m_showRedPoint;
        }

        public void UpdateRule()
        {
            if (CanUpdateUI())
            {
                m_page.SetRule(Data.GlobalStringData.JOB_QUEST);
            }
        }

        public void ShowTransferButton(bool show)
        {
            if (CanUpdateUI())
            {
                m_page.ShowTransferButton(show);
            }
        }

        public void ClearPage()
        {
            if (CanUpdateUI())
            {
                m_page.ClearPage();
            }
        }

        public void SetReward(int index, UIAtlas atlas, string icon, string count, string quality, string qualityFX)
        {
            if (CanUpdateUI())
            {
                m_page.SetReward(index, atlas, icon, count, quality, qualityFX);
            }
        }

        public void SetQuestFinishCount(string value)
        {
            if (CanUpdateUI())
            {
                m_page.SetQuestFinishCount(value);
            }
        }

        public void SetQuestCondition(string value)
        {
            if (CanUpdateUI())
            {
                m_page.SetQuestCondition(value);
            }
        }

        public void SetQuestButtonText(string value)
        {
            if (CanUpdateUI())
            {
                m_page.SetGoButtonText(value);
            }
        }

        public ushort GetQuestType()
        {
            // This is QuestDisplayType.JOB, which the transfer button also passes to
            // LoopQuestLogic.
            return (ushort)TELNERIO.Common.QuestDef.QuestDisplayType.JOB;
        }

        public bool CanUpdateUI()
        {
            // m_page is only non-null while m_dialog is, since SetQuestDialog sets both from the
            // same argument.
            return m_page != null && m_dialog.IsShow();
        }

        public bool IsFitQuest(Data.QuestTemplate questTemplate)
        {
            // Quest templates are matched on IsJobLoop alone.
            return questTemplate.IsJobLoop();
        }

        /// <summary>
        /// Only a player with a job has job loop quests.
        /// </summary>
        public bool PreCheckRedPoint()
        {
            return World.AoI.MainPlayer.Instance().GetJob() != 0;
        }
    }
}
