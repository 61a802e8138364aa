/*
 * Runs the ghost-level tab of the wing remake dialog. It reads the ghost level from WingManager,
 * shows it as text and as a progress bar, and looks up the crafting cost and the current and next
 * combat templates for that level. A remake is refused at the maximum level. SetGhostPage must be
 * called before any refresh, because the display code writes to ghostPage without a null check. A
 * ghost-level change message re-runs the whole refresh.
 */
using Game.UI;
using Utils;

namespace Game.GameLogic
{
    using World;
    using Data;

    public class WingRemakeGhost : WingRemakeCoreBase
    {
        #region Data

        WingGhostPage ghostPage = null;

        #endregion

        public WingRemakeGhost()
        {
            // Both ids are set once here and never change afterwards, unlike the stone and
            // strengthen tabs, which rewrite them per request.
            _wingRemakeType = (int)AddWingLevelType.Type_GhostLevel;
            _opType = (int)RemakeType.cost_wing_ghost;
        }

        public void SetGhostPage(WingGhostPage page)
        {
            ghostPage = page;
            // Also hands the page to the base class, whose consume and property updates draw on
            // it.
            SetRemakeBasePage(page);
        }

        protected override void UpdateRemakeContent()
        {
            UpdateProgressText();
            UpdateRemakeConsume();
            UpdateWingProperty();
        }

        void UpdateProgressText()
        {
            string strInfo = string.Format(GlobalStringData.WING_GHOST_FORMAT, WingManager.Instance().GetGhostLevel());
            ghostPage.SetProgressText(strInfo);

            // The bar fill is the level divided by 100, so level 37 gives 0.37 and level 100 fills
            // the bar.
            float Factor = (float)WingManager.Instance().GetGhostLevel() / 100.0f;
            ghostPage.SetProgressValue(Factor);
        }

        protected override CraftProductTemplate GetProductTemplate(bool showError = true)
        {
            ushort ghostLevel = WingManager.Instance().GetGhostLevel();
            // The crafting cost row is keyed by the ghost op type and the current level, so the
            // cost shown is the cost of raising from this level.
            return CraftProductData.Instance().GetCraftProductTemplate((ushort)(int)RemakeType.cost_wing_ghost, ghostLevel, showError);
        }

        protected override bool CheckOpItemCondition(bool showError = true)
        {
            if (!base.CheckOpItemCondition(showError))
            {
                return false;
            }
            // Runs only after the base item checks pass. At the maximum ghost level it shows the
            // max-level message and blocks the remake.
            if (WingRemakeLogic.IsMaxGhostLevel(WingManager.Instance().GetGhostLevel()))
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)MessageId.WING_GHOST_MAX_LEVEL);
                return false;
            }

            return true;
        }

        public override CombatTemplate GetCurCombatTemplate()
        {

            ushort ghostLevel = WingManager.Instance().GetGhostLevel();
            WingCombatTemplate wingCombatTemplate = null;
            // The wing combat entry is found by the player's job and the fixed id 9. Its CombatID,
            // combined with the current ghost level, selects the combat template.
            wingCombatTemplate = WingCombatData.Instance().GetWingCombatTemplate(World.AoI.MainPlayer.Instance().GetJob(), 9, 0, false);
            if (wingCombatTemplate == null)
            {
                return null;
            }
            return CombatTemplateData.Instance().GetCombatTemplate(combat_formula_type.COMBAT_TYPE_WING_GHOST, wingCombatTemplate.CombatID, ghostLevel, false);
        }

        protected override CombatTemplate GetNextCombatTemplate()
        {
            ushort ghostLevel = WingManager.Instance().GetGhostLevel();
            // At the maximum there is no next level, so null is returned before the level is
            // incremented.
            if (WingRemakeLogic.IsMaxGhostLevel(ghostLevel))
            {
                return null;
            }
            ghostLevel++;
            WingCombatTemplate wingCombatTemplate = null;
            wingCombatTemplate = WingCombatData.Instance().GetWingCombatTemplate(World.AoI.MainPlayer.Instance().GetJob(), 9, 0, true);
            if (wingCombatTemplate == null)
            {
                return null;
            }
            return CombatTemplateData.Instance().GetCombatTemplate(combat_formula_type.COMBAT_TYPE_WING_GHOST, wingCombatTemplate.CombatID, ghostLevel, true);
        }

        #region Message
        public override void OnWingGhostLevelChange(ushort param)
        {
            UpdateRemakeContent();
        }
        #endregion
    }
}
