/*
 * Builds a role improvement dialog with two lists: type rows showing a name and stars, and item
 * rows showing a name, icon, star bar, combat value and a go-to button. Rows are pooled data
 * objects keyed by typeID or subType, and the Update methods replace the row with a matching key
 * or append a new one. Each row view stores its key when Assign runs, so a click on a type row or
 * a go-to button can report that key to the RoleImproveLogic singleton.
 */
using UnityEngine;
using Engine.UI;
using Engine.Pool;
using System;
using Game.GameLogic;

namespace Game.UI
{
    #region Dialog
    public class RoleImproveDialog : Dialog
    {
        private UIListCtrl _listCtrlImprove;
        private UIListCtrl _listCtrlType;
        protected override void Awake()
        {
            base.Awake();
            // The list control is added first and the template is looked up separately; the
            // listener is set only when the control exists.
            _listCtrlImprove = this.AddComponentToChild<UIListCtrl>("RoleImprovePanel/Grid", true);
            GameObject improveItem = GetChildObject("RoleImprovePanel/Grid/ListItem", true);
            if (null != _listCtrlImprove)
            {
                _listCtrlImprove.SetListener(new ListCtrlListener<RoleImproveItem, RoleImproveItemData>(improveItem, _listCtrlImprove.gameObject));
            }

            _listCtrlType = this.AddComponentToChild<UIListCtrl>("RoleImproveTypePanel/Grid", true);
            GameObject typeItem = GetChildObject("RoleImproveTypePanel/Grid/ListItem", true);
            if (null != _listCtrlType)
            {
                _listCtrlType.SetListener(new ListCtrlListener<RoleImproveTypeItem, RoleImproveTypeItemData>(typeItem, _listCtrlType.gameObject));
            }
        }

        public void AddTypeItem(RoleImproveTypeItemData itemData)
        {
            if (null != _listCtrlType)
                _listCtrlType.AddItem(itemData, itemData.typeID, false);
        }

        public void SelectType(int typeID)
        {
            if (null != _listCtrlType)
                _listCtrlType.SetSelItem(typeID);
        }

        public void RemoveAllTypeItem()
        {
            if (null != _listCtrlType)
                _listCtrlType.RemoveAllItem();
        }

        /// <summary>
        /// Replaces the type row keyed by itemData.typeID, or appends one when none matches; e.g.
        /// updating typeID 4 twice keeps a single row for 4.
        /// </summary>
        public void UpdateTypeItem(RoleImproveTypeItemData itemData)
        {
            int index = _listCtrlType.GetItemIndexByUserData(itemData.typeID, true);
            if (-1 == index)
                _listCtrlType.AddItem(itemData, itemData.typeID, false);
            else
                _listCtrlType.UpdateItemAt(index, itemData);
        }

        public void AddItem(RoleImproveItemData itemData)
        {
            if (null != _listCtrlImprove)
                _listCtrlImprove.AddItem(itemData, itemData.subType, false);
        }

        public void RemoveAllItem()
        {
            if (null != _listCtrlImprove)
                _listCtrlImprove.RemoveAllItem();
        }

        /// <summary>
        /// Same replace-or-append step for item rows, keyed by subType.
        /// </summary>
        public void UpdateItem(RoleImproveItemData itemData)
        {
            int index = _listCtrlImprove.GetItemIndexByUserData(itemData.subType, true);
            if (-1 == index)
                _listCtrlImprove.AddItem(itemData, itemData.subType, false);
            else
                _listCtrlImprove.UpdateItemAt(index, itemData);
        }
    }
    #endregion
    #region ListCtrl
    /// <summary>
    /// Type row view that reports its type to RoleImproveLogic when clicked.
    /// </summary>
    public class RoleImproveTypeItem : UIListItem, IListItemListener<RoleImproveTypeItemData>
    {
        /// <summary>
        /// Set by Assign; it stays 0 until the row has been assigned data.
        /// </summary>
        private ushort _typeID;
        private UILabel _typeName;
        private UIStarCtrl _starCtrl;

        protected override void Awake()
        {
            base.Awake();
            _typeName = this.GetChild<UILabel>("Name", true);
            _starCtrl = this.AddComponentToChild<UIStarCtrl>("Star", true);
            if (null != _starCtrl)
            {
                // Switches the star control into its simple star mode as soon as it is added.
                _starCtrl.SetSimpleStar(true);
            }
        }

        /// <summary>
        /// Runs the base button handling first, then reports this row's typeID to the logic.
        /// </summary>
        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            RoleImproveLogic.Instance().OnTriggerType(_typeID, false);
        }

