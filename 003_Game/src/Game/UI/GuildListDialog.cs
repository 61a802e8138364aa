/*
 * Shows a paged list of guilds the player can browse and join. GuildListDialog is a passive view:
 * the join logic fills it through AddGuild, UpdateGuild, RemoveAllGuild and the page, countdown
 * and visibility setters. The page spinner, create button and each row's join button call back
 * into GuildJoinLogic. Each row is a GuildInfoListItem filled by Assign from a pooled
 * GuildInfoListItemData, and rows are keyed by guildID, which is how UpdateGuild finds the row to
 * refresh.
 */
using Engine.Utility;
using Engine.UI;
using Engine;
using ActionWrapType = WNDMODAL.ActionWrapType;
using WNDMODAL = ModalBox.ModalBoxMgr;

namespace Game.UI
{
    public class GuildListDialog : Dialog {

        /// <summary>
        /// Built from the ListItem template under the list and tied to GuildInfoListItem and
        /// GuildInfoListItemData, the row and data types of this list.
        /// </summary>
        private ListCtrlListener<GuildInfoListItem, GuildInfoListItemData> m_guildListener;
        private UIListCtrl m_guildList;
        private UIButton m_createButton;
        private UISpinButton m_pageButton;
        private UILabel m_type;
        private UIDigitCountDown m_cdTime;
        private UILabel m_cdTimeText;

        public GuildListDialog() {  }

        protected override void Awake() {
            base.Awake();

            m_type = GetChild<UILabel>("Type", false);
            m_cdTime = AddComponentToChild<UIDigitCountDown>("CDTime", true);
            m_cdTimeText = GetChild<UILabel>("CDTimeText", true);
            m_guildList = AddComponentToChild<UIListCtrl>("GuildListPanel/GuildList", true);
            var listItemObject = GetChildObject("GuildListPanel/GuildList/ListItem", true);
            // Awake needs the GuildList child to exist, because its gameObject is read here
            // without a null check.
            m_guildListener = new ListCtrlListener<GuildInfoListItem, GuildInfoListItemData>(listItemObject, m_guildList.gameObject);
            m_guildList.SetListener(m_guildListener);

            m_createButton = GetChild<UIButton>("CreateButton", true);

            m_pageButton = AddComponentToChild<UISpinButton>("PageButton", true);
            // Both handlers ignore the spinner's new value and only ask the join logic to step a
            // page. The logic keeps the page number and pushes it back through SetCurPage and
            // SetTotalPage.
            m_pageButton.increaseHandle = OnNextPageButton;
            m_pageButton.decreaseHandle = OnPrePageButton;
            m_pageButton.SetShowType((int)UISpinButton.ShowType.Number);

            if (m_createButton != null)
                EventDelegate.Add(m_createButton.onClick, OnClickCraeteButton);
        }

        public void SetTotalPage(int value) {
            if (m_pageButton != null)
                m_pageButton.SetMaxCount(value);
        }

        public void SetCurPage(int value) {
            if (m_pageButton != null)
                m_pageButton.SetCurCount(value);
        }

        private void OnPrePageButton(int value) {
            global::Game.GameLogic.GuildJoinLogic.Instance().OnTriggerPrePage();
        }

        /// <summary>
        /// Passes the remaining time straight to the countdown widget; SetCDTextVisible shows or
        /// hides its caption label separately.
        /// </summary>
        public void SetCDTime(int value) {
            if (m_cdTime != null)
                m_cdTime.SetRemainTime(value);
        }

        public void SetCDTextVisible(bool isVisible) {
            if (m_cdTimeText != null)
                m_cdTimeText.isVisible = isVisible;
        }

        private void OnNextPageButton(int value) {
            global::Game.GameLogic.GuildJoinLogic.Instance().OnTriggerNextPage();
        }

        private void OnClickCraeteButton() {
            global::Game.GameLogic.GuildJoinLogic.Instance().OnTriggerCreateButton();
        }

        public void SetType(string value) {
            if (m_type != null)
                m_type.text = value;
        }

        public void SetCreateButtonVisible(bool isVisible) {
            if (m_createButton != null)
                m_createButton.isVisible = isVisible;
        }

        public void RemoveAllGuild() {
            if (m_guildList != null)
                m_guildList.RemoveAllItem();
        }

