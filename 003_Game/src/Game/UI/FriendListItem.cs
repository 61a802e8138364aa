/*
 * Friend list row and its pooled data. Assign stores the role ID and copies the ready-made strings
 * for name, job, level, combat value and status into whichever labels exist. Tapping the row sends
 * the stored ID to FriendLogic. FriendListItemData uses roleID as the list key and returns to
 * SimplePool through ToPool.
 */
using Engine.Pool;
using Engine.UI;
using System;
using UnityEngine;

namespace Game.UI
{
    class FriendListItem : UIListItem, IListItemListener<FriendListItemData>
    {
        UILabel _nameLabel = null;
        UILabel _jobLabel = null;
        UILabel _levelLabel = null;
        UILabel _combatValueLabel = null;
        UILabel _statusLabel = null;

        /// <summary>
        /// Kept so the tap handler can report which role it is without reading the list data again.
        /// </summary>
        UInt64 _id = 0;

        public FriendListItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _nameLabel = GetChild<UILabel>("RoleName");
            _jobLabel = GetChild<UILabel>("RoleJob");
            _levelLabel = GetChild<UILabel>("RoleLevel");
            _combatValueLabel = GetChild<UILabel>("CombatValue");
            _statusLabel = GetChild<UILabel>("RoleStatus");
        }

        public void Assign(FriendListItemData data)
        {
            // The ID is stored before the label checks, so a row missing labels still reports the
            // right role.
            _id = data.roleID;
            if(_nameLabel != null)
            {
                _nameLabel.text = data.roleName;
            }

            if(_jobLabel != null)
            {
                // 职业
                _jobLabel.text = data.roleJob;
            }

            if(_levelLabel != null)
            {
                // 等级
                _levelLabel.text = data.roleLevel;
            }

            if(_combatValueLabel != null)
            {
                // 战斗力
                _combatValueLabel.text = data.combatValue;
            }

            if(_statusLabel != null)
            {
                // 状态
                _statusLabel.text = data.roleStatus;
            }
        }


        protected override void OnTriggerButton()
        {
            // The base handling runs first, then the friend logic gets the role ID.
            base.OnTriggerButton();
            GameLogic.FriendLogic.Instance().OnTriggerFriend(_id);
        }
    }
    public class FriendListItemData : SimplePool<FriendListItemData>, IListItemDataListener
    {
        public UInt64 roleID = 0;
        public string roleName;
        /// <summary>
        ///  职业
        /// </summary>
        public string roleJob;
        /// <summary>
        ///  等级
        /// </summary>
        public string roleLevel;
        /// <summary>
        ///  战斗力
        /// </summary>
        public string combatValue;
        /// <summary>
        ///  状态
        /// </summary>
        public string roleStatus;

        public bool IsUserDataEqual(object userData)
        {
            // The key is unboxed as UInt64; a boxed value of another integer type throws
            // InvalidCastException.
            return roleID == (UInt64)userData;
        }

        public FriendListItemData Reset()
        {
            // Clears the ID and every text field so a pooled instance carries nothing from its
            // last use.
            roleID = 0;
            roleName = string.Empty;
            roleJob = string.Empty;
            roleLevel = string.Empty;
            combatValue = string.Empty;
            roleStatus = string.Empty;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
