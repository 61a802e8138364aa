/*
 * Manages a list of team-member invite rows. Awake builds the list control from the InvitePanel's
 * ListItem template. Callers then add, update or remove rows, each keyed by its entry's roleID.
 */
using System;
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    public class CallTeamMemberDialog : Dialog
    {
        private UIListCtrl m_ListCtrl;
        protected override void Awake()
        {
            base.Awake();
            m_ListCtrl = AddComponentToChild<UIListCtrl>("InvitePanel/InviteList");
            GameObject itemTemplate = GetChildObject("InvitePanel/InviteList/ListItem");
            m_ListCtrl.SetListener( new ListCtrlListener<CallTeamMemberItem, CallTeamMemberItemData>(itemTemplate, m_ListCtrl.gameObject));
        }

        /// <summary>
        /// The row is keyed by tInfo.roleID, so later UpdateItem and RemoveItem calls find it by
        /// that value.
        /// </summary>
        public void AddItem(CallTeamMemberItemData tInfo)
        {
            if(null != m_ListCtrl)
            {
                m_ListCtrl.AddItem(tInfo, tInfo.roleID);
            }
        }

        public void RemoveAllItem()
        {
            if (null != m_ListCtrl)
            {
                m_ListCtrl.RemoveAllItem();
            }
        }

        /// <summary>
        /// id must be the roleID value that AddItem stored as the row's key.
        /// </summary>
        public void RemoveItem(UInt64 id)
        {
            if (null != m_ListCtrl)
            {
                m_ListCtrl.RemoveItemByUserData(id);
            }
        }

        public void UpdateItem(CallTeamMemberItemData tInfo)
        {
            if (null != m_ListCtrl)
            {
                // Finds the row whose key equals tInfo.roleID and redraws it at that position with
                // the new data.
                int index = m_ListCtrl.GetItemIndexByUserData(tInfo.roleID);
                m_ListCtrl.UpdateItemAt(index, tInfo);
            }
        }
    }
}
