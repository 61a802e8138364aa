/*
 * Tracks pending applications to join the player's guild, keeps a red-point flag for them and
 * drives the apply-member dialog. Server messages registered in the constructor feed
 * GuildApplyMemberManager, which calls back through the listener methods. Those callbacks mark the
 * red point for recalculation and mirror each change into the dialog when it is shown. The red
 * point is recomputed at most once per Update, from invite permission and the manager's list size,
 * and a change is passed on to GuildInfoLogic and GuildLogic. Opening the dialog first loads its
 * panel asset, then shows the dialog, requests the list once and fills it from the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELNERIO;
using TELNERIO.Common;
using TELNERIO.Proto;
using UnityEngine;
using Game.UI;
using Data;
using PKit;

namespace Game.GameLogic
{
    public class GuildApplyMemberLogic : LogicBase, World.Guild.IGuildApplyMemberListener
    {
        /// <summary>
        /// Created lazily by Instance, so the constructor's message registrations only take effect
        /// once Instance has been called.
        /// </summary>
        private static GuildApplyMemberLogic _logic;
        /// <summary>
        /// Set by the listener callbacks and by Clear, and consumed by Update, so a burst of adds
        /// and removes within one frame leads to a single red-point recomputation.
        /// </summary>
        private bool _needRefreshApplyMemberRedPoint = false;
        private bool _showApplyMemberRedPoint = false;
        /// <summary>
        /// Nulled through the dialog's disposeHandle, so a null here means the next open creates
        /// and registers a fresh dialog.
        /// </summary>
        private GuildApplyMemberDialog _applyMemberDialog = null;

        public GuildApplyMemberLogic()
        {
            MessageCenter.Instance().Register<OS2C_MG.ReplyMGJoinApplicationListForAnswer>(OnReceiveApplyMemberList);
            MessageCenter.Instance().Register<OS2C_MG.NotifyDeleteJoinApplication>(OnReceiveApplyMemberDelete);
            MessageCenter.Instance().Register<OS2C_MG.NotifyMGJoinApplication>(OnReceiveApplyMemberNotify);

            // Registering as the listener routes manager changes into OnApplyMemberAdd,
            // OnApplyMemberRemove, OnApplyMemberUpdate and OnApplyMemberRemoveAll below.
            World.Guild.GuildApplyMemberManager.Instance().SetListener(this);
        }

        public static GuildApplyMemberLogic Instance()
        {
            if (_logic == null)
            {
                _logic = new GuildApplyMemberLogic();
            }
            return _logic;
        }

        public override void Clear()
        {
            base.Clear();
            // The manager is emptied right after this, and the flag makes the next Update
            // recompute the red point against the emptied list.
            _needRefreshApplyMemberRedPoint = true;
            World.Guild.GuildApplyMemberManager.Instance().Clear();
        }

        public override void Update(float elapseSeconds)
        {
            base.Update(elapseSeconds);
            if (_needRefreshApplyMemberRedPoint)
            {
                RefreshApplyMemberRedPoint();
                _needRefreshApplyMemberRedPoint = false;
            }
        }

        public bool IsShowRedPoint()
        {
            return _showApplyMemberRedPoint;
        }

        public void RefreshApplyMemberRedPoint()
        {
            // The red point needs both invite permission and at least one application, and either
            // one missing turns it off. For example, permission held with zero applications gives
            // false.
            bool needShowRed = true;
            if (!World.Guild.GuildDataManager.Instance().CanInviteMember())
            {
                needShowRed = false;
            }
            if (World.Guild.GuildApplyMemberManager.Instance().members.Count <= 0)
            {
                needShowRed = false;
            }
            // Downstream notifications go out only when the value flips, so repeated refreshes
            // with the same result send nothing.
            if (_showApplyMemberRedPoint == needShowRed)
            {
                return;
            }
            _showApplyMemberRedPoint = needShowRed;
            // GuildInfoLogic redraws the red point on its own page, and GuildLogic is told that
            // the info page's red point changed.
            GuildInfoLogic.Instance().UpdateApplyRedPoint();
            GuildLogic.Instance().MakeOneRedPointChange(GuildLogic.PAGE_GUILD_INFO);
        }

        // MG_STC_NOTIFY_MG_JOIN_APPLICATION
        private void OnReceiveApplyMemberNotify(OS2C_MG.NotifyMGJoinApplication msg)
        {
            // A cancel notification still carries the applicant in join_application, and only its
            // role_id is used to drop the entry.
            if (msg.is_cancel)
            {
                World.Guild.GuildApplyMemberManager.Instance().RemoveApplyMember(msg.join_application.role_id);
            }
            else
            {
                World.Guild.GuildApplyMemberManager.Instance().AddApplyMember(msg.join_application);
            }
        }

        // MG_STC_REPLY_MG_JOIN_APPLICATION_LIST_FOR_ANSWER
        private void OnReceiveApplyMemberList(OS2C_MG.ReplyMGJoinApplicationListForAnswer message)
        {
            // Each entry of the reply is added through the manager, which reports it back through
            // OnApplyMemberAdd.
            foreach (MediumGuildDef.MGJoinApplicationForAnswer apply in message.join_application_list)
            {
                World.Guild.GuildApplyMemberManager.Instance().AddApplyMember(apply);
            }       
        }
        

        // MG_STC_NOTIFY_DELETE_JOIN_APPLICATION
        private void OnReceiveApplyMemberDelete(OS2C_MG.NotifyDeleteJoinApplication msg)
        {
            World.Guild.GuildApplyMemberManager.Instance().RemoveApplyMember(msg.applicant_id);
        }

        public void OpenGuildApplyMemberDialog()
        {
            if (_applyMemberDialog == null)
            {
                // The panel asset must be loaded before the dialog can be created. The callback
                // receives load progress, and initialization waits until progress reaches 1.
                UIAssets.LoadUIPanel("GuildPanel.dat", (percent) =>
                {
                    if (percent >= 1f)
                    {
                        InitGuildApplyMemberDialog();
                    }
                });
            }
            else
            {
                InitGuildApplyMemberDialog();
            }
        }

        private void InitGuildApplyMemberDialog()
        {
            // Creation happens once per dialog lifetime: AddDialog ties the dialog to this logic,
            // and the dispose handler clears the field again.
            if (_applyMemberDialog == null)
            {
                _applyMemberDialog = UIAssets.CreateDialog<GuildApplyMemberDialog>("GuildPanel.dat", "GuildApplyMemberDialog");
                AddDialog(_applyMemberDialog);
                _applyMemberDialog.disposeHandle += OnDisposeApplyMemberDialog;
            }
            // Show must come before the list refresh, because RefreshApplyMemberList returns early
            // while the dialog is hidden.
            _applyMemberDialog.Show();
            GUIDialogManager.Instance().AddDialog(_applyMemberDialog, false);
            // A request is sent only when none is pending in the manager, so reopening the dialog
            // does not send it again while that flag is set.
            RequestApplyMemberList();
            RefershAutoAccept();
            RefreshApplyMemberList();
        }

        public void CloseApplyMemberDialog()
        {
            if (_applyMemberDialog != null)
            {
                _applyMemberDialog.Close();
            }
        }

        private void OnDisposeApplyMemberDialog()
        {
            _applyMemberDialog = null;
        }

        public void OnTriggerAutoAccept(bool isAccept)
        {
            // A toggle to the value already stored is ignored, and nothing is sent.
            if (World.Guild.GuildDataManager.Instance().IsAutoAcceptApply() == isAccept)
            {
                return;
            }
            // With client pre-checks on, only the leader may change the setting; with them off,
            // the request goes out regardless of title.
            if (DebugLogic.Instance().GetClientPreCheck() && !World.Guild.GuildDataManager.Instance().IsLeader())
            {
                Module.Log.Error("GuildApplyMemberLogic.OnTriggerAutoAccept not leader");
                return;
            }
            // set local value
            World.Guild.GuildDataManager.Instance().SetAutoAcceptApply(isAccept);

            // send toserver
            C2OS_MG.RequestSetAutoPassJoinApplication msg = new C2OS_MG.RequestSetAutoPassJoinApplication();
            // The stored flag was already changed above, so the client's value switches before any
            // server reply arrives.
            msg.is_set = isAccept;
            World.CommManager.Instance().Send(msg);
        }

        public void RequestApplyMemberList()
        {
            if (World.Guild.GuildApplyMemberManager.Instance().HasRequest())
            {
                return;
            }
            // The pending flag is set before sending, so further calls send nothing while it stays
            // set.
            World.Guild.GuildApplyMemberManager.Instance().SetHasRequest(true);
            C2OS_MG.RequestMGJoinApplicationListForAnswer msg = new C2OS_MG.RequestMGJoinApplicationListForAnswer();
            World.CommManager.Instance().Send(msg);
        }

        public void OnTriggerAcceptMember(ulong applyMemberId)
        {
            // Accept and refuse share one request type and differ only in is_agree.
            RequestOperateMember(applyMemberId, true);
        }

        public void OnTriggerRefuseMember(ulong applyMemberId)
        {
            RequestOperateMember(applyMemberId, false);
        }

        private void RequestOperateMember(ulong roleID, bool isAccept)
        {
            C2OS_MG.RequestMGAnswerJoin message = new C2OS_MG.RequestMGAnswerJoin();
            message.applicant_id = roleID;
            message.is_agree = isAccept;
            World.CommManager.Instance().Send(message);
        }

        private void RefershAutoAccept()
        {
            if (_applyMemberDialog == null)
            {
                return;
            }
            _applyMemberDialog.SetAutoAccept(World.Guild.GuildDataManager.Instance().IsAutoAcceptApply());
            // The auto-accept switch is shown only to the leader, while its checked state always
            // comes from the stored setting.
            _applyMemberDialog.ShowAutoAccept(World.Guild.GuildDataManager.Instance().IsLeader());
        }

        private void RefreshApplyMemberList()
        {
            if (_applyMemberDialog == null || !_applyMemberDialog.IsShow())
            {
                return;
            }
            // The list is rebuilt from scratch: the dialog is emptied, then every manager entry is
            // appended in list order.
            _applyMemberDialog.RemoveAllMember();
            List<World.Guild.GuildApplyMember> applyMemberList = World.Guild.GuildApplyMemberManager.Instance().members;
            foreach (World.Guild.GuildApplyMember member in applyMemberList)
            {
                RefreshOneApplyMember(member);
            }                      
        }

        private void RefreshOneApplyMember(World.Guild.GuildApplyMember applyMember, bool isUpdate = false)
        {
            if (_applyMemberDialog == null || !_applyMemberDialog.IsShow())
            {
                return;
            }
            // Each row takes a pooled data object filled from the manager entry; job is cast to
            // int to index GlobalStringData.JOB.
            GuildApplyMemberListItemData member = Engine.Pool.SimplePool<GuildApplyMemberListItemData>.FromPool();
            member.roleID = applyMember.roleID;
            member.roleName = applyMember.roleName;
            member.roleLevel = RoleDataLogic.GetLevelText(applyMember.roleLevel);
            member.combatValue = string.Format("{0}", applyMember.combatValue);
            member.roleJob = GlobalStringData.JOB[(int)applyMember.job];

            // With isUpdate true the existing row is updated; the default false appends a new row.
            if (isUpdate)
            {
                _applyMemberDialog.UpdateMember(member);
            }
            else
            {
                _applyMemberDialog.AddMember(member);
            }                       
        }

        public void OnApplyMemberAdd(World.Guild.GuildApplyMember member)
        {
            // The red point is flagged before the visibility check, so it is recalculated whether
            // or not the dialog is open.
            _needRefreshApplyMemberRedPoint = true;
            RefreshOneApplyMember(member);
        }

        public void OnApplyMemberRemove(ulong roleID)
        {
            _needRefreshApplyMemberRedPoint = true;
            if (_applyMemberDialog == null || !_applyMemberDialog.IsShow())
            {
                return;
            }
            _applyMemberDialog.RemoveMember(roleID);
        }

        public void OnApplyMemberUpdate(World.Guild.GuildApplyMember member)
        {
            // Unlike add and remove, an update leaves the red-point flag untouched and only
            // redraws the row.
            RefreshOneApplyMember(member, true);
        }

        public void OnApplyMemberRemoveAll()
        {
            _needRefreshApplyMemberRedPoint = true;
            if (_applyMemberDialog == null || !_applyMemberDialog.IsShow())
            {
                return;
            }
            _applyMemberDialog.RemoveAllMember();
        }
    }
}
