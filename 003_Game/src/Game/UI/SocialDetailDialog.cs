/*
 * Extends the social profile dialog with a member list, member detail labels and an intake button.
 * Member selection and intake clicks go straight to BrotherhoodLogic, which decides what to show;
 * the dialog only stores and renders what it is given through its methods. Members are keyed by
 * roleID as a ulong, both in the list control and in each row's user data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Game.UI
{
    public class SocialDetailDialog : SocialProfileDialog
    {
        private Engine.UI.UIListCtrl mMemberList;
        private UIButton mIntakeButton;

        public SocialDetailDialog()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            // If the ListItem prefab is missing, no row listener is set, but the change callback
            // is still registered.
            mMemberList = this.AddComponentToChild<Engine.UI.UIListCtrl>("MemberListPanel/List");
            if (mMemberList != null)
            {
                GameObject itemPrefab = this.GetChildObject("MemberListPanel/List/ListItem");
                if (itemPrefab != null)
                {
                    Engine.UI.ListCtrlListener<SocialMemberListItem, SocialMemberListItemData> listener =
                        new Engine.UI.ListCtrlListener<SocialMemberListItem, SocialMemberListItemData>(
                        itemPrefab, mMemberList.gameObject);
                    mMemberList.SetListener(listener);
                }
                EventDelegate.Add(mMemberList.onChange, this.OnChangeMember);
            }

            // These underscore fields are inherited. This subclass points them at labels under
            // MemberDetail.
            _memberName = this.GetChild<UILabel>("MemberDetail/MemberName");
            _memberJob = this.GetChild<UILabel>("MemberDetail/MemberJob");
            _memberFaction = this.GetChild<UILabel>("MemberDetail/MemberFaction");
            _memberCombatValue = this.GetChild<UILabel>("MemberDetail/MemberCombatValue");
            _memberGuild = this.GetChild<UILabel>("MemberDetail/MemberGuild");
            _memberFactionType = this.GetChild<UILabel>("MemberDetail/MemberFactionType");
            _memberLevel = this.GetChild<UILabel>("MemberDetail/MemberLevel");

            mIntakeButton = this.GetChild<UIButton>("IntakeButton");
            if (mIntakeButton != null)
            {
                EventDelegate.Add(mIntakeButton.onClick, this.OnTriggerIntake);
            }
        }

        #region Event
        private void OnTriggerIntake()
        {
            Game.GameLogic.BrotherhoodLogic.Instance().OnTriggerIntake();
        }

        private void OnChangeMember()
        {
            // The selected entry's roleID, converted with Convert.ToUInt64, which turns null into
            // 0.
            ulong index = Convert.ToUInt64(mMemberList.GetSelItemUserData());
            Game.GameLogic.BrotherhoodLogic.Instance().OnSelMemberChange(index);
        }
        #endregion

        public void RemoveAllMember()
        {
            if (mMemberList != null)
            {
                mMemberList.RemoveAllItem();
            }
        }

        /// <summary>
        /// The roleID must match the ulong key given to AddMember.
        /// </summary>
        public void RemoveMember(ulong roleID)
        {
            if (mMemberList != null)
            {
                mMemberList.RemoveItemByUserData(roleID, true);
            }
        }

        /// <summary>
        /// Takes a list position, not a roleID.
        /// </summary>
        public void SelectMember(int index)
        {
            if (mMemberList != null)
            {
                mMemberList.SetSelItem(index);
            }
        }

        public void AddMember(SocialMemberListItemData data)
        {
            if (mMemberList != null)
            {
                mMemberList.AddItem(data, data.roleID);
            }
        }

        /// <summary>
        /// Upsert by roleID. It adds the member when the lookup returns -1, and otherwise updates
        /// the entry in place.
        /// </summary>
        public void UpdateMember(SocialMemberListItemData data)
        {
            if (mMemberList != null)
            {
                int index = mMemberList.GetItemIndexByUserData(data.roleID, true);
                if (index == -1)
                {
                    this.AddMember(data);
                }
                else
                {
                    mMemberList.UpdateItemAt(index, data);
                }
            }
        }
    }

    /// <summary>
    /// Member row showing a name and a sprite, with roleID stored as its user data.
    /// </summary>
    public class SocialMemberListItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<SocialMemberListItemData>
    {
        private UILabel mRoleName;
        private UISprite mRoleImage;

        public SocialMemberListItem()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            mRoleName = this.GetChild<UILabel>("RoleName");
            mRoleImage = this.GetChild<UISprite>("RoleImage");
        }

        public void Assign(SocialMemberListItemData info)
        {
            this.SetUserData(info.roleID);

            if (mRoleName != null)
            {
                mRoleName.text = info.roleName;
            }
            if (mRoleImage != null)
            {
                mRoleImage.spriteName = info.roleImage;
            }
        }
    }

    /// <summary>
    /// Pooled member record. Reset zeroes the ID and blanks both strings before reuse.
    /// </summary>
    public class SocialMemberListItemData : Engine.Pool.SimplePool<SocialMemberListItemData>,
        Engine.UI.IListItemDataListener, Engine.Pool.IPool<SocialMemberListItemData>
    {
        public ulong roleID;
        public string roleImage;
        public string roleName;

        #region IListItemDataListener
        /// <summary>
        /// Convert.ToUInt64 lets the key arrive as any boxed integer type within ulong range.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return this.roleID == Convert.ToUInt64(userData);
        }
        #endregion

        #region IPool
        public void ToPool()
        {
            SocialMemberListItemData.ToPool(this);
        }

        public SocialMemberListItemData Reset()
        {
            this.roleID = 0;
            this.roleImage = string.Empty;
            this.roleName = string.Empty;

            return this;
        }
        #endregion
    }
}
