/*
 * Presents one item with its name, icon and combat value, plus a use button that calls
 * ItemAutoUseLogic.OnTriggerAutoUse. The logic fills the dialog through the setters. The button
 * sends no item id, so ItemAutoUseLogic decides which item is used.
 */
namespace Game.UI
{
    using Engine.UI;
    using Game.GameLogic;
    using UnityEngine;

    public class ItemAutoUseDialog : Dialog
    {
        private UILabel m_itemName;
        private UIItemSlot m_itemIcon;
        private UILabel m_combatValueLabel;
        private UIButton m_useButton;

        public ItemAutoUseDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this.m_itemName = this.GetChild<UILabel>("ItemName", true);
            this.m_itemIcon = this.AddComponentToChild<UIItemSlot>("ItemIcon", true);
            this.m_combatValueLabel = this.GetChild<UILabel>("CombatValue", true);
            this.m_useButton = this.GetChild<UIButton>("UseButton", true);
            if (this.m_useButton != null)
            {
                EventDelegate.Add(this.m_useButton.onClick, new EventDelegate.Callback(this._OnUseButtonClick));
            }
        }

        private void _OnUseButtonClick()
        {
            ItemAutoUseLogic.Instance().OnTriggerAutoUse();
        }

        public void SetItemName(string name)
        {
            if (this.m_itemName != null)
            {
                this.m_itemName.text = name;
            }
        }

        public void SetItemIcon(ushort itemId)
        {
            // The icon is drawn by UIAssets.UpdateItemIcon from the item id, rather than by
            // setting the atlas and icon on the slot directly.
            UIAssets.UpdateItemIcon(this.m_itemIcon, itemId);
        }

        public void SetCombatValue(string value)
        {
            if (this.m_combatValueLabel != null)
            {
                this.m_combatValueLabel.text = value;
            }
        }
    }
}
