/*
 * Logic fills RightMenuDialog with pooled RightMenuItemData entries. The list control creates a
 * RightMenuItem from the List/ListItem template for each entry and passes the data to Assign. A
 * click then sends the stored functionID to RightMenuLogic. Entries are keyed by functionID, which
 * IsUserDataEqual compares against a given key.
 */
using System;
using UnityEngine;
using Engine.Pool;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// Pooled menu entry data, matched by functionID.
    /// </summary>
    public class RightMenuItemData : SimplePool<RightMenuItemData>, IListItemDataListener
    {
        public ushort functionID;
        public string buttonText;

        public bool IsUserDataEqual(object rhs)
        {
            // rhs goes through Convert.ToUInt16, so an int key of 5 matches functionID 5. A
            // negative number or one above 65535 throws an OverflowException.
            return functionID == Convert.ToUInt16(rhs);
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }

    /// <summary>
    /// One menu button; a click runs its function through RightMenuLogic.
    /// </summary>
    public class RightMenuItem : UIListItem, IListItemListener<RightMenuItemData>
    {
        ushort m_functionID;
        UILabel m_label;

        protected override void Awake()
        {
            base.Awake();
            m_label = GetChild<UILabel>("Label");
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            RightMenuLogic.Instance().OnTriggerMenu(m_functionID);
        }

        public void Assign(RightMenuItemData itemData)
        {
            // The ID is copied, so a later click uses whichever entry was assigned last.
            m_functionID = itemData.functionID;
            if (m_label != null)
                m_label.text = itemData.buttonText;
        }
    }

    /// <summary>
    /// The context menu for another player: a list of function buttons.
    /// </summary>
    public class RightMenuDialog : Dialog
    {
        UIListCtrl m_menuCtrl;

        protected override void Awake()
        {
            base.Awake();
            m_menuCtrl = AddComponentToChild<UIListCtrl>("List");
            GameObject itemTemplate = GetChildObject("List/ListItem");
            // If the List child or its ListItem template is missing, the list gets no item
            // listener.
            if (m_menuCtrl != null && itemTemplate != null)
                m_menuCtrl.SetListener(new ListCtrlListener<RightMenuItem, RightMenuItemData>(itemTemplate, m_menuCtrl.gameObject));
        }

        public void RemoveAllMenu()
        {
            if (m_menuCtrl != null)
                m_menuCtrl.RemoveAllItem();
        }

        public void AddMenu(RightMenuItemData data)
        {
            if (m_menuCtrl != null)
                m_menuCtrl.AddItem(data, data.functionID);
        }
    }
}
