/*
 * Guild manor page that shows the altar level and status, a map of sentry posts and a list of
 * guards that can be sent. GuildManorLogic fills the page through the Set, Add, Update and
 * RemoveAll methods. The page reports three user actions back to it: selecting a post, pressing
 * Enter, and pressing a guard's Send button. Posts live in a UIDictionaryCtrl keyed by posID and
 * are drawn as SentryItem at the position carried in their data. Guards live in a UIListCtrl keyed
 * by guardType, and each data class is pooled with Reset, ToPool and a key comparison.
 */
using Engine.Utility;
using Engine.UI;
using Engine;
using ActionWrapType = WNDMODAL.ActionWrapType;
using WNDMODAL = ModalBox.ModalBoxMgr;
using UnityEngine;

namespace Game.UI
{
    public class GuildManorPage : GuildBasePage {

        private UILabel m_altarLevel;
        private UILabel m_altarStatus;
        private UILabel m_prompt;
        private UIWidget m_manorMap;
        private UIButton m_enterButton;
        private UIDictionaryCtrl m_domainContainer;
        private UIListCtrl m_guardPanel;

        public GuildManorPage() {  }

        protected override void Awake() {
            base.Awake();

            m_altarLevel = GetChild<UILabel>("AltarLevel", true);
            m_altarStatus = GetChild<UILabel>("AltarStatus", true);
            m_prompt = GetChild<UILabel>("Prompt", false);
            m_manorMap = GetChild<UIWidget>("ManorMap", true);
            m_enterButton = GetChild<UIButton>("EnterButton", true);
            m_domainContainer = AddComponentToChild<UIDictionaryCtrl>("DomainContainer", true);

            // The domain list is wired only when both the control and its ListItem template are
            // found. If either is missing, the list gets no listener and the onChange handler is
            // not attached; the guard list below follows the same rule.
            var listItemObject = GetChildObject("DomainContainer/ListItem", true);
            if (m_domainContainer != null && listItemObject != null) {
                m_domainContainer.SetListener(new ListCtrlListener<SentryItem, SentryItemData>(listItemObject, m_domainContainer.gameObject));

                EventDelegate.Add(m_domainContainer.onChange, OnChangeDomainContainer);
            }
            m_guardPanel = AddComponentToChild<UIListCtrl>("GuardListPanel/Grid", true);
            listItemObject = GetChildObject("GuardListPanel/Grid/ListItem", true);
            if (m_guardPanel != null && listItemObject != null) {
                m_guardPanel.SetListener(new ListCtrlListener<GuardItem, GuardItemData>(listItemObject, m_guardPanel.gameObject));
            }

            if (m_enterButton != null)
                EventDelegate.Add(m_enterButton.onClick, OnClickEnterButton);
        }

        private void OnChangeDomainContainer() {
            // The selected item's user data is the posID given to AddDomainItem. A zero posID
            // counts as no valid selection and is ignored. Because the value is a ushort, the <= 0
            // test only catches exactly 0, which is also the value Reset leaves in posID.
            var posID = (ushort)m_domainContainer.GetSelItemUserData();
            if (posID <= 0)
                return;

            global::Game.GameLogic.GuildManorLogic.Instance().OnSelectDomain(posID);
        }

        private void OnClickEnterButton() {
            global::Game.GameLogic.GuildManorLogic.Instance().OnClickEnterButton();
        }

        public void SetAltarLevel(string value) {
            if (m_altarLevel != null)
                m_altarLevel.text = value;
        }

        public void SetAltarStatus(string value) {
            if (m_altarStatus != null)
                m_altarStatus.text = value;
        }

        public void SetPrompt(string value) {
            if (m_prompt != null)
                m_prompt.text = value;
        }

        public void SetManorMap(string value) {
        }

        /// <summary>
        /// The map size is read from the widget. This method and GetManorMapWidth both return 0
        /// when the widget was not found, instead of throwing.
        /// </summary>
        public float GetManorMapHeight() {
            if (m_manorMap != null)
                return m_manorMap.height;
            return 0;
        }

        public float GetManorMapWidth() {
            if (m_manorMap != null)
                return m_manorMap.width;
            return 0;
        }

        /// <summary>
        /// Selects the post by posID, the key it was added under, not by its position in the list.
        /// </summary>
        public void SetSelectDomain(ushort posID) {
            if (m_domainContainer != null)
                m_domainContainer.SetSelItem(posID);

        }

