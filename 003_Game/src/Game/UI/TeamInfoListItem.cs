/*
 * Pooled record and list row for one role in TeamDialog's list. Assign copies the record's icon,
 * name, level, combat value and status strings onto the row and shows the leader flag only for the
 * leader. Clicking a row sends its stored role id to TeamLogic.OnTriggerRole, and IsUserDataEqual
 * lets the list find a row by role id.
 */
using UnityEngine;
using Engine.Utility;
using Engine.UI;
using Engine.Pool;
using Game.GameLogic;

namespace Game.UI
{
    public class TeamInfoListItemData : SimplePool<TeamInfoListItemData>, IListItemDataListener, IPool<TeamInfoListItemData>
    {
        public  ulong       roleID;
        public  string      jobIcon;
        public  string      roleName;
        /// <summary>
        /// Level and combat value arrive as ready-made strings, and the row writes them straight to
        /// its labels without formatting.
        /// </summary>
        public  string      roleLevel;
        public  string      combatValue;
        public  string      roleStatus;

        public  bool        isLeader = false;
        public TeamInfoListItemData Reset()
        {
            roleID = 0;
            roleName = string.Empty;
            roleLevel = string.Empty;
            combatValue = string.Empty;
            roleStatus = string.Empty;
            isLeader = false;

            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // userData has to be a boxed ulong, which is what TeamDialog passes as data.roleID.
            // Any other boxed type throws on unboxing.
            return roleID == (ulong)userData;
        }
        public  void    ToPool()
        {
            TeamInfoListItemData.ToPool(this);
        }
    }

    public class TeamInfoListItem : UIListItem, IListItemListener<TeamInfoListItemData>
    {
        UISprite    m_iconSprite;

        UILabel     m_nameLabel;
        UILabel     m_levelLabel;
        UILabel     m_combatLabel;
        UILabel     m_statusLabel;

        UISprite    m_leaderFlagSprite;

        ulong m_roleID;

        protected override void Awake()
        {
            base.Awake();

            m_iconSprite = GetChild<UISprite>("JobIcon");
            m_nameLabel = GetChild<UILabel>("RoleName");
            m_levelLabel = GetChild<UILabel>("RoleLevel");
            m_combatLabel = GetChild<UILabel>("CombatValue");
            m_statusLabel = GetChild<UILabel>("RoleStatus");

            m_leaderFlagSprite = GetChild<UISprite>("LeaderFlag");
        }

        protected override void OnTriggerButton()
        {
            // Base handling runs first. Then the click is reported with the role id from the last
            // Assign, or 0 if Assign has not run yet.
            base.OnTriggerButton();
            
            TeamLogic.Instance().OnTriggerRole(m_roleID);
        }
        public void Assign(TeamInfoListItemData itemData)
        {
            m_roleID = itemData.roleID;
            m_iconSprite.spriteName = itemData.jobIcon;
            m_nameLabel.text = itemData.roleName;
            m_levelLabel.text = itemData.roleLevel;
            m_combatLabel.text = itemData.combatValue;
            m_statusLabel.text = itemData.roleStatus;
            m_leaderFlagSprite.isVisible = itemData.isLeader;
        }
    }
}
