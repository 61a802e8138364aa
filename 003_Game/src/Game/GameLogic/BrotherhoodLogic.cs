/*
 * A lazily created singleton built on SocialBaseLogic that gives the base class its
 * brotherhood-specific assets, texts, message IDs and apply checks, and registers itself as
 * BrotherhoodManager's listener when constructed. It also owns a member detail dialog.
 * OpenDetailDialog loads the panel asset, creates the dialog once, wires its open, close and
 * dispose handlers, then shows it. Opening the dialog rebuilds the member list from the manager's
 * dictionary. The manager's add, update and remove callbacks keep the list and the selected
 * member's details in step while the dialog is showing. Member invites are gated by a client-side
 * cap before a network request is sent.
 */
using Engine.Utility;
using Engine;
using Engine.Pool;
using UnityEngine;
using System.Collections.Generic;
using VFS;
using World;
using World.Item;
using Game.UI;
using Data;
using World.Social;
using TELNERIO.Proto.C2SS_Common;
using World.AoI;
using Module;
using Game.UI.Tip;

namespace Game.GameLogic
{
    public class BrotherhoodLogic : SocialBaseLogic
    {
        /// <summary>
        /// Filled on the first Instance() call through the ?? assignment, which has no locking.
        /// </summary>
        private static BrotherhoodLogic m_pkInstance;

        /// <summary>
        /// Created in OnPanelSyncLoadOver and set back to null by its dispose handler, so null
        /// means the next open must build the dialog again from the asset.
        /// </summary>
        private SocialDetailDialog m_pkBrotherhoodDetailDlg;
        /// <summary>
        /// Role ID of the member whose details are shown, where 0 means no selection. SetMemberSel
        /// compares against it to skip repeat work, and OnSocialInstUpdate refreshes details only
        /// for this ID.
        /// </summary>
        private ulong m_ulSelMemberID;
        
        public BrotherhoodLogic() 
        {
            // Registering in the constructor means manager events reach this logic from the first
            // Instance() call onward.
            BrotherhoodManager.Instance().SetListener(this);
        }

        public static BrotherhoodLogic Instance()
        {
            return m_pkInstance ?? (m_pkInstance = new BrotherhoodLogic());
        }

        public override void Clear()
        {
            base.Clear();
            // The base state is cleared before the manager's.
            BrotherhoodManager.Instance().Clear();
        }

        /// <summary>
        /// Deliberately empty here, whereas CoupleLogic opens the ring dialog from this trigger.
        /// </summary>
        public override void OnTriggerRank()
        {

        }

        public override void OnTriggerGameLevel()
        {
            OpenQuestDialog();
        }

        protected override string GetUIAsset()
        {
            return "BrotherhoodPanel.dat";
        }

        protected override ushort GetSocialType()
        {
            // CoupleLogic returns 1 for this override, so the value tells the two social kinds
            // apart in the base class.
            return 2;
        }

        protected override SocialInstManager GetSocialInstManager()
        {
            return BrotherhoodManager.Instance();
        }

        protected override string GetRule()
        {
            return GlobalStringData.BROTHORHOOD_RULE;
        }

        protected override string GetPassDayFormat()
        {
            return GlobalStringData.BROTHERHOOD_PASS_DAY;
        }

        protected override string GetSocialLevelFormat()
        {
            return GlobalStringData.BROTHERHOOD_LEVEL;
        }

        protected override string GetQuitText()
        {
            return GlobalStringData.QUIT_BROTHERHOOD;
        }

        protected override string GetCancelQuitText()
        {
            return GlobalStringData.CANCEL_QUIT_BROTHERHOOD;
        }

        protected override string GetEffectDialogName()
        {
            return "BrotherhoodEffectDialog";
        }

        protected override int GetRewardLimitProperty()
        {
            return 182;
        }

        protected override bool IsBrotherhood()
        {
            return true;
        }

        protected override int GetNotInAoISystemID()
        {
            return 9233;
        }

        protected override int GetTransferSystemID()
        {
            return 9252;
        }

        protected override string GetNPCLocation()
        {
            return GlobalStringData.BROTHERHOOD_NPC_POSITION;
        }

        protected override ushort GetNPCID()
        {
            return GlobalValueData.BROTHERHOOD_NPC;
        }

        public override void OnLeaveSocial ()
		{
			base.OnLeaveSocial ();
            // Once the base leave handling has run, asks LoopQuestLogic to drop all loop quests
            // for the fixed argument 18.
            LoopQuestLogic.Instance().RequestDropAllLoopQuest(18);
		}

