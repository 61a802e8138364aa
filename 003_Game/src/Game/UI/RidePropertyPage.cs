/*
 * Builds the ride remake dialog, a six-tab PageDialog whose pages show ride properties, consume
 * item slots, cost, level and success labels, and a list of training properties. Each page looks
 * up its child widgets once in Awake. Button, slot and tab clicks go to the RideRemakeLogic
 * singleton, or to RideRemakeTrain for the refuse button, and the logic pushes display text back
 * through the public setters. ClearSelPetInfo overrides chain up the hierarchy, so each level
 * resets its base pieces before its own labels. Training rows are pooled RideTrainListItemData
 * objects keyed in the list by propertyIndex.
 */
using UnityEngine;
using System;
using Engine.Utility;
using Engine.Helper;
using Engine.Pool;
using Game.GameLogic;
using Engine.UI;
using System.Collections.Generic;

namespace Game.UI
{
    #region UI
    /// <summary>
    /// Adds to the shared ride page a property list, up to three consume item slots, and cost,
    /// level and success-rate labels. Subclasses extend Awake and ClearSelPetInfo to add their own
    /// widgets on top of these.
    /// </summary>
    public class RidePropertyPage : RideRemakeBasePage, ICraftProductUIListener, IPropertyPageListener
    {
        /// <summary>
        /// Stays null when the ListItem template child is missing, and every method that uses it
        /// checks for that first.
        /// </summary>
        private UIListCtrl _propertyList;
        /// <summary>
        /// Holds only the slots whose child exists, in ConsumeItem1 to ConsumeItem3 order, so a
        /// list index can differ from the child's number: if ConsumeItem1 is missing, ConsumeItem2
        /// sits at index 0.
        /// </summary>
        private List<UIItemSlot> _itemSlots;
        private UILabel _consumeMoney;
        private UILabel _requireLevel;
        private UILabel _successRate;
        private UILabel _successText;

        public RidePropertyPage()
        {

        }
        protected override void Awake()
        {
            base.Awake();
            // The ListItem child is the row template, and the list control is added only when it
            // exists; the listener receives both the template and the list's own object.
            GameObject propertyItem = GetChildObject("PropertyListPanel/PropertyList/ListItem", false);
            if (null != propertyItem)
            {
                _propertyList = this.AddComponentToChild<UIListCtrl>("PropertyListPanel/PropertyList", true);
                _propertyList.SetListener(new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(propertyItem, _propertyList.gameObject));
            }

            _itemSlots = new List<UIItemSlot>();
            UIItemSlot itemSlot;
            // Child names are built as ConsumeItem1, ConsumeItem2 and ConsumeItem3; a missing
            // child is skipped, so the slot list has no null gaps.
            for (int i = 0; i < 3; ++i)
            { 
                itemSlot = AddComponentToChild<UIItemSlot>(string.Concat("ConsumeItem", i + 1), false);
                if (null == itemSlot)
                    continue;
                // All slots share one handler, which tells them apart by their position in
                // _itemSlots.
                EventDelegate.Add(itemSlot.onClick, OnConsumeItemTrigger);
                _itemSlots.Add(itemSlot);
            }
            _consumeMoney = GetChild<UILabel>("ConsumeMoney", false);
            _requireLevel = GetChild<UILabel>("RequireLevel", false);
            _successRate = GetChild<UILabel>("SuccessRate", false);
            _successText = GetChild<UILabel>("Success", false);
        }

        public void RemoveAllProperty()
        {
            if (null != _propertyList)
                _propertyList.RemoveAllItem();
        }

        /// <summary>
        /// The row is keyed by its propertyIndex, which is the key lookups in the list are made by.
        /// </summary>
        public void AddProperty(WingPropertyListItemData itemData)
        {
            if (null != _propertyList)
                _propertyList.AddItem(itemData, itemData.propertyIndex, false);
        }

        /// <summary>
        /// Runs the base clear (which hides the preview button) and then empties the property list
        /// and the consume display.
        /// </summary>
        public override void ClearSelPetInfo()
        {
            base.ClearSelPetInfo();
            RemoveAllProperty();
            ClearConsume();
        }

        /// <summary>
        /// Blanks the cost and level text and empties every slot's item; the success-rate label is
        /// left as it is.
        /// </summary>
        public virtual void ClearConsume()
        {
            SetConsumeMoney(string.Empty);
            SetRequireLevel(string.Empty);
            foreach (UIItemSlot itemSlot in _itemSlots)
                itemSlot.DeleteItem();
        }

