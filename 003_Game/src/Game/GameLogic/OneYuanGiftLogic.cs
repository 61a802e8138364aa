/*
 * Welfare tab for the one-yuan pay gift. On entry it shows the remaining purchase count and the
 * pay description, both only while the page is visible, and it fills the gift items. OnTriggerPay
 * can check the remaining count and the pay cooldown before purchasing, then starts a cooldown.
 * The remaining count and the status both come from role limit 206.
 */
using System;

using UnityEngine;

using World;
using Data;

using Game.UI;

namespace Game.GameLogic
{
    public class OneYuanGiftLogic : WelfareBaseCore
    {
        private static OneYuanGiftLogic _instance;

        private OneYuanGiftPage _oneYuanGiftPage;

        public OneYuanGiftLogic()
        {

        }

        /// <summary>
        /// Lazily creates its own object on the first call; objects made with the public
        /// constructor are not stored here.
        /// </summary>
        public static OneYuanGiftLogic Instance()
        {
            return _instance ?? (_instance = new OneYuanGiftLogic());
        }

        public void SetWelfarePage(OneYuanGiftPage oneYuanGiftPage)
        {
            _oneYuanGiftPage = oneYuanGiftPage;
        }

        public override void OnEnter()
        {
            UpdateOneYuanGift();
        }

        public override bool IsCurLogic()
        {
            return _oneYuanGiftPage != null && _oneYuanGiftPage.IsShow();
        }

        private void UpdateOneYuanGift()
        {
            UpdateRemainCount();
            UpdatePayDesc();
            UpdateOneYuanGiftItems();
        }

        private void UpdateOneYuanGiftItems()
        {
            if (_oneYuanGiftPage != null)
            {
                GiftLogic.GetItemGiftContent(GlobalValueData.ONE_YUAN_GIFT, _oneYuanGiftPage);
            }
        }

        private int GetRemainGiftCount()
        {
            return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitRemainCount(206);
        }

        public override void OnTriggerPay()
        {
            UInt16 payID = PayData.Instance().GetOneYuanGift();
            // The remaining-count and cooldown checks, with their messages 9701 and 9703, run only
            // when client pre-checks are enabled; otherwise the purchase goes straight through.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (GetRemainGiftCount() <= 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(9701, null, null, null);
                    return;
                }

                if (WorldSingleton<PayDataManager>.Instance().IsInPayCD(payID))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(9703, null, null, null);
                    return;
                }
            }

            PayLogic.Instance().Purchase(payID);
            // The cooldown of 60 is added right after the purchase call whatever its outcome, so
            // with pre-checks on, a repeated tap inside that window is refused with 9703.
            WorldSingleton<PayDataManager>.Instance().AddPayCD(payID, 60f); 
        }

        private void UpdatePayDesc()
        {
            if (!IsCurLogic())
            {
                return;
            }

            UInt16 payID = PayData.Instance().GetOneYuanGift();
            PayTemplate payInst = PayData.Instance().GetPayInstByID(payID);
            if (payInst == null)
            {
                return;
            }

            _oneYuanGiftPage.SetDesc(payInst.FirstDisc);
        }

        public void UpdateRemainCount()
        {
            if (!IsCurLogic())
            {
                return;
            }

            string remainCount = string.Format(GlobalStringData.ONE_YUAN_REMAIN_COUNT, GetRemainGiftCount());
            _oneYuanGiftPage.SetRemainCount(remainCount);
        }

        private bool HasGainOneYuanGift()
        {
            return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(206) > 0;
        }

        public override UInt16 GetStatus()
        {
            // Status is 1 while at least one purchase remains, and 2 once the count is zero or
            // below.
            return GetRemainGiftCount() > 0 ? (UInt16)1 : (UInt16)2;
        }
    }
}
