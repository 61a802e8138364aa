/*
 * Feeds the faction loop's values into the faction dialog's quest page and keeps a cached red-dot
 * flag for it. SetQuestDialog stores the dialog and its page and hooks the transfer button. Every
 * page setter then passes values through only while that dialog is shown, so values pushed while
 * it is hidden are lost. RefreshRedPoint asks LoopQuestLogic whether the dot should show and tells
 * FactionLogic only when the cached flag flips.
 */
using UnityEngine;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// Quest page logic for the faction loop: pushes the loop values into the faction dialog's
    /// quest page while that dialog is shown and keeps a cached red-dot flag.
    /// </summary>
    public class FactionQuestLogic : LogicBase, ILoopQuestCoreListener
    {
        /// <summary>
        /// Created on the first Instance call and kept from then on; Clear resets only the red-dot
        /// flag.
        /// </summary>
        private static FactionQuestLogic s_instance = null;
        private FactionDialog m_dialog = null;
        private FactionQuestPage m_page = null;
        /// <summary>
        /// Last answer of LoopQuestLogic.ShouldShowRedPoint, kept so FactionLogic hears only of
        /// changes.
        /// </summary>
        private bool m_showRedPoint = false;

        public static FactionQuestLogic Instance()
        {
            return s_instance ?? (s_instance = new FactionQuestLogic());
        }

        public override void Clear()
        {
            base.Clear();
            // Lowered without telling FactionLogic, so a later RefreshRedPoint that also finds no
            // dot sends no update.
            m_showRedPoint = false;
        }

        /// <summary>
        /// Pass null when the dialog goes away so the page reference is dropped with it.
        /// </summary>
        public void SetQuestDialog(FactionDialog dialog)
        {
            m_dialog = dialog;
            m_page = dialog == null ? null : dialog.QuestPage;
            if (m_page != null)
            {
                // The quest type is read when the button is clicked, not when it is hooked, so a
                // faction level change made in between is used.
                m_page.SetTransferDelgate(HandleClickTransfer);
            }
        }

        private void HandleClickTransfer()
        {
            LoopQuestLogic.Instance().TransferQuest(GetQuestType());
        }

        public void RefreshRedPoint()
        {
            // Example: cached false and the answer true sets the flag and refreshes FactionLogic;
            // a second true returns early.
            bool show = LoopQuestLogic.Instance().ShouldShowRedPoint(this);
            if (m_showRedPoint == show)
            {
                return;
            }
            m_showRedPoint = show;
            FactionLogic.Instance().UpdateQuestRedPoint();
        }

        public bool IsShowRedPoint()
        {
            return m_showRedPoint;
        }

        /// <summary>
        /// Only a player in a faction has faction quests.
        /// </summary>
        public bool PreCheckRedPoint()
        {
            return World.AoI.MainPlayer.Instance().GetFactionLevel() != 0;
        }

        public void UpdateRule()
        {
            if (CanUpdateUI() && m_page != null)
            {
                m_page.SetRule(GlobalStringData.FACTION_QUEST_RULE);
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

        /// <summary>
        /// The justice loop for a positive faction level, the evil loop otherwise.
        /// </summary>
        public ushort GetQuestType()
        {
            // A level of 0 also yields the evil loop; for example -2 gives evil and 3 gives
            // justice.
            return World.AoI.MainPlayer.Instance().GetFactionLevel() > 0 ? QuestTemplate.YY_DAYLY_JUSTICE : QuestTemplate.YY_DAYLY_EVIL;
        }

        public bool CanUpdateUI()
        {
            // This is true even when the dialog's QuestPage is null, which is why each setter also
            // checks m_page.
            return m_dialog != null && m_dialog.IsShow();
        }

        public bool IsFitQuest(QuestTemplate questTemplate)
        {
            // The daily core tests IsDailyLoop here instead, so each core picks out its own
            // templates.
            return questTemplate.IsFactionLoop();
        }
    }
}
