/*
 * Builds a skill-copy screen with a selectable skill list and a detail panel. The detail panel
 * holds at most two consume-item slots, cost, level, type, cooldown and creator labels, and a copy
 * button. Awake binds the widgets by child path and wires list changes and clicks to handlers that
 * forward to the SpellLogic singleton. The public setters only write text, visibility, list rows
 * and slot data, so outside code decides what the page shows. Each list row is a CopySkillItem fed
 * by a pooled CopySkillItemData whose ushort id is the row's user data. Selection change, row
 * update and row removal all find their row by that id.
 */
using Engine.UI;
using Data;
using Game.GameLogic;
using System.Collections.Generic;
using UnityEngine;


namespace Game.UI
{
    public class CopySkillPage : UIPage
    {
        UIListCtrl _skillList = null;
        UILabel _consumeMoney = null;
        UIButton _copyButton = null;
        UILabel _level = null;
        UILabel _type = null;
        UILabel _cd = null;
        UILabel _creatorName = null;

        UILabel _preRoleLevel = null;
        UILabel _introduce = null;

        UIWidget _skillInfo = null;
        UILabel _noSkillCopyText = null;

        /// <summary>
        /// Holds only the consume slots that Awake found, in child order. Index 0 is ConsumeItem1
        /// unless that child is missing, in which case ConsumeItem2 moves down to index 0.
        /// </summary>
        List<UIItemSlot> _consumeItems = null;

        protected override void Awake()
        {
            base.Awake();

            _skillList = AddComponentToChild<UIListCtrl>("SkillPanel/Grid");            
            GameObject itemGo = GetChildObject("SkillPanel/Grid/ListItem");
            if (_skillList != null)
            {
                // Pairs the ListItem template object with the CopySkillItem row type and the
                // CopySkillItemData data type for this grid.
                _skillList.SetListener(new ListCtrlListener<CopySkillItem, CopySkillItemData>(itemGo, _skillList.gameObject));
                EventDelegate.Add(_skillList.onChange, OnChangeSkill);
            }

            _consumeItems = new List<UIItemSlot>();

            UIItemSlot slot = null;
            // Child names are 1-based: i = 0 binds SkillInfo/ConsumeItem1 and i = 1 binds
            // ConsumeItem2. A missing child is skipped without a click handler.
            for (int i = 0; i < 2; ++i)
            {
                slot = AddComponentToChild<UIItemSlot>("SkillInfo/ConsumeItem" + (i + 1), false);
                if (slot == null)
                    continue;
                EventDelegate.Add(slot.onClick, OnClickItemSlot);
                _consumeItems.Add(slot);
            }

            _consumeMoney = GetChild<UILabel>("SkillInfo/ConsumeMoney/Label");
            _introduce = GetChild<UILabel>("SkillInfo/SkillIntroduce");
            _copyButton = GetChild<UIButton>("SkillInfo/CopyButton");
            _cd = GetChild<UILabel>("SkillInfo/SkillCD");
            _level = GetChild<UILabel>("SkillInfo/SkillLevel");
            _creatorName = GetChild<UILabel>("SkillInfo/CreatorName");
            _type = GetChild<UILabel>("SkillInfo/SkillType");
            _skillInfo = GetChild<UIWidget>("SkillInfo");
            _preRoleLevel = GetChild<UILabel>("SkillInfo/SpellLeve");
            _noSkillCopyText = GetChild<UILabel>("NoCopySkillText");

            if (_copyButton != null)
                EventDelegate.Add(_copyButton.onClick, OnClickCopySkill);
        }

        void OnClickItemSlot()
        {
            // The slot is read from UIItemSlot.current, and the IndexOf check drops clicks from
            // any slot that is not in _consumeItems.
            UIItemSlot slot = UIItemSlot.current;
            int index = _consumeItems.IndexOf(slot);
            if (index == -1)
                return;

            object userData = slot.GetUserData();
            if (userData == null)
                return;

            // The cast unboxes the protoId stored by SetConsumeItemInfo, so the user data must be
            // a boxed ushort; any other boxed type throws InvalidCastException.
            ItemDetailLogic.Instance().ShowItemDetail((ushort)userData, 0);
        }

