using UnityEngine;
using Engine.UI;
using Engine.Pool;
using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// Row view that shows one role's name and keeps its id.
    /// </summary>
    public class RoleNameListItem : UIListItem, IListItemListener<RoleNameListItemData>
    {
        UILabel m_labelName;
        ulong m_roleId;
        #region unity callback

        protected override void Awake()
        {
            base.Awake();
            m_labelName = GetChild<UILabel>("RoleName", true);
        }

        #endregion

        public void Assign(RoleNameListItemData data)
        {
            if (m_labelName != null)
            {
                m_labelName.text = data.roleName;
            }
            m_roleId = data.roleID;
        }
    }

    /// <summary>
    /// Pooled row data. Reset clears both fields so that a reused instance shows nothing stale.
    /// </summary>
    public class RoleNameListItemData : SimplePool<RoleNameListItemData>, IListItemDataListener
    {
        public ulong roleID = 0;
        public string roleName = string.Empty;

        public bool IsUserDataEqual(object userdata)
        {
            // The unboxing cast requires userdata to be a boxed ulong. Any other type throws
            // InvalidCastException.
            return this.roleID == (ulong)userdata;
        }

        public RoleNameListItemData Reset()
        {
            roleID = 0;
            roleName = string.Empty;
            return this;
        }
        public void ToPool()
        {
            SimplePool<RoleNameListItemData>.ToPool(this);
        }
    }
}
