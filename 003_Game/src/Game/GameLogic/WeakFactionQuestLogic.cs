/*
 * Drives the weak faction loop quest page inside the faction dialog on behalf of LoopQuestLogic.
 * SetQuestDialog binds or unbinds the page, and every update method writes to the page only while
 * the dialog is shown and a page is bound. The quest type follows the main player's faction level.
 * The red point flag is cached, so FactionLogic is told only when it changes.
 */
using UnityEngine;

namespace Game.GameLogic
{
    public class WeakFactionQuestLogic : LogicBase, ILoopQuestCoreListener
    {
        private static WeakFactionQuestLogic s_instance = null;
        private UI.FactionDialog m_dialog = null;
        private UI.QuestDailyPage m_page = null;
        private bool m_showRedPoint = false;
        
        public WeakFactionQuestLogic()
        {

        }
        
        public static WeakFactionQuestLogic Instance()
        {
            return s_instance ?? (s_instance = new WeakFactionQuestLogic());
        }

        /// <summary>
        /// Resetting the cached flag means the next refresh that yields true notifies FactionLogic
        /// again.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            m_showRedPoint = false;
        }
        /// <summary>
        /// Passing null unbinds the page, so later updates do nothing. For a non-null dialog, its
        /// page is set to quest type 4 and its transfer button is routed to HandleClickTransfer.
        /// </summary>
        public void SetQuestDialog(UI.FactionDialog dialog)
        {
            m_dialog = dialog;
            if (m_dialog != null)
            {
                m_page = m_dialog.WeakFactionQuestPage;
                m_page.SetQuestType(4);
                m_page.SetTransferDelegate(HandleClickTransfer);
                
            }
            else
            {
                m_page = null;
            }
        }
        /// <summary>
        /// Transfers the quest of the type GetQuestType gives at click time, so the type follows
        /// the faction level at that moment.
        /// </summary>
        private void HandleClickTransfer()
        {
            LoopQuestLogic.Instance().TransferQuest(GetQuestType());
        }
        /// <summary>
        /// Asks LoopQuestLogic whether the red point should show for this listener and passes the
        /// answer on.
        /// </summary>
        public void RefreshRedPoint()
        {
            bool showRedPoint = LoopQuestLogic.Instance().ShouldShowRedPoint(this);
            UpdateRedPoint(showRedPoint);
        }
        /// <summary>
        /// FactionLogic is notified only on a change, such as false to true, and not when the same
        /// value repeats.
        /// </summary>
        private void UpdateRedPoint(bool value)
        {
            if (m_showRedPoint == value)
            {
                return;
            }
            m_showRedPoint = value;
            FactionLogic.Instance().UpdateWeakFactionRedPoint();
        }
        public bool IsShowRedPoint()
        {
            return m_showRedPoint;
        }
        public void UpdateDailyQuestPageInfo()
        {
	        if ( null == m_dialog || !m_dialog.IsShow() )
		        return;
        }
        public void UpdateRule()
        {
            SetRule(Data.GlobalStringData.WEAK_FACTION_QUEST_RULE);
        }
        public void ShowTransferButton(bool show)
        {
            if (!CanUpdateUI())
            {
                return;
            }
            if (m_page != null)
            {
                m_page.ShowTransferButton(show);
            }
        }
        private void SetRule(string value)
        {
            if (!CanUpdateUI())
            {
                return;
            }
            if (m_page != null)
            {
                m_page.SetRule(value);
            }
        }
        public void ClearPage()
        {
            if (!CanUpdateUI())
            {
                return;
            }
            if (m_page != null)
            {
                m_page.ClearPage();
            }
        }
        /// <summary>
        /// Like the other page setters, this checks that the dialog is shown and that a page is
        /// bound before forwarding the values.
        /// </summary>
        public void SetReward(int exp, UIAtlas atlas, string itemIcon, string itemNum, string other, string question)
        {
	        if ( !CanUpdateUI() )
		        return;

            if (m_page != null)
            {
                m_page.SetReward(exp, atlas, itemIcon, itemNum, other, question);
            }
        }
        public void SetQuestFinishCount(string value)
        {
	        if ( !CanUpdateUI() )
		        return;

            if (m_page != null)
            {
                m_page.SetQuestFinishCount(value);
            }
        }
        public void SetQuestCondition(string value)
        {
	        if ( !CanUpdateUI() )
		        return;

            if (m_page != null)
            {
                m_page.SetQuestCondition(value);
            }
        }
        public void SetQuestButtonText(string value)
        {
	        if ( !CanUpdateUI() )
		        return;

            if (m_page != null)
            {
                m_page.SetGoButtonText(value);
            }
        }
        /// <summary>
        /// A faction level above 0 gives type 19; level 0 gives type 20.
        /// </summary>
        public ushort GetQuestType()
        {
            ushort type;
            if (World.AoI.MainPlayer.Instance().GetFactionLevel() > 0)
            {
	          type = 19;
            }
            else
            {
                type = 20;
            }
	        return type;
        }
        public bool CanUpdateUI()
        {
	        return null != m_dialog && m_dialog.IsShow();
        }
        public bool IsFitQuest(Data.QuestTemplate questTemplate)
        {
            return questTemplate.IsWeakFactionLoop();
        }
        /// <summary>
        /// Returns false when the player has no faction level or the faction manager does not
        /// report a weak faction; it returns true only when both conditions hold.
        /// </summary>
        public bool PreCheckRedPoint()
        {
	        if ( World.AoI.MainPlayer.Instance().GetFactionLevel() == 0 )
	        {
		        return false;
	        }

	        if ( ! World.WorldSingleton<World.FactionManager>.Instance().IsWeakFaction() )
	        {
		        return false;
	        }

	        return true;
        }
    }
}
