/*
 * Drives the team dialog for the player's own team, reading members, the leader and team state
 * from TeamDataManager. The refresh button works as a toggle: it exits the team when one exists
 * and creates one otherwise, and UpdateRefreshButtonText labels it by the same HasTeam check.
 * UpdateRoleList rebuilds all rows through UpdateOneTeamMember, which is also called with isUpdate
 * true to redraw single rows, as when the leader changes. OnLeaveTeam and RemoveOneMember take
 * rows away without a rebuild.
 */
using UnityEngine;
using Engine.Utility;
using Engine;
using Engine.Event;
using Engine.Network;
using UnityEngine;
using System.Collections.Generic;
using Data;
using Utils;
using World;
using Game.UI;

namespace Game.GameLogic
{
    public class TeamInfoLogic : TeamCoreBase
    {
        public TeamInfoLogic()
            : base()
        {
        }

        public override void OnTriggerRefresh()
        {
            // The action is chosen by team state at click time, so this check and the one that
            // sets the button label must stay in step.
            if (WorldSingleton<TeamDataManager>.Instance().HasTeam())
            {
                TeamLogic.Instance().RequestExitTeam();
            }
            else
            {
                TeamLogic.Instance().RequestCreateTeam();
            }
        }

        public override void UpdateRefreshButtonText()
        {
            if (_teamDialog == null)
            {
                return;
            }

            if (WorldSingleton<TeamDataManager>.Instance().HasTeam())
            {
                _teamDialog.SetRefreshButtonText(GlobalStringData.TEAM_EXIT);
            }
            else
            {
                _teamDialog.SetRefreshButtonText(GlobalStringData.TEAM_CREATE);
            }
        }

        public override void UpdateRoleList()
        {
            if (_teamDialog == null)
            {
                return;
            }
            _teamDialog.RemoveAllRole();
            // Rows appear in the order of the member list, after the clear above removes the
            // previous set.
            List<TeamMember> memberList = WorldSingleton<TeamDataManager>.Instance().TeamMemberList;
            foreach(TeamMember teamMember in memberList)
            {
                UpdateOneTeamMember(teamMember, false);
            }
        }

        public void OnLeaveTeam()
        {
            if (_teamDialog == null)
            {
                return;
            }

            // The label is recomputed from HasTeam, so it only switches to the create text once
            // the data manager no longer reports a team.
            _teamDialog.RemoveAllRole();
            UpdateRefreshButtonText();
        }

        public void UpdateOneTeamMember(TeamMember member, bool isUpdate)
        {
            if (_teamDialog == null)
            {
                return;
            }

            TeamInfoListItemData itemData = Engine.Pool.SimplePool<TeamInfoListItemData>.FromPool();
            itemData.roleID = member.roleID;
            itemData.jobIcon = GlobalStringData.ROLE_HEAD_ICONS[(int)member.job];
            itemData.roleName = member.roleName;
            itemData.roleLevel = RoleDataLogic.GetLevelText(member.level);
            itemData.combatValue = string.Format(GlobalStringData.COMBAT_VALUE_FORMAT, member.combatValue);
            // Only the member whose ID equals the leader ID gets the leader flag; if the leader ID
            // matches no member, no row is marked.
            itemData.isLeader = (WorldSingleton<TeamDataManager>.Instance().GetLeaderID() == member.roleID) ? true : false;

           // An online member with map ID 0, or a map with no display entry, gets no status
           // assigned here; only offline members get a fixed status.
           if (member.isOnline)
            {
                if (member.mapID != 0)
                {
                    MapDisplay mapDis = MapDisplayData.Instance().GetMapDisplay(member.mapID);
                    if (mapDis != null)
                    {
                        itemData.roleStatus = mapDis.LogicMapName;
                    }
                }
            }
            else
            {
                itemData.roleStatus = GlobalStringData.STATUS_OFFLINE;
            }

            if (isUpdate)
            {
                _teamDialog.UpdateRole(itemData);
            }
            else
            {
                _teamDialog.AddRole(itemData);
            }
        }

        /// <summary>
        /// Both the old and the new leader rows are redrawn so the leader flag moves from one to
        /// the other. An ID of 0 means that side has no leader and is skipped, as is an ID with no
        /// matching member.
        /// </summary>
        public override void OnTeamLeaderChange(ulong oldLeaderID, ulong newLeaderID)
        {
            TeamMember member = null;
            if (oldLeaderID != 0)
            {
                member = WorldSingleton<TeamDataManager>.Instance().GetTeamMember(oldLeaderID, false);
                if (member != null)
                {
                    UpdateOneTeamMember(member, true);
                }
            }

            if (newLeaderID != 0)
            {
                member = WorldSingleton<TeamDataManager>.Instance().GetTeamMember(newLeaderID, false);
                if(member!=null)
                {
                    UpdateOneTeamMember(member, true);
                }        
            }
        }

        /// <summary>
        /// Drops a single row by role ID, leaving the rest of the list and the button label
        /// untouched.
        /// </summary>
        public void RemoveOneMember(ulong memberID)
        {
            if (_teamDialog != null)
            {
                _teamDialog.RemoveRole(memberID);
            }
        }

        protected override void ShowRightMenu(ulong roleID)
        {
            // The team menu type lets the right menu offer actions for members of the player's own
            // team.
            RightMenuLogic.Instance().OpenRightMenu(RightMenuLogic.MENU_TYPE_TEAM, roleID);
        }
    }

}