        /// <summary>
        /// slotIndex is a 0-based position in the compacted slot list, and an index past its end is
        /// ignored; level defaults to 0 when not given.
        /// </summary>
        public void SetConsumeItemInfo(int slotIndex, UIAtlas atlas, string icon, string count, string qualitySprite, string effect, ushort level = 0)
        {
            UIItemSlot comp = FindConsumeItem(slotIndex);
            if (null == comp)
                return;
            comp.SetAtlas(atlas);
            comp.SetIcon(icon);
            comp.SetQuality(qualitySprite);
            comp.SetCount(count);
            comp.SetQualityFX(effect);
            comp.SetLevel(level);
        }

        /// <summary>
        /// Returns null when slotIndex is at or past Count, e.g. 3 when all three slots exist.
        /// </summary>
        private UIItemSlot FindConsumeItem(int slotIndex)
        {
            if (slotIndex >= _itemSlots.Count)
                return null;
            return _itemSlots[slotIndex];
        }
        /// <summary>
        /// UIItemSlot.current is the slot whose click is being dispatched; IndexOf maps it back to
        /// its 0-based position, which is what the logic receives.
        /// </summary>
        private void OnConsumeItemTrigger()
        {
            UIItemSlot itemSlot = UIItemSlot.current;
            int slotIndex = _itemSlots.IndexOf(itemSlot);
            // -1 means the clicked slot is not one of this page's slots, so nothing is forwarded.
            if (-1 == slotIndex)
                return;
            RideRemakeLogic.Instance().OnTriggerRemakeConsume(slotIndex);
        }

        public void SetConsumeMoney(string money)
        {
            if (null != _consumeMoney)
                _consumeMoney.text = money;
        }

        public void SetSuccessRate(string rate)
        {
            if (null != _successRate)
                _successRate.text = rate;
        }

        public void SetRequireLevel(string level)
        {
            if (null != _requireLevel)
                _requireLevel.text = level;
        }
    }

    /// <summary>
    /// Adds an optional preview button to the pet remake page and routes both the preview and
    /// remake clicks to RideRemakeLogic.
    /// </summary>
    public class RideRemakeBasePage : PetRemakeBasePage
    {
        private UIButton _previewButton;

        public RideRemakeBasePage()
        {

        }
        protected override void Awake()
        {
            base.Awake();
            _previewButton = GetChild<UIButton>("PreviewButton", false);
            if (null != _previewButton)
            {
                // The handler is attached only when the PreviewButton child exists, matching the
                // null checks in ShowPreviewButton.
                EventDelegate.Add(_previewButton.onClick, OnTriggerPreview);
            }
        }
        void OnTriggerPreview()
        {
            RideRemakeLogic.Instance().OnTriggerPreview();
        }

        /// <summary>
        /// Replaces the base remake handling so the click goes to the ride logic.
        /// </summary>
        protected override void OnTriggerRemakeButton()
        {
            RideRemakeLogic.Instance().OnTriggerRemake();
        }
        public void ShowPreviewButton(bool bShow)
        {
            if (null != _previewButton)
                _previewButton.isVisible = bShow;
        }
        /// <summary>
        /// Hides the preview button after the base page has cleared its own selection display.
        /// </summary>
        public override void ClearSelPetInfo()
        {
            base.ClearSelPetInfo();
            ShowPreviewButton(false);
        }
    }

    /// <summary>
    /// Hosts the six ride pages as tabs and passes tab changes to RideRemakeLogic.
    /// </summary>
    public class RideRemakeDialog : PageDialog
    {
        private RideActivatePage _activatePage;
        private RideStrengthenPage _strengthenPage;
        private RideStarPage _starPage;
        private RideTrainPage _trainPage;
        private RideImprovePage _improvePage;
        private PetSkillPage _skillPage;

        protected override void Awake()
        {
            // The count is set before base.Awake runs and matches the six AddPage calls below.
            SetPageCount(6);
            base.Awake();
            _activatePage = this.AddComponentToChild<RideActivatePage>("RideActivatePage", true);
            _strengthenPage = this.AddComponentToChild<RideStrengthenPage>("RideStrengthenPage", true);
            _starPage = this.AddComponentToChild<RideStarPage>("RideStarPage", true);
            _trainPage = this.AddComponentToChild<RideTrainPage>("RideTrainPage", true);
            _improvePage = this.AddComponentToChild<RideImprovePage>("RideImprovePage", true);
            _skillPage = this.AddComponentToChild<PetSkillPage>("RideSkillPage", true);

            // Pages are added in the same order they are created above, from the activate page
            // through to the skill page.
            AddPage(_activatePage);
            AddPage(_strengthenPage);
            AddPage(_starPage);
            AddPage(_trainPage);
            AddPage(_improvePage);
            AddPage(_skillPage);
        }

