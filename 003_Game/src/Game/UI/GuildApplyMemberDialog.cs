/*
 * Lists players applying to the guild, one row per role ID, each row with accept and refuse
 * buttons, plus an auto-accept toggle for the dialog. The rows and the toggle only report to
 * GuildApplyMemberLogic. Callers add, update and remove rows by role ID. Each row keeps the role
 * ID from its last Assign, so its buttons act on that applicant. Row data objects come from a
 * SimplePool and match against a boxed UInt64 key.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Engine.UI;

// Dialog

// List Item
namespace Game.UI
{
    public class GuildApplyMemberDialog : Dialog
    {
        /// <summary>
        /// The listener builds a GuildApplyMemberListItem for each row from the MemberList/ListItem
        /// template.
        /// </summary>
        private ListCtrlListener<GuildApplyMemberListItem, GuildApplyMemberListItemData> _listener;

        private UIListCtrl _memberListPanel;
        private UIToggle _autoAccept;

        protected override void Awake()
        {
            base.Awake();

            _memberListPanel = this.AddComponentToChild<UIListCtrl>("MemberListPanel/MemberList");
            GameObject listItem = GetChildObject("MemberListPanel/MemberList/ListItem");
            _listener = new ListCtrlListener<GuildApplyMemberListItem, GuildApplyMemberListItemData>( 
                    listItem, _memberListPanel.gameObject );
            _memberListPanel.SetListener( _listener );

            // OnAutoAccept reports the toggle's current value each time onChange fires.
            _autoAccept = this.GetChild<UIToggle>("AutoJoin");
            if(_autoAccept!=null) {
                EventDelegate.Add(_autoAccept.onChange, OnAutoAccept);
            }
        }

        // 设置是否自动接受
        public void SetAutoAccept(bool accept) {
            if(_autoAccept != null) {
                _autoAccept.value = accept;
            }
        }

        public void ShowAutoAccept(bool vis)
        {
            if(_autoAccept!=null) {
                _autoAccept.isVisible = vis;
            }
        }

        // 事件处理
        private void OnAutoAccept() {
            GameLogic.GuildApplyMemberLogic.Instance().OnTriggerAutoAccept(_autoAccept.value);
        }

        // 获取当前选中项的角色ID
        private UInt64 GetCurSelRoleID() {
            System.Object userData = _memberListPanel.GetSelItemUserData();
            if(userData==null)
                return 0;
            
            return (UInt64)userData;
        }

        // 清理所有角色
        public void RemoveAllMember() {
            if(_memberListPanel != null) {
                _memberListPanel.RemoveAllItem();
            }
        }

        // 增加一个角色
        public void AddMember(GuildApplyMemberListItemData itemData) {
            if(_memberListPanel != null) {
                _memberListPanel.AddItem(itemData, itemData.roleID, false);
            }
        }

        // 更新一个角色项显示
        public void UpdateMember(GuildApplyMemberListItemData itemData) {
            if(_memberListPanel != null) {
                // Update or insert: an index of -1 means this role has no row yet, so AddMember
                // appends one; otherwise the existing row is redrawn.
                int index = _memberListPanel.GetItemIndexByUserData(itemData.roleID);
                if(index != -1) {
                    _memberListPanel.UpdateItemAt(index, itemData);
                }
                else{
                    this.AddMember(itemData);
                }
            }
        }

        // 移除一个角色
        public void RemoveMember(UInt64 roleID) {
            if(_memberListPanel != null) {
                // Finds the row through the same UInt64 roleID key that AddMember stored.
                _memberListPanel.RemoveItemByUserData(roleID);
            }
        }

        public override void Clear()
        {
            base.Clear();

            RemoveAllMember();
        }
    }



    public class GuildApplyMemberListItem : UIListItem, IListItemListener<GuildApplyMemberListItemData>
    {
        private UILabel _roleName;
        private UILabel _roleLevel;
        private UILabel _combatValue;
        private UILabel _roleJob;

        /// <summary>
        /// This is the ID that accept and refuse send. It is 0 until Assign runs and follows the
        /// latest data when the row is reused.
        /// </summary>
        private UInt64 _roleID;
        private UIButton _accceptButton;
        private UIButton _refuseButton;

        protected override void Awake()
        {
            base.Awake();

            _roleName = GetChild<UILabel>("RoleName");
            _roleLevel = GetChild<UILabel>("RoleLevel");
            _combatValue = GetChild<UILabel>("CombatValue");
            _roleJob = GetChild<UILabel>("RoleJob");

            _accceptButton = GetChild<UIButton>("AcceptButton");
            _refuseButton = GetChild<UIButton>("RefuseButton");

            if(_accceptButton != null){
                EventDelegate.Add(_accceptButton.onClick, OnClickAccept);
            }
            if(_refuseButton != null){
                EventDelegate.Add(_refuseButton.onClick, OnClickRefuse);
            }
        }

        private void OnClickAccept() {
            GameLogic.GuildApplyMemberLogic.Instance().OnTriggerAcceptMember(_roleID);
        }

        private void OnClickRefuse() {
            GameLogic.GuildApplyMemberLogic.Instance().OnTriggerRefuseMember(_roleID);
        }

        /// <summary>
        /// Copies the role ID unconditionally, but writes each label only if it was found.
        /// </summary>
        public void Assign(GuildApplyMemberListItemData data)
        {
            _roleID = data.roleID;
            if(_roleName != null) {
                _roleName.text = data.roleName;
            }
            if(_roleLevel != null) {
                _roleLevel.text = data.roleLevel;
            }
            if(_combatValue != null) {
                _combatValue.text = data.combatValue;
            }
            if(_roleJob != null) {
                _roleJob.text = data.roleJob;
            }
        }
    }

    public class GuildApplyMemberListItemData : Engine.Pool.SimplePool<GuildApplyMemberListItemData>, IListItemDataListener
    {
        public UInt64 roleID;
        public string roleName;
        public string roleLevel;
        public string combatValue;
        public string roleJob;

        public GuildApplyMemberListItemData() {
        }

        /// <summary>
        /// data must be a boxed UInt64; a boxed int or long would throw InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(System.Object data) 
        {
            return roleID == (UInt64)data;
        }

        public GuildApplyMemberListItemData Reset() {
            roleID = 0;
            roleName = string.Empty;
            roleLevel = string.Empty;
            combatValue = string.Empty;
            roleJob = string.Empty;

            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
