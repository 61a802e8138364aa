/*
 * Bid dialog: shows the current price, takes a bid as text and, on OK, passes it unparsed to
 * GuildDomainLogic. Clear empties both the price label and the input.
 */
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    public class GuildDomainBidDialog : Dialog
    {
        private UIInput _bidInput;
        private UIButton _okButton;
        private UILabel _bidPrice;
        /// <summary>
        /// Read from the CancelButton child, despite the field name.
        /// </summary>
        private UIButton _closeButton;

        protected override void Awake()
        {
            base.Awake();
            
            _bidPrice = this.GetChild<UILabel>("BidPrice");
            _bidInput = this.GetChild<UIInput>("BidInput");
            _okButton = this.GetChild<UIButton>("OKButton");
            _closeButton = this.GetChild<UIButton>("CancelButton");

            if(_closeButton != null) {
                EventDelegate.Add(_closeButton.onClick, OnBnClickedClose);
            }

            if(_okButton != null) {
                EventDelegate.Add(_okButton.onClick, OnBtnClickedOk);
            }
        }

        // 竞标按钮
        private void OnBtnClickedOk() {
            
            // No parsing happens here; the raw input string is sent as the bid.
            string price = GetBidInput();
            GameLogic.GuildDomainLogic.Instance().OnClickBidButton(price);
        }

        // 获取输入价
        string GetBidInput() {
            // Returns an empty string when the input is missing, so the logic is still called,
            // with an empty price.
            if(_bidInput != null) {
                return _bidInput.value;
            }
            return string.Empty;
        }

        public void SetBidPrice(string price) {
            if(_bidPrice != null) {
                _bidPrice.text = price;
            }
        }

        public void SetBidInputPrice(string price) {
            if(_bidInput != null) {
                _bidInput.value = price;
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Clears the displayed price and the typed bid so that a reopened dialog starts blank.
            SetBidPrice( string.Empty );
            SetBidInputPrice( string.Empty );
        }
    }
}
