/*
 * Shows a fixed shop page inside a PageDialog. Awake finds the title, introduction, currency name
 * and owned-currency labels, the page spinner and the item grid, and game logic fills them through
 * the public setters. Page changes and both row clicks are forwarded to ShopLogic. Rows are
 * ShopItem views bound to ShopItemData records. The list control and each row both use the
 * record's ushort slot as the key, so clicks report that slot back to ShopLogic.
 */
using UnityEngine;

namespace Game.UI
{
    public class ShopDialog : PageDialog
    {
        private UILabel mShopTitle;
        private UILabel mShopIntroduce;
        private UILabel mMainConsumeName;
        private UILabel mOwnConsume;
        private Engine.UI.UIListCtrl mListCtrl;
        private Engine.UI.UISpinButton mPageNum;

        public ShopDialog()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            mShopTitle = this.GetChild<UILabel>("Title");
            // These three lookups pass false as an extra argument, unlike the title. Their setters
            // null-check, so a layout without them just skips those texts.
            mShopIntroduce = this.GetChild<UILabel>("ShopIntroduce", false);
            mMainConsumeName = this.GetChild<UILabel>("CurrentValueTitle", false);
            mOwnConsume = this.GetChild<UILabel>("CurrentValue", false);

            mPageNum = this.AddComponentToChild<Engine.UI.UISpinButton>("PageCount");
            if (mPageNum != null)
            {
                mPageNum.SetShowType(Engine.UI.UISpinButton.ShowType.ShowTypeCurrent);
                mPageNum.decreaseHandle = this.OnDecreasePage;
                mPageNum.increaseHandle = this.OnIncreasePage;
            }

            mListCtrl = this.AddComponentToChild<Engine.UI.UIListCtrl>("SubPanel/Grid");
            GameObject itemPrefab = this.GetChildObject("SubPanel/Grid/ListItem");
            if (mListCtrl != null)
            {
                mListCtrl.SetListener(new Engine.UI.ListCtrlListener<ShopItem, ShopItemData>(
                    itemPrefab, mListCtrl.gameObject));
            }
        }

        #region Event
        /// <summary>
        /// Tab changes trigger nothing in this dialog.
        /// </summary>
        protected override void OnTabBarChange(int index)
        {
        }

        /// <summary>
        /// Both arrows forward the received count to ShopLogic unchanged, as an int.
        /// </summary>
        private void OnDecreasePage(int curCount)
        {
            Game.GameLogic.ShopLogic.Instance().SetCurPage(curCount);
        }

        private void OnIncreasePage(int curCount)
        {
            Game.GameLogic.ShopLogic.Instance().SetCurPage(curCount);
        }
        #endregion

        public void SetTotalPage(int count)
        {
            if (mPageNum != null)
            {
                mPageNum.SetMaxCount(count);
            }
        }

        public void SetCurPage(int count)
        {
            if (mPageNum != null)
            {
                mPageNum.SetCurCount(count);
            }
        }

        public void SetShopTitle(string title)
        {
            if (mShopTitle != null)
            {
                mShopTitle.text = title;
            }
        }

        public void SetShopIntroduce(string content)
        {
            if (mShopIntroduce != null)
            {
                mShopIntroduce.text = content;
            }
        }

        public void SetMainConsumeName(string name)
        {
            if (mMainConsumeName != null)
            {
                mMainConsumeName.text = name;
            }
        }

        public void SetOwnConsume(string content)
        {
            if (mOwnConsume != null)
            {
                mOwnConsume.text = content;
            }
        }

        /// <summary>
        /// Keyed by slot, the same ushort that ShopItem stores as its user data and returns on
        /// clicks.
        /// </summary>
        public void AddShopItem(ShopItemData data)
        {
            if (mListCtrl != null)
            {
                mListCtrl.AddItem(data, data.slot);
            }
        }

        /// <summary>
        /// Unlike the random shop, an update for a slot that is not yet listed is dropped rather
        /// than appended.
        /// </summary>
        public void UpdateShopItem(ShopItemData data)
        {
            if (mListCtrl != null)
            {
                int index = mListCtrl.GetItemIndexByUserData(data.slot, true);
                if (index != -1)
                {
                    mListCtrl.UpdateItemAt(index, data);
                }
            }
        }

        /// <summary>
        /// The slot must match the key given to AddShopItem.
        /// </summary>
        public void RemoveShopItem(ushort slot)
        {
            if (mListCtrl != null)
            {
                mListCtrl.RemoveItemByUserData(slot, true);
            }
        }

        public void RemoveAllShopItem()
        {
            if (mListCtrl != null)
            {
                mListCtrl.RemoveAllItem();
            }
        }

