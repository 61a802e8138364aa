/*
 * Fills the team dialog with the other players currently known to the area-of-interest manager,
 * one row per player. UpdateRoleList clears the dialog, walks every AoI object, keeps only those
 * that report IsCostar and cast to Costar, and hands each to UpdateOnePlayer to build and add a
 * row. Entering the page asks TeamLogic for the AoI player list. The refresh trigger only rebuilds
 * from the objects already held locally.
 */
using System.Collections.Generic;
using Engine.Pool;
using World;
using World.AoI;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class TeamAoIPlayerLogic : TeamCoreBase
    {
        public TeamAoIPlayerLogic()
            : base()
        {
        }

        public override void UpdateRoleList()
        {
            // With no dialog there is nothing to fill, so the rebuild is skipped.
            if (_teamDialog == null)
            {
                return;
            }

            // Every player below is added rather than updated, so old rows must be cleared first
            // or each rebuild would duplicate them.
            _teamDialog.RemoveAllRole();

            Dictionary<ulong, AoIObject> objects = WorldSingleton<AoIObjectManager>.Instance().AoIObjects;
            foreach (var obj in objects)
            {
                AoIObject costars = obj.Value;
                if (costars == null)
                {
                    continue;
                }
                if (!costars.IsCostar())
                {
                    continue;
                }

                // IsCostar alone is not trusted; an object that passes it but is not a Costar is
                // skipped instead of failing later.
                Costar costar = costars as Costar;
                if (costar == null)
                {
                    continue;
                }

                UpdateOnePlayer(costar, false);
            }
        }

        public void UpdateOnePlayer(Costar costar, bool isUpdate)
        {
            if (costar == null)
                return;

            TeamInfoListItemData itemData = Engine.Pool.SimplePool<TeamInfoListItemData>.FromPool();
            itemData.roleID = costar.GetRoleID();
            // The job enum value is used directly as an index into the head icon array, so every
            // job value must fall inside that array.
            itemData.jobIcon = GlobalStringData.ROLE_HEAD_ICONS[(int)costar.GetJob()];
            itemData.roleLevel = RoleDataLogic.GetLevelText(costar.GetLevel());
            itemData.combatValue = string.Format(GlobalStringData.COMBAT_VALUE_FORMAT, costar.GetCombatValue());

            itemData.roleName = costar.GetName();
            itemData.isLeader = false;

            // The status comes from the local current map, not the costar's own, so every row
            // shows the same map name, or an empty string when that map has no display entry.
            MapDisplay mapDis = MapDisplayData.Instance().GetMapDisplay(WorldSingleton<MapManager>.Instance().GetCurrentMap());
            if (mapDis != null)
            {
                itemData.roleStatus = mapDis.LogicMapName;
            }
            else
            {
                itemData.roleStatus = string.Empty;
            }

            // True replaces an existing row with the same role ID; false appends a new one.
            if (isUpdate)
            {
                _teamDialog.UpdateRole(itemData);
            }
            else
            {
                _teamDialog.AddRole(itemData);
            }
        }

        protected override void ShowRightMenu(ulong roleID)
        {
            RightMenuLogic.Instance().OpenRightMenu(RightMenuLogic.MENU_TYPE_TEAM_AOI_PLAYER, roleID);
        }

        public override void OnTriggerRefresh()
        {
            UpdateRoleList();
        }

        public override void OnEnter()
        {
            base.OnEnter();
            TeamLogic.Instance().RequestAoIPlayerList();
        }

    }
}
