/*
 * Welfare tab for redeeming an exchange code: it reads the code typed into its page and passes it
 * to WelfareLogic as a request, and on entry it resets the page title and clears the input.
 */
using UnityEngine;

using World;
using Data;

using Game.UI;

namespace Game.GameLogic
{
    public class ExchangeCodeLogic : WelfareBaseCore
    {
        private ExchangeGiftPage _exchangePage;

        public ExchangeCodeLogic()
        {

        }

        public void SetWelfarePage(ExchangeGiftPage exchangePage)
        {
            _exchangePage = exchangePage;
        }

        /// <summary>
        /// Needs SetWelfarePage first, because the page is used here without a null check; the text
        /// is forwarded as read, with no checks in this class.
        /// </summary>
        public void OnTriggerExchangeCode()
        {
            string codeMsg = _exchangePage.GetInputInfo();
            WelfareLogic.Instance().RequestExchangeCode(codeMsg);
        }

        public override void OnEnter()
        {
            UpdateWelfareTitle();
        }

        private void UpdateWelfareTitle()
        {
            if (_exchangePage != null)
            {
                _exchangePage.SetWelfareTitle(GlobalStringData.WELFARE_EXCHANGE_CODE_TITLE);
                _exchangePage.ClearInputInfo();
            }
        }
    }
}
