/*
 * Pooled record and list row showing one team member's name, job icon, HP and power bars, leader
 * flag and seal icon. The list calls Assign with each record, and the row stores the role id. A
 * click opens the team dialog through TeamLogic whichever member was clicked.
 */
using UnityEngine;
using Engine.Utility;
using Engine.UI;
using Engine.Pool;
using Data;
using Game.GameLogic;

namespace Game.UI
{
    public class TeamMemberItemData : SimplePool<TeamMemberItemData>, IListItemDataListener
    {
        public  ulong       roleID;
        public  string      roleName;
        /// <summary>
        /// power and hp go straight into progress bars, which use a 0 to 1 fill; for example, 0.5
        /// shows a half-full bar.
        /// </summary>
        public  float       power;
        public  float       hp;
        public  string      jobIcon;
        public  bool        isLeader;
        public  string      sealIcon;

        public bool IsUserDataEqual(object userData)
        {
            // Same role-id match as the other list records, so userData must be a boxed ulong.
            return roleID == (ulong)userData;
        }

        public TeamMemberItemData Reset()
        {
            roleID = 0;
            roleName = string.Empty;
            power = 0;
            hp = 0;
            jobIcon = string.Empty;
            sealIcon = string.Empty;
            isLeader = false;

            return this;
        }
        public  void    ToPool()
        {
            TeamMemberItemData.ToPool(this);
        }
    }

    public class TeamMemberItem : UIListItem, IListItemListener<TeamMemberItemData>
    {
        ulong m_roleID;

        UILabel     m_nameLabel;
        UISprite    m_jobIconSprite;
        UIProgressBar   m_hpProgressBar;
        UIProgressBar   m_powerProgressBar;

        UISprite        m_leaderSprite;
        UISprite        m_sealSprite;

        protected override void Awake()
        {
            base.Awake();

            m_nameLabel = GetChild<UILabel>("RoleName");
            m_jobIconSprite = GetChild<UISprite>("JobIcon");
            m_hpProgressBar = GetChild<UIProgressBar>("HPBar");
            m_powerProgressBar = GetChild<UIProgressBar>("PowerBar");

            m_leaderSprite = GetChild<UISprite>("LeaderFlag");
            m_sealSprite = GetChild<UISprite>("SealFlag");
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();

            TeamLogic.Instance().OpenTeamDialog();
        }

        public void Assign(TeamMemberItemData itemData)
        {
            // Every widget is used without a null check, so the row's prefab must contain all six
            // children before Assign runs.
            m_roleID = itemData.roleID;
            m_nameLabel.text = itemData.roleName;
            m_jobIconSprite.spriteName = itemData.jobIcon;
            m_hpProgressBar.value = itemData.hp;
            m_powerProgressBar.value = itemData.power;
            m_leaderSprite.isVisible = itemData.isLeader;
            m_sealSprite.spriteName = itemData.sealIcon;
        }
    }
}
