/*
 * Lists teams near the player, one row per team showing its leader. The constructor registers this
 * object as the NearbyTeamManager listener, so add and remove-all callbacks can push rows into the
 * dialog. Entering the page and the refresh trigger both ask TeamLogic for the nearby team list,
 * and UpdateRoleList rebuilds all rows from the manager's TeamList. Rows are only touched while
 * the dialog is shown, and the player's own team is never listed.
 */
using System.Collections.Generic;
using Data;
using World;
using Game.UI;

namespace Game.GameLogic
{
    // 附近队伍列表逻辑
    public class TeamNearbyTeamLogic : TeamCoreBase, INearbyTeamListener
    {
        public TeamNearbyTeamLogic()
            : base()
        {
            // Registering at construction means callbacks can arrive before the page is entered;
            // they do nothing while the dialog is hidden.
            WorldSingleton<NearbyTeamManager>.Instance().SetListener(this);
        }

        protected override void ShowRightMenu(ulong roleID)
        {
            RightMenuLogic.Instance().OpenRightMenu(RightMenuLogic.MENU_TYPE_TEAM_NEARBY_TEAM, roleID);
        }

        public override void OnEnter()
        {
            base.OnEnter();
            TeamLogic.Instance().RequestNearbyTeamList();
        }

        public override void UpdateRoleList()
        {
            // Unlike the other team pages, this rebuild also needs the dialog to be visible, not
            // just to exist.
            if (_teamDialog == null || !_teamDialog.IsShow())
            {
                return;
            }
            _teamDialog.RemoveAllRole();

            Dictionary<uint, NearbyTeam> Teams = WorldSingleton<NearbyTeamManager>.Instance().TeamList;
            foreach (var kvp in Teams)
            {
                NearbyTeam nearbyTeam = kvp.Value;
                __updateOneTeam(nearbyTeam);
            }
        }

        private void __updateOneTeam(NearbyTeam team)
        {
            // 已经关闭界面了
            if (_teamDialog == null || !_teamDialog.IsShow())
            {
                return;
            }

            // The player's own team is left out only when the player has a team and its ID matches
            // this one.
            if (WorldSingleton<TeamDataManager>.Instance().HasTeam() && WorldSingleton<TeamDataManager>.Instance().GetTeamID() == team.teamID)
            {
                return;
            }

            TeamInfoListItemData itemData = Engine.Pool.SimplePool<TeamInfoListItemData>.FromPool();
            // The row carries the leader's role ID, so the right menu for a nearby team opens on
            // its leader.
            itemData.roleID = team.leaderID;
            itemData.isLeader = true;
            itemData.jobIcon = GlobalStringData.ROLE_HEAD_ICONS[(int)team.leaderJob];
            itemData.roleName = team.leaderName;
            itemData.roleLevel = RoleDataLogic.GetLevelText(team.leaderLevel);
            // The combat field is reused for the member count, for example 3 members against
            // TeamDataManager.MAX_MEMBER_COUNT.
            itemData.combatValue = string.Format(GlobalStringData.TEAM_MEMBER_COUNT, team.memberCount, TeamDataManager.MAX_MEMBER_COUNT);

            // A target map of 0 means no target, and such rows, like those whose map has no
            // display entry, get no status assigned here.
            if (team.teamTargetMap != 0)
            {
                MapDisplay mapDis = MapDisplayData.Instance().GetMapDisplay(team.teamTargetMap);
                if (mapDis != null)
                {
                    itemData.roleStatus = string.Format(GlobalStringData.TEAM_TARGET_MAP, mapDis.LogicMapName);
                }
            }

            _teamDialog.AddRole(itemData);
        }

        public override void OnTriggerRefresh()
        {
            TeamLogic.Instance().RequestNearbyTeamList();
        }

        public void OnRemoveAllTeam()
        {
            // 已经关闭界面了
            if (_teamDialog == null || !_teamDialog.IsShow())
            {
                return;
            }

            _teamDialog.RemoveAllRole();
        }

        public void OnNearbyTeamAdd(NearbyTeam team)
        {
            __updateOneTeam(team);
        }

        /// <summary>
        /// Updates to a listed team leave its row unchanged until the next full rebuild.
        /// </summary>
        public void OnNearbyTeamUpdate(NearbyTeam team)
        {
        }
    }
}
