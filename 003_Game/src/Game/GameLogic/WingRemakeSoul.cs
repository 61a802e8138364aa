/*
 * Runs the soul-level tab of the wing remake dialog. It shows the soul level from WingManager as
 * text and as a bar, and resolves the crafting cost from the soul op type and the current level.
 * It also resolves the combat templates for this level and the next, and blocks a remake once the
 * maximum soul level is reached. SetSoulPage has to come first, since every display step writes to
 * soulPage directly. A soul-level change message triggers the full refresh.
 */
using Game.UI;
using Utils;

namespace Game.GameLogic
{
    using World;
    using Data;

    public class WingRemakeSoul : WingRemakeCoreBase
    {
        #region Data

        WingSoulPage soulPage = null;

        #endregion

        public WingRemakeSoul()
        {
            _wingRemakeType = (int)AddWingLevelType.Type_SoulLevel;
            // These ids stay fixed for the life of the object. The base class uses them when it
            // sends the remake request.
            _opType = (int)RemakeType.cost_wing_soul;
        }

        protected override void UpdateRemakeContent()
        {
            UpdateProgressText();
            UpdateRemakeConsume();
            UpdateWingProperty();
        }

        void UpdateProgressText()
        {
            string strInfo = string.Format(GlobalStringData.WING_SOUL_FORMAT, WingManager.Instance().GetSoulLevel());
            soulPage.SetProgressText(strInfo);

            // The fill fraction is the level over 100; for example, soul level 45 gives 0.45.
            float Factor = (float)WingManager.Instance().GetSoulLevel() / 100.0f;
            soulPage.SetProgressValue(Factor);
        }

        public void SetSoulPage(WingSoulPage page)
        {
            soulPage = page;
            // Registers the same page with the base class, which draws the consume and property
            // sections on it.
            SetRemakeBasePage(page);
        }

        protected override bool CheckOpItemCondition(bool showError = true)
        {
            if (!base.CheckOpItemCondition(showError))
            {
                return false;
            }
            // Checked after the base checks succeed. The max-level message is raised here, and no
            // request is sent.
            if (WingRemakeLogic.IsMaxSoulLevel(WingManager.Instance().GetSoulLevel()))
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)MessageId.WING_SOUL_MAX_LEVEL);
                return false;
            }            

            return true;
        }

        protected override CraftProductTemplate GetProductTemplate(bool showError = true)
        {
            ushort soulLevel = WingManager.Instance().GetSoulLevel();
            // The cost looked up is the cost of moving from the current soul level to the next.
            return CraftProductData.Instance().GetCraftProductTemplate((ushort)(int)RemakeType.cost_wing_soul, soulLevel, showError);
        }

        public override CombatTemplate GetCurCombatTemplate()
        {

            ushort soulLevel = WingManager.Instance().GetSoulLevel();
            WingCombatTemplate wingCombatTemplate = null;
            // Fixed id 8 together with the player's job selects the wing combat entry. Its
            // CombatID and the soul level then pick the combat template.
            wingCombatTemplate = WingCombatData.Instance().GetWingCombatTemplate(World.AoI.MainPlayer.Instance().GetJob(), 8, 0, false);
            if (wingCombatTemplate == null)
            {
                return null;
            }
            return CombatTemplateData.Instance().GetCombatTemplate(combat_formula_type.COMBAT_TYPE_WING_SOUL, wingCombatTemplate.CombatID, soulLevel, false);
        }

        protected override CombatTemplate GetNextCombatTemplate()
        {
            ushort soulLevel = WingManager.Instance().GetSoulLevel();
            // At the maximum soul level there is nothing to preview, so null is returned before
            // the increment.
            if (WingRemakeLogic.IsMaxSoulLevel(soulLevel))
            {
                return null;
            }
            soulLevel++;
            WingCombatTemplate wingCombatTemplate = null;
            // The last argument is true for the next-level lookups and false for the current ones,
            // here and in the combat template call below.
            wingCombatTemplate = WingCombatData.Instance().GetWingCombatTemplate(World.AoI.MainPlayer.Instance().GetJob(), 8, 0, true);
            if (wingCombatTemplate == null)
            {
                return null;
            }
            return CombatTemplateData.Instance().GetCombatTemplate(combat_formula_type.COMBAT_TYPE_WING_SOUL, wingCombatTemplate.CombatID, soulLevel, true);
        }
        #region Message
        public override void OnWingSoulLevelChange(ushort param)
        {
            UpdateRemakeContent();
        }
        #endregion
    }
}
