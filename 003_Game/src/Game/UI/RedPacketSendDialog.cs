/*
 * Collects an amount and a count for sending a red packet, shows the player's own balance text,
 * and hands the parsed numbers to the red packet logic on OK. ClearInput empties both fields.
 */
namespace Game.UI
{
    using Game.GameLogic;

    public class RedPacketSendDialog : Dialog
    {
        private UIInput m_PriceInput;
        private UIInput m_CountInput;
        private UILabel m_HaveSMoneyLabel;
        private UIButton m_OKButton;

        protected override void Awake()
        {
            base.Awake();
            m_PriceInput = GetChild<UIInput>("PriceInput");
            m_CountInput = GetChild<UIInput>("CountInput");
            m_HaveSMoneyLabel = GetChild<UILabel>("OwnSMoney");
            m_OKButton = GetChild<UIButton>("OKButton");

            if(m_OKButton != null)
            {
                EventDelegate.Add(m_OKButton.onClick, OnOkButtonClicked);
            }
        }

        void OnOkButtonClicked()
        {
            // Both inputs must exist; otherwise OK does nothing.
            if(m_PriceInput == null || m_CountInput == null)
            {
                return;
            }

            // A field that fails to parse, such as empty or "abc", leaves its value at 0, while
            // "25" gives 25. No range check happens here, so 0 or negative values are passed on as
            // they are.
            int nPrice = 0;
            int.TryParse(m_PriceInput.value, out nPrice);
            int nCount = 0;
            int.TryParse(m_CountInput.value, out nCount);

            RedPacketLogic.Instance().OnTriggerSendRedPacket(nPrice, nCount);
        }

        void SetSMoneyPrice(string szPrice)
        {
            if(m_PriceInput != null)
            {
                m_PriceInput.value = szPrice;
            }
        }

        void SetSMoneyCount(string szCount)
        {
            if(m_CountInput != null)
            {
                m_CountInput.value = szCount;
            }
        }

        public void SetOwnSMoney(string szOwnSMoney)
        {
            if(m_HaveSMoneyLabel != null)
            {
                m_HaveSMoneyLabel.text = szOwnSMoney;
            }
        }

        public void ClearInput()
        {
            SetSMoneyPrice(string.Empty);
            SetSMoneyCount(string.Empty);
        }
    }
}