        public void AddDomainItem(SentryItemData data) {
            if (m_domainContainer != null)
                m_domainContainer.AddItem(data, data.posID);
        }

        public void UpdateDomainItem(SentryItemData data) {
            // The dictionary control is addressed by posID directly, so no index lookup happens
            // here, unlike in UpdateGuardItem.
            if (m_domainContainer != null)
                m_domainContainer.UpdateItemAt(data.posID, data);
        }

        public void RemoveAllDomainItem() {
            if (m_domainContainer != null)
                m_domainContainer.RemoveAllItem();
        }

        public void AddGuardItem(GuardItemData data) {
            if (m_guardPanel != null)
                m_guardPanel.AddItem(data, data.guardType);
        }

        public void UpdateGuardItem(GuardItemData data) {
            if (m_guardPanel != null) {
                // Unlike UpdateGuild and UpdateMember, a guard type that is not yet shown is added
                // instead of ignored. The logic can therefore call this alone to build or refresh
                // the guard list.
                var index = m_guardPanel.GetItemIndexByUserData(data.guardType);
                if (index == -1)
                    m_guardPanel.AddItem(data, data.guardType);
                else
                    m_guardPanel.UpdateItemAt(index, data);
            }
        }

        public void RemoveAllGuardItem() {
            if (m_guardPanel != null)
                m_guardPanel.RemoveAllItem();
        }
    }

    /// <summary>
    /// One guard entry. Its guardType is kept as the item's user data, and the Send button reads it
    /// back from there.
    /// </summary>
    public class GuardItem : UIListItem, IListItemListener<GuardItemData> {

        private UISprite m_guardIcon;
        private UILabel m_consume;
        private UIButton m_sendButton;

        public GuardItem() {  }

        protected override void Awake() {
            base.Awake();

            m_guardIcon = GetChild<UISprite>("GuardIcon", true);
            m_consume = GetChild<UILabel>("Consume", true);
            m_sendButton = GetChild<UIButton>("SendButton", true);

            if (m_sendButton != null)
                EventDelegate.Add(m_sendButton.onClick, OnClickSendButton);
        }

        private void OnClickSendButton() {
            // The cast unboxes the value stored by Assign, so it works only after Assign has run
            // with a uint guardType.
            var guardType = (uint)GetUserData();
            global::Game.GameLogic.GuildManorLogic.Instance().OnClickSendButton(guardType);
        }

        public void Assign(GuardItemData data) {
            SetUserData(data.guardType);
            SetGuardIcon(data.guardIcon);
            SetConsume(data.consume);
        }

        void SetGuardIcon(string spriteName) {
            if (m_guardIcon != null)
                m_guardIcon.spriteName = spriteName;
        }

        void SetConsume(string consume) {
            if (m_consume != null)
                m_consume.text = consume;
        }
    }

    /// <summary>
    /// Pooled guard data keyed by guardType; Reset returns every field to 0 or empty before the
    /// instance is reused.
    /// </summary>
    public class GuardItemData : Engine.Pool.SimplePool<GuardItemData>, IListItemDataListener, Engine.Pool.IPool<GuardItemData> {

        public uint guardType = 0;
        public string guardIcon;
        public string consume;

        public GuardItemData() {  }

        public GuardItemData Reset() {
            guardType = 0;
            guardIcon = string.Empty;
            consume = string.Empty;

            return this;
        }

        public bool IsUserDataEqual(object userData) {
            return guardType == (uint)userData;
        }

        public void ToPool() {
            Engine.Pool.SimplePool<GuardItemData>.ToPool(this);
        }

    }

    /// <summary>
    /// One sentry post on the manor map. Its user data is the posID, and it moves itself to the
    /// post's location once per post. It shows either the guard button or the inherited base
    /// button, depending on whether the post has a guard.
    /// </summary>
    public class SentryItem : UIListItem, IListItemListener<SentryItemData> {

        private UILabel m_sentryInfo;
        private UIDigitCountDown m_cdTime;
        private UISprite m_guardCheckIcon;
        private UISprite m_guardUncheckIcon;
        private UIButton m_guardButton;
        private UIToggle m_guardToggle;
        private UIToggledObjects m_guardToggleObjects;

        /// <summary>
        /// Stays true until the item has been positioned for its current post; Assign sets and
        /// clears it.
        /// </summary>
        private bool isFirstRefresh = true;

        public SentryItem() {  }