        /// <summary>
        /// Blanks the four labels and removes all rows, but leaves the page spinner's counts as
        /// they are.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            this.SetShopTitle(string.Empty);
            this.SetShopIntroduce(string.Empty);
            this.SetMainConsumeName(string.Empty);
            this.SetOwnConsume(string.Empty);
            this.RemoveAllShopItem();
        }
    }

    /// <summary>
    /// Grid row for a fixed-shop item. It shows the slot icon, quality frame and effect, level,
    /// name, count and cost, and it reports buy and icon clicks by slot.
    /// </summary>
    public class ShopItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<ShopItemData>
    {
        private Engine.UI.UIItemSlot mItemSlot;
        private UILabel mItemName;
        private UILabel mPriceValue;
        private UIButton mOKButton;

        public ShopItem()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            mItemSlot = this.AddComponentToChild<Engine.UI.UIItemSlot>("ItemSlot");
            mItemName = this.GetChild<UILabel>("ItemName");
            mPriceValue = this.GetChild<UILabel>("Consume");
            mOKButton = this.GetChild<UIButton>("BuyButton");

            if (mOKButton != null)
            {
                EventDelegate.Add(mOKButton.onClick, this.OnClickOKButton);
            }

            if (mItemSlot != null)
            {
                EventDelegate.Add(mItemSlot.onClick, this.OnClickItemSlot);
            }
        }

        /// <summary>
        /// User data is set from slot before anything else, so both clicks still report a slot when
        /// the record has no itemTemplate. Count and cost are preformatted strings and are applied
        /// in every case.
        /// </summary>
        public void Assign(ShopItemData info)
        {
            this.SetUserData(info.slot);

            if (info.itemTemplate != null)
            {
                this.SetItemSlotAtlas(UIAssets.GetItemAtlas(info.itemTemplate));
                this.SetItemSlotIcon(info.itemTemplate.Icon);
                this.SetItemSlotQuality(Data.GlobalStringData.ITEM_QUALITY_SPRITE[(int)info.itemTemplate.Quality]);
                this.SetItemSlotQualityFX(Data.GlobalStringData.ITEM_QUALITY_FX[(int)info.itemTemplate.Quality]);
                this.SetItemName(info.itemTemplate.Name);
                // The slot's level marker takes the template's level sprite index.
                mItemSlot.SetLevel(info.itemTemplate.GetLevelSpriteIndex());
            }
            this.SetItemContent(info.itemCount);
            this.SetConsumeContent(info.consume);
        }

        private void OnClickOKButton()
        {
            // Unboxes the slot stored in Assign. It was boxed as ushort, so the cast matches.
            Game.GameLogic.ShopLogic.Instance().OnClickBuyShopItemButton((ushort)this.GetUserData());
        }

        private void OnClickItemSlot()
        {
            // Icon clicks go to ShopLogic with the slot, rather than opening item details directly
            // as the random shop row does.
            Game.GameLogic.ShopLogic.Instance().OnClickShopItem((ushort)this.GetUserData());
        }

        private void SetItemSlotAtlas(UIAtlas atlas)
        {
            if (mItemSlot != null)
            {
                mItemSlot.SetAtlas(atlas);
            }
        }

        private void SetItemSlotIcon(string icon)
        {
            if (mItemSlot != null)
            {
                mItemSlot.SetIcon(icon);
            }
        }

        private void SetItemSlotQuality(string quality)
        {
            if (mItemSlot != null)
            {
                mItemSlot.SetQuality(quality);
            }
        }

        private void SetItemSlotQualityFX(string qualityFx)
        {
            if (mItemSlot != null)
            {
                mItemSlot.SetQualityFX(qualityFx);
            }
        }

        private void SetItemName(string content)
        {
            if (mItemName != null)
            {
                mItemName.text = content;
            }
        }

        private void SetItemContent(string count)
        {
            if (mItemSlot != null)
            {
                mItemSlot.SetCount(count);
            }
        }

        private void SetConsumeContent(string count)
        {
            if (mPriceValue != null)
            {
                mPriceValue.text = count;
            }
        }

        /// <summary>
        /// Empties the item slot before the base reset, so a reused row shows no stale item.
        /// </summary>
        public override Engine.Pool.IPool Reset()
        {
            if (mItemSlot != null)
            {
                mItemSlot.DeleteItem();
            }

            return base.Reset();
        }
    }

    /// <summary>
    /// Pooled record for one fixed-shop row. Count and cost are stored as display strings, not
    /// numbers.
    /// </summary>
    public class ShopItemData : Engine.Pool.SimplePool<ShopItemData>,
        Engine.UI.IListItemDataListener, Engine.Pool.IPool<ShopItemData>
    {
        // 格子。
        public ushort slot;
        // 物品实例。
        public Data.ItemTemplate itemTemplate;
        // 个数。
        public string itemCount;
        // 消费值。
        public string consume;

        public ShopItemData()
            : base()
        { }

        /// <summary>
        /// Zeroes the slot, drops the template and blanks both strings for reuse, then returns this
        /// for chaining.
        /// </summary>
        public ShopItemData Reset()
        {
            this.slot = 0;
            this.itemTemplate = null;
            this.itemCount = string.Empty;
            this.consume = string.Empty;

            return this;
        }

        /// <summary>
        /// Compares against the slot key. The argument must be a boxed ushort, which is how the
        /// dialog passes it.
        /// </summary>
        public bool IsUserDataEqual(object name)
        {
            return this.slot == (ushort)name;
        }

        public void ToPool()
        {
            ShopItemData.ToPool(this);
        }
    }
}
