/*
 * Runs the star-stone strengthening tab, where one of six stones is selected at a time. The
 * selected stone index, mnStoneIndex, is the shared state. Every cost, combat template, request
 * type and info update is computed from it, and -1 means nothing is selected. OnEnter picks a
 * stone and OnLeave clears the selection, and SetStoneIndex refreshes the radar, info, properties
 * and consume panels only when the index actually changes. The per-stone op types and remake types
 * are formed by adding the index to the first stone's enum value, so the six stones rely on
 * consecutive values.
 */
using Game.UI;
using Game.UI;
using Utils;

namespace Game.GameLogic
{
    using World;
    using Data;
    using Engine.Pool;

    public class WingRemakeStoneStrengthen : WingRemakeCoreBase
    {
        #region Data

        WingStoneStrengthenPage stoneStrengthenPage = null;

        const int WingRemakeWingStoneInvalidIndex = -1;
        /// <summary>
        /// Starts unselected. Stays -1 between OnLeave and the next OnEnter.
        /// </summary>
        int mnStoneIndex = WingRemakeWingStoneInvalidIndex;

        #endregion

        public WingRemakeStoneStrengthen()
        {
            _wingRemakeType = (int)AddWingLevelType.Type_Stamina1;
            _opType = (int)RemakeType.cost_star_stone_strengthen1;
        }

        public void SetStoneStrengthenPage(WingStoneStrengthenPage page)
        {
            stoneStrengthenPage = page;
            SetRemakeBasePage(page);
        }

        #region Remake

        public override void OnEnter()
        {
            base.OnEnter();

            // Selects the first of the six stones that can be strengthened, so the player lands on
            // a stone that has work to do. Missing stones are skipped.
            for (int i = 0; i < 6; ++i)
            {
                WingStoneInst stone = WingManager.Instance().GetWingStoneInst(i);
                if (stone == null)
                {
                    continue;
                }

                if (stone.GetCanStrengthen())
                {
                    stoneStrengthenPage.SetSelectStone(i);
                    SetStoneIndex(i);
                    return;
                }
            }

            // No stone can be strengthened, so stone 0 is selected by default.
            stoneStrengthenPage.SetSelectStone(0);
            SetStoneIndex(0);
        }

        public override void OnLeave()
        {
            base.OnLeave();

            // Resetting to -1 means the next OnEnter always passes a different index to
            // SetStoneIndex, so its refresh is not skipped by the equality check.
            SetStoneIndex(WingRemakeWingStoneInvalidIndex);
        }

        protected override void UpdateRemakeContent()
        {
            // Only rebuilds the stone list. The per-stone panels are refreshed through
            // SetStoneIndex and the level-change message.
            UpdateAllStone();
        }

        public void OnTriggerStone(int stoneIndex)
        {
            SetStoneIndex(stoneIndex);
        }

        void UpdateAllStone()
        {
            // The list is cleared first, so each stone in wingStoneInsts is added exactly once.
            stoneStrengthenPage.RemoveAllStone();
            WingStoneInst[] sones = WingManager.Instance().wingStoneInsts;
            for (int i = 0, num = sones.Length; i < num; ++i)
            {
                UpdateOneStone(sones[i], false);
            }
        }

        public void UpdateOneStone(WingStoneInst inst, bool refresh)
        {
            // A stone with no display entry is left out of the list entirely.
            WingStoneDisplay display = WingStoneDisplayData.Instance().GetStoneDisplayByIndex(inst.stoneIndex);
            if (display == null)
            {
                return;
            }

            // The item comes from a pool and every field is overwritten before use, so stale
            // values from an earlier use do not carry over.
            WingStoneListItemData item = SimplePool<WingStoneListItemData>.FromPool();

            item.stoneIndex = (ushort)inst.stoneIndex;
            item.stoneName = display.Name;
            item.stoneIcon = display.Icon;
            // The red point marks stones that can currently be strengthened.
            item.showRedPoint = inst.GetCanStrengthen();
            // With refresh true, an existing list entry is updated in place. With false, a new
            // entry is appended, which is how UpdateAllStone fills the list after clearing it.
            if (refresh)
            {
                stoneStrengthenPage.UpdateStone(item);
                return;
            }
            stoneStrengthenPage.AddStone(item);
        }