        /// <summary>
        /// Read-only accessors for the page components created in Awake; each returns null before
        /// Awake has run.
        /// </summary>
        public RideActivatePage TrideActivatePage
        {
            get { return _activatePage; }
        }

        public RideStrengthenPage TrideStrengthenPage
        {
            get { return _strengthenPage; }
        }

        public RideStarPage TrideStarPage
        {
            get { return _starPage; }
        }

        public RideTrainPage TrideTrainPage
        {
            get { return _trainPage; }
        }

        public RideImprovePage TrideImprovePage
        {
            get { return _improvePage; }
        }

        public PetSkillPage TrideSkillPage
        {
            get { return _skillPage; }
        }

        /// <summary>
        /// The tab index is passed unchanged to RideRemakeLogic, which decides what the selected
        /// page shows.
        /// </summary>
        protected override void OnTabBarChange(int index)
        {
            RideRemakeLogic.Instance().OnTriggerRemakePage(index);
        }
    }

    /// <summary>
    /// Ride page that adds an avatar container object and a star-level label.
    /// </summary>
    public class RideStarPage : RidePropertyPage
    {
        private GameObject _avatarContainer;
        private UILabel _rideStarLevel;

        /// <summary>
        /// Exposes the AvatarContainer child found in Awake.
        /// </summary>
        public GameObject rideAvatarContainer
        {
            get { return _avatarContainer; }
        }

        protected override void Awake()
        {
            base.Awake();
            _avatarContainer = GetChildObject("AvatarContainer", true);
            _rideStarLevel = GetChild<UILabel>("RideStarLevel", true);
        }

        public void SetRideStarLevel(string level)
        {
            if (null != _rideStarLevel)
                _rideStarLevel.text = level;
        }

        /// <summary>
        /// Clears the star-level text after the base chain has cleared properties, consume slots
        /// and the preview button.
        /// </summary>
        public override void ClearSelPetInfo()
        {
            base.ClearSelPetInfo();
            SetRideStarLevel(string.Empty);
        }
    }

    /// <summary>
    /// Ride page that adds name and strengthen-level labels; its clear behavior is inherited
    /// unchanged.
    /// </summary>
    public class RideStrengthenPage : RidePropertyPage
    {
        private UILabel _rideName;
        private UILabel _strengthenLevel;

        protected override void Awake()
        {
            base.Awake();
            _rideName = GetChild<UILabel>("RideName", true);
            _strengthenLevel = GetChild<UILabel>("StrengthenLevel", true);
        }

        public void SetRideName(string name)
        {
            if (null != _rideName)
                _rideName.text = name;
        }

        public void SetStrengthenLevel(string level)
        {
            if (null != _strengthenLevel)
                _strengthenLevel.text = level;
        }
    }

    /// <summary>
    /// Ride page that adds a second list for training properties and a refuse button.
    /// </summary>
    public class RideTrainPage : RidePropertyPage
    {
        private UIListCtrl _trainProperyList;
        private UIButton _refuseButton;
        private UILabel _rideNameText;

        protected override void Awake()
        {
            base.Awake();
            // Same template pattern as the property list: the training list is created only when
            // its ListItem template exists.
            GameObject trainPropertyItem = GetChildObject("TrainListPanel/PropertyList/ListItem", true);
            if (null != trainPropertyItem)
            {
                _trainProperyList = this.AddComponentToChild<UIListCtrl>("TrainListPanel/PropertyList", true);
                ListCtrlListener<RideTrainListItem, RideTrainListItemData> listener = new ListCtrlListener<RideTrainListItem, RideTrainListItemData>(trainPropertyItem, _trainProperyList.gameObject);
                _trainProperyList.SetListener(listener);
            }

            // SetRideName writes into the label found under the RideStarLevel child.
            _rideNameText = GetChild<UILabel>("RideStarLevel", true);
            _refuseButton = GetChild<UIButton>("RefuseButton", true);
            if (null != _refuseButton)
            {
                EventDelegate.Add(_refuseButton.onClick, OnRefuseButtonClick);
            }
        }
        public void SetRideName(string name)
        {
            if (null != _rideNameText)
                _rideNameText.text = name;
        }

