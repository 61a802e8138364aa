/*
 * UI views for the guild screens: a seven-tab guild dialog, a single-domain dialog, a domain map
 * dialog with a keyed list of domain entries, the entry view and its pooled data record, a score
 * dialog with one extra button, and the guild info page. Each class caches its child widgets by
 * name in Awake and registers button clicks there. Clicks are forwarded to singleton logic classes
 * (GuildLogic, GuildDomainLogic, GuildScoreLogic). The logic pushes display values back through
 * the public setters, which null-check each widget, so a child missing from the prefab is skipped
 * rather than failing. On the map, each DomainListItemData is stored in a dictionary control under
 * its domainID, and DomainItem.Assign copies that record onto the entry's widgets and positions
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.UI
{
    /// <summary>
    /// Tabbed dialog that hosts the seven guild pages. Logic code reaches the pages through the
    /// read-only properties below, and each page exists only after this Awake has run.
    /// </summary>
    public class GuildDialog : PageDialog
    {
        /// <summary>
        /// Each page field is filled in Awake by attaching the page component to the child object
        /// of the same name. Until then every field is null.
        /// </summary>
        private GuildInfoPage m_pGuildInfoPage = null;
        private GuildMemberPage m_pGuildMemberPage = null;
        private GuildPrayPage m_pGuildPrayPage = null;
        private GuildScalePage m_pGuildScalePage = null;
        private GuildTechPage m_pGuildTechPage = null;
        private GuildManorPage m_pGuildManorPage = null;
        private GuildActivityPage m_pGuildActivityPage = null;

        public GuildDialog()
        {
        }

        // Use this for initialization
        protected override void Awake()
        {
            // The page count is set before base.Awake runs, so it is in place for the base
            // dialog's own setup. It has to equal the seven AddPage calls below.
            SetPageCount(7);
            base.Awake();

            // Creation order here has no effect on tabs. Only the AddPage sequence further down
            // decides which index each page gets.
            m_pGuildInfoPage = this.AddComponentToChild<GuildInfoPage>("GuildInfoPage", true);
            m_pGuildMemberPage = this.AddComponentToChild<GuildMemberPage>("GuildMemberPage", true);
            m_pGuildPrayPage = this.AddComponentToChild<GuildPrayPage>("GuildPrayPage", true);
            m_pGuildScalePage = this.AddComponentToChild<GuildScalePage>("GuildScalePage", true);
			m_pGuildTechPage = this.AddComponentToChild<GuildTechPage>("GuildTechPage", true);
            m_pGuildManorPage = this.AddComponentToChild<GuildManorPage>("GuildManorPage", true);
            m_pGuildActivityPage = this.AddComponentToChild<GuildActivityPage>("GuildActivityPage", true);

            AddPage(m_pGuildInfoPage);
            AddPage(m_pGuildMemberPage);
            AddPage(m_pGuildPrayPage);
            // Tab indices come from the AddPage order, not the creation order above. Scale is
            // added last, so it is tab 6, not 3. GuildLogic.PAGE_GUILD_* values must follow this order: Info,
            // Member, Pray, Tech, Manor, Activity, Scale.
            AddPage(m_pGuildTechPage);			
            AddPage(m_pGuildManorPage);
            AddPage(m_pGuildActivityPage);
            AddPage(m_pGuildScalePage);

            // Only the Scale tab's button is conditional, and it depends on a system parameter
            // read once at wake. The Scale page is still created and added either way, so tab
            // indices stay the same whether or not its button is shown.
            ShowTabButton(Game.GameLogic.GuildLogic.PAGE_GUILD_SCALE, Game.GameLogic.SystemParamLogic.Instance().IsGuildScalePageOpen());

            // The dialog always starts on the Info tab, which is index 0 in the AddPage order.
            ShowPage(Game.GameLogic.GuildLogic.PAGE_GUILD_INFO);
        }

        /// <summary>
        /// Accessors for the cached pages. They return null if called before Awake.
        /// </summary>
        public GuildInfoPage InfoPage { get { return m_pGuildInfoPage; } }
        public GuildMemberPage MemberPage { get { return m_pGuildMemberPage; } }
        public GuildPrayPage PrayPage { get { return m_pGuildPrayPage; } }
        public GuildScalePage ScalePage { get { return m_pGuildScalePage; } }
        public GuildTechPage TechPage { get { return m_pGuildTechPage; } }
        public GuildManorPage ManorPage { get { return m_pGuildManorPage; } }
        public GuildActivityPage ActivityPage { get { return m_pGuildActivityPage; } }

        /// <summary>
        /// Receives the tab position from the base dialog and passes it to GuildLogic unchanged.
        /// For example, choosing the Tech tab passes 3 and the Scale tab passes 6, following the
        /// AddPage order.
        /// </summary>
        protected override void OnTabBarChange(int nIndex)
        {
            GameLogic.GuildLogic.Instance().OnTriggerGuildPage(nIndex);
        }
    }

    /// <summary>
    /// View for one guild domain: owner, attacking guild, combat value, bid price, next war time, a
    /// map image, and enter, collect and give-up buttons. All button actions go to
    /// GuildDomainLogic.
    /// </summary>
    public class GuildDomainDialog : Dialog
    {
        /// <summary>
        /// Fields ending in InfoLabel hold a value, and the matching Label fields hold its caption.
        /// For example, AttackGuild shows the attacker's name while AttackGuildLabel is the text
        /// beside it. SetAttackGuild writes the value and SetAttackGuildLabelText writes the
        /// caption.
        /// </summary>
        private UILabel m_pDomainOwnerLabel = null;
        private UILabel m_pAttackGuildLabel = null;
        private UILabel m_pAttackGuildInfoLabel = null;
        private UILabel m_pCombatValueLabel = null;
        private UILabel m_pBidPriceLabel = null;
        private UILabel m_pBidPriceInfoLabel = null;
        private UILabel m_pNextWarTimeLabel = null;
        private Engine.UI.UIImage m_pDomainImage = null;
        private UIButton m_pEnterButton = null;
        private UIButton m_pCollectButton = null;
        private UIButton m_pGiveUpButton = null;

        public GuildDomainDialog() { }

        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();

            m_pDomainOwnerLabel = this.GetChild<UILabel>("GuildOwner", true);
            m_pAttackGuildInfoLabel = this.GetChild<UILabel>("AttackGuild", true);
            m_pAttackGuildLabel = this.GetChild<UILabel>("AttackGuildLabel", true);
            m_pCombatValueLabel = this.GetChild<UILabel>("CombatValue", true);
            m_pBidPriceInfoLabel = this.GetChild<UILabel>("BidPrice", true);
            m_pBidPriceLabel = this.GetChild<UILabel>("BidPriceLabel", true);
            m_pNextWarTimeLabel = this.GetChild<UILabel>("NextWarTime", true);
            // The map is the only element that gets a component added, an Engine UIImage, instead
            // of being looked up. SetDomainMap loads textures into it by name.
            m_pDomainImage = this.AddComponentToChild<Engine.UI.UIImage>("DomainMap", true);
            m_pEnterButton = this.GetChild<UIButton>("EnterButton", true);
            m_pCollectButton = this.GetChild<UIButton>("CollectButton", true);
            m_pGiveUpButton = this.GetChild<UIButton>("GiveUpButton", true);

            // Each click handler is registered only when its button was found, so a missing button
            // leaves that action unreachable without raising an error.
            if (null != m_pEnterButton)
                EventDelegate.Add(m_pEnterButton.onClick, OnClickEnterButton);

            if (null != m_pCollectButton)
                EventDelegate.Add(m_pCollectButton.onClick, OnClickCollectButton);

            if (null != m_pGiveUpButton)
                EventDelegate.Add(m_pGiveUpButton.onClick, OnClickGiveUpButton);
        }

        /// <summary>
        /// Toggles whether the collect button can be pressed. The button stays visible either way.
        /// </summary>
        public void EnableCollectButton(bool enable)
        {
            if (null != m_pCollectButton)
                m_pCollectButton.isEnabled = enable;
        }

        /// <summary>
        /// Shows or hides the attacker and bid-price captions and values as one group. Owner,
        /// combat value and war time are not affected.
        /// </summary>
        public void ShowAttacker(bool show)
        {
            if (null != m_pAttackGuildLabel)
                m_pAttackGuildLabel.isVisible = show;

            if (null != m_pAttackGuildInfoLabel)
                m_pAttackGuildInfoLabel.isVisible = show;

            if (null != m_pBidPriceLabel)
                m_pBidPriceLabel.isVisible = show;

            if (null != m_pBidPriceInfoLabel)
                m_pBidPriceInfoLabel.isVisible = show;
        }

        /// <summary>
        /// Sets the caption beside the attacker name, not the name itself. SetAttackGuild writes
        /// the name.
        /// </summary>
        public void SetAttackGuildLabelText(string text)
        {
            if (null != m_pAttackGuildLabel)
                m_pAttackGuildLabel.text = text;
        }

        /// <summary>
        /// Each private click handler forwards to a GuildDomainLogic method with no arguments. The
        /// logic reads whatever state it needs on its own.
        /// </summary>
        private void OnClickEnterButton()
        {
            GameLogic.GuildDomainLogic.Instance().OnClickEnterButton();
        }

        private void OnClickCollectButton()
        {
            GameLogic.GuildDomainLogic.Instance().OnClickCollectButton();
        }

        /// <summary>
        /// The give-up button is routed to GuildDomainLogic.OnClickGiveButton.
        /// </summary>
        private void OnClickGiveUpButton()
        {
            GameLogic.GuildDomainLogic.Instance().OnClickGiveButton();
        }

        public void SetDomainOwner(string _text)
        {
            if (null != m_pDomainOwnerLabel)
                m_pDomainOwnerLabel.text = _text;
        }

        public void SetAttackGuild(string _text)
        {
            if (null != m_pAttackGuildInfoLabel)
                m_pAttackGuildInfoLabel.text = _text;
        }

        public void SetCombatValue(string _text)
        {
            if (null != m_pCombatValueLabel)
                m_pCombatValueLabel.text = _text;
        }

        public void SetBidPrice(string _text)
        {
            if (null != m_pBidPriceInfoLabel)
                m_pBidPriceInfoLabel.text = _text;
        }

        public void SetNextWarTime(string _text)
        {
            if (null != m_pNextWarTimeLabel)
                m_pNextWarTimeLabel.text = _text;
        }

        /// <summary>
        /// Loads the named texture into the map image. Clear calls this with an empty name.
        /// </summary>
        public void SetDomainMap(string _Name)
        {
            if (null != m_pDomainImage)
            {
                m_pDomainImage.SetTexture(_Name, 500);
            }
        }

        /// <summary>
        /// Resets the five value labels and the map. Captions, the visibility set by ShowAttacker
        /// and the collect button's enabled state are left as they were.
        /// </summary>
        override public void Clear()
        {
            base.Clear();

            SetDomainOwner(string.Empty);
            SetAttackGuild(string.Empty);
            SetCombatValue(string.Empty);
            SetBidPrice(string.Empty);
            SetNextWarTime(string.Empty);
            SetDomainMap(string.Empty);
        }
    }

    /// <summary>
    /// Map view of all domains, with a detail panel for the selected domain. Domain entries live in
    /// a dictionary control keyed by domainID. Clicking an entry reports its id to
    /// GuildDomainLogic, which then fills the panel through the setters here.
    /// </summary>
    public class GuildDomainMapDialog : Dialog
    {
        private UILabel m_pDomainNameLabel = null;
        private UILabel m_pDomainOwnerLabel = null;
        private UILabel m_pDomainLeaderLabel = null;
        private UILabel m_pPowerRangeLabel = null;
        private UILabel m_pDomainFightingLabel = null;
        private UILabel m_pAttackGuildLabel = null;
        private UILabel m_pBidPriceLabel = null;
        private UILabel m_pAttackGuildInfoLabel = null;
        private UILabel m_pBidPriceInfoLabel = null;
        private UILabel m_pRequireCombatValueLabel = null;
        private UILabel m_pRequireCombatValueInfoLabel = null;
        private UILabel m_pGuildFundCountLabel = null;
        /// <summary>
        /// Resource slots, up to three. Only children that were found get added, so index i matches
        /// ResourceCount(i+1) only if no earlier slot was missing. For example, without
        /// ResourceCount1, index 0 would address ResourceCount2. Labels and icons are separate
        /// lists and can drift apart in the same way.
        /// </summary>
        private List<UILabel> m_vResourceCountLabels = null;
        private List<UISprite> m_vResourceIcons = null;
        private UILabel m_pNextWarTimeLabel = null;
        private UILabel m_pNextWarTimeLabelLabel = null;
        private UILabel m_pEnterButtonLabel = null;
        private UIButton m_pHelperButton = null;
        private UIButton m_pEnterButton = null;
        private Engine.UI.UIDictionaryCtrl m_pDomainDictCtrl = null;

        public GuildDomainMapDialog() { }
        
        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();
            m_pDomainNameLabel = this.GetChild<UILabel>("DomainName", true);
            m_pDomainOwnerLabel = this.GetChild<UILabel>("DomainOwner", true);
            m_pDomainLeaderLabel = this.GetChild<UILabel>("DomainLeader", true);
            m_pPowerRangeLabel = this.GetChild<UILabel>("PowerRange", true);
            m_pDomainFightingLabel = this.GetChild<UILabel>("DomainFighting", true);
            m_pAttackGuildInfoLabel = this.GetChild<UILabel>("AttackGuild", true);
            m_pBidPriceInfoLabel = this.GetChild<UILabel>("BidPrice", true);
            m_pAttackGuildLabel = this.GetChild<UILabel>("AttackGuildLabel", true);
            m_pBidPriceLabel = this.GetChild<UILabel>("BidPriceLabel", true);
            m_pRequireCombatValueInfoLabel = this.GetChild<UILabel>("RequireCombatValue", true);
            m_pRequireCombatValueLabel = this.GetChild<UILabel>("RequireCombatValueLabel", true);
            m_pGuildFundCountLabel = this.GetChild<UILabel>("GuildFundCount", true);

            m_vResourceCountLabels = new List<UILabel>();
            m_vResourceIcons = new List<UISprite>();

            // The child names are numbered from 1, so loop index 0 looks up ResourceCount1 and
            // ResourceIcon1.
            for (int nIndex = 0; nIndex < 3; ++nIndex)
            {
                UILabel pLabel = this.GetChild<UILabel>(string.Format("ResourceCount{0}", nIndex + 1), false);
                if (null != pLabel)
                    m_vResourceCountLabels.Add(pLabel);

                UISprite pSprite = this.GetChild<UISprite>(string.Format("ResourceIcon{0}", nIndex + 1), false);
                if (null != pSprite)
                    m_vResourceIcons.Add(pSprite);
            }

            m_pNextWarTimeLabel = this.GetChild<UILabel>("NextWarTime", true);
            m_pNextWarTimeLabelLabel = this.GetChild<UILabel>("NextWarTimeLabel", true);
            // The enter button's text label is reached by a slash path below the button object.
            // SetEnterLabel writes to it.
            m_pEnterButtonLabel = this.GetChild<UILabel>("EnterButton/Label", true);
            m_pHelperButton = this.GetChild<UIButton>("HelperButton", true);
            m_pEnterButton = this.GetChild<UIButton>("EnterButton", true);

            if (null != m_pEnterButton)
                EventDelegate.Add(m_pEnterButton.onClick, OnClickEnterButton);

            // DomainContainer holds the entries, and its ListItem child serves as the template for
            // them. The listener pairs that template with the container and binds it to DomainItem
            // views and DomainListItemData records. It is installed only when both objects are
            // found.
            m_pDomainDictCtrl = this.AddComponentToChild<Engine.UI.UIDictionaryCtrl>("DomainContainer", true);
            GameObject pDomainListItemObject = GetChildObject("DomainContainer/ListItem", true);
            if (null != m_pDomainDictCtrl && null != pDomainListItemObject)
                m_pDomainDictCtrl.SetListener(new Engine.UI.ListCtrlListener<DomainItem, DomainListItemData>(pDomainListItemObject, m_pDomainDictCtrl.gameObject));
        }

        /// <summary>
        /// The map's enter button uses its own logic entry point, separate from the one used by
        /// GuildDomainDialog's enter button.
        /// </summary>
        private void OnClickEnterButton()
        {
            GameLogic.GuildDomainLogic.Instance().OnClickMapEnterButton();
        }

        public void SetDomainName(string text)
        {
            if (null != m_pDomainNameLabel)
                m_pDomainNameLabel.text = text;
        }

        public void SetDomainOwner(string text)
        {
            if (null != m_pDomainOwnerLabel)
                m_pDomainOwnerLabel.text = text;
        }

        public void SetDomainLeader(string text)
        {
            if (null != m_pDomainLeaderLabel)
                m_pDomainLeaderLabel.text = text;
        }

        public void SetPowerRange(string text)
        {
            if (null != m_pPowerRangeLabel)
                m_pPowerRangeLabel.text = text;
        }

        public void SetDomainFighting(string text)
        {
            if (null != m_pDomainFightingLabel)
                m_pDomainFightingLabel.text = text;
        }

        /// <summary>
        /// Writes the attacker name into the AttackGuild value label. The caption is set by
        /// SetAttackGuildLabelText.
        /// </summary>
        public void SetAttackGuild(String text)
        {
            if (null != m_pAttackGuildInfoLabel)
                m_pAttackGuildInfoLabel.text = text;
        }

        /// <summary>
        /// Writes the caption beside the bid price. SetBidPrice writes the price value itself.
        /// </summary>
        public void SetBidPriceLabelText(string text)
        {
            if (null != m_pBidPriceLabel)
                m_pBidPriceLabel.text = text;
        }

        /// <summary>
        /// Shows or hides the bid price caption and value together.
        /// </summary>
        public void ShowBidPrice(bool show)
        {
            if (null != m_pBidPriceInfoLabel)
                m_pBidPriceInfoLabel.isVisible = show;

            if (null != m_pBidPriceLabel)
                m_pBidPriceLabel.isVisible = show;
        }

        /// <summary>
        /// Writes the required combat value, and SetRequireCombatValueLabel writes its caption.
        /// ShowRequireCombatValue toggles both.
        /// </summary>
        public void SetRequireCombatValue(string text)
        {
            if (null != m_pRequireCombatValueInfoLabel)
                m_pRequireCombatValueInfoLabel.text = text;
        }

        public void SetRequireCombatValueLabel(string text)
        {
            if (null != m_pRequireCombatValueLabel)
                m_pRequireCombatValueLabel.text = text;
        }

        public void ShowRequireCombatValue(bool show)
        {
            if (null != m_pRequireCombatValueInfoLabel)
                m_pRequireCombatValueInfoLabel.isVisible = show;

            if (null != m_pRequireCombatValueLabel)
                m_pRequireCombatValueLabel.isVisible = show;
        }

        public void SetBidPrice(string text)
        {
            if (null != m_pBidPriceInfoLabel)
                m_pBidPriceInfoLabel.text = text;
        }

        public void SetAttackGuildLabelText(string text)
        {
            if (null != m_pAttackGuildLabel)
                m_pAttackGuildLabel.text = text;
        }

        /// <summary>
        /// Shows or hides the attacker caption and value together.
        /// </summary>
        public void ShowAttackGuildInfo(bool show)
        {
            if (null != m_pAttackGuildInfoLabel)
                m_pAttackGuildInfoLabel.isVisible = show;

            if (null != m_pAttackGuildLabel)
                m_pAttackGuildLabel.isVisible = show;
        }

        public void SetNextWarTime(string text)
        {
            if (null != m_pNextWarTimeLabel)
                m_pNextWarTimeLabel.text = text;
        }

        /// <summary>
        /// Toggles only the caption for the next war time. The time value label keeps its
        /// visibility.
        /// </summary>
        public void ShowNextWarTimeLabel(bool show)
        {
            if (null != m_pNextWarTimeLabelLabel)
                m_pNextWarTimeLabelLabel.isVisible = show;
        }

        public void SetEnterLabel(string text)
        {
            if (null != m_pEnterButtonLabel)
                m_pEnterButtonLabel.text = text;
        }

        public void SetGuildFund(string text)
        {
            if (null != m_pGuildFundCountLabel)
                m_pGuildFundCountLabel.text = text;
        }

        /// <summary>
        /// Fills one resource slot using a zero-based index. An index outside the found slots is
        /// ignored because both getters return null. For example, with three slots found, index 3
        /// changes nothing.
        /// </summary>
        public void SetResource(int unIndex, string iconName, string count)
        {
            UILabel pLabel = GetResourceCountLabel(unIndex);
            if (null != pLabel)
                pLabel.text = count;

            UISprite pSprite = GetResourceIcon(unIndex);
            if (null != pSprite)
                pSprite.spriteName = iconName;
        }

        /// <summary>
        /// Bounds-checked access to the found resource labels. It returns null for negative or
        /// too-large indices instead of throwing.
        /// </summary>
        private UILabel GetResourceCountLabel(int index)
        {
            if (index < 0 || index >= m_vResourceCountLabels.Count)
                return null;

            return m_vResourceCountLabels[index];
        }

        private UISprite GetResourceIcon(int index)
        {
            if (index < 0 || index >= m_vResourceIcons.Count)
                return null;

            return m_vResourceIcons[index];
        }

        /// <summary>
        /// Blanks the count text and icon name of every resource slot that was found. The slots
        /// stay in their lists for reuse.
        /// </summary>
        public void ClearDomainResource()
        {
            foreach (UILabel pLabel in m_vResourceCountLabels)
            {
                if (null == pLabel)
                    continue;

                pLabel.text = string.Empty;
            }

            foreach (UISprite pSprite in m_vResourceIcons)
            {
                if (null == pSprite)
                    continue;

                pSprite.spriteName = string.Empty;
            }
        }

        /// <summary>
        /// Adds an entry stored under domainData.domainID, which UpdateDomainItem,
        /// SetSelectDomainItem and GetDomainItem use as the lookup key. domainData must not be null
        /// because its id is read directly.
        /// </summary>
        public void AddDomainItem(DomainListItemData domainData)
        {
            if (null != m_pDomainDictCtrl)
                m_pDomainDictCtrl.AddItem(domainData, domainData.domainID);
        }

        /// <summary>
        /// Replaces the data of the entry that has the same domainID. The key comes from the
        /// record, so a record's id cannot be changed through this call.
        /// </summary>
        public void UpdateDomainItem(DomainListItemData domainData)
        {
            if (null != m_pDomainDictCtrl)
                m_pDomainDictCtrl.UpdateItemAt(domainData.domainID, domainData);
        }

        public void RemoveAllDomainItem()
        {
            if (null != m_pDomainDictCtrl)
                m_pDomainDictCtrl.RemoveAllItem();
        }

        /// <summary>
        /// Marks the entry stored under domainID as the selected one in the dictionary control.
        /// </summary>
        public void SetSelectDomainItem(ushort domainID)
        {
            if (null != m_pDomainDictCtrl)
                m_pDomainDictCtrl.SetSelItem(domainID);
        }

        /// <summary>
        /// Updates an entry's widgets directly without touching its stored data record. Omitted
        /// arguments give an entry with no faction flag, a hidden occupy flag, the peace status and
        /// a hidden countdown. An unknown id is logged by GetDomainItem and then skipped.
        /// </summary>
        public void SetDomainItem(ushort domainID, string icon, string name, string factionFlag = "", string occupyGuildName = "", ushort warStatus = DomainItem.WAR_STATUS_PEACE, int cd = 0)
        {
            DomainItem pItem = GetDomainItem(domainID);
            if (null == pItem)
                return;

            pItem.SetIcon(icon);
            pItem.SetName(name);
            pItem.SetFactionFlag(factionFlag);
            pItem.SetOccupyGuildName(occupyGuildName);
            pItem.SetWarFlag(warStatus);
            pItem.SetCD(cd);
        }

        /// <summary>
        /// Refreshes only the countdown of one entry. A cd of 0 or less hides it.
        /// </summary>
        public void SetDomainItemCD(ushort domainID, int cd)
        {
            DomainItem pItem = GetDomainItem(domainID);
            if (null == pItem)
                return;

            pItem.SetCD(cd);
        }

        /// <summary>
        /// Looks up the entry view by domain id. A missing id logs an error naming the id and
        /// returns null. An item that is not a DomainItem also yields null through the cast, but
        /// without a log.
        /// </summary>
        private DomainItem GetDomainItem(ushort domainID)
        {
            Engine.UI.UIListItem pItem = m_pDomainDictCtrl.GetItem(domainID);
            if (null == pItem)
            {
                Module.Log.Error(string.Format("GuildDomainMapDialog.GetDomainItem can't find the domain:{0}", domainID));
                return null;
            }

            return pItem as DomainItem;
        }

        /// <summary>
        /// Empties the detail panel's values, resource slots and enter text, and hides the
        /// attacker, bid and required-combat groups. Captions, the guild fund, the required combat
        /// value text and the next-war caption's visibility are not reset here.
        /// </summary>
        public void ClearDomainInfo()
        {
            SetDomainName(string.Empty);
            SetDomainOwner(string.Empty);
            SetDomainLeader(string.Empty);
            SetPowerRange(string.Empty);
            SetDomainFighting(string.Empty);
            SetAttackGuild(string.Empty);
            SetBidPrice(string.Empty);
            ClearDomainResource();
            SetNextWarTime(string.Empty);
            SetEnterLabel(string.Empty);
            ShowAttackGuildInfo(false);
            ShowBidPrice(false);
            ShowRequireCombatValue(false);
        }

        /// <summary>
        /// Hides the attacker group, which ClearDomainInfo also does, clears the detail panel, and
        /// then removes every map entry.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            ShowAttackGuildInfo(false);
            ClearDomainInfo();
            RemoveAllDomainItem();
        }
    }

    /// <summary>
    /// View for one entry on the domain map. It shows an icon, a name, a faction flag, an occupying
    /// guild name, one war-status sprite and a countdown. It is filled from DomainListItemData
    /// through Assign and reports clicks by domainID.
    /// </summary>
    class DomainItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<DomainListItemData>
    {
        /// <summary>
        /// War statuses are indices into the WarStatus sprites. A status of n shows the child
        /// WarStatus{n}.
        /// </summary>
        public const ushort WAR_STATUS_PEACE = 0;
        public const ushort WAR_STATUS_DECLARED = 1;
        public const ushort WAR_STATUS_READY = 2;
        public const ushort WAR_STATUS_WARING = 3;
        /// <summary>
        /// This is the number of statuses and the size of the sprite array, not a status of its
        /// own.
        /// </summary>
        public const ushort WAR_STATUS_COUNT = 4;

        /// <summary>
        /// Identifies the entry when it is clicked. Assign sets it, and Clear resets it to 0.
        /// </summary>
        public ushort domainID = 0;

        private UISprite m_pIconSprite = null;
        private UILabel m_pNameLabel = null;
        private UISprite m_pFactionFlagSprite = null;
        private UIWidget m_pOccupyFlagWidget = null;
        private UILabel m_pOccupyFlagLabel = null;
        private UISprite[] m_pWarStatusSprites = null;
        private Engine.UI.UIDigitCountDown m_pCounterCtrl = null;

        public DomainItem() { }

        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();

            m_pIconSprite = this.GetChild<UISprite>("Icon", true);
            m_pNameLabel = this.GetChild<UILabel>("Name", true);
            m_pFactionFlagSprite = this.GetChild<UISprite>("FactionFlag", false);
            m_pOccupyFlagWidget = this.GetChild<UIWidget>("OccupyFlag", false);
            m_pOccupyFlagLabel = this.GetChild<UILabel>("OccupyFlag/Label", false);
            m_pCounterCtrl = this.AddComponentToChild<Engine.UI.UIDigitCountDown>("CD", true);

            // Four slots named WarStatus0 to WarStatus3. Numbering starts at 0 here, unlike the
            // resource slots on the map dialog, which start at 1. A slot whose sprite is missing
            // stays null and is skipped by SetWarFlag.
            m_pWarStatusSprites = new UISprite[WAR_STATUS_COUNT];
            for (int nIndex = 0; nIndex < m_pWarStatusSprites.Length; ++nIndex)
                m_pWarStatusSprites[nIndex] = this.GetChild<UISprite>(string.Format("WarStatus{0}", nIndex), false);
        }

        /// <summary>
        /// The base handling runs first, and then GuildDomainLogic is told which domain was chosen.
        /// An entry that has been cleared would report id 0.
        /// </summary>
        override protected void OnTriggerButton()
        {
            base.OnTriggerButton();

            GameLogic.GuildDomainLogic.Instance().OnDomainSelectChange(domainID);
        }

        public void SetIcon(string icon)
        {
            if (null != m_pIconSprite)
                m_pIconSprite.spriteName = icon;
        }

        public void SetName(string name)
        {
            if (null != m_pNameLabel)
                m_pNameLabel.text = name;
        }

        public void SetFactionFlag(string factionFlag)
        {
            if (null != m_pFactionFlagSprite)
                m_pFactionFlagSprite.spriteName = factionFlag;
        }

        /// <summary>
        /// The occupy flag is visible only when a name is given. A null or empty name hides it
        /// while still writing the empty text to its label.
        /// </summary>
        public void SetOccupyGuildName(string name)
        {
            if (null != m_pOccupyFlagWidget)
                m_pOccupyFlagWidget.isVisible = !string.IsNullOrEmpty(name);

            if (null != m_pOccupyFlagLabel)
                m_pOccupyFlagLabel.text = name;
        }

        /// <summary>
        /// Makes exactly the sprite whose index equals warStatus visible and hides the others. For
        /// example, status 2 shows only WarStatus2. A value of 4 or more matches no index and hides
        /// all four.
        /// </summary>
        public void SetWarFlag(ushort warStatus)
        {
            for (int nIndex = 0; nIndex < m_pWarStatusSprites.Length; ++nIndex)
            {
                UISprite pSprite = m_pWarStatusSprites[nIndex];
                if (null == pSprite)
                    continue;

                pSprite.isVisible = (nIndex == warStatus);
            }
        }

        /// <summary>
        /// The countdown is shown only for a positive time, but the remaining time is passed on in
        /// every case. So SetCD(0) both hides the countdown and sets its time to zero.
        /// </summary>
        public void SetCD(int cd)
        {
            if (null != m_pCounterCtrl)
            {
                m_pCounterCtrl.isVisible = (cd > 0);
                m_pCounterCtrl.SetRemainTime(cd);
            }
        }

        /// <summary>
        /// Returns the view to an empty state: id 0, blank icon, name and flag, hidden occupy flag,
        /// peace status and hidden countdown.
        /// </summary>
        public void Clear()
        {
            domainID = 0;

            SetIcon(string.Empty);
            SetName(string.Empty);
            SetFactionFlag(string.Empty);
            SetOccupyGuildName(string.Empty);
            SetWarFlag(WAR_STATUS_PEACE);
            SetCD(0);
        }

        /// <summary>
        /// Copies every field of the record onto the widgets. The cd field is a ushort and is
        /// widened to int for SetCD. The entry is also moved to the record's posX and posY,
        /// converted to float and with z fixed at 0, which places it on the map.
        /// </summary>
        public void Assign(DomainListItemData listItemData)
        {
            domainID = listItemData.domainID;

            SetIcon(listItemData.icon);
            SetName(listItemData.domainName);
            SetFactionFlag(listItemData.factionFlag);
            SetOccupyGuildName(listItemData.occupyGuildName);
            SetWarFlag(listItemData.warStatus);
            SetCD(listItemData.cd);

            // Position is local to the entry's parent, so map coordinates are read relative to the
            // container.
            transform.localPosition = new Vector3(listItemData.posX, listItemData.posY, 0f);
        }
    }

    // 列表项的数据
    public class DomainListItemData : Engine.Pool.SimplePool<DomainListItemData>, Engine.UI.IListItemDataListener
    {
        /// <summary>
        /// domainID is the key used to store and look up the record in the dictionary control. cd
        /// is a ushort, so countdown values are limited to 0 through 65535.
        /// </summary>
        public ushort domainID = 0;
        public string icon = null;
        public string domainName = null;
        public string factionFlag = null;
        public string occupyGuildName = null;
        public ushort warStatus = DomainItem.WAR_STATUS_PEACE;
        public ushort cd = 0;
        public int posX = 0;
        public int posY = 0;

        public DomainListItemData() {}

        /// <summary>
        /// Puts every field back to its default and returns the same instance, so a call can be
        /// chained onto a pooled instance. Strings become empty here, whereas a newly constructed
        /// instance starts with null strings.
        /// </summary>
        public DomainListItemData Reset()
        {
            domainID = 0;
            icon = string.Empty;
            domainName = string.Empty;
            factionFlag = string.Empty;
            occupyGuildName = string.Empty;
            warStatus = DomainItem.WAR_STATUS_PEACE;
            cd = 0;
            posX = 0;
            posY = 0;

            return this;
        }

        /// <summary>
        /// Tests whether obj is this record's key. Convert.ToUInt16 accepts numeric keys such as
        /// int or ushort, but throws for values outside 0 to 65535 (for example 70000) and for text
        /// that is not a number.
        /// </summary>
        public bool IsUserDataEqual(object obj)
        {
            return domainID == Convert.ToUInt16(obj);
        }

        /// <summary>
        /// Hands the instance back to SimplePool, which may give it out again. Anyone still holding
        /// the reference should stop using it.
        /// </summary>
        public void ToPool()
        {
            Engine.Pool.SimplePool<DomainListItemData>.ToPool(this);
        }
    }

    /// <summary>
    /// Score dialog that adds only a narrow button to what the base score dialog provides. The
    /// button's action goes to GuildScoreLogic.
    /// </summary>
    public class GuildDomainScoreDialog : GuildScoreBaseDialog
    {
        private UIButton m_pNarrowButton = null;

        public GuildDomainScoreDialog() { }

        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();

            m_pNarrowButton = this.GetChild<UIButton>("NarrowButton",true);
            if (null != m_pNarrowButton)
                EventDelegate.Add(m_pNarrowButton.onClick, OnClickNarrowButton);
        }

        void OnClickNarrowButton()
        {
            GameLogic.GuildScoreLogic.Instance().OnClickNarrowButton();
        }
    }

    /// <summary>
    /// Info tab of GuildDialog. It shows guild name, faction, scale, member count, fund, leader,
    /// war state, combat value and the bulletin. It also offers apply, invite, exit, shop, rename
    /// and war buttons plus bulletin editing, and each button is forwarded to GuildLogic.
    /// </summary>
    public class GuildInfoPage : GuildBasePage
    {
        private UILabel m_pGuildNameLable = null;
        private UILabel m_pGuildFactionLabel = null;
        private UILabel m_pGuildScaleLabel = null;
        private UILabel m_pMemberCountLabel = null;
        private UILabel m_pGuildFundLabel = null;
        /// <summary>
        /// The bulletin is an editable input. EnableGuildBulletin controls whether it can be tapped
        /// into, and GetInputBulletin reads back what has been typed.
        /// </summary>
        private UIInput m_pGuildBulletinInput = null;
        private UILabel m_pGuildLeaderLabel = null;
        private UILabel m_pGuildWarLabel = null;
        private UILabel m_pWarButtonLabel = null;
        private Engine.UI.UIDigitCountDown m_pDeclaredProtectCDLabel = null;
        private UILabel m_pCombatValueLabel = null;

        private UIButton m_pApplyButton = null;
        /// <summary>
        /// Notification dot on the apply button, toggled by ShowApplyRedPoint.
        /// </summary>
        private UISprite m_pApplyRedPoint = null;

        private UIButton m_pInviteButton = null;
        private UIButton m_pExitGuildButton = null;

        private UIButton m_pUpdateBulletinButton = null;
        private UILabel m_pUpdateBulletinLabel = null;
        private UIButton m_pCancelUpdateBulletinButton = null;

        private UIButton m_pGuildShopButton = null;
        private UIButton m_pChangeNameButton = null;
        private UIButton m_pWarButton = null;

        public GuildInfoPage() { }

        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();

            m_pGuildNameLable = GetChild<UILabel>("GuildName", true);
            m_pGuildFactionLabel = GetChild<UILabel>("GuildFaction", true);
            m_pGuildScaleLabel = GetChild<UILabel>("GuildScale", true);
            m_pMemberCountLabel = GetChild<UILabel>("MemberCount", true);
            m_pGuildFundLabel = GetChild<UILabel>("GuildFund", true);
            m_pGuildBulletinInput = GetChild<UIInput>("GuildBulletin", true);
            m_pGuildLeaderLabel = GetChild<UILabel>("GuildLeader", true);
            m_pGuildWarLabel = GetChild<UILabel>("GuildWar", true);
            m_pWarButtonLabel = GetChild<UILabel>("WarButton/Label", true);
            // The protection countdown is a UIDigitCountDown added to the ProtectCD child. Its
            // text format is set at the end of Awake.
            m_pDeclaredProtectCDLabel = AddComponentToChild<Engine.UI.UIDigitCountDown>("ProtectCD", false);
            m_pCombatValueLabel = GetChild<UILabel>("CombatValue", true);

            m_pApplyButton = GetChild<UIButton>("ApplyButton", true);
            m_pApplyRedPoint = GetChild<UISprite>("ApplyButton/RedPoint", true);

            m_pInviteButton = GetChild<UIButton>("InviteButton", true);
            m_pExitGuildButton = GetChild<UIButton>("ExitButton", true);

            m_pUpdateBulletinButton = GetChild<UIButton>("UpdateBulletin", true);
            m_pUpdateBulletinLabel = GetChild<UILabel>("UpdateBulletin/Label", true);
            m_pCancelUpdateBulletinButton = GetChild<UIButton>("CancelUpdateBulletin", true);

            m_pGuildShopButton = GetChild<UIButton>("ShopButton", true);
            m_pChangeNameButton = GetChild<UIButton>("ChangeNameButton", true);
            m_pWarButton = GetChild<UIButton>("WarButton", true);

            if (null != m_pChangeNameButton)
                EventDelegate.Add(m_pChangeNameButton.onClick, OnClickChangeNameButton);

            if (null != m_pWarButton)
                EventDelegate.Add(m_pWarButton.onClick, OnClickWarButton);

            if (null != m_pApplyButton)
                EventDelegate.Add(m_pApplyButton.onClick, OnClickApplyButton);

            if (null != m_pInviteButton)
                EventDelegate.Add(m_pInviteButton.onClick, OnClickInviteButton);

            if (null != m_pExitGuildButton)
                EventDelegate.Add(m_pExitGuildButton.onClick, OnClickExitButton);

            if (null != m_pUpdateBulletinButton)
                EventDelegate.Add(m_pUpdateBulletinButton.onClick, OnClickUpdateBulletinButton);

            if (null != m_pCancelUpdateBulletinButton)
                EventDelegate.Add(m_pCancelUpdateBulletinButton.onClick, OnClickCancelUpdateBulletinButton);

            if (null != m_pGuildShopButton)
                EventDelegate.Add(m_pGuildShopButton.onClick, OnClickGuildShopButton);
            
            // Starting state: the bulletin cannot be tapped, the update button has its default
            // text, and both the update and cancel buttons are hidden. Editing is exposed only
            // when the logic later calls the Show and Enable methods.
            EnableGuildBulletin(false);
            SetUpdateBulletinButtonText(Data.GlobalStringData.UPDATE_BULLETIN);
            ShowCancelUpdateBulletin(false);
            ShowUpdateBulletinButton(false);

            if (null != m_pDeclaredProtectCDLabel)
                m_pDeclaredProtectCDLabel.SetTextFormat(Data.GlobalStringData.GUILD_DECLARED_PROTECT_CD_FORMAT);
        }

        public void SetCombatValue(string combatValue)
        {
            if (null != m_pCombatValueLabel)
                m_pCombatValueLabel.text = combatValue;
        }

        public void ShowChangeNameButton(bool show)
        {
            if (null != m_pChangeNameButton)
                m_pChangeNameButton.isVisible = show;
        }

        public void ShowApplyRedPoint(bool show)
        {
            if (null != m_pApplyRedPoint)
                m_pApplyRedPoint.isVisible = show;
        }

        void OnClickChangeNameButton()
        {
            GameLogic.GuildLogic.Instance().OnTriggerChangeName();
        }

        void OnClickGuildShopButton()
        {
            GameLogic.GuildLogic.Instance().OpenGuildShop();
        }

        void OnClickWarButton()
        {
            GameLogic.GuildLogic.Instance().OnClickWarButton();
        }

        /// <summary>
        /// Returns the input's current text, including edits that have not been submitted yet. This
        /// is what the update action is expected to read.
        /// </summary>
        public string GetInputBulletin()
        {
            return m_pGuildBulletinInput.value;
        }

        /// <summary>
        /// Passing true selects the bulletin input so it receives keyboard focus, and passing false
        /// takes focus away.
        /// </summary>
        public void SetBulletinFocuse(bool bHFocuse)
        {
            if (null != m_pGuildBulletinInput)
            {
                if (bHFocuse)
                {
                    m_pGuildBulletinInput.isSelected = true;
                }
                else
                {
                    m_pGuildBulletinInput.RemoveFocus();
                }
            }
        }

        /// <summary>
        /// Sets the update button's caption, which starts as the UPDATE_BULLETIN global string.
        /// </summary>
        public void SetUpdateBulletinButtonText(string text)
        {
            if (null != m_pUpdateBulletinLabel)
                m_pUpdateBulletinLabel.text = text;
        }

        public void ShowUpdateBulletinButton(bool show)
        {
            if (null != m_pUpdateBulletinButton)
                m_pUpdateBulletinButton.isVisible = show;
        }

        public void ShowCancelUpdateBulletin(bool show)
        {
            if (null != m_pCancelUpdateBulletinButton)
                m_pCancelUpdateBulletinButton.isVisible = show;
        }

        void OnClickUpdateBulletinButton()
        {
            GameLogic.GuildLogic.Instance().OnTriggerUpdateBulletin();
        }

        void OnClickCancelUpdateBulletinButton()
        {
            GameLogic.GuildLogic.Instance().OnTriggerCancelUpdateBulletin();
        }

        void OnClickApplyButton()
        {
            GameLogic.GuildLogic.Instance().OnTriggerApplyMemberButton();
        }

        void OnClickInviteButton()
        {
            GameLogic.GuildLogic.Instance().OnTriggerInviteButton();
        }

        void OnClickExitButton()
        {
            GameLogic.GuildLogic.Instance().OnTriggerExitGuildButton();
        }

        public void SetLeaderName(string name)
        {
			if(null != m_pGuildLeaderLabel)
            	m_pGuildLeaderLabel.text = name;
        }

        public void SetGuildName(string _text)
        {
            if (null != m_pGuildNameLable)
                m_pGuildNameLable.text = _text;
        }

        public void SetGuildFaction(string factionname)
        {
            if (null != m_pGuildFactionLabel)
                m_pGuildFactionLabel.text = factionname;
        }

        public void SetGuildScale(string _text)
        {
            if (null != m_pGuildScaleLabel)
                m_pGuildScaleLabel.text = _text;
        }

        public void SetMemberCount(string _text)
        {
            if (null != m_pMemberCountLabel)
                m_pMemberCountLabel.text = _text;
        }

        public void SetGuildFund(string _text)
        {
            if (null != m_pGuildFundLabel)
                m_pGuildFundLabel.text = _text;
        }

        public void SetGuildBulletin(string _text)
        {
            if (null != m_pGuildBulletinInput)
                m_pGuildBulletinInput.value = _text;
        }

        /// <summary>
        /// Writes the war status text shown for the guild. The war button's own caption is set
        /// separately by SetWarButtonText.
        /// </summary>
        public void SetDeclaredWar(string _text)
        {
            if (null != m_pGuildWarLabel)
                m_pGuildWarLabel.text = _text;
        }

        public void SetWarButtonText(string text)
        {
            if (null != m_pWarButtonLabel)
                m_pWarButtonLabel.text = text;
        }

        /// <summary>
        /// Same pattern as DomainItem.SetCD. The countdown is visible only for a positive time, and
        /// the time is passed on in every case.
        /// </summary>
        public void SetDeclaredProtectCD(int cd)
        {
            if (null != m_pDeclaredProtectCDLabel)
            {
                m_pDeclaredProtectCDLabel.isVisible = (cd > 0);
                m_pDeclaredProtectCDLabel.SetRemainTime(cd);
            }
        }

        // 启用工会公告输入框
        public void EnableGuildBulletin(bool b)
        {
            // Only the input's BoxCollider is toggled. NGUI uses colliders to pick up clicks, so
            // when the collider is disabled the bulletin text stays visible but cannot be tapped
            // to start editing. The text itself is not changed.
            if (null != m_pGuildBulletinInput)
            {
                BoxCollider pCollider = m_pGuildBulletinInput.GetComponent<BoxCollider>();
                if (null != pCollider)
                    pCollider.enabled = b;
            }
        }
    }
}
