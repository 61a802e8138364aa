/*
 * Server selection dialog with two linked lists, one for areas and one for the servers of the
 * chosen area, plus a control naming the last server. Selecting an area fires onChange, and the
 * handler passes that row's page number to LoginLogic.UpdateServerByPage. Server rows report their
 * own clicks through ServerInfoItem. Outside code fills both lists through the add and remove
 * methods.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    // 服务器列表
    public class ServerListDialog : Dialog
    {
        private UILabel m_LoginServerName;  // 当前登入的服务器
        private UIListCtrl m_serverAreaCtrl; // 服务器区列表
        private UIListCtrl m_serverInfoCtrl; // 当前区的服务器信息列表
        private UIButton m_CurServButton;
        protected override void Awake()
        {
            base.Awake();
            m_LoginServerName = GetChild<UILabel>("LoginServer", true);
            // The label and the button are looked up on the same "LoginServer" child, so the
            // current-server text is also the button that reselects the last server.
            m_CurServButton = GetChild<UIButton>("LoginServer", true);
            m_serverAreaCtrl = AddComponentToChild<UIListCtrl>("ServerAreaView/ServerAreaContain", true);
            GameObject serverAreaItemGo = GetChildObject("ServerAreaView/ServerAreaContain/ListItem", true);
            // Unity objects convert to bool, so this check is false when the control was not
            // created.
            if (m_serverAreaCtrl)
            {
                m_serverAreaCtrl.SetListener(new ListCtrlListener<ServerAreaItem, ServerAreaItemData>(serverAreaItemGo, m_serverAreaCtrl.gameObject));
            }

            m_serverInfoCtrl = AddComponentToChild<UIListCtrl>("ServerInfoView/ServerInfoContain", true);
            GameObject serverInfoItemGo = GetChildObject("ServerInfoView/ServerInfoContain/ListItem", true);
            if (m_serverInfoCtrl)
            {
                m_serverInfoCtrl.SetListener(new ListCtrlListener<ServerInfoItem, ServerInfoItemData>(serverInfoItemGo, m_serverInfoCtrl.gameObject));
            }

            if (m_CurServButton)
            {
                EventDelegate.Add(m_CurServButton.onClick, OnTriggerCurServ);
            }

            if (m_serverAreaCtrl)
            {
                // Only the area list raises onChange here; server rows handle their own clicks.
                EventDelegate.Add(m_serverAreaCtrl.onChange, OnTriggerServerArea);
            }
        }

        #region 触发事件
        private void OnTriggerCurServ()
        {
            LoginLogic.Instance().SelectLastServer();
        }

        private void OnTriggerServerArea()
        {
            // UIListCtrl.current is read inside the change callback to get the control that raised
            // it.
            UIListCtrl _curListCtrl = UIListCtrl.current;
            if (_curListCtrl == null)
            {
                return;
            }

            // The selected row's user data is the area page stored by ServerAreaItem.Assign. A
            // null result skips the load.
            System.Object userData = _curListCtrl.GetSelItemUserData();
            if (userData != null)
            {
                LoginLogic.Instance().UpdateServerByPage((int)userData);
            }
        }
        #endregion

        /// <summary>
		/// 设置登录服
		/// </summary>
		/// <param name="infoStr"></param>
		public void SetLoginServer(string infoStr)
        {
            // Not null-guarded, so it must be called after Awake has found the LoginServer label.
            this.m_LoginServerName.text = infoStr;
        }

        //添加区服界面
        public void AddServerAreaItem(ServerAreaItemData data)
        {
            // The area page is the row key, so two areas with the same page cannot be told apart
            // by lookups.
            m_serverAreaCtrl.AddItem(data, data.page, false);
        }

        //清空区服界面
        public void RemoveAllServerArea()
        {
            m_serverAreaCtrl.RemoveAllItem();
        }

        // 设置当前选中区服
        public void SetCurAreaIndex(int Index)
        {
            if (m_serverAreaCtrl)
            {
                m_serverAreaCtrl.SetSelItem(Index);
            }
        }

        //添加具体的区服信息
        public void AddServerInfoItem(ServerInfoItemData data)
        {
            // Rows are keyed by the string server ID, which matches
            // ServerInfoItemData.IsUserDataEqual.
            m_serverInfoCtrl.AddItem(data, data.sid, false);
        }

        //清空区服界面
        public void RemoveAllServerInfo()
        {
            m_serverInfoCtrl.RemoveAllItem();
        }
    }
}