        protected override bool PreCheckMyApply()
        {
            // Base checks run first, so if they fail the 9232 message for an existing brotherhood
            // is not shown.
            if (!base.PreCheckMyApply())
            {
                return false;
            }

            if (BrotherhoodManager.Instance().HasSocial())
            {
                ShowSystemInfo(9232, MainPlayer.Instance().GetName());
                return false;
            }

            return true;
        }
        protected override bool PreCheckApplyMember()
        {
            // A team of at least two is required, unlike the couple rule of exactly two. A solo
            // player has a count of 1 and gets message 9230.
            if (WorldSingleton<TeamDataManager>.Instance().GetTeamMemberCount() < 2)
            {
                ShowSystemInfo(9230);
                return false;
            }

            // The player must hold at least one of the configured wine item.
            if (BagManager.Instance().GetItemCountByTemplateID((uint)GlobalValueData.BROTHERHOOD_WINE) <= 0)
            {
                ShowSystemInfo(9234, MainPlayer.Instance().GetName());
                return false;
            }

            List<TeamMember> teamMembers = WorldSingleton<TeamDataManager>.Instance().TeamMemberList;
            foreach (var member in teamMembers)
            {
                // The player is skipped, and every other member must pass the base per-member
                // check. The first failure stops the loop.
                if (member.roleID == MainPlayer.Instance().GetRoleID())
                {
                    continue;
                }

                if (!PreCheckApplyMember(member))
                {
                    return false;
                }
            }

            return true;
        }

        public override void OnSocialInstAdd(SocialInst pkInst)
        {
            base.OnSocialInstAdd(pkInst);

            // Passing false appends a new row. AddMember returns early while the dialog is hidden,
            // and such members are picked up by UpdateAllMembersInfo on the next open.
            AddMember(pkInst, false);
        }

        public override void OnSocialInstUpdate(SocialInst pkInst)
        {
            // Only the selected member's details are refreshed; the list row itself is not
            // rebuilt.
            if (pkInst.roleID == m_ulSelMemberID)
            {
                UpdateMemberInfo(pkInst);
            }
        }
        
        public override void OnSocialInstRemove(ulong roleID, string roleName)
        {
            base.OnSocialInstRemove(roleID, roleName);

            // Changes are made only while the profile dialog is showing. A removed member who was
            // selected is deselected first, then their row is removed.
            if (IsShowProfileDialog())
            {
                if (m_ulSelMemberID == roleID)
                {
                    SetMemberSel(0);
                }

                if (m_pkBrotherhoodDetailDlg != null)
                {
                    m_pkBrotherhoodDetailDlg.RemoveMember(roleID);
                }
            }
        }

        public void OpenDetailDialog()
        {
            // The first open loads the asset with a progress callback; later opens reuse the
            // existing dialog directly.
            if (m_pkBrotherhoodDetailDlg == null)
            {
                UIAssets.LoadUIPanel("BrotherhoodPanel.dat", OnPanelSyncLoadProgress);
            }
            else
            {
                OnPanelSyncLoadOver();
            }
        }

        private void OnPanelSyncLoadProgress(float progress)
        {
            // Intermediate progress values are ignored. Creation waits until loading reports
            // completion (1.0 or above).
            if(progress >= 1.0f)
            {
                OnPanelSyncLoadOver();
            }
        }

        private void OnPanelSyncLoadOver()
        {
            if (m_pkBrotherhoodDetailDlg == null)
            {
                m_pkBrotherhoodDetailDlg = UIAssets.CreateDialog<SocialDetailDialog>("BrotherhoodPanel.dat", "SocialDetailDialog");
                // If creation fails, no handlers are wired and nothing is shown. The field stays
                // null, so the next open tries the load again.
                if (m_pkBrotherhoodDetailDlg == null)
                {
                    return;
                }

                AddDialog(m_pkBrotherhoodDetailDlg);

                SetProfileDialog(m_pkBrotherhoodDetailDlg);

                // Opening repopulates the list, closing clears the selection, and disposing nulls
                // the field so the dialog is rebuilt next time.
                m_pkBrotherhoodDetailDlg.openDialogHandle += OnOpenSocialDetailDialog;
                m_pkBrotherhoodDetailDlg.disposeHandle += OnDisposeBrotherhoodDetailDlg;
                m_pkBrotherhoodDetailDlg.closeDialogHandle += OnCloseBrotherhoodDetailDlg;
            }

            m_pkBrotherhoodDetailDlg.Show();
        }