        public void SetCurSkill(int idx)
        {
            if (_skillList != null)
                _skillList.SetSelItem(idx);
        }

        /// <summary>
        /// Fills one consume slot; index is a position in _consumeItems. protoId is stored as user
        /// data so that a later click on the slot can open that item's detail.
        /// </summary>
        public void SetConsumeItemInfo(int index, UIAtlas atlas, string iconName, string count, string quality, string qualityFx, ushort protoId, ushort level)
        {
            UIItemSlot slot = GetConsumeItem(index);
            if (slot == null)
                return;
            slot.SetAtlas(atlas);
            slot.SetIcon(iconName);
            slot.SetQuality(quality);            
            slot.SetCount(count);
            slot.SetQualityFX(qualityFx);
            slot.SetUserData(protoId);
            slot.SetLevel(level);
        }

        /// <summary>
        /// An index at or beyond the slot count logs an error and yields null, which
        /// SetConsumeItemInfo treats as nothing to fill. For example, with both slots found, index
        /// 2 is rejected.
        /// </summary>
        UIItemSlot GetConsumeItem(int index)
        {
            if (index >= _consumeItems.Count)
            {
                Module.Log.Error("CopySkillPage.GetConsumeItem index out of range:" + index);
                return null;
            }
            return _consumeItems[index];
        }

        public void SetConsumeMoney(string str)
        {
            if (_consumeMoney != null)
                _consumeMoney.text = str;
        }

        public void SetIntroduce(string str)
        {
            if (_introduce != null)
                _introduce.text = str;
        }

        void OnClickCopySkill()
        {
            SpellLogic.Instance().OnTriggerCopySkill();
        }

        void OnChangeSkill()
        {
            // Reads the list control that raised onChange. A negative selection index means
            // nothing is selected and null user data means the row has no id; both cases leave
            // SpellLogic untouched.
            UIListCtrl ctrl = UIListCtrl.current;
            if (ctrl == null)
                return;
            int idx = ctrl.GetSelItem();
            if (idx < 0)
                return;

            object userData = ctrl.GetSelItemUserData();
            if (userData == null)
                return;

            // Unboxes the skill id that AddSkillItem stored as the row's user data.
            SpellLogic.Instance().SetSkillChange((ushort)userData);
        }

        public void SetSkillInfo(bool show)
        {
            if (_skillInfo != null)
                _skillInfo.isVisible = show;
        }

        public void SetNoSkillCopyText(string text)
        {
            if (_noSkillCopyText != null)
                _noSkillCopyText.text = text;
        }

        /// <summary>
        /// The id is passed as the row's user data, which OnChangeSkill, UpdateSkillInst and
        /// RemoveOneSkillItem later use to find this row.
        /// </summary>
        public void AddSkillItem(CopySkillItemData item)
        {
            if (_skillList != null)
                _skillList.AddItem(item, item.id);
        }

        public void UpdateSkillInst(CopySkillItemData item)
        {
            if (_skillList == null)
                return;
            // The row is found by id. An id with no row gives -1, and the update is dropped rather
            // than added as a new row.
            int index = _skillList.GetItemIndexByUserData(item.id, true);
            if (index == -1)
                return;
            _skillList.UpdateItemAt(index, item);

        }

        public void RemoveAllSkillItem()
        {
            if (_skillList != null)
                _skillList.RemoveAllItem();
        }

        /// <summary>
        /// Removes the row whose user data matches item.id; an id that matches no row does nothing.
        /// </summary>
        public void RemoveOneSkillItem(CopySkillItemData item)
        {
            int index = _skillList.GetItemIndexByUserData(item.id, true);
            if (index != -1)
            {
                _skillList.RemoveItem(index);
            }
        }

