/*
 * Shows a randomized shop. The dialog finds its labels, currency values, refresh countdown, page
 * spinner and item grid in Awake, and game logic fills them through the public setters. Page
 * changes, refresh clicks and buy clicks are not handled here; they are forwarded to
 * RandomShopLogic. Each grid row is a RandomShopItem view bound to a RandomShopItemData record.
 * The list control is given the record's sequenceID as each entry's user data, and
 * RandomShopItemData.IsUserDataEqual compares against that same field. Buy clicks report the
 * record's slot, and icon clicks open the item detail view.
 */
using UnityEngine;

namespace Game.UI
{
    /// <summary>
    /// Holds no shop state of its own. Each setter only writes to the widget found in Awake, and
    /// does nothing when that child was not found.
    /// </summary>
    public class RandomShopDialog : Dialog
    {
        private UILabel mShopIntroduce;
        private UILabel mBuyCountTitle;
        private UILabel mBuyCount;
        private UISprite mSmoneyIcon;
        private UISprite mBindSmoneyIcon;
        private UILabel mSmoneyValue;
        private UILabel mBindSmoneyValue;
        private Engine.UI.UIDigitCountDown mRefreshCD;
        private UIButton mRefreshButton;
        private Engine.UI.UIListCtrl mListCtrl;
        private Engine.UI.UISpinButton mPageNum;

        public RandomShopDialog()
            : base()
        { }

        /// <summary>
        /// Plain widgets are fetched by child path. The countdown, spinner and list control are
        /// added as engine components on their named children. Every later setter null-checks, so a
        /// layout missing any child does not fail.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            mShopIntroduce = this.GetChild<UILabel>("ShopIntroduce");
            mBuyCountTitle = this.GetChild<UILabel>("BuyCountTitle");
            mBuyCount = this.GetChild<UILabel>("BuyCount");
            mSmoneyIcon = this.GetChild<UISprite>("SmoneyIcon");
            mBindSmoneyIcon = this.GetChild<UISprite>("BindSmoneyIcon");
            mSmoneyValue = this.GetChild<UILabel>("SmoneyValue");
            mBindSmoneyValue = this.GetChild<UILabel>("BindSmoneyValue");
            mRefreshCD = this.AddComponentToChild<Engine.UI.UIDigitCountDown>("RefreshCD");
            mRefreshButton = this.GetChild<UIButton>("RefreshButton");
            mPageNum = this.AddComponentToChild<Engine.UI.UISpinButton>("PageCount");
            if (mPageNum != null)
            {
                // The spinner shows the current page. Both arrow handlers forward the count they
                // receive, so the direction itself never reaches game logic.
                mPageNum.SetShowType(Engine.UI.UISpinButton.ShowType.ShowTypeCurrent);
                mPageNum.decreaseHandle = this.OnDecreasePage;
                mPageNum.increaseHandle = this.OnIncreasePage;
            }
            // The grid's ListItem child is handed to the listener as the row prefab, binding
            // RandomShopItem views to RandomShopItemData records. If the grid is missing, the
            // prefab lookup still runs but is not used.
            mListCtrl = this.AddComponentToChild<Engine.UI.UIListCtrl>("SubPanel/Grid");
            GameObject itemPrefab = this.GetChildObject("SubPanel/Grid/ListItem");
            if (mListCtrl != null)
            {
                mListCtrl.SetListener(new Engine.UI.ListCtrlListener<RandomShopItem, RandomShopItemData>(
                    itemPrefab, mListCtrl.gameObject));
            }

            if (mRefreshButton != null)
            {
                // The refresh button only reports the click; the countdown and rows change when
                // RandomShopLogic calls back into the setters.
                EventDelegate.Add(mRefreshButton.onClick, this.OnClickRefreshButton);
            }
        }

        #region Event
        private void OnClickRefreshButton()
        {
            Game.GameLogic.RandomShopLogic.Instance().OnClickRefreshButton();
        }

