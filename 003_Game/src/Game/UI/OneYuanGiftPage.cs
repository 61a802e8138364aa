/*
 * A gift page built on GiftIconPage that adds a pay button, a remaining-count label and a
 * description label. The pay click goes to the OneYuanGiftLogic singleton, and callers fill the
 * two labels as text.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
	public class OneYuanGiftPage : GiftIconPage
	{
        private UIButton mPayButton;
        private UILabel mRemainCount;
        private UILabel mDesc;

        public OneYuanGiftPage()
		{}

        protected override void Awake()
        {
            // The base page's setup runs before the extra children are looked up.
            base.Awake();

            this.mPayButton = this.GetChild<UIButton>("PayButton");
            this.mRemainCount = this.GetChild<UILabel>("RemainCount");
            this.mDesc = this.GetChild<UILabel>("Desc");

            if (mPayButton != null)
            {
                EventDelegate.Add(mPayButton.onClick, OnPayButtonClicked);
            }
        }

        void OnPayButtonClicked()
        {
            OneYuanGiftLogic.Instance().OnTriggerPay();
        }

        public void SetRemainCount(string value)
        {
            if (this.mRemainCount != null)
            {
                this.mRemainCount.text = value;
            }
        }

        public void SetDesc(string value)
        {
            if (this.mDesc != null)
            {
                this.mDesc.text = value;
            }
        }
    }
}
