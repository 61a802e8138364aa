/*
 * Runs the guild member list page. It mirrors GuildMemberManager's members into GuildMemberPage in
 * sorted order and re-requests member details every REQUEST_INTERVAL seconds while the page is
 * current. Manager callbacks arrive through IGuildMemberListener. Additions and online changes
 * only set a flag that UpdateCore turns into a full rebuild, while updates and removals change
 * single rows when the page is current. Title changes are also forwarded to GuildTitleGrantLogic
 * and, for the local player, to GuildDataManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.UI;
using Data;
using TELNERIO.Proto;
using TELNERIO;

namespace Game.GameLogic
{
    public class GuildMemberLogic : GuildCoreBase, World.Guild.IGuildMemberListener
    {
        private const float REQUEST_INTERVAL = 30f;
       
        private GuildMemberPage _memberPage = null;
        /// <summary>
        /// Seconds left until the next detail request; reset to REQUEST_INTERVAL on every send.
        /// </summary>
        private float _requestTime = 0;
        private bool _needRefreshGuildMember = false;
        /// <summary>
        /// Reused across rebuilds so the dictionary's members can be sorted without allocating a
        /// new list each time.
        /// </summary>
        private List<World.Guild.GuildMember> _tempGuildMemberList = new List<World.Guild.GuildMember>();

        public GuildMemberLogic()
        {
            World.Guild.GuildMemberManager.Instance().SetListener(this);
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // The page is filled from cached data first, then fresh details are requested, which
            // also restarts the countdown.
            RefreshGuildMemberList();
            RequestGuildMemberList();
        }
        private void RequestGuildMemberList()
        {
            _requestTime = REQUEST_INTERVAL;
            C2OS_MG.RequestMGMemberListDetail msg = new C2OS_MG.RequestMGMemberListDetail();
            // The members field is set to an empty list before sending.
            msg.members = new List<ulong>();
            World.CommManager.Instance().Send(msg);
        }

        protected override void UpdateCore(float elapseSecond)
        {
            base.UpdateCore(elapseSecond);
            // UpdateCore runs only while this page is current, so a flag set while the page is
            // hidden waits until then; OnEnter rebuilds the list in any case.
            if (_needRefreshGuildMember)
            {
                _needRefreshGuildMember = false;
                RefreshGuildMemberList();
            }
            // Example: starting from 30, about thirty seconds of elapsed frames take the timer
            // below zero, and another request is sent. A value of exactly zero does not trigger
            // it.
            _requestTime -= elapseSecond;
            if (_requestTime < 0)
            {
                RequestGuildMemberList();
            }
        }

        private void RefreshGuildMemberList()
        {
            if (!IsCurLogic())
            {
                return;
            }
            // The page is emptied first, so each member is then appended with isUpdate false.
            _memberPage.RemoveAllMember();
            Dictionary<ulong, World.Guild.GuildMember> memberList = World.Guild.GuildMemberManager.Instance().GuildMembers;
            _tempGuildMemberList.Clear();
            foreach (var pair in memberList)
            {
                World.Guild.GuildMember member = pair.Value;             
                _tempGuildMemberList.Add(member);
            }
            _tempGuildMemberList.Sort(MemberSort);
            foreach (World.Guild.GuildMember member in _tempGuildMemberList)
            {
                RefreshOneMember(member, false);
            }      
        }

        private void RefreshOneMember(World.Guild.GuildMember member, bool isUpdate = true)
        {
            GuildMemberListItemData item = Engine.Pool.SimplePool<GuildMemberListItemData>.FromPool();
            item.roleID = member.roleID;
            item.roleName = member.roleName;
            item.roleJob = GlobalStringData.JOB[(int)member.job];
            item.contribution = string.Format("{0}", member.contribution);
            item.roleLevel = RoleDataLogic.GetLevelText(member.roleLevel);
            item.offlineTime = GuildLogic.Instance().GetOfflineTime(member.offlineTime);
            item.combatValue = string.Format("{0}", member.combatValue);
            // The title text is filled only when a template exists for the member's title.
            GuildTitleTemplate guildTitle = GuildTitleData.Instance().GetTitleTemplate(member.guildTitle);
            if (guildTitle != null)
            {
                item.guildTitle = guildTitle.TitleName;
            }

            if (isUpdate)
            {
                _memberPage.UpdateMember(item);
            }
            else
            {
                _memberPage.AddMember(item);               
            }
        }

        /// <summary>
        /// 在线成员在前，同状态按公会职位从高到低
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="compare"></param>
        /// <returns></returns>
        private int MemberSort(World.Guild.GuildMember origin, World.Guild.GuildMember compare)
        {
            // offlineTime 0 counts as online, and an online member always sorts before an offline
            // one. Example: two online members with titles 3 and 1 compare as 1 - 3 = -2, so the
            // title-3 member comes first.
            if (origin.offlineTime == 0)
            {
                if (compare.offlineTime == 0)
                {
                    return compare.guildTitle - origin.guildTitle;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (compare.offlineTime == 0)
                {
                    return 1;
                }
                else
                {
                    return compare.guildTitle - origin.guildTitle;
                }
            }
        }

        public void SetGuildMemberPage(GuildMemberPage page)
        {
            _memberPage = page;
        }

        public void CheckMemberProfileList()
        {
            // Only one base list request is in flight at a time: the manager's pending flag is set
            // before sending, and later calls return early while it stays set.
            if (World.Guild.GuildMemberManager.Instance().HasRequest())
            {
                return;
            }
            World.Guild.GuildMemberManager.Instance().SetHasRequest(true);
            C2OS_MG.RequestMGMemberListBase message = new C2OS_MG.RequestMGMemberListBase();
            World.CommManager.Instance().Send(message);
        }


        #region IGuildMemberListener
        public void OnGuildMemberAdd(World.Guild.GuildMember roleInfo)
        {
            _needRefreshGuildMember = true;
            // The name is recorded in PlayerInfoManager even when the page is hidden, while the
            // list rebuild is deferred to UpdateCore.
            World.PlayerInfoManager.Instance().AddPlayerInfo(roleInfo.roleID, roleInfo.roleName);
        }

        public void OnGuildMemberUpdate(World.Guild.GuildMember roleInfo)
        {
            if (!IsCurLogic())
            {
                return;
            }
            RefreshOneMember(roleInfo);
        }

        public void OnGuildMemberRemove(ulong roleID, string roleName)
        {
            if (!IsCurLogic())
            {
                return;
            }
            _memberPage.RemoveMember(roleID);
        }

        public void OnRemoveAllGuildMember()
        {
            if (!IsCurLogic())
            {
                return;
            }
            _memberPage.RemoveAllMember();
        }

        public void OnGuildMemberOnlineChange(ulong roleID, string roleName, bool isOnline)
        {
            _needRefreshGuildMember = true;
        }

        public void OnGuildMemberAuthorityChange(World.Guild.GuildMember member)
        {

        }

        public void OnGuildMemberTitleChange(World.Guild.GuildMember member)
        {
            GuildTitleGrantLogic.Instance().OnMemberGuildTitleChange(member.roleID);

            // When the changed member is the local player, GuildDataManager's stored title is
            // synced with the member's new title.
            if (World.AoI.MainPlayer.Instance().GetRoleID() == member.roleID)
            {
                World.Guild.GuildDataManager.Instance().SetGuildTitle(member.guildTitle);
            }

        }

        public void OnGuildMemberCountChange(int delta)
        {
            GuildLogic.Instance().OnMemberCountChange();
        }

        #endregion
    }
}