        public void ShowRefuseButton(bool bShow)
        {
            if (null != _refuseButton)
                _refuseButton.isVisible = bShow;
        }
        /// <summary>
        /// The refuse click goes to the RideRemakeTrain singleton rather than to RideRemakeLogic.
        /// </summary>
        void OnRefuseButtonClick()
        {
            RideRemakeTrain.Instance().OnTriggerRefuseTrain();
        }
        public void RemoveAllTrainProperty()
        {
            if (null != _trainProperyList)
                _trainProperyList.RemoveAllItem();
        }

        public void AddTrainProperty(RideTrainListItemData itemData)
        {
            if (null != _trainProperyList)
                _trainProperyList.AddItem(itemData, itemData.propertyIndex, false);
        }

        /// <summary>
        /// Replaces the row whose key equals itemData.propertyIndex, or appends a row when none has
        /// it; updating index 2 twice leaves one row for index 2.
        /// </summary>
        public void UpdateTrainProperty(RideTrainListItemData itemData)
        {
            if (null != _trainProperyList)
            {
                int index = _trainProperyList.GetItemIndexByUserData(itemData.propertyIndex, true);
                // -1 means no existing row carries this key.
                if (-1 == index)
                    AddTrainProperty(itemData);
                else
                    _trainProperyList.UpdateItemAt(index, itemData);
            }
        }
    }
    #endregion

    #region List
    /// <summary>
    /// Training row view; Assign copies each data field into its matching widget and skips any
    /// widget whose child was not found.
    /// </summary>
    public class RideTrainListItem : UIListItem, IListItemListener<RideTrainListItemData>
    {
        private UILabel _propertyName;
        private UILabel _propertyValue;
        private UILabel _trainValue;
        private UISprite _arrowSprite;
        private UIProgressBar _propertyBar;
        private UILabel _propertyProgressText;

        protected override void Awake()
        {
            base.Awake();
            _propertyName = this.GetChild<UILabel>("PropertyName", true);
            _propertyValue = this.GetChild<UILabel>("PropertyValue", true);
            _trainValue = this.GetChild<UILabel>("TrainValue", true);
            _arrowSprite = this.GetChild<UISprite>("ArrowSprite", true);
            _propertyBar = this.GetChild<UIProgressBar>("Progress", true);
            _propertyProgressText = this.GetChild<UILabel>("ProgressText", true);
        }

        public void Assign(RideTrainListItemData itemData)
        {
            if (null != _propertyName)
                _propertyName.text = itemData.propertyName;
            if (null != _propertyValue)
                _propertyValue.text = itemData.propertyValue;
            if (null != _trainValue)
                _trainValue.text = itemData.trainValue;
            if (null != _arrowSprite)
                _arrowSprite.spriteName = itemData.arrowSprite;
            // UIProgressBar values run from 0 to 1, so propertyProgress is expected as a fraction,
            // e.g. 0.25 for a quarter-filled bar.
            if (null != _propertyBar)
                _propertyBar.value = itemData.propertyProgress;
            if (null != _propertyProgressText)
                _propertyProgressText.text = itemData.propertyProgressText;
        }
    }

    /// <summary>
    /// Pooled row data for one training property, keyed by propertyIndex.
    /// </summary>
    public class RideTrainListItemData : SimplePool<RideTrainListItemData>, IListItemDataListener, IPool<RideTrainListItemData>
    {
        public ushort propertyIndex;
        public string propertyName;
        public string propertyValue;
        public string trainValue;
        public string arrowSprite;
        public float propertyProgress;
        public string propertyProgressText;
        

        /// <summary>
        /// Convert.ToUInt16 turns the boxed key into a ushort, so an int key of 2 matches
        /// propertyIndex 2; a null key converts to 0, and a value outside 0 to 65535 throws
        /// OverflowException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return propertyIndex == Convert.ToUInt16(userData);
        }

        /// <summary>
        /// Hands this instance back to the SimplePool base.
        /// </summary>
        public void ToPool()
        {
            ToPool(this);
        }

        /// <summary>
        /// propertyIndex becomes ushort.MaxValue (65535) instead of 0, so a reset object does not
        /// match key 0; returning this lets the call be chained.
        /// </summary>
        public RideTrainListItemData Reset()
        {
            propertyIndex = ushort.MaxValue;
            propertyName = string.Empty;
            propertyValue = string.Empty;
            trainValue = string.Empty;
            arrowSprite = string.Empty;
            propertyProgress = 0.0f;
            propertyProgressText = string.Empty;
            return this;
        }
    }
    #endregion
}
