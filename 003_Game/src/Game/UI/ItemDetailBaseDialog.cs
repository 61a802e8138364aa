/*
 * Base dialog for item details. It holds an item icon slot; level, job, expiry, sale price,
 * binding and description fields; and sale, use, show-in-chat and transfer buttons. The logic
 * fills the fields through the public setters, each of which does nothing when its widget field is
 * null, and every button click is forwarded to ItemDetailLogic. Use and sale are virtual and send
 * a count of 1; subclasses override them to send another count and extend ShowOpButton to toggle
 * their own controls. Clear blanks the text fields and the icon but leaves button visibility as it
 * was.
 */
namespace Game.UI
{
    using Engine.UI;
    using Game.GameLogic;
    using UnityEngine;

    public class ItemDetailBaseDialog : Dialog
    {
        private BagItemSlot m_itemIcon;
        private UILabel m_itemLevel;
        private UILabel m_itemJob;
        private UILabel m_expiredTime;
        private UILabel m_salePrice;
        private UIButton m_saleButton;
        private UIButton m_useButton;
        private UIButton m_showItemButton;
        private UILabel m_useButtonLabel;
        private UITextList m_itemDesc;
        private UILabel m_itemBinding;
        private UILabel m_transferLabel;
        private UIButton m_transferButton;

        public ItemDetailBaseDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            // The icon is a BagItemSlot rather than a plain slot, so its binding lock overlay can
            // be toggled through ShowBindingLock.
            this.m_itemIcon = this.AddComponentToChild<BagItemSlot>("ItemIcon", true);
            this.m_itemLevel = this.GetChild<UILabel>("ItemLevel", true);
            this.m_itemJob = this.GetChild<UILabel>("ItemJob", true);
            this.m_expiredTime = this.GetChild<UILabel>("ExpiredTime", false);
            this.m_salePrice = this.GetChild<UILabel>("SalePrice", true);
            this.m_saleButton = this.GetChild<UIButton>("SaleButton", true);
            this.m_useButton = this.GetChild<UIButton>("UseButton", true);
            this.m_itemDesc = this.GetChild<UITextList>("ItemDesc", true);
            // The use button's caption is looked up as its child label, so SetUseButtonText can
            // change the caption without touching the button.
            this.m_useButtonLabel = this.GetChild<UILabel>("UseButton/Label", true);
            this.m_itemBinding = this.GetChild<UILabel>("ItemBinding", false);
            this.m_showItemButton = this.GetChild<UIButton>("ItemShowButton", true);
            this.m_transferButton = this.GetChild<UIButton>("ItemTransferButton", true);
            this.m_transferLabel = this.GetChild<UILabel>("ItemTransferButton/Label", true);
            // Each click is wired only if its button exists, so a layout may leave out any of
            // them.
            if (this.m_saleButton != null)
            {
                EventDelegate.Add(this.m_saleButton.onClick, new EventDelegate.Callback(this.OnTriggerSaleButton));
            }
            if (this.m_useButton != null)
            {
                EventDelegate.Add(this.m_useButton.onClick, new EventDelegate.Callback(this.OnTriggerUse));
            }
            if (this.m_showItemButton != null)
            {
                EventDelegate.Add(this.m_showItemButton.onClick, new EventDelegate.Callback(this._onAddToChat));
            }
            if (this.m_transferButton != null)
            {
                EventDelegate.Add(this.m_transferButton.onClick, new EventDelegate.Callback(this._OnTransferButtonClick));
            }
        }

        /// <summary>
        /// 设置传送按钮显示
        /// </summary>
        public void SetTransferButtonVisible(bool visible)
        {
            // Hiding the button leaves its label text untouched, so SetTransferButtonText can be
            // called before or after this.
            if (m_transferButton != null)
            {
                m_transferButton.isVisible = visible;
            }
        }

        public void SetTransferButtonText(string text)
        {
            if (m_transferLabel != null)
            {
                m_transferLabel.text = text;
            }
        }

        /// <summary>
        /// Neither this click nor the chat click passes an item; ItemDetailLogic decides which item
        /// they apply to.
        /// </summary>
        private void _OnTransferButtonClick()
        {
            ItemDetailLogic.Instance().OnTriggerItemTransfer();
        }

