/*
 * Adds a quantity spinner, a max button and a split button to the item detail dialog. Use, sale
 * and split send the spinner's current count to ItemDetailLogic instead of 1. The logic sets the
 * spinner's range with SetMaxCount and its value with SetCurCount, and the max button moves the
 * spinner to its maximum. ShowOpButton extends the base so the spinner and its buttons appear and
 * disappear with the sale and use buttons.
 */
namespace Game.UI
{
    using Data;
    using Game.GameLogic;
    using UnityEngine;

    public class ItemDetailDialog : ItemDetailBaseDialog
    {
        private Engine.UI.UISpinButton _itemCount;
        private UIButton _maxButton;
        private UIButton _splitButton;

        public ItemDetailDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this._itemCount = this.AddComponentToChild<Engine.UI.UISpinButton>("ItemCount", true);
            this._maxButton = this.GetChild<UIButton>("MaxButton", true);
            this._splitButton = this.GetChild<UIButton>("SplitButton", true);
            if (this._maxButton != null)
            {
                EventDelegate.Add(this._maxButton.onClick, new EventDelegate.Callback(this._OnMaxButton));
            }
            if (this._splitButton != null)
            {
                EventDelegate.Add(this._splitButton.onClick, new EventDelegate.Callback(this._OnSplitButton));
            }
        }

        public override void ShowOpButton(bool visible)
        {
            base.ShowOpButton(visible);
            if (this._splitButton != null)
            {
                this._splitButton.isVisible = visible;
            }
            if (this._itemCount != null)
            {
                // The spinner is shown or hidden through isVisible, next to the buttons.
                this._itemCount.isVisible = visible;
            }
            if (this._maxButton != null)
            {
                this._maxButton.isVisible = visible;
            }
        }

        protected override void OnTriggerUse()
        {
            // The count is read at click time, so the value the player last left in the spinner is
            // the one sent.
            ItemDetailLogic.Instance().OnTriggerUseItem(this._itemCount.GetCurCount());
        }

        protected override void OnTriggerSaleButton()
        {
            ItemDetailLogic.Instance().OnTriggerSaleItem(this._itemCount.GetCurCount());
        }

        private void _OnSplitButton()
        {
            ItemDetailLogic.Instance().OnTriggerSplitItem(this._itemCount.GetCurCount());
        }

        private void _OnMaxButton()
        {
            if (this._itemCount != null)
            {
                // This only moves the spinner; nothing is sent until use, sale or split is
                // clicked.
                this._itemCount.SetToMaxCount();
            }
        }

        public void SetMaxCount(int count)
        {
            if (this._itemCount != null)
            {
                this._itemCount.SetMaxCount(count);
            }
        }

        public void SetCurCount(int count)
        {
            if (this._itemCount != null)
            {
                this._itemCount.SetCurCount(count);
            }
        }
    }
}