        public void SetStoneIndex(int newIndex)
        {
            // Re-selecting the current stone does nothing, which avoids redundant redraws.
            if (mnStoneIndex == newIndex)
            {
                return;
            }

            mnStoneIndex = newIndex;

            // The radar is updated even for -1, where it is cleared. The other panels are skipped
            // when no stone is selected.
            UpdateRadar();

            if (mnStoneIndex != WingRemakeWingStoneInvalidIndex)
            {
                UpdateStoneInfo();

                UpdateWingProperty();

                UpdateRemakeConsume();
            }
        }

        void UpdateRadar()
        {
            if (mnStoneIndex == WingRemakeWingStoneInvalidIndex)
            {
                stoneStrengthenPage.SetPropertyRadar(string.Empty);
                return;
            }

            WingStoneDisplay display = WingStoneDisplayData.Instance().GetStoneDisplayByIndex((ushort)mnStoneIndex);
            if (display == null)
            {
                return;
            }

            stoneStrengthenPage.SetPropertyRadar(display.Picture);
        }

        void UpdateStoneInfo()
        {
            WingStoneDisplay display = WingStoneDisplayData.Instance().GetStoneDisplayByIndex((ushort)mnStoneIndex);
            if (display == null)
            {
                return;
            }

            WingStoneInst stone = WingManager.Instance().GetWingStoneInst(mnStoneIndex);
            if (stone == null)
            {
                return;
            }

            // The name label combines the display name with the current strengthen level.
            string strInfo = string.Format(GlobalStringData.COMBAT_PROPERTY_FORMAT, display.Name, stone.strengthenLevel);

            stoneStrengthenPage.SetStoneName(strInfo);

            strInfo = string.Format(GlobalStringData.STRENGTHEN_LEVEL, stone.strengthenLevel);
            stoneStrengthenPage.SetCurLevel(strInfo);

            // 下一级属性
            if (WingRemakeLogic.IsMaxStoneLevel(mnStoneIndex, stone.strengthenLevel))
            {
                strInfo = GlobalStringData.REMAKE_MAX_STRENGTHEN;
            }
            else
            {
                // Shows the level the next strengthen would reach; for example, level 4 reads as
                // level 5.
                strInfo = string.Format(GlobalStringData.STRENGTHEN_LEVEL, stone.strengthenLevel + 1);
            }
            stoneStrengthenPage.SetNextLevel(strInfo);
        }

        protected override CraftProductTemplate GetProductTemplate(bool showError = true)
        {
            if (mnStoneIndex == WingRemakeWingStoneInvalidIndex)
            {
                return null;
            }

            WingStoneInst stone = WingManager.Instance().GetWingStoneInst(mnStoneIndex);
            if (stone == null)
            {
                return null;
            }

            // With stone index 2, the op type is cost_star_stone_strengthen1 + 2, and the row is
            // keyed by that stone's current strengthen level.
            return CraftProductData.Instance().GetCraftProductTemplate((ushort)((int)RemakeType.cost_star_stone_strengthen1 + mnStoneIndex), stone.strengthenLevel, showError);
        }

        protected override CraftProductParam GetProductParam()
        {
            if (mnStoneIndex == WingRemakeWingStoneInvalidIndex)
            {
                return null;
            }
            // _opType is rewritten per request so that the failed-count lookup and the base class
            // use the selected stone's op type.
            _opType = (int)RemakeType.cost_star_stone_strengthen1 + mnStoneIndex;
            _craftProductParam.SetFailedCount(_opType, 0);
            return _craftProductParam;
        }

        // 强化失败计数
        public override void SetFailedCountListener()
        {
            // Registers the same failed-count handler for all six stone op types, because the
            // selection can switch between them while the tab is open.
            for (int i = 0; i < 6; ++i)
            {
                CraftProductInfoManager.Instance().SetFailedCountListener((ushort)RemakeType.cost_star_stone_strengthen1 + i, new CraftProductInfoManager.Listener(OnFailedCountChange));
            }
        }

