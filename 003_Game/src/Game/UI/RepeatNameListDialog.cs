/*
 * Shows a list of role names and reports the chosen row to RepeatNameLogic when OK is pressed.
 * Awake attaches a list control at runtime and gives it a listener built from the "ListItem"
 * template, pairing RoleNameListItem views with RoleNameListItemData. Callers fill the list with
 * RemoveAllRole and AddRole and can preselect a row.
 */
using Engine.UI;
using Game.GameLogic;
using UnityEngine;
namespace Game.UI
{
    public class RepeatNameListDialog : Dialog
    {
        private UIListCtrl m_listCtrl;
        private ListCtrlListener<RoleNameListItem, RoleNameListItemData> m_listener;
        private UIButton m_btnOK;

        #region UNITY CALL BACK

        protected override void Awake()
        {
            base.Awake();
            //字段初始化
            m_listCtrl = AddComponentToChild<UIListCtrl>("NameListPanel/NameList", true);
            GameObject template = GetChildObject("NameListPanel/NameList/ListItem", true);

            m_listener = new ListCtrlListener<RoleNameListItem, RoleNameListItemData>(template, m_listCtrl.gameObject);
            m_listCtrl.SetListener(m_listener);

            m_btnOK = GetChild<UIButton>("OKButton", true);
            if (m_btnOK != null)
            {
                EventDelegate.Add(m_btnOK.onClick, OnBtnOKClick);
            }
        }



        #endregion

        #region Function

        public void RemoveAllRole()
        {
            if (m_listCtrl != null)
            {
                m_listCtrl.RemoveAllItem();
            }

        }
        public void AddRole(RoleNameListItemData data)
        {

            if (m_listCtrl != null)
            {
                // roleID is passed as the row's key; RoleNameListItemData.IsUserDataEqual casts
                // such a key to ulong when comparing.
                m_listCtrl.AddItem(data, data.roleID, false);
            }
        }

        public void SetSelectItem(int index)
        {
            if (m_listCtrl != null)
            {
                m_listCtrl.SetSelItem(index);
            }
        }

        void OnBtnOKClick()
        {
            // The selected index is forwarded exactly as the list control returns it.
            int index = m_listCtrl.GetSelItem();
            RepeatNameLogic.Instance().OnTriggerRepeatNameIndex(index);
        }

        #endregion
    }
}
