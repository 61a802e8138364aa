/*
 * Guild member page holding a list of member rows keyed by roleID. The guild logic fills and
 * changes the list through AddMember, UpdateMember, RemoveMember and RemoveAllMember. Each row is
 * a GuildMemberListItem that shows pre-formatted strings from a pooled GuildMemberListItemData.
 * Clicking a row reports its roleID to GuildLogic.OnTriggerGuildMember, and Clear empties the list
 * along with the base page state.
 */
using Engine.Utility;
using Engine.UI;
using Engine;
using ActionWrapType = WNDMODAL.ActionWrapType;
using WNDMODAL = ModalBox.ModalBoxMgr;

namespace Game.UI
{
    public class GuildMemberPage : GuildBasePage {

        private ListCtrlListener<GuildMemberListItem, GuildMemberListItemData> m_memberListener;
        private UIListCtrl m_memberList;

        public GuildMemberPage() {  }

        protected override void Awake() {
            base.Awake();

            m_memberList = AddComponentToChild<UIListCtrl>("MemberListPanel/MemberList", true);
            var listItemObject = GetChildObject("MemberListPanel/MemberList/ListItem", true);
            // Awake needs the MemberList child to exist, because its gameObject is read here
            // without a null check.
            m_memberListener = new ListCtrlListener<GuildMemberListItem, GuildMemberListItemData>(listItemObject, m_memberList.gameObject);
            m_memberList.SetListener(m_memberListener);
        }

        public void RemoveAllMember() {
            if (m_memberList != null)
                m_memberList.RemoveAllItem();
        }

        public void AddMember(GuildMemberListItemData data) {
            // roleID becomes the row's key, which UpdateMember and RemoveMember use to find the
            // row again.
            if (m_memberList != null)
                m_memberList.AddItem(data, data.roleID);
        }

        public void UpdateMember(GuildMemberListItemData data) {
            if (m_memberList != null) {
                var index = m_memberList.GetItemIndexByUserData(data.roleID);
                // An update for a member who is not in the list is dropped; new members must be
                // added with AddMember.
                if (index != -1)
                    m_memberList.UpdateItemAt(index, data);
            }
        }

        public void RemoveMember(ulong roleID) {
            // Removes the row whose user data matches roleID. The value is boxed as a ulong, the
            // same type AddMember stored.
            if (m_memberList != null)
                m_memberList.RemoveItemByUserData(roleID);
        }

        public override void Clear() {
            base.Clear();

            RemoveAllMember();
        }
    }

    public class GuildMemberListItem : UIListItem, IListItemListener<GuildMemberListItemData> {

        private UILabel m_roleName;
        private UILabel m_roleLevel;
        private UILabel m_combatValue;
        private UILabel m_roleJob;
        private UILabel m_guildTitle;
        private UILabel m_contribution;
        private UILabel m_offlineTime;
        private ulong m_roleID;

        public GuildMemberListItem() {  }

        protected override void Awake() {
            base.Awake();

            m_roleName = GetChild<UILabel>("RoleName", true);
            m_roleLevel = GetChild<UILabel>("RoleLevel", true);
            m_combatValue = GetChild<UILabel>("CombatValue", true);
            m_roleJob = GetChild<UILabel>("RoleJob", true);
            m_guildTitle = GetChild<UILabel>("GuildTitle", true);
            m_contribution = GetChild<UILabel>("Contribution", true);
            m_offlineTime = GetChild<UILabel>("OfflineTime", true);
        }

        /// <summary>
        /// Handles a click on the row itself: the base behaviour runs first, then the remembered
        /// roleID goes to the guild logic.
        /// </summary>
        protected override void OnTriggerButton() {
            base.OnTriggerButton();

            global::Game.GameLogic.GuildLogic.Instance().OnTriggerGuildMember(m_roleID);
        }

        /// <summary>
        /// Every field except roleID is already a display string, and widgets that were not found
        /// are skipped.
        /// </summary>
        public void Assign(GuildMemberListItemData data) {
            m_roleID = data.roleID;
            if (m_roleName != null)
                m_roleName.text = data.roleName;
            if (m_roleLevel != null)
                m_roleLevel.text = data.roleLevel;
            if (m_combatValue != null)
                m_combatValue.text = data.combatValue;
            if (m_roleJob != null)
                m_roleJob.text = data.roleJob;
            if (m_guildTitle != null)
                m_guildTitle.text = data.guildTitle;
            if (m_contribution != null)
                m_contribution.text = data.contribution;
            if (m_offlineTime != null)
                m_offlineTime.text = data.offlineTime;
        }
    }

    /// <summary>
    /// Pooled member data; Reset clears roleID to 0 and every string to empty before the instance
    /// is reused.
    /// </summary>
    public class GuildMemberListItemData  : Engine.Pool.SimplePool<GuildMemberListItemData>, IListItemDataListener, Engine.Pool.IPool<GuildMemberListItemData> {
        public ulong roleID = 0;
        public string roleName;
        public string roleLevel;
        public string combatValue;
        public string roleJob;
        public string guildTitle;
        public string contribution;
        public string offlineTime;

        public GuildMemberListItemData() {  }

        #region GuildMemberListItemData

        public bool IsUserDataEqual(object userData) {
            // Unboxing requires a boxed ulong, which is the type AddMember, UpdateMember and
            // RemoveMember pass.
            return roleID == (ulong)userData;
        }

        public GuildMemberListItemData Reset() {
            roleID = 0;
            roleName = string.Empty;
            roleLevel = string.Empty;
            combatValue = string.Empty;
            roleJob = string.Empty;
            guildTitle = string.Empty;
            contribution = string.Empty;
            offlineTime = string.Empty;

            return this;
        }

        public void ToPool() {
            Engine.Pool.SimplePool<GuildMemberListItemData>.ToPool(this);
        }

        #endregion

    }
}

//this is file end