        protected override void SendRemakeRequest(bool boMax)
        {
            if (mnStoneIndex == WingRemakeWingStoneInvalidIndex)
            {
                return;
            }

            // Like the op type, the remake type is offset by the index from Type_Stamina1. The
            // request is dropped while nothing is selected.
            _wingRemakeType = (int)AddWingLevelType.Type_Stamina1 + mnStoneIndex;

            base.SendRemakeRequest(boMax);
        }

        WingStoneInst GetWingStoneInst()
        {
            if (mnStoneIndex == WingRemakeWingStoneInvalidIndex)
            {
                return null;
            }

            WingStoneInst stone = WingManager.Instance().GetWingStoneInst(mnStoneIndex);
            return stone;
        }

        protected override bool CheckOpItemCondition(bool showError = true)
        {
            if (!base.CheckOpItemCondition(showError))
            {
                return false;
            }

            // A missing or unselected stone blocks the remake without any message.
            WingStoneInst stone = GetWingStoneInst();
            if (stone == null)
            {
                return false;
            }

            if (WingRemakeLogic.IsMaxStoneLevel(stone.stoneIndex, stone.strengthenLevel))
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)MessageId.WING_STONE_MAX_STRENGTHEN_LEVEL, null);
                return false;
            }

            return true;
        }

        public override CombatTemplate GetCurCombatTemplate()
        {

            WingStoneInst stone = GetWingStoneInst();
            if (stone == null)
            {
                return null;
            }

            // Combat ids for the stones start at 2: stone 0 uses id 2, and stone 5 uses id 7.
            ushort CombatId = (ushort)(2 + mnStoneIndex);
            WingCombatTemplate wingCombatTemplate = null;
            wingCombatTemplate = WingCombatData.Instance().GetWingCombatTemplate(World.AoI.MainPlayer.Instance().GetJob(), CombatId, 0, false);
            if (wingCombatTemplate == null)
            {
                return null;
            }
            return CombatTemplateData.Instance().GetCombatTemplate(combat_formula_type.COMBAT_TYPE_WING_STONE, wingCombatTemplate.CombatID, stone.strengthenLevel, false);
        }

        protected override CombatTemplate GetNextCombatTemplate()
        {
            WingStoneInst stone = GetWingStoneInst();
            if (stone == null)
            {
                return null;
            }

            ushort CombatId = (ushort)(2 + mnStoneIndex);
            // A stone at its maximum level has no next template, so null is returned before the
            // level is incremented.
            if (WingRemakeLogic.IsMaxStoneLevel(mnStoneIndex, stone.strengthenLevel))
            {
                return null;
            }
            ushort level = (ushort)(stone.strengthenLevel + 1);
            WingCombatTemplate wingCombatTemplate = null;
            wingCombatTemplate = WingCombatData.Instance().GetWingCombatTemplate(World.AoI.MainPlayer.Instance().GetJob(), CombatId, 0, true);
            if (wingCombatTemplate == null)
            {
                return null;
            }
            return CombatTemplateData.Instance().GetCombatTemplate(combat_formula_type.COMBAT_TYPE_WING_STONE, wingCombatTemplate.CombatID, level, true);
        }

        #endregion

        #region message
        public override void OnStoneStrengthenLevelChange(int index, WingStoneInst inst)
        {
            // Refreshes the selected stone's panels whichever stone changed. The list's red points
            // are not updated here.
            UpdateStoneInfo();
            UpdateWingProperty();
            UpdateRemakeConsume();
        }
        #endregion

        protected override bool HasAutoRemakePrivilege()
        {
            // Automatic raising on this tab is gated by its own VIP privilege.
            return VIPDataManager.Instance().HasPrivilege(TELNERIO.Common.VIPDef.VIPPrivilegeType.AUTO_RAISE_WING_STONE);
        }        
    }
}