        private void _ShowAddToChatButton(bool visible)
        {
            if (this.m_showItemButton != null)
            {
                this.m_showItemButton.isVisible = visible;
            }
        }

        private void _onAddToChat()
        {
            ItemDetailLogic.Instance().AddCurItemToChat();
        }

        public void SetItemBinding(string binding)
        {
            if (this.m_itemBinding != null)
            {
                this.m_itemBinding.text = binding;
            }
        }

        public void ShowBindingLock(bool visible)
        {
            if (this.m_itemIcon != null)
            {
                this.m_itemIcon.ShowBindingLock(visible);
            }
        }

        /// <summary>
        /// One flag drives the sale, use and show-in-chat buttons together. The transfer button is
        /// controlled separately through SetTransferButtonVisible.
        /// </summary>
        public virtual void ShowOpButton(bool visible)
        {
            if (this.m_saleButton != null)
            {
                this.m_saleButton.isVisible = visible;
            }
            if (this.m_useButton != null)
            {
                this.m_useButton.isVisible = visible;
            }
            if (this.m_showItemButton != null)
            {
                this.m_showItemButton.isVisible = visible;
            }
        }

        public void SetUseButtonText(string text)
        {
            if (this.m_useButtonLabel != null)
            {
                this.m_useButtonLabel.text = text;
            }
        }

        /// <summary>
        /// This sends a count of 1. ItemDetailDialog overrides it to send the spinner's value
        /// instead.
        /// </summary>
        protected virtual void OnTriggerUse()
        {
            ItemDetailLogic.Instance().OnTriggerUseItem(1);
        }

        public void DeleteItemDesc()
        {
            if (this.m_itemDesc != null)
            {
                this.m_itemDesc.Clear();
            }
        }

        public void AddItemDesc(string desc)
        {
            if (this.m_itemDesc != null)
            {
                // Lines are appended, so DeleteItemDesc must run before a new item's description
                // is added, or the old lines stay.
                this.m_itemDesc.Add(desc);
            }
        }

        /// <summary>
        /// Sale also sends 1 here and is overridden in the same way for counted items.
        /// </summary>
        protected virtual void OnTriggerSaleButton()
        {
            ItemDetailLogic.Instance().OnTriggerSaleItem(1);
        }

        public void SetItemInfo(UIAtlas atlas, string id, string quality, string qualityFX, ushort level)
        {
            if (this.m_itemIcon != null)
            {
                this.m_itemIcon.SetAtlas(atlas);
                this.m_itemIcon.SetIcon(id);
                this.m_itemIcon.SetQuality(quality);
                this.m_itemIcon.SetQualityFX(qualityFX);
                // The level is a ushort passed to SetLevel. Clear passes 0, a null atlas and empty
                // strings to blank the icon.
                this.m_itemIcon.SetLevel(level);
            }
        }

        public void SetItemLevel(string level)
        {
            if (this.m_itemLevel != null)
            {
                this.m_itemLevel.text = level;
            }
        }

        public void SetItemJob(string job)
        {
            if (this.m_itemJob != null)
            {
                this.m_itemJob.text = job;
            }
        }

        public void SetSalePrice(string price)
        {
            if (this.m_salePrice != null)
            {
                this.m_salePrice.text = price;
            }
        }

        public void ShowSalePrice(bool visible)
        {
            if (this.m_salePrice != null)
            {
                this.m_salePrice.isVisible = visible;
            }
        }

        public void SetExpiredTime(string time)
        {
            if (this.m_expiredTime != null)
            {
                this.m_expiredTime.text = time;
            }
        }

        public override void Clear()
        {
            // Binding, description, icon, level, job, price and expiry are reset. Button
            // visibility, the use caption and the transfer caption keep their last values.
            base.Clear();
            this.SetItemBinding(string.Empty);
            this.DeleteItemDesc();
            this.SetItemInfo(null, string.Empty, string.Empty, string.Empty, 0);
            this.SetItemLevel(string.Empty);
            this.SetItemJob(string.Empty);
            this.SetSalePrice(string.Empty);
            this.SetExpiredTime(string.Empty);
        }
    }
}
