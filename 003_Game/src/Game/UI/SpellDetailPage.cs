/*
 * Shows one spell's details: a list of SkillInfoItem rows keyed by skill id, a SkillMainInfo panel
 * that most setters forward to, a consume-item slot, name and creator labels, and a tooltip
 * button. Choosing a row raises the list's onChange, which sends that row's skill id to
 * SpellLogic. Clicking the consume slot sends the item template id stored by UpdateConsumeItem to
 * ItemSourceLogic. Clear empties the list and the name and restores the panel's visibility before
 * clearing the panel.
 */
namespace Game.UI
{
    using Data;
    using Engine.UI;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class SpellDetailPage : UIPage
    {
        private UILabel _allowUpLevel;
        /// <summary>
        /// Its user data is the item template id set by UpdateConsumeItem, and OnConsumeItemClick
        /// reads it back.
        /// </summary>
        private UIItemSlot _consumeItem;
        private UIListCtrl _skillInfoListCtrl;
        private UILabel _spellName;
        private UIButton _detailSpellButton;
        private SkillMainInfo _skillMainInfo;
        private UILabel _skillNotLearnLabel;
        private UILabel _creatorNameLabel;

        protected override void Awake()
        {
            base.Awake();
            this._spellName = base.GetChild<UILabel>("SpellName", true);
            this._detailSpellButton = base.GetChild<UIButton>("DetailSpellButton", true);
            this._skillMainInfo = base.AddComponentToChild<SkillMainInfo>("SkillMainInfo", true);
            this._skillNotLearnLabel = base.GetChild<UILabel>("SkillNotLearn", true);
            this._creatorNameLabel = base.GetChild<UILabel>("CreatorName", true);
            // A label inside the SkillMainInfo child that this page writes directly instead of
            // going through _skillMainInfo.
            this._allowUpLevel = base.GetChild<UILabel>("SkillMainInfo/NextSkillInfo/SpellExpValue", true);
            this._consumeItem = base.AddComponentToChild<UIItemSlot>("SkillMainInfo/NextSkillInfo/ConsumeItem", true);
            if (this._consumeItem != null)
            {
                EventDelegate.Add(this._consumeItem.onClick, new EventDelegate.Callback(this.OnConsumeItemClick));
            }
            this._skillInfoListCtrl = base.AddComponentToChild<UIListCtrl>("SkillPanel/Grid", true);
            // Template row for the list listener; the listener and the onChange handler are
            // attached only when the list control exists.
            GameObject childObject = base.GetChildObject("SkillPanel/Grid/ListItem", true);
            if (this._skillInfoListCtrl != null)
            {
                this._skillInfoListCtrl.SetListener(new ListCtrlListener<SkillInfoItem, SkillItemData>(childObject, this._skillInfoListCtrl.gameObject));
                EventDelegate.Add(this._skillInfoListCtrl.onChange, new EventDelegate.Callback(this.OnSkillIndexChange));
            }
            if (this._detailSpellButton != null)
            {
                // The button's tooltip content comes from SpellLogic.OnDetailSpellToolTip rather
                // than from this page.
                this._detailSpellButton.toolTipHandle += new UIButton.ShowToolTipDeleagte(this.OnDetailSpellButtonToolTip);
            }
        }

        /// <summary>
        /// The selected row's user data is the ushort id given to AddSkillInfoItem, so the cast
        /// unboxes correctly; any other boxed type would throw InvalidCastException. Nothing is
        /// sent when UIListCtrl.current or its selected user data is null.
        /// </summary>
        private void OnSkillIndexChange()
        {
            UIListCtrl current = UIListCtrl.current;
            if (current != null)
            {
                object selItemUserData = current.GetSelItemUserData();
                if (selItemUserData != null)
                {
                    global::Game.GameLogic.SpellLogic.Instance().OnIndexChangeBySpellDetail((ushort) selItemUserData);
                }
            }
        }

        private void OnDetailSpellButtonToolTip()
        {
            global::Game.GameLogic.SpellLogic.Instance().OnDetailSpellToolTip();
        }

        private void OnConsumeItemClick()
        {
            if (this._consumeItem != null)
            {
                // Convert.ToUInt16 accepts any numeric user data in range, returns 0 for null, and
                // throws OverflowException for values outside 0..65535.
                ushort skillTemplateID = Convert.ToUInt16(this._consumeItem.GetUserData());
                global::Game.GameLogic.ItemSourceLogic.Instance().ShowItemSource(skillTemplateID);
            }
        }

        /// <summary>
        /// SetSkillMainInfoVisible(true) shows the panel and hides the not-learned label before the
        /// panel's own Clear runs.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            this.RemoveAllSkillInfoItem();
            this.SetSpellName(string.Empty);
            this.SetSkillMainInfoVisible(true);
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.Clear();
            }
        }

        public void PlaySkillLevelUpFX()
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.ShowSuccessFX();
            }
        }

        public void SetCreatorName(string name)
        {
            if (this._creatorNameLabel != null)
            {
                this._creatorNameLabel.text = name;
            }
        }

        public void SetNextSkillInfoVisible(bool visible)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.SetNextSkillInfoVisible(visible);
            }
        }

        public void SetSelectIndex(int index)
        {
            if (this._skillInfoListCtrl != null)
            {
                this._skillInfoListCtrl.SetSelItem(index);
            }
        }

        /// <summary>
        /// This setter and the other SkillMainInfo forwarders pass the value to the matching panel
        /// setter and do nothing when the panel was not found.
        /// </summary>
        public void SetSKillHurt(string hurt)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.SetSKillHurt(hurt);
            }
        }

        public void SetSkillCD(string cd)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.SetSkillCD(cd);
            }
        }

        public void SetSkillInfo(string info)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.SetSkillInfo(info);
            }
        }

        public void SetSkillLevel(string level)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.SetSkillLevel(level);
            }
        }

        /// <summary>
        /// Keeps the panel and the not-learned label opposite: true shows the panel and hides the
        /// label, false does the reverse.
        /// </summary>
        public void SetSkillMainInfoVisible(bool visible)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.isVisible = visible;
            }
            if (this._skillNotLearnLabel != null)
            {
                this._skillNotLearnLabel.isVisible = !visible;
            }
        }

        public void SetSkillMoney(string moneny)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.SetSkillMoney(moneny);
            }
        }

        public void SetSkillSpellExp(string spellExp)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.SetSkillSpellExp(spellExp);
            }
        }

        public void SetSkillType(string type)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.SetSkillType(type);
            }
        }

        /// <summary>
        /// Writes the SpellExpValue label directly, while other panel text goes through
        /// SkillMainInfo.
        /// </summary>
        public void SetSpellExpConsume(string value)
        {
            if (null != this._allowUpLevel)
            {
                this._allowUpLevel.text = value;
            }
        }

        public void SetSpellName(string name)
        {
            if (this._spellName != null)
            {
                this._spellName.text = name;
            }
        }

        public void SetUpLevel(string level)
        {
            if (this._skillMainInfo != null)
            {
                this._skillMainInfo.SetUpLevel(level);
            }
        }

        /// <summary>
        /// The row's user data is item.id, the key that RemoveSkillInfoItem and UpdateSkillInfoItem
        /// search by.
        /// </summary>
        public void AddSkillInfoItem(SkillItemData item)
        {
            if (this._skillInfoListCtrl != null)
            {
                this._skillInfoListCtrl.AddItem(item, item.id, false);
            }
        }

        public void RemoveAllSkillInfoItem()
        {
            if (this._skillInfoListCtrl != null)
            {
                this._skillInfoListCtrl.RemoveAllItem();
            }
        }

        /// <summary>
        /// id is boxed as a ushort, the type SkillItemData.IsUserDataEqual unboxes.
        /// </summary>
        public void RemoveSkillInfoItem(ushort id)
        {
            if (this._skillInfoListCtrl != null)
            {
                this._skillInfoListCtrl.RemoveItemByUserData((object) id, true);
            }
        }

        /// <summary>
        /// Stores itemTemplateID as the slot's user data for OnConsumeItemClick, then updates
        /// atlas, icon, count, quality and quality effect.
        /// </summary>
        public void UpdateConsumeItem(ushort itemTemplateID, UIAtlas atlas, string icon, string count, string quality, string qualityFX)
        {
            if (null != this._consumeItem)
            {
                this._consumeItem.SetUserData(itemTemplateID);
                this._consumeItem.SetAtlas(atlas);
                this._consumeItem.SetIcon(icon);
                this._consumeItem.SetCount(count);
                this._consumeItem.SetQuality(quality);
                this._consumeItem.SetQualityFX(qualityFX);
            }
        }

        /// <summary>
        /// The row is found by looking up item.id, which overwrites the index argument. When no row
        /// has that id, the lookup gives -1 and nothing is updated.
        /// </summary>
        public void UpdateSkillInfoItem(int index, SkillItemData item)
        {
            if (this._skillInfoListCtrl != null)
            {
                index = this._skillInfoListCtrl.GetItemIndexByUserData(item.id, true);
                if (index == -1)
                {
                    return;
                }
                this._skillInfoListCtrl.UpdateItemAt(index, item);
            }
        }
    }
}
