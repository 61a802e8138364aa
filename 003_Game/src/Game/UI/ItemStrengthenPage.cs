/*
 * Extends the remake base page with labels for the strengthen screen. These cover required item
 * and role levels, combat value, current and resulting item properties, and current and resulting
 * strengthen levels. Awake resolves each label once, and each setter writes text only when its
 * label was found. Clear calls the base clear, which resets the selected-item slots and removes
 * the list rows, and then blanks all seven labels.
 */
using UnityEngine;

namespace Game.UI
{
    public class ItemStrengthenPage : ItemRemakeBasePage
    {
        private UILabel mRequireItemLevel;
        private UILabel mCombatValueLabel;
        private UILabel mOpItemPropertyLabel;
        private UILabel mResultItemPropertyLabel;
        private UILabel mStrengthenLevel;
        private UILabel mResultStrengthenLevel;
        private UILabel mRoleLevelLabel;

        public ItemStrengthenPage()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            // Each label is looked up with the flag set to true, unlike the base page's lookups,
            // which pass false and null-check the result.
            mRequireItemLevel = this.GetChild<UILabel>("RequireItemLevel", true);
            mCombatValueLabel = this.GetChild<UILabel>("CombatValue", true);
            mOpItemPropertyLabel = this.GetChild<UILabel>("OpItemProperty", true);
            mResultItemPropertyLabel = this.GetChild<UILabel>("ResultItemProperty", true);
            mStrengthenLevel = this.GetChild<UILabel>("StrengthenLevel", true);
            mResultStrengthenLevel = this.GetChild<UILabel>("ResultStrengthenLevel", true);
            mRoleLevelLabel = this.GetChild<UILabel>("RoleLevel", true);
        }

        public void SetRequireRoleLevel(string level)
        {
            if (mRoleLevelLabel != null)
            {
                mRoleLevelLabel.text = level;
            }
        }

        public void SetResultStrengthenLevel(string level)
        {
            if (mResultStrengthenLevel != null)
            {
                mResultStrengthenLevel.text = level;
            }
        }

        public void SetStrengthendLevel(string percent)
        {
            if (mStrengthenLevel != null)
            {
                mStrengthenLevel.text = percent;
            }
        }

        public void SetRequireItemLevel(string itemLevel)
        {
            if (mRequireItemLevel != null)
            {
                mRequireItemLevel.text = itemLevel;
            }
        }

        public void SetCombatValue(string combatValue)
        {
            if (mCombatValueLabel != null)
            {
                mCombatValueLabel.text = combatValue;
            }
        }

        public void SetOpItemProperty(string property)
        {
            if (mOpItemPropertyLabel != null)
            {
                mOpItemPropertyLabel.text = property;
            }
        }

        public void SetResultItemProperty(string property)
        {
            if (mResultItemPropertyLabel != null)
            {
                mResultItemPropertyLabel.text = property;
            }
        }


        /// <summary>
        /// Unlike ItemLevelUpPage, this page resets its labels in Clear rather than in
        /// ClearSelItemInfo. Calling ClearSelItemInfo alone therefore leaves them showing the last
        /// item.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            SetRequireRoleLevel(string.Empty);
            SetRequireItemLevel(string.Empty);
            SetCombatValue(string.Empty);
            SetOpItemProperty(string.Empty);
            SetStrengthendLevel(string.Empty);
            SetResultItemProperty(string.Empty);
            SetResultStrengthenLevel(string.Empty);
        }
    }
}