        protected override void Awake() {
            base.Awake();

            m_sentryInfo = GetChild<UILabel>("Info", false);
            m_cdTime = AddComponentToChild<UIDigitCountDown>("CD", false);
            m_guardCheckIcon = GetChild<UISprite>("GuardButton/Check", true);
            m_guardUncheckIcon = GetChild<UISprite>("GuardButton/Uncheck", true);
            m_guardButton = GetChild<UIButton>("GuardButton", false);
            m_guardToggle = GetChild<UIToggle>("GuardButton/Toggle", false);
            m_guardToggleObjects = GetChild<UIToggledObjects>("GuardButton/Toggle", false);

            if (m_guardButton != null)
                EventDelegate.Add(m_guardButton.onClick, OnTriggerButton);
        }

        /// <summary>
        /// Mirrors the list selection into the guard toggle and its toggled objects, so the check
        /// or uncheck look follows the selected post.
        /// </summary>
        public override void SetSelect(bool select) {
            base.SetSelect(select);

            if (m_guardToggle != null)
                m_guardToggle.value = select;

            if (m_guardToggleObjects != null) {
                if (select)
                    m_guardToggleObjects.ForceToggle();
                else
                    m_guardToggleObjects.UnToggle();
            }
        }

        public void Assign(SentryItemData data) {
            var prevUserData = GetUserData();
            // A fresh item has no ushort user data, so its first Assign always counts as a first
            // refresh. Example: an item showing post 3 that is assigned post 5 moves to post 5's
            // location. A later Assign with post 5 again leaves its position untouched.
            if (!(prevUserData is ushort) || (ushort)prevUserData != data.posID)
                isFirstRefresh = true;
            SetUserData(data.posID);
            SetSentryInfo(data.info);
            SetCD(data.cd);
            SetGuardButtonVisible(data.hasGuard);
            SetCheckGuardIcon(data.checkGuard);
            SetUncheckGuardIcon(data.uncheckGuard);
            // Only the first Assign for a post moves the item. Because items are pooled, the flag
            // is reset above whenever the item is given a different post.
            if (isFirstRefresh) {
                isFirstRefresh = false;
                transform.localPosition = data.location;
            }
        }

        void SetCheckGuardIcon(string spriteName) {
            if (m_guardCheckIcon != null)
                m_guardCheckIcon.spriteName = spriteName;
        }

        void SetUncheckGuardIcon(string spriteName) {
            if (m_guardUncheckIcon != null)
                m_guardUncheckIcon.spriteName = spriteName;
        }

        void SetSentryInfo(string value) {
            if (m_sentryInfo != null)
                m_sentryInfo.text = value;
        }

        void SetCD(int cd) {
            if (m_cdTime != null) {
                // The countdown is hidden when cd is 0 or negative but still receives the value.
                // For example, cd 30 shows the countdown starting from 30, while cd 0 hides it.
                m_cdTime.isVisible = cd > 0;
                m_cdTime.SetRemainTime(cd);
            }
        }

        /// <summary>
        /// The guard button and the inherited _button are shown in opposite states: the guard
        /// button when the post has a guard, _button otherwise.
        /// </summary>
        void SetGuardButtonVisible(bool isVisible) {
            if (m_guardButton != null)
                m_guardButton.isVisible = isVisible;
            
            if (_button != null)
                _button.isVisible = !isVisible;
        }

    }

    /// <summary>
    /// Pooled post data. location is the local position the SentryItem moves to on its first Assign
    /// for this posID, and Reset zeroes it along with the other fields.
    /// </summary>
    public class SentryItemData : Engine.Pool.SimplePool<SentryItemData>, IListItemDataListener, Engine.Pool.IPool<SentryItemData> {
        public ushort posID = 0;
        public string info;
        public int cd = 0;
        public bool hasGuard = false;
        public string checkGuard;
        public string uncheckGuard;
        public Vector3 location = Vector3.zero;

        public SentryItemData() {  }

        public SentryItemData Reset() {
            posID = 0;
            info = string.Empty;
            cd = 0;
            hasGuard = false;
            checkGuard = string.Empty;
            uncheckGuard = string.Empty;
            location = Vector3.zero;

            return this;
        }

        #region SentryItemData

        public bool IsUserDataEqual(object userData) {
            // Unboxing needs a boxed ushort, whereas GuildPrayListItemData uses Convert and
            // accepts other numeric types.
            return posID == (ushort)userData;
        }

        public void ToPool() {
            Engine.Pool.SimplePool<SentryItemData>.ToPool(this);
        }

        #endregion
    }
}

//this is file end
