/*
 * Invites the player when a world activity enters its entrance phase, at most once per time entry
 * and phase. The time entry's CalKey of type and effect value goes into m_invited. Leaving the
 * phase removes that key, so the next opening invites again. Invite loads the invite panel
 * asynchronously, then ShowInvite fills the dialog with the title and up to four rewards. OK opens
 * the entrance dialog for m_infoID, the most recent invite.
 */
using System.Collections.Generic;
using Data;
using Game.UI;
using World;

namespace Game.GameLogic
{
    /// <summary>
    /// Invites the player once to each game level activity when it opens its entrance; accepting
    /// opens the activity's entrance dialog.
    /// </summary>
    public class ActivityInviteLogic : LogicBase
    {
        private static ActivityInviteLogic s_instance = null;
        private ActivityInviteDialog m_dialog = null;
        private ushort m_infoID = 0;
        /// <summary>
        /// Time entries already invited to during their current entrance phase.
        /// </summary>
        private HashSet<uint> m_invited = new HashSet<uint>();

        public static ActivityInviteLogic Instance()
        {
            return s_instance ?? (s_instance = new ActivityInviteLogic());
        }

        public override void Clear()
        {
            base.Clear();
            // Forgets every invitation, so after Clear, CheckActivity invites again to activities
            // still in their entrance phase.
            m_invited.Clear();
        }

        /// <summary>
        /// Runs after the activity times arrive, for activities already open when the player joins.
        /// </summary>
        public void CheckActivity()
        {
            foreach (WorldActivityTimeInst inst in WorldSingleton<WorldActivityManager>.Instance().timeInsts.Values)
            {
                if (inst.IsEntrancePhase())
                {
                    Invite(inst);
                }
            }
        }

        public void OnWorldActivityPhaseChange(WorldActivityTimeInst inst, ushort phase)
        {
            if (inst.IsEntrancePhase())
            {
                Invite(inst);
            }
            else
            {
                // The same key Invite records, so this entry's next entrance phase invites again.
                m_invited.Remove(WorldActivityTimeInst.CalKey(inst.GetActivityType(), inst.GetEffectValue()));
            }
        }

        private void Invite(WorldActivityTimeInst inst)
        {
            ushort infoID = ActivityGameLevelLogic.Instance().GetUIActivityInfoID(inst.GetActivityType());
            // A type with no UI info (infoID 0) is rejected before anything is recorded. Otherwise
            // Add returns false for a key already invited. The key stays recorded even if the info
            // lookup below fails, so that entry is not retried until its phase ends.
            if (infoID == 0 || !m_invited.Add(WorldActivityTimeInst.CalKey(inst.GetActivityType(), inst.GetEffectValue())))
            {
                return;
            }
            ActivityInfoTemplate info = ActivityInfoData.Instance().GetActivityInfoTemplate(infoID);
            if (info == null)
            {
                return;
            }
            // Each new invite overwrites this, so OK opens the latest invited activity.
            m_infoID = infoID;
            // The dialog is shown only once the panel has fully loaded; info is captured for that
            // later call.
            UIAssets.LoadUIPanel(UIAssets.ACTIVITY_INVITE, progress => { if (progress >= 1.0f) ShowInvite(info); });
        }

        private void ShowInvite(ActivityInfoTemplate info)
        {
            if (m_dialog == null)
            {
                m_dialog = UIAssets.CreateDialog<ActivityInviteDialog>(UIAssets.ACTIVITY_INVITE, "ActivityInviteDialog");
                if (m_dialog == null)
                {
                    return;
                }
                AddDialog(m_dialog);
                m_dialog.disposeHandle += () => m_dialog = null;
            }
            m_dialog.Show();
            m_dialog.SetText(info.Title);
            m_dialog.SetOKCallback(OnAcceptInvite);
            m_dialog.RemoveAllReward();
            List<ushort> loot = info.GetLootItemID();
            // The dialog takes at most four rewards, in slots 0 to 3; extra loot is not shown.
            for (int i = 0; i < loot.Count && i < 4; ++i)
            {
                m_dialog.SetReward(i, loot[i], null, string.Empty);
            }
        }

        private void OnAcceptInvite()
        {
            ActivityLogic.Instance().OpenActivityEntranceDialog(m_infoID, true);
        }
    }
}
