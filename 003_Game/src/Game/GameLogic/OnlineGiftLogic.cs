/*
 * Online-time gift tab: a SortGiftLogic for gift type 1 whose claim rights come from
 * GiftDataManager.
 */
using System;

using UnityEngine;

using World;
using Data;

using Game.UI;

namespace Game.GameLogic
{
    public class OnlineGiftLogic : SortGiftLogic
    {
        /// <summary>
        /// Public field kept alongside the base class's own page reference, which SetGiftPage sets.
        /// </summary>
        public GiftBasePage _onlineGiftPage;

        public OnlineGiftLogic()
            : base(1)
        {

        }

        public void SetWelfarePage(GiftBasePage onlineGiftPage)
        {
            SetGiftPage(onlineGiftPage);
            _onlineGiftPage = onlineGiftPage;
        }

        protected override string GetGiftTitle()
        {
            return GlobalStringData.WELFARE_ONLINE_GIFT_TIME;
        }

        protected override string GetConditionText(GiftTemplate giftInst)
        {
            // The condition is divided by 60 with integer division before display, so 1800 shows
            // as 30 and 90 shows as 1.
            return string.Format(GlobalStringData.WELFARE_ONLINE, (giftInst.GetCondition / 60));
        }

        public override bool HasGainPrivilege(UInt32 condition)
        {
            return WorldSingleton<GiftDataManager>.Instance().CanGainOnlineGift(condition);
        }
    }
}