        public void Assign(RoleImproveTypeItemData itemData)
        {
            _typeID = itemData.typeID;
            SetSatr(itemData.starCount);
            SetName(itemData.name);
        }

        public void SetSatr(ushort star)
        {
            if (null != _starCtrl)
                _starCtrl.ShowStar(star);
        }

        public void SetName(string name)
        {
            if (null != _typeName)
                _typeName.text = name;
        }
    }

    /// <summary>
    /// Pooled data for one type row, keyed by typeID.
    /// </summary>
    public class RoleImproveTypeItemData : SimplePool<RoleImproveTypeItemData>, IListItemDataListener, IPool<RoleImproveTypeItemData>
    {
        public ushort typeID;
        public string name;
        public ushort starCount;

        /// <summary>
        /// Convert.ToUInt16 turns the boxed key into a ushort, so an int key of 4 matches typeID 4;
        /// a null key converts to 0, and a value outside the ushort range throws OverflowException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return typeID == Convert.ToUInt16(userData);
        }

        public void ToPool()
        {
            ToPool(this);
        }

        /// <summary>
        /// Sets typeID back to 0 and returns this so the call can be chained.
        /// </summary>
        public RoleImproveTypeItemData Reset()
        {
            typeID = 0;
            name = string.Empty;
            starCount = 0;
            return this;
        }
    }

    /// <summary>
    /// Item row view whose go-to button reports the row's subType to RoleImproveLogic.
    /// </summary>
    public class RoleImproveItem : UIListItem, IListItemListener<RoleImproveItemData>
    {
        /// <summary>
        /// Set by Assign and read by the go-to handler; it stays 0 until the row has been assigned.
        /// </summary>
        private ushort mSubType;
        public UILabel _name;
        public UISprite _nameIcon;
        public UIButton _gotoButton;
        /// <summary>
        /// Stars are shown as a progress bar fill rather than as a star count.
        /// </summary>
        private UIProgressBar _star;
        private UILabel _combat;

        protected override void Awake()
        {
            base.Awake();
            _name = this.GetChild<UILabel>("Name", true);
            _nameIcon = this.GetChild<UISprite>("NameIcon", true);
            _gotoButton = this.GetChild<UIButton>("GotoButton", true);
            _combat = this.GetChild<UILabel>("CombatValue", true);
            _star = this.GetChild<UIProgressBar>("StarBar", true);
            if (null != _gotoButton)
            {
                EventDelegate.Add(_gotoButton.onClick, OnGotoButtonClick);
            }
        }
        void OnGotoButtonClick()
        {
            RoleImproveLogic.Instance().OnTriggerSubTypeGoto(mSubType);
        }

        /// <summary>
        /// Stores the key first, so a later go-to click reports the row's current subType.
        /// </summary>
        public void Assign(RoleImproveItemData itemData)
        {
            mSubType = itemData.subType;
            if (null != _combat)
            {
                _combat.text = itemData.combatValue;
            }
            SetName(itemData.name);
            SetNameIcon(itemData.nameIcon);
            SetSatr(itemData.starCount);
        }

        public void SetName(string name)
        {
            if (null != _name)
                _name.text = name;
        }

        public void SetNameIcon(string icon)
        {
            if (null != _nameIcon)
                _nameIcon.spriteName = icon;
        }

        /// <summary>
        /// The float goes straight into the progress bar, whose value runs from 0 to 1, so 0.6
        /// shows a bar filled to 60 percent.
        /// </summary>
        public void SetSatr(float star)
        {
            if (null != _star)
                _star.value = star;
        }
    }

    /// <summary>
    /// Pooled data for one item row, keyed by subType in the same way as the type rows.
    /// </summary>
    public class RoleImproveItemData : SimplePool<RoleImproveItemData>, IListItemDataListener, IPool<RoleImproveItemData>
    {
        public ushort subType;
        public float starCount;
        public string nameIcon;
        public string name;
        public string combatValue;

        public bool IsUserDataEqual(object userData)
        {
            return subType == Convert.ToUInt16(userData);
        }

        public void ToPool()
        {
            ToPool(this);
        }

        /// <summary>
        /// Sets subType back to 0 and returns this so the call can be chained.
        /// </summary>
        public RoleImproveItemData Reset()
        {
            subType = 0;
            starCount = 0.0f;
            nameIcon = string.Empty;
            name = string.Empty;
            return this;
        }
    }
    #endregion
}
