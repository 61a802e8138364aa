/*
 * Dialog holding a role list of TeamInfoListItem rows keyed by role id, up to three tab toggles,
 * two auto-accept toggles, and refresh, invite and special-team buttons. Clicks and toggle changes
 * are forwarded to TeamLogic, RequestLogic or MainUILogic. The public methods let callers set the
 * selected tab, the toggle states, the refresh text and the list contents. A tab's index is its
 * position in m_pageTable, which skips missing tabs, so indices shift when a tab child is absent.
 * Awake builds all of this and must run before the public methods.
 */
using System.Collections.Generic;

using UnityEngine;
using Engine.UI;

using Game.GameLogic;

namespace Game.UI
{
    public class TeamDialog : Dialog
    {
        UIListCtrl             m_roleList;

        UIButton               m_refreshButton;
        UILabel                m_refreshButtonText;

        List<UIToggle>         m_pageTable;

        UIToggle               m_autoAcceptApplyToggle;
        UIToggle               m_autoAcceptInviteToggle;

        UIButton m_specilTeamButton;

		UIButton m_inviteButton;

        protected override void Awake()
        {
            base.Awake();

            m_roleList = AddComponentToChild<UIListCtrl>("SubPanel/RoleList");
            GameObject roleItemTemplate = GetChildObject("SubPanel/RoleList/ListItem");
            // The ListItem child under RoleList serves as the row template for TeamInfoListItem
            // rows carrying TeamInfoListItemData.
            m_roleList.SetListener(new ListCtrlListener<TeamInfoListItem, TeamInfoListItemData>(roleItemTemplate, m_roleList.gameObject));
            
            m_refreshButton = GetChild<UIButton>("RefreshButton");
            m_refreshButtonText = GetChild<UILabel>("RefreshButton/Label");

            m_specilTeamButton = GetChild<UIButton>("GotoTeamGameLevel");

			m_inviteButton = GetChild<UIButton>("InviteButton");
            if (m_specilTeamButton != null)
            {
                EventDelegate.Add(m_specilTeamButton.onClick, OnTriggerGotoSpecilTeam);
            }

            if (m_refreshButton != null)
            {
                EventDelegate.Add(m_refreshButton.onClick, OnTriggerRefreshButton);
            }

			if (m_inviteButton != null)
			{
				EventDelegate.Add(m_inviteButton.onClick, onTriggerInvite);
			}

            m_pageTable = new List<UIToggle>();
            // Looks up ButtonBar/Tab1 to Tab3. A missing tab is skipped, so m_pageTable may hold
            // fewer than three and the later tabs move down an index.
            for(int i = 0; i<3; ++i)
            {
                UIToggle temp = GetChild<UIToggle>("ButtonBar/Tab" + (i+1));
                if(null==temp)
                {
                    continue;
                }
                // Every tab shares one handler, which tells the tabs apart through
                // UIToggle.current.
                EventDelegate.Add(temp.onChange, OnTiggerTab);
                m_pageTable.Add(temp);
            }

            m_autoAcceptApplyToggle = GetChild<UIToggle>("AutoAcceptApply");
            m_autoAcceptInviteToggle = GetChild<UIToggle>("AutoAcceptInvite");
            
            if(null!=m_autoAcceptInviteToggle)
            {
                EventDelegate.Add(m_autoAcceptInviteToggle.onChange, OnTiggerAutoInvite);
            }

            if (null != m_autoAcceptApplyToggle)
            {
                EventDelegate.Add(m_autoAcceptApplyToggle.onChange, OnTiggerAutoApply);
            }
        }

        void OnTriggerGotoSpecilTeam()
        {
            MainUILogic.Instance().OpenDialog(13u, false);
        }

        public  void  SelectAutoAcceptApply(bool selected)
        {
            if(m_autoAcceptApplyToggle != null)
            {
                m_autoAcceptApplyToggle.value = selected;
            }
        }

        public  void  SelectAutoAcceptInvite(bool selected)
        {
            if (m_autoAcceptInviteToggle != null)
            {
                m_autoAcceptInviteToggle.value = selected;
            }
        }

        void OnTiggerAutoApply()
        {
            RequestLogic.Instance().OnTriggerAutoAcceptApply(m_autoAcceptApplyToggle.value);
        }

        void OnTiggerAutoInvite()
        {
            RequestLogic.Instance().OnTriggerAutoAcceptInvite(m_autoAcceptInviteToggle.value);
        }

        void OnTiggerTab()
        {
            UIToggle temp = UIToggle.current;
            // Ignores the call when the changed tab is now off, so only a tab being turned on
            // reaches TeamLogic.
            if(!temp.value)
            {
                return;
            }

            // IndexOf gives the tab's slot in m_pageTable; for example, with Tab2 missing, Tab3
            // reports index 1. A result of -1 means the toggle is not one of this dialog's tabs.
            int index = m_pageTable.IndexOf(temp);
            if(-1 == index)
            {
                return;
            }

            TeamLogic.Instance().OnTriggerTeamPage(index);
        }

        public  void       SetCurSelPage(int index)
        {
            // Indices at or above the tab count are ignored. A negative index is not checked, so
            // callers must pass zero or more.
            if( index >= m_pageTable.Count )
            {
                return;
            }

            m_pageTable[index].value = true;
        }

        public  void  SetRefreshButtonText(string txt)
        {
            if (m_refreshButtonText != null)
            {
                m_refreshButtonText.text = txt;
            }
        }

        void OnTriggerRefreshButton()
        {
            TeamLogic.Instance().OnTriggerRefresh();
        }

        public  void  RemoveAllRole()
        {
            if (m_roleList != null)
            {
                m_roleList.RemoveAllItem();
            }
        }

        public  void  RemoveRole(ulong roleID)
        {
            if (m_roleList != null)
            {
                m_roleList.RemoveItemByUserData(roleID);
            }
        }

        public  void  AddRole(TeamInfoListItemData data)
        {
            if (m_roleList != null)
            {
                // The role id is also the row's user data, which is how RemoveRole and UpdateRole
                // find this row later.
                m_roleList.AddItem(data, data.roleID);
            }
        }

        public  void  UpdateRole(TeamInfoListItemData data)
        {
            if (m_roleList != null)
            {
                // Updates the row in place if the list has one with this role id, or appends the
                // data when the lookup returns -1.
                int index = m_roleList.GetItemIndexByUserData(data.roleID);
                if (index == -1)
                {
                    AddRole(data);
                }
                else
                {
                    m_roleList.UpdateItemAt(index, data);
                }
            }
        }

        public override void Clear()
        {
            base.Clear();

            if(null != m_roleList)
            {
                m_roleList.RemoveAllItem();
            }
        }

		public void onTriggerInvite()
		{
			TeamLogic.Instance().onTriggerInvite();
		}

    }
}
