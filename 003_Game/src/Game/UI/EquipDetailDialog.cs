/*
 * Extends the shared item detail dialog with equipment fields: combat value, rank and strengthen
 * level labels, a strengthen button, and up to four gem entries, each with an icon slot and a
 * description label. Awake gathers GemIcon1-4 and GemDesc1-4 into two separate lists and adds only
 * the children it finds. Both lists can therefore be shorter than four, and their indices need not
 * line up. The logic fills gems by index through SetGemInfo and SetGemDesc. The strengthen button
 * closes this dialog and then opens the item remake dialog.
 */
namespace Game.UI
{
    using Game.GameLogic;
    using System;
    using UnityEngine;
    using System.Collections.Generic;

    public class EquipDetailDialog : ItemDetailBaseDialog
    {
        private UIButton _strengthButton;
        private UILabel _combatValueLabel;
        private UILabel _itemRankLabel;
        private UILabel _strengthenLevelLabel;
        private List<Engine.UI.UIItemSlot> _equipSlots;
        private List<UILabel> _gemDescs;

        public EquipDetailDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this._strengthButton = this.GetChild<UIButton>("StrengthenButton", true);
            this._combatValueLabel = this.GetChild<UILabel>("CombatValue", true);
            this._itemRankLabel = this.GetChild<UILabel>("ItemRank", true);
            this._strengthenLevelLabel = this.GetChild<UILabel>("StrengthenLevel", true);
            if (this._strengthButton != null)
            {
                EventDelegate.Add(this._strengthButton.onClick, new EventDelegate.Callback(this._OnClickStrengthButton));
            }
            this._equipSlots = new List<Engine.UI.UIItemSlot>();
            this._gemDescs = new List<UILabel>();
            // Missing icons or labels are skipped, not stored as null, so every later entry moves
            // down one index. For example, if GemIcon2 is absent, GemIcon3 becomes list index 1.
            for (int i = 0; i < 4; i++)
            {
                Engine.UI.UIItemSlot item = this.AddComponentToChild<Engine.UI.UIItemSlot>("GemIcon" + (i + 1), true);
                if (item != null)
                {
                    this._equipSlots.Add(item);
                }
                UILabel label = this.GetChild<UILabel>("GemDesc" + (i + 1), true);
                if (label != null)
                {
                    this._gemDescs.Add(label);
                }
            }
        }

        public override void ShowOpButton(bool visible)
        {
            // The base shows or hides the sale, use and show-in-chat buttons, and the strengthen
            // button follows the same flag.
            base.ShowOpButton(visible);
            if (this._strengthButton != null)
            {
                this._strengthButton.isVisible = visible;
            }
        }

        public void SetStrengthenButton(bool visible)
        {
            if (this._strengthButton != null)
            {
                this._strengthButton.isVisible = visible;
            }
        }

        public void ShowStrengthenButton(bool visible)
        {
            if (this._strengthButton != null)
            {
                this._strengthButton.isVisible = visible;
            }
        }

        private void _OnClickStrengthButton()
        {
            base.Close();
            ItemRemakeLogic.Instance().OpenItemRemakeDialog();
        }

        public void SetGemInfo(int index, string icon, string quality)
        {
            Engine.UI.UIItemSlot slot = this._GetEquipSlots(index);
            if (slot == null)
            {
                return;
            }
            // Only the icon and quality are set here. The slot keeps whatever atlas it already
            // holds.
            slot.SetIcon(icon);
            slot.SetQuality(quality);
        }

        public void SetGemDesc(int index, string desc)
        {
            UILabel label = this._GetGemDesc(index);
            if (label == null)
            {
                return;
            }
            label.text = desc;
        }

        public void SetCombatValue(string value)
        {
            if (this._combatValueLabel != null)
            {
                this._combatValueLabel.text = value;
            }
        }

        public void SetItemRank(string rank)
        {
            if (this._itemRankLabel != null)
            {
                this._itemRankLabel.text = rank;
            }
        }

        public void SetStrengthenLevel(string level)
        {
            if (this._strengthenLevelLabel != null)
            {
                this._strengthenLevelLabel.text = level;
            }
        }

        /// <summary>
        /// An index at or past Count logs an error and yields null, which the callers treat as
        /// nothing to do.
        /// </summary>
        private Engine.UI.UIItemSlot _GetEquipSlots(int index)
        {
            if (index >= this._equipSlots.Count)
            {
                Module.Log.Error("EquipDetailDialog.GetEquipSlots index out of range:" + index);
                return null;
            }
            return this._equipSlots[index];
        }

        /// <summary>
        /// This applies the same bound rule as _GetEquipSlots, but to the description list, which
        /// may hold a different count.
        /// </summary>
        private UILabel _GetGemDesc(int index)
        {
            if (index >= this._gemDescs.Count)
            {
                Module.Log.Error("EquipDetailDialog.GetGemDesc index out of range:" + index);
                return null;
            }
            return this._gemDescs[index];
        }

        public override void Clear()
        {
            // After the base resets the shared fields, the equipment labels are blanked and gem
            // entries 0 to 2 are emptied by setting empty text, icon and quality.
            base.Clear();
            this.SetCombatValue(string.Empty);
            this.SetItemRank(string.Empty);
            this.SetStrengthenLevel(string.Empty);
            for (int i = 0; i < 3; i++)
            {
                this.SetGemDesc(i, string.Empty);
                this.SetGemInfo(i, string.Empty, string.Empty);
            }
        }
    }
}