        private bool InitBrotherhoodUI()
        {
            // True only when the dialog exists and is showing. The list methods use this as a
            // guard.
            return m_pkBrotherhoodDetailDlg != null && m_pkBrotherhoodDetailDlg.IsShow();
        }

        private void OnOpenSocialDetailDialog()
        {
            UpdateAllMembersInfo();
        }

        private void OnCloseBrotherhoodDetailDlg()
        {
            SetMemberSel(0);
        }

        private void OnDisposeBrotherhoodDetailDlg()
        {
            m_pkBrotherhoodDetailDlg = null;
        }

        private void UpdateAllMembersInfo()
        {
            if (!InitBrotherhoodUI())
            {
                return;
            }

            // The list is rebuilt from scratch: all rows are cleared, one row is added per manager
            // entry, then SelectMember(0) is called.
            m_pkBrotherhoodDetailDlg.RemoveAllMember();

            Dictionary<ulong, SocialInst> insts = BrotherhoodManager.Instance().SocialInstDictionary;
            foreach (var pair in insts)
            {
                SocialInst inst = pair.Value;
                AddMember(inst, false);
            }
            
            m_pkBrotherhoodDetailDlg.SelectMember(0);
        }

        private void AddMember(SocialInst pkInst, bool bUpdate)
        {
            if (!InitBrotherhoodUI())
            {
                return;
            }

            if (pkInst == null)
            {
                return;
            }

            // Row data is taken from SimplePool instead of being allocated.
            SocialMemberListItemData pkMemberData = SimplePool<SocialMemberListItemData>.FromPool();
            pkMemberData.roleID = pkInst.roleID;
            pkMemberData.roleName = pkInst.roleName;
            // The job cast to int indexes ROLE_HEAD_ICONS, so every job value must lie within that
            // array.
            pkMemberData.roleImage = GlobalStringData.ROLE_HEAD_ICONS[(int)pkInst.job];

            if (bUpdate)
            {
                m_pkBrotherhoodDetailDlg.UpdateMember(pkMemberData);
            }
            else
            {
                m_pkBrotherhoodDetailDlg.AddMember(pkMemberData);
            }
        }

        public void OnSelMemberChange(ulong roleID)
        {
            // The local selection is updated before RequestSocialDetail is called.
            SetMemberSel(roleID);
            RequestSocialDetail();
        }

        private void SetMemberSel(ulong roleID)
        {
            // Reselecting the same ID is a no-op, so the shown details are not cleared and
            // redrawn.
            if (m_ulSelMemberID == roleID)
            {
                return;
            }

            // Old details are cleared only if something was selected and the dialog still exists.
            if (m_ulSelMemberID != 0 && m_pkBrotherhoodDetailDlg != null)
            {
                m_pkBrotherhoodDetailDlg.ClearMemberInfo();
            }

            m_ulSelMemberID = roleID;

            // Selecting 0 only clears. A nonzero ID whose inst is missing from the manager stays
            // selected with empty details.
            if (m_ulSelMemberID != 0)
            {
                SocialInstManager pkManager = GetSocialInstManager();
                if(pkManager == null)
                {
                    return;
                }

                SocialInst inst = pkManager.GetSocialInst(roleID);
                if(inst == null)
                {
                    return;
                }

                UpdateMemberInfo(inst);
            }
        }

        public void OnTriggerIntake()
        {
            if (!CanIntakeMember())
            {
                return;
            }

            // Only opens the invite dialog of the brotherhood type; the actual request goes
            // through RequestIntakeMember.
            RepeatNameLogic.Instance().OpenInviteDialog(RepeatNameLogic.InviteType.IT_REPEAT_BROTHERHOOD);
        }

        public void RequestIntakeMember(ulong roleID)
        {
            if (!CanIntakeMember())
            {
                return;
            }

            // The invite targets the role by ID only, with an empty name.
            RequestInviteJoinFamily pkNetMsg = new RequestInviteJoinFamily();
            pkNetMsg.tar_role_id = roleID;
            pkNetMsg.tar_role_name = string.Empty;
            CommManager.Instance().Send(pkNetMsg);
        }

        private bool CanIntakeMember()
        {
            // When the client precheck is off, every intake passes here, and limits are left to
            // whatever handles the request.
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }

            // The limit is four manager entries. With 4 already present, an error is logged and
            // the intake is refused; with 3 it proceeds.
            if (BrotherhoodManager.Instance().SocialInstDictionary.Count >= 4)
            {
                Log.Error("BrotherhoodLogic.CanIntakeMember full");
                return false;
            }

            return true;
        }
    }
}