        public void SetSkillLevel(string str)
        {
            if (_level != null)
                _level.text = str;
        }

        public void SetSkillCD(string str)
        {
            if (_cd != null)
                _cd.text = str;
        }

        public void SetCreatorName(string str)
        {
            if (_creatorName != null)
                _creatorName.text = str;
        }

        public void SetSkillType(string str)
        {
            if (_type != null)
                _type.text = str;
        }

        public void SetPreRoleLevel(string str)
        {
            if (_preRoleLevel != null)
                _preRoleLevel.text = str;
        }
    }

    /// <summary>
    /// Shows one skill row. Assign copies the id, icon, name and red-point flag from the data. The
    /// raw name is kept so that the selection colour can be reapplied whenever SetSelect runs.
    /// </summary>
    public class CopySkillItem : UIListItem, IListItemListener<CopySkillItemData>
    {
        UISprite _skillIcon = null;
        UISprite _redPoint = null;
        UILabel _skillName = null;

        /// <summary>
        /// Raw name without colour markup; SetSkillName builds the displayed text from it, so it
        /// must hold the unformatted string.
        /// </summary>
        string _skillNameText = null;

        protected override void Awake()
        {
            base.Awake();

            _skillIcon = GetChild<UISprite>("SkillIcon");
            _redPoint = GetChild<UISprite>("RedPoint");
            _skillName = GetChild<UILabel>("SkillName");
        }

        public override void SetSelect(bool sel)
        {
            base.SetSelect(sel);

            // Reapplies the stored name after the base call, so SetSkillName picks the colour from
            // the _select value that follows it.
            SetSkillName(_skillNameText);
        }

        public void Assign(CopySkillItemData data)
        {                    
            // The id becomes the row's user data, the value that CopySkillItemData.IsUserDataEqual
            // compares against.
            SetUserData(data.id);
            SetSkillIcon(data.skillIcon);
            SetSkillName(data.skillName);
            SetRedPoint(data.showRedPoint);
        }

        void SetSkillIcon(string icon)
        {
            if (_skillIcon != null)
                _skillIcon.spriteName = icon;
        }

        void SetSkillName(string str)
        {
            _skillNameText = str;  

            if(_skillName != null)
            {                
                // Selected rows wrap the name in SKILL_NAME_SELECT_COLOR through FormatColorText;
                // unselected rows show the plain name.
                if(_select )
                {
                    _skillName.text = GlobalStringData.FormatColorText(_skillNameText, GlobalStringData.SKILL_NAME_SELECT_COLOR);
                }
                else
                {
                    _skillName.text = _skillNameText;
                }                                
            }
        }

        void SetRedPoint(bool show)
        {
            if (_redPoint != null)
                _redPoint.isVisible = show;
        }

        public override Engine.Pool.IPool Reset()
        {
            // Clears the cached name so that a pooled row reused later does not reapply an old
            // name on its next SetSelect.
            _skillNameText = string.Empty;

            return base.Reset();
        }
    }

    public class CopySkillItemData : Engine.Pool.SimplePool<CopySkillItemData>, IListItemDataListener
    {
        public ushort id;
        public string skillIcon;
        public string skillName;
        public bool showRedPoint;

        public bool IsUserDataEqual(object id)
        {
            // Unboxes the argument, so it must be a boxed ushort such as the id passed to AddItem;
            // any other boxed type throws.
            return this.id == (ushort)id;
        }

        /// <summary>
        /// Clears the display fields for reuse but leaves id unchanged, so a recycled instance
        /// keeps its old id until the caller sets a new one.
        /// </summary>
        public CopySkillItemData Reset()
        {
            skillIcon = string.Empty;
            skillName = string.Empty;
            showRedPoint = false;

            return this;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<CopySkillItemData>.ToPool(this);
        }
    }    
}
