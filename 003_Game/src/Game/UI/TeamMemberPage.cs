/*
 * UI component listing team members as TeamMemberItem rows keyed by role id, with buttons for the
 * team dialog, team creation and invites. Clicks go to TeamLogic. Callers use ShowCreateTeam and
 * ShowInvite to show or hide buttons, and the add, update and remove methods to keep the list in
 * step. Every public method checks its widget for null first, so calls made before Awake, or on a
 * layout missing a child, do nothing.
 */
using UnityEngine;
using Engine.Utility;
using Engine.UI;
using Engine.Pool;

using Game.GameLogic;

namespace Game.UI
{
    public class TeamMemberPage : UIComponent
    {
        UIListCtrl              m_teamMemberList;
        UIButton                m_createTeamButton;

		UIButton m_teamButton;

        UIButton m_inviteButton;

        protected override void Awake()
        {
            base.Awake();

            m_teamMemberList = AddComponentToChild<UIListCtrl>("SubPanel/TeamMemberList");

            m_createTeamButton = GetChild<UIButton>("CreateTeamButton");

			m_teamButton = GetChild<UIButton>("TeamButton");
            
            GameObject temp = GetChildObject("SubPanel/TeamMemberList/TeamMemberItem");
            // The TeamMemberItem child under the list is the row template for TeamMemberItem rows.
            m_teamMemberList.SetListener(new ListCtrlListener<TeamMemberItem, TeamMemberItemData>(temp, m_teamMemberList.gameObject));
            
            if(null!=m_teamButton)
            {
                EventDelegate.Add(m_teamButton.onClick, OnTriggerTeamButton);
            }

            if (null != m_createTeamButton)
            {
                EventDelegate.Add(m_createTeamButton.onClick, OnTriggerCreateTeam);
            }

            // The child name InvitetButton must match the prefab exactly. If it is absent,
            // ShowInvite and the invite click do nothing.
            m_inviteButton = GetChild<UIButton>("InvitetButton");

            if (null != m_inviteButton)
            {
                EventDelegate.Add(m_inviteButton.onClick, OnTriggerInvite);
            }
        }

        void OnTriggerTeamButton()
        {
            TeamLogic.Instance().OpenTeamDialog();
        }

        public  void  ShowCreateTeam(bool show)
        {
            if(null != m_createTeamButton)
            {
                m_createTeamButton.isVisible = show;
            }
        }

        void OnTriggerCreateTeam()
        {
            TeamLogic.Instance().OnTriggerTraceCreateTeam();
        }

        public  void  RemoveAllTeamMember()
        {
            if(null != m_teamMemberList)
            {
                m_teamMemberList.RemoveAllItem();
            }
        }

        public  void  AddTeamMember(TeamMemberItemData itemData)
        {
            if(null != m_teamMemberList)
            {
                // roleID is stored as the row's user data, which UpdateTeamMember later looks up.
                m_teamMemberList.AddItem(itemData, itemData.roleID);
            }
        }

        public  void  UpdateTeamMember(TeamMemberItemData itemData)
        {
            if (null != m_teamMemberList)
            {
                // A result of -1 means no row holds this role id yet, so the member is appended.
                // Otherwise the existing row is refreshed at its index.
                int index = m_teamMemberList.GetItemIndexByUserData(itemData.roleID);
                if(index == -1)
                {
                    AddTeamMember(itemData);
                }
                else
                {
                    m_teamMemberList.UpdateItemAt(index, itemData);
                }
            }
        }

        public  void  ShowInvite(bool show)
        {
            if (null != m_inviteButton)
            {
                m_inviteButton.isVisible = show;
            }
        }

        void OnTriggerInvite()
        {
            TeamLogic.Instance().onTriggerInvite();
        }
    }
}
