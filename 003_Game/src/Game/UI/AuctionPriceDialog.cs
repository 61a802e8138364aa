/*
 * Asks for a consignment price: each edit of the input passes its raw text to AuctionLogic, which
 * can show a cost with SetCost. OK asks AuctionLogic to go ahead with the consignment, and Cancel
 * closes the dialog. Clear resets both fields to "0".
 */
using UnityEngine;

using Game.GameLogic;

namespace Game.UI
{
    public class AuctionPriceDialog : Dialog
    {
        private UIInput _inputPrice = null;
        private UILabel _cost = null;

        private UIButton _okButton = null;
        private UIButton _cancelButton = null;

        protected override void Awake()
        {
            base.Awake();

            _inputPrice = GetChild<UIInput>("InputPrice", true);
            _cost = GetChild<UILabel>("Cost", true);

            _okButton = GetChild<UIButton>("OKButton", true);
            _cancelButton = GetChild<UIButton>("CancelButton", true);

            if(_inputPrice != null)
            {
                EventDelegate.Add(_inputPrice.onChange, OnPriceChange);
            }

            if(_okButton != null)
            {
                EventDelegate.Add(_okButton.onClick, OnClickOKButton);
            }

            if(_cancelButton != null)
            {
                EventDelegate.Add(_cancelButton.onClick, OnClickCancelButton);
            }
        }
        
        /// <summary>
        /// Only notifies the logic. The dialog stays open unless the logic closes it.
        /// </summary>
        private void OnClickOKButton()
        {
            AuctionLogic.Instance().OnTriggerConsignmentItem();
        }

        private void OnClickCancelButton()
        {
            Close();
        }

        /// <summary>
        /// Resets the price input and the cost label to "0" after the base reset.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            SetPrice("0");
            SetCost("0");
        }

        /// <summary>
        /// Passes the text as typed. It is not checked or converted here.
        /// </summary>
        private void OnPriceChange()
        {
            string priceText = _inputPrice.value;
            AuctionLogic.Instance().OnInputPriceChange(priceText);
        }

        public void SetPrice(string price)
        {
            if(_inputPrice != null)
            {
                _inputPrice.value = price;
            }
        }

        public void SetCost(string cost)
        {
            if(_cost != null)
            {
                _cost.text = cost;
            }
        }
    };
};