        public void AddGuild(GuildInfoListItemData data) {
            // The guild ID is stored as the row's user data, which is the key UpdateGuild later
            // searches for.
            if (m_guildList != null)
                m_guildList.AddItem(data, data.guildID, false);
        }

        public void UpdateGuild(GuildInfoListItemData data) {
            if (m_guildList != null) {
                // A guild that is not already listed is ignored rather than added, so new guilds
                // must go through AddGuild.
                var index = m_guildList.GetItemIndexByUserData(data.guildID);
                if (index == -1)
                    return;

                m_guildList.UpdateItemAt(index, data);
            }
        }

        /// <summary>
        /// Clearing the dialog also empties the guild list, so no rows remain from the previous
        /// fill.
        /// </summary>
        public override void Clear() {
            base.Clear();

            RemoveAllGuild();
        }

    }

    /// <summary>
    /// One row of the guild list; it keeps the guild ID from the last Assign so its join button can
    /// report which guild was chosen.
    /// </summary>
    internal class GuildInfoListItem : UIListItem, IListItemListener<GuildInfoListItemData> {

        private UISprite m_guildFaction;
        private UILabel m_guildName;
        private UILabel m_guildLeader;
        private UILabel m_guildScale;
        private UILabel m_memberCount;
        private UIButton m_joinButton;
        private UILabel m_joinButtonText;
        private ulong m_guildID;

        public GuildInfoListItem() {  }

        protected override void Awake() {
            base.Awake();

            m_guildFaction = GetChild<UISprite>("GuildFaction", true);
            m_guildName = GetChild<UILabel>("GuildName", true);
            m_guildLeader = GetChild<UILabel>("GuildLeader", true);
            m_guildScale = GetChild<UILabel>("GuildScale", true);
            m_memberCount = GetChild<UILabel>("MemberCount", true);
            m_joinButton = GetChild<UIButton>("JoinButton", true);
            m_joinButtonText = GetChild<UILabel>("JoinButton/Label", true);

            if (m_joinButton != null)
                EventDelegate.Add(m_joinButton.onClick, OnClickJoinButton);
        }

        private void OnClickJoinButton() {
            // Uses the ID from the most recent Assign; a row that was never assigned sends 0, the
            // field's default.
            global::Game.GameLogic.GuildJoinLogic.Instance().OnTriggerJoinButton(m_guildID);
        }

        /// <summary>
        /// Copies each display string into its widget and skips any widget that was not found.
        /// guildFaction is used as a sprite name, and the other fields as label text.
        /// </summary>
        public void Assign(GuildInfoListItemData data) {
            m_guildID = data.guildID;
            if (m_guildFaction != null)
                m_guildFaction.spriteName = data.guildFaction;
            if (m_guildName != null)
                m_guildName.text = data.guildName;
            if (m_guildLeader != null)
                m_guildLeader.text = data.guildLeader;
            if (m_guildScale != null)
                m_guildScale.text = data.guildScale;
            if (m_joinButtonText != null)
                m_joinButtonText.text = data.joinButtonText;
            if (m_memberCount != null)
                m_memberCount.text = data.memberCount;
        }

    }

    /// <summary>
    /// Pooled row data. Reset returns every field to 0 or empty so a recycled instance carries
    /// nothing from its previous guild, and ToPool hands it back to the shared pool.
    /// </summary>
    public class GuildInfoListItemData : Engine.Pool.SimplePool<GuildInfoListItemData>, IListItemDataListener, Engine.Pool.IPool<GuildInfoListItemData> {
        public ulong guildID = 0;
        public string guildFaction;
        public string guildName;
        public string guildLeader;
        public string guildScale;
        public string memberCount;
        public string joinButtonText;

        public GuildInfoListItemData() {  }

        #region GuildInfoListItemData

        public bool IsUserDataEqual(object userData) {
            // The unboxing cast requires userData to be a boxed ulong; a boxed value of any other
            // numeric type throws InvalidCastException.
            return guildID == (ulong)userData;
        }

        public GuildInfoListItemData Reset() {
            guildID = 0;
            guildFaction = string.Empty;
            guildName = string.Empty;
            guildLeader = string.Empty;
            guildScale = string.Empty;
            memberCount = string.Empty;
            joinButtonText = string.Empty;

            return this;
        }

        public void ToPool() {
            Engine.Pool.SimplePool<GuildInfoListItemData>.ToPool(this);
        }

        #endregion

    }
}

//this is file end