        /// <summary>
        /// The spinner's int count is narrowed to ushort for RandomShopLogic. That cast is
        /// unchecked, so 65536 would become 0.
        /// </summary>
        private void OnDecreasePage(int curCount)
        {
            Game.GameLogic.RandomShopLogic.Instance().SetCurrentPage((ushort)curCount);
        }

        /// <summary>
        /// Same forwarding as OnDecreasePage. Only the resulting count is passed on.
        /// </summary>
        private void OnIncreasePage(int curCount)
        {
            Game.GameLogic.RandomShopLogic.Instance().SetCurrentPage((ushort)curCount);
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

        public void SetShopIntroduce(string content)
        {
            if (mShopIntroduce != null)
            {
                mShopIntroduce.text = content;
            }
        }

        public void SetBuyCountTitle(string title)
        {
            if (mBuyCountTitle != null)
            {
                mBuyCountTitle.text = title;
            }
        }

        public void SetBuyCount(string content)
        {
            if (mBuyCount != null)
            {
                mBuyCount.text = content;
            }
        }

        public void SetSmoney(string content)
        {
            if (mSmoneyValue != null)
            {
                mSmoneyValue.text = content;
            }
        }

        public void SetBindSmoney(string content)
        {
            if (mBindSmoneyValue != null)
            {
                mBindSmoneyValue.text = content;
            }
        }

        /// <summary>
        /// The remaining time goes straight to the countdown widget. Clear passes 0 here.
        /// </summary>
        public void SetRefreshCD(int t)
        {
            if (mRefreshCD != null)
            {
                mRefreshCD.SetRemainTime(t);
            }
        }

        /// <summary>
        /// Keys the new entry by sequenceID. This method does not check for duplicates, so
        /// UpdateShopItem is the path for records that may already be listed.
        /// </summary>
        public void AddShopItem(RandomShopItemData data)
        {
            if (mListCtrl != null)
            {
                mListCtrl.AddItem(data, data.sequenceID);
            }
        }

        /// <summary>
        /// Upsert by sequenceID. The entry is updated in place when found, and appended when the
        /// lookup returns -1, so callers need not know whether the row was shown before.
        /// </summary>
        public void UpdateShopItem(RandomShopItemData data)
        {
            if (mListCtrl != null)
            {
                int index = mListCtrl.GetItemIndexByUserData(data.sequenceID, false);
                if (index != -1)
                {
                    mListCtrl.UpdateItemAt(index, data);
                }
                else
                {
                    mListCtrl.AddItem(data, data.sequenceID);
                }
            }
        }

        /// <summary>
        /// The id must be a sequenceID, the same ushort key that AddShopItem stores.
        /// </summary>
        public void RemoveShopItem(ushort id)
        {
            if (mListCtrl != null)
            {
                mListCtrl.RemoveItemByUserData(id, true);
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
        /// Calls base.Clear first, then blanks every widget: both page counts go to 0, texts go to
        /// empty, the countdown goes to 0, and all rows are removed, so the dialog can be refilled
        /// without stale data.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            this.SetCurPage(0);
            this.SetTotalPage(0);
            this.SetShopIntroduce(string.Empty);
            this.SetBuyCountTitle(string.Empty);
            this.SetBuyCount(string.Empty);
            this.SetSmoney(string.Empty);
            this.SetBindSmoney(string.Empty);
            this.SetRefreshCD(0);
            this.RemoveAllShopItem();
        }
    }

    /// <summary>
    /// One grid row. It shows an item's icon, count, quality frame and effect, name, struck-through
    /// original price, actual price and bought marker, plus a buy button, and it reports clicks to
    /// game logic.
    /// </summary>
    public class RandomShopItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<RandomShopItemData>
    {
        /// <summary>
        /// Slot of the record last assigned, sent with buy clicks. It is independent of the row's
        /// user data.
        /// </summary>
        private int mSlot;
        private Engine.UI.UIItemSlot mItemSlot;
        private UILabel mItemName;
        private UISprite mOriginalPriceIcon;
        private UILabel mOriginalPrice;
        private UISprite mPriceIcon;
        private UILabel mPrice;
        private UISprite mBuySign;
        private UIButton mBuyButton;
        private UILabel mBuyButtonLabel;

        /// <summary>
        /// Buy button caption read from the prefab in Awake. It stays null when the label is
        /// missing. SetBuyButton overwrites the label text, so this saved copy is what it restores
        /// or recolors.
        /// </summary>
        private string mOrignalBuyText;

        public RandomShopItem()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            mItemSlot = this.AddComponentToChild<Engine.UI.UIItemSlot>("ItemSlot");
            mItemName = this.GetChild<UILabel>("ItemName");
            mOriginalPriceIcon = this.GetChild<UISprite>("OriginalPriceIcon");
            mOriginalPrice = this.GetChild<UILabel>("OriginalPrice");
            mPriceIcon = this.GetChild<UISprite>("PriceIcon");
            mPrice = this.GetChild<UILabel>("Price");
            mBuySign = this.GetChild<UISprite>("BuySign");
            mBuyButton = this.GetChild<UIButton>("BuyButton");
            mBuyButtonLabel = this.GetChild<UILabel>("BuyButton/Label");
            if (mBuyButtonLabel != null)
            {
                mOrignalBuyText = mBuyButtonLabel.text;
            }

            if (mBuyButton != null)
            {
                EventDelegate.Add(mBuyButton.onClick, this.OnClickBuyButton);
            }

            if (mItemSlot != null)
            {
                EventDelegate.Add(mItemSlot.onClick, this.OnClickItemSlot);
            }
        }

        /// <summary>
        /// Fills the row from a record. The item-type user data, icon and name are only set when
        /// itemTemplate is present; otherwise those parts keep whatever they showed before. Price
        /// and bought state are always applied.
        /// </summary>
        public void Assign(RandomShopItemData info)
        {
            mSlot = info.slot;

            if (info.itemTemplate != null)
            {
                this.SetUserData(info.itemTemplate.ItemTypeID);
                UIAtlas atlas = UIAssets.GetItemAtlas(info.itemTemplate);
                string icon = info.itemTemplate.Icon;
                string count = string.Format("{0}", info.stackCount);
                // The Quality enum value indexes both global tables, so every Quality needs an
                // entry in each.
                string quality = Data.GlobalStringData.ITEM_QUALITY_SPRITE[(int)info.itemTemplate.Quality];
                string qualityFX = Data.GlobalStringData.ITEM_QUALITY_FX[(int)info.itemTemplate.Quality];
                this.SetItemSlotIcon(atlas, icon, count, quality, qualityFX);

                this.SetItemName(info.itemTemplate.Name);
            }

            // A bought item shows the bought sign and also disables the buy button.
            this.SetBuyTag(info.hasBuy);
            this.SetBuyButton(info.hasBuy);

            this.SetPriceIcon(info.consumeIcon);
            // Rebuilds the pre-discount price from the discounted one with integer division. Price
            // 80 at discountPercent 80 gives 8000 / 80 = 100. Price 70 at 75 gives 7000 / 75 = 93
            // after truncation. The default of 100 shows the same number as the price.
            int originalPrice = info.price * 100 / info.discountPercent;
            // [s] and [/s] are NGUI label markup that draws the number struck through.
            this.SetOriginalPrice(string.Format("[s]{0}[/s]", originalPrice));
            this.SetPrice(string.Format("{0}", info.price));
        }

        private void OnClickBuyButton()
        {
            Game.GameLogic.RandomShopLogic.Instance().OnClickBuyButton(mSlot);
        }

        private void OnClickItemSlot()
        {
            // The row's user data, set to the item type ID in Assign, is cast to ushort and then
            // widened to uint for the detail view. The second argument is passed as 0.
            Game.GameLogic.ItemDetailLogic.Instance().ShowItemDetail((uint)(ushort)this.GetUserData(), 0u);
        }

        private void SetItemName(string name)
        {
            if (mItemName != null)
            {
                mItemName.text = name;
            }
        }

        private void SetItemSlotIcon(UIAtlas atlas, string icon, string count, string quality, string qualityFX)
        {
            if (mItemSlot != null)
            {
                mItemSlot.SetAtlas(atlas);
                mItemSlot.SetIcon(icon);
                mItemSlot.SetCount(count);
                mItemSlot.SetQuality(quality);
                mItemSlot.SetQualityFX(qualityFX);
            }
        }

        /// <summary>
        /// The original and discounted prices share one currency sprite.
        /// </summary>
        private void SetPriceIcon(string iconName)
        {
            if (mOriginalPriceIcon != null)
            {
                mOriginalPriceIcon.spriteName = iconName;
            }
            if (mPriceIcon != null)
            {
                mPriceIcon.spriteName = iconName;
            }
        }

        private void SetOriginalPrice(string content)
        {
            if (mOriginalPrice != null)
            {
                mOriginalPrice.text = content;
            }
        }

        private void SetPrice(string content)
        {
            if (mPrice != null)
            {
                mPrice.text = content;
            }
        }

        private void SetBuyTag(bool visible)
        {
            if (mBuySign != null)
            {
                mBuySign.isVisible = visible;
            }
        }

        /// <summary>
        /// The parameter means disabled. True turns the button off and tints the saved caption with
        /// the disable color; false restores the saved caption unchanged.
        /// </summary>
        private void SetBuyButton(bool disable)
        {
            if (mBuyButton != null)
            {
                mBuyButton.isEnabled = !disable;
            }

            if (mBuyButtonLabel != null)
            {
                if (disable)
                {
                    mBuyButtonLabel.text = Data.GlobalStringData.FormatColorText(mOrignalBuyText, Data.GlobalStringData.COLOR_DISABLE);
                }
                else
                {
                    mBuyButtonLabel.text = mOrignalBuyText;
                }
            }
        }

        /// <summary>
        /// Empties the item slot before the base reset, so a reused row does not keep showing the
        /// previous item.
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
    /// Per-row record, pooled through SimplePool. The list control matches entries against it
    /// through IsUserDataEqual.
    /// </summary>
    public class RandomShopItemData : Engine.Pool.SimplePool<RandomShopItemData>,
        Engine.UI.IListItemDataListener, Engine.Pool.IPool<RandomShopItemData>
    {
        // uid
        public ushort sequenceID;
        // 格子。
        public int slot;
        // 货币类型。
        public string consumeIcon;
        // 价格。
        public int price;
        // 折扣百分比。
        public int discountPercent;
        // 个数。
        public ushort stackCount;
        // 购买标记。
        public bool hasBuy;
        // 物品实例。
        public Data.ItemTemplate itemTemplate;

        public RandomShopItemData()
            : base()
        { }

        /// <summary>
        /// Restores defaults for reuse. Slot goes to -1, and discountPercent goes to 100 so the
        /// original price equals price. It returns this for chaining.
        /// </summary>
        public RandomShopItemData Reset()
        {
            this.sequenceID = 0;
            this.slot = -1;
            this.consumeIcon = string.Empty;
            this.price = 0;
            this.discountPercent = 100;
            this.stackCount = 0;
            this.hasBuy = false;
            this.itemTemplate = null;

            return this;
        }

        /// <summary>
        /// Unboxes the key as ushort. This matches because the dialog passes the ushort sequenceID
        /// as user data. A key boxed as any other type would throw InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return this.sequenceID == (ushort)userData;
        }

        /// <summary>
        /// Hands this record back to the shared static pool of its type.
        /// </summary>
        public void ToPool()
        {
            RandomShopItemData.ToPool(this);
        }
    }
}
