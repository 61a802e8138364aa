/*
 * Level gift tab: a SortGiftLogic for gift type 2 whose conditions are player levels shown through
 * RoleDataLogic, with claim rights decided by GiftDataManager.
 */
using System;

using UnityEngine;

using World;
using Data;

using Game.UI;

namespace Game.GameLogic
{
    public class LevelGiftLogic : SortGiftLogic
    {
        private GiftBasePage _dailyPage;

        public LevelGiftLogic()
            : base(2)
        {

        }

        public void SetWelfarePage(GiftBasePage dailyPage)
        {
            SetGiftPage(dailyPage);
            _dailyPage = dailyPage;
        }

        protected override string GetGiftTitle()
        {
            return GlobalStringData.WELFARE_LEVEL_GIFT_TITLE;
        }

        protected override string GetConditionText(GiftTemplate giftInst)
        {
            // The condition is cast to UInt16 before it is turned into level text, so only its low
            // 16 bits are used.
            return string.Format(GlobalStringData.WELFARE_LEVEL, RoleDataLogic.GetLevelText((UInt16)giftInst.GetCondition));
        }

        public override bool HasGainPrivilege(UInt32 condition)
        {
            return WorldSingleton<GiftDataManager>.Instance().CanGainLevelGift(condition);
        }
    }
}
