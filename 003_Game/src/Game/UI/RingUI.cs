/*
 * Builds the ring dialog, whose three tabbed pages strengthen, remake and level up a ring.
 * RingBasePage wires a remake button, a success-rate label, a cost label and up to three consume
 * slots, and passes their clicks to the RingLogic singleton. RingRemakePage adds level labels and
 * a property list, RingLevelUpPage adds a star display on top of that, and RingStrengthenPage
 * shows the current and the next ring's name, icon and description. Tab changes reach RingLogic as
 * a page index, and the logic fills the pages through their setters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Engine.Utility;
using Game.GameLogic;
using Engine.UI;
using Engine.Helper;
using Engine;

namespace Game.UI
{
    #region UI
    /// <summary>
    /// Shared ring page holding the remake button, the success and cost labels, the consume slots
    /// and the Tables object.
    /// </summary>
    public class RingBasePage : UIPage, ICraftProductUIListener
    {
        /// <summary>
        /// Number of consume slot children looked up, named ConsumeItem1 to ConsumeItem3.
        /// </summary>
        public const int CONSUME_COUNT = 3;
        private GameObject _tableRotate;
        private UILabel _successLabel;
        private UILabel _consumeMoney;
        private UIButton _remakeButton;
        /// <summary>
        /// Holds only the slots that were found, in child order, so a missing ConsumeItem1 moves
        /// ConsumeItem2 to index 0.
        /// </summary>
        private List<UIItemSlot> ConusmeItems = new List<UIItemSlot>();

        protected override void Awake()
        {
            _successLabel = GetChild<UILabel>("SuccessRate", true);
            _consumeMoney = GetChild<UILabel>("ConsumeMoney", true);
            _remakeButton = GetChild<UIButton>("Remake", true);
            if(null != _remakeButton)
            {
                EventDelegate.Add(_remakeButton.onClick, OnTriggerRemake);
            }
            // Every slot found gets the same click handler, which identifies the slot by its list
            // position.
            for (int i = 0; i < CONSUME_COUNT; i++)
            {
                UIItemSlot itemSlot = AddComponentToChild<UIItemSlot>(string.Format("ConsumeItem{0}", i + 1), true);
                if (null != itemSlot)
                {
                    EventDelegate.Add(itemSlot.onClick, OnConsumeTrigger);
                    ConusmeItems.Add(itemSlot);
                }
            }
            _tableRotate = GetChildObject("Tables", true);
        }

        /// <summary>
        /// Toggles the whole GameObjects of the success label, the cost label and each slot; the
        /// remake button and Tables stay as they are.
        /// </summary>
        public virtual void SetConsumeVisible(bool visible)
        {
            if(null != _successLabel)
                _successLabel.gameObject.SetActive(visible);
            if(null != _consumeMoney)
                _consumeMoney.gameObject.SetActive(visible);
            for (int i = 0; i < ConusmeItems.Count; i++)
                ConusmeItems[i].gameObject.SetActive(visible);
        }
        //打造
        public void OnTriggerRemake()
        {
            RingLogic.Instance().OnTringgerRemake();
        }
        /// <summary>
        /// UIItemSlot.current is the slot being clicked; a null slot or one not in this page's list
        /// ends the call without reaching RingLogic.
        /// </summary>
        private void OnConsumeTrigger()
        {
            UIItemSlot itemSlot = UIItemSlot.current;
            if (null == itemSlot)
                return;
            int consumeIndex = ConusmeItems.IndexOf(itemSlot);
            if (-1 == consumeIndex)
                return;
            RingLogic.Instance().OnTriggerConsumeItem(consumeIndex);
        }
        public void SetConsumeMoney(string money)
        {
            if (null != _consumeMoney)
                _consumeMoney.text = money;
        }

        /// <summary>
        /// Returns null for an index at or past Count.
        /// </summary>
        private UIItemSlot FindConsumeItem(int index)
        {
            if (index >= ConusmeItems.Count)
                return null;
            return ConusmeItems[index];
        }

        /// <summary>
        /// index is a 0-based position in ConusmeItems; an index past its end is ignored and level
        /// defaults to 0.
        /// </summary>
        public void SetConsumeItemInfo(int index, UIAtlas atlas, string icon, string count, string qualitySprite, string effect, ushort level = 0)
        {
            UIItemSlot item = FindConsumeItem(index);
            if (null == item)
                return;
            item.SetAtlas(atlas);
            item.SetIcon(icon);
            item.SetCount(count);
            item.SetQuality(qualitySprite);
            item.SetQualityFX(effect);
            item.SetLevel(level);
        }

        public void SetSuccessRate(string rate)
        {
            if (null != _successLabel)
                _successLabel.text = rate;
        }
    }

    /// <summary>
    /// Hosts the strengthen, remake and level-up pages as tabs and passes tab changes to RingLogic.
    /// </summary>
    public class RingDialog : PageDialog
    {
        /// <summary>
        /// A flag callers read and write through bSel; the dialog itself does not act on it.
        /// </summary>
        private bool _bSel;
        private RingStrengthenPage _strengthenPage;
        private RingRemakePage _remakePage;
        private RingLevelUpPage _levelUpPage;

        public bool bSel
        {
            get { return _bSel; }
            set { _bSel = value; }
        }

        public RingStrengthenPage RingPage
        {
            get { return _strengthenPage; }
        }

        public RingRemakePage RemakePage
        {
            get { return _remakePage; }
        }

        public RingLevelUpPage LevelUpPage
        {
            get { return _levelUpPage; }
        }
        protected override void Awake()
        {
            // Three pages, matching the three AddPage calls below.
            SetPageCount(3);
            base.Awake();
            _strengthenPage = this.AddComponentToChild<RingStrengthenPage>("RingStrengthenPage", true);
            _remakePage = this.AddComponentToChild<RingRemakePage>("RingRemakePage", true);
            _levelUpPage = this.AddComponentToChild<RingLevelUpPage>("RingLevelUpPage", true);
            AddPage(_strengthenPage);
            AddPage(_remakePage);
            AddPage(_levelUpPage);

            // Opens on the first tab, the strengthen page, both showing it and marking it
            // selected.
            ShowPage(0);
            SetCurSelPage(0);
        }

        /// <summary>
        /// The raw tab index goes to RingLogic, which decides what the chosen page shows.
        /// </summary>
        protected override void OnTabBarChange(int page)
        {
            RingLogic.Instance().OnTabChange(page);
        }
    }

    /// <summary>
    /// Remake page that also shows a star count.
    /// </summary>
    public class RingLevelUpPage : RingRemakePage
    {
        private UIStarCtrl _starComp;

        protected override void Awake()
        {
            base.Awake();
            _starComp = this.AddComponentToChild<UIStarCtrl>("Star", true);
        }

        /// <summary>
        /// Passes the star count to the star control when the Star child exists.
        /// </summary>
        public void SetStar(int star)
        {
            if (null != _starComp)
                _starComp.ShowStar(star);
        }
    }

    /// <summary>
    /// Ring page that adds role, couple and remake level labels, a ring icon object and a property
    /// list.
    /// </summary>
    public class RingRemakePage : RingBasePage, IPropertyPageListener
    {
        private GameObject _ringIcon;
        private UILabel _roleLevel;
        private UILabel _coupleLevel;
        private UILabel _currentLevel;
        private UIListCtrl _remakeProperty;
        protected override void Awake()
        {
            base.Awake();
            _roleLevel = GetChild<UILabel>("RoleLevel", true);
            _coupleLevel = GetChild<UILabel>("CoupleLevel", true);
            _currentLevel = GetChild<UILabel>("RemakeLevel", true);
            // The ListItem child is the row template; without it the property list is not created
            // and its methods do nothing.
            GameObject propertyItem = GetChildObject("PropertyListPanel/PropertyList/ListItem", true);
            if (null != propertyItem)
            {
                _remakeProperty = this.AddComponentToChild<UIListCtrl>("PropertyListPanel/PropertyList", true);
                _remakeProperty.SetListener(new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(propertyItem, _remakeProperty.gameObject));
            }
            _ringIcon = GetChildObject("RingIcon", true);
        }

        public GameObject RingIcon
        {
            get { return _ringIcon; }
        }

        public void SetRoleLevel(string level)
        {
            if (null != _roleLevel)
                _roleLevel.text = level;
        }

        /// <summary>
        /// Blanks the role and couple level text before the base toggles the shared widgets; the
        /// remake level label keeps its text.
        /// </summary>
        public override void SetConsumeVisible(bool visible)
        {
            SetCoupleLevel(string.Empty);
            SetRoleLevel(string.Empty);
            base.SetConsumeVisible(visible);
        }

        public void SetCoupleLevel(string level)
        {
            if (null != _coupleLevel)
                _coupleLevel.text = level;
        }

        public void SetRemakeLevel(string level)
        {
            if (null != _currentLevel)
                _currentLevel.text = level;
        }

        /// <summary>
        /// Rows are keyed by propertyIndex and only appended, so a changed list is rebuilt with
        /// ClearProperty followed by AddProperty calls.
        /// </summary>
        public void AddProperty(WingPropertyListItemData itemData)
        {
            if (null != _remakeProperty)
                _remakeProperty.AddItem(itemData, itemData.propertyIndex, false);
        }

        public void ClearProperty()
        {
            if (null != _remakeProperty)
                _remakeProperty.RemoveAllItem();
        }
    }

    /// <summary>
    /// Ring page showing the current and the next ring side by side, each with a name, an icon and
    /// a description.
    /// </summary>
    public class RingStrengthenPage : RingBasePage
    {
        private GameObject _currentRingIcon;
        private GameObject _nextRingIcon;
        private UILabel _currentRingName;
        private UILabel _nextRingName;
        private UILabel _currentRingDesc;
        private UILabel _nextRingDesc;
        public GameObject CurrentRingIcon
        {
            get { return _currentRingIcon; }
        }
        public GameObject NextRingIcon
        {
            get { return _nextRingIcon; }
        }
        protected override void Awake()
        {
            base.Awake();
            _currentRingName = GetChild<UILabel>("CurrentRing/RingName", true);
            _nextRingName = GetChild<UILabel>("NextRing/RingName", true);
            _currentRingIcon = GetChildObject("CurrentRing/RingIcon", true);
            _nextRingIcon = GetChildObject("NextRing/RingIcon", true);
            _currentRingDesc = GetChild<UILabel>("CurrentRing/RingDesc", true);
            _nextRingDesc = GetChild<UILabel>("NextRing/RingDesc", true);
        }

        /// <summary>
        /// Blanks both descriptions before the base toggles the shared widgets; the names keep
        /// their text.
        /// </summary>
        public override void SetConsumeVisible(bool visible)
        {
            SetNextRingDesc(string.Empty);
            SetCurrentRingDesc(string.Empty);
            base.SetConsumeVisible(visible);
        }
        public void SetCurrentRingName(string name)
        {
            if (null != _currentRingName)
                _currentRingName.text = name;
        }
        public void SetNextRingName(string name)
        {
            if (null != _nextRingName)
                _nextRingName.text = name;
        }
        public void SetCurrentRingDesc(string desc)
        {
            if (null != _currentRingDesc)
                _currentRingDesc.text = desc;
        }
        public void SetNextRingDesc(string desc)
        {
            if (null != _nextRingDesc)
                _nextRingDesc.text = desc;
        }
    }
    #endregion
}
