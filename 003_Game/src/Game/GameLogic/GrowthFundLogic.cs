/*
 * Drives the growth fund tab of the welfare panel: a one-time purchase that, once owned, makes
 * level-gated gifts claimable. Ownership is read from the main player's CanGetGrowthFund flag,
 * which this class treats as the bought state for the pay button, the tab status and the purchase
 * pre-check alike. Entering the tab refreshes the pay button and the gained-versus-total reward
 * summary; both refreshes do nothing unless this tab is the current welfare logic. Buying goes
 * through PayLogic, and a pay cooldown is registered for the purchase id.
 */
using System.Collections.Generic;

using Module;
using Engine;
using Engine.Utility;

using VFS;

using Game.UI;

using TELNERIO.Proto;
using Data;

namespace Game.GameLogic
{
    class GrowthFundLogic : SortGiftLogic
    {
        private static GrowthFundLogic _Instance = null;

        /// <summary>
        /// Value slots of a fund gift: the region reward in the first, the trigger reward in the second.
        /// </summary>
        private static class GiftType
        {
            public const uint GIFT_GROUP_INDEX_REGION = 0;
            public const uint GIFT_GROUP_INDEX_TRIGGER = 1;
        }

        public GrowthFundLogic() : base(15)
        {
        }

        public static GrowthFundLogic Instance()
        {
            if(_Instance == null)
            {
                _Instance = new GrowthFundLogic();
            }
            return _Instance;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            UpdatePayButton();
            UpdateGainStatus();
        }

        public void UpdatePayButton()
        {
            if(IsCurLogic() == false)
            {
                return;
            }
            // The pay button is visible only while the fund is not owned.
            _giftPage.ShowPayButton(World.AoI.MainPlayer.Instance().CanGetGrowthFund() == false);
        }

        public void UpdateGainStatus()
        {
            if(IsCurLogic() == false)
            {
                return;
            }
            int superCount = 0;
            int superGainCount = 0;
            GiftGroup detail = GetGiftGroup();
            if(detail == null)
            {
                return;
            }
            List<GiftTemplate> groupData = detail.GetGiftTemplateList();
            // Sums each gift's reward value for the player's job, reading the region slot and
            // falling back to the trigger slot when the region slot is zero; gifts with no
            // template for the job are skipped. Example: values 100, 200, and a zero region with a
            // trigger of 50 give superCount 350, and if only the first gift is gained
            // superGainCount is 100.
            foreach(GiftTemplate template in groupData)
            {
                ItemGiftTemplate super = ItemGiftTemplateData.Instance().GetItemGiftTemplate(template.GiftID, World.AoI.MainPlayer.Instance().GetJob());
                if(super == null)
                {
                    continue;
                }
                int regionValue = super.GetGiftValue((uint)GiftType.GIFT_GROUP_INDEX_REGION);
                if(regionValue == 0)
                {
                    regionValue = super.GetGiftValue((uint)GiftType.GIFT_GROUP_INDEX_TRIGGER);
                }
                superCount += regionValue;
                if(HasGainGift(template.GetCondition))
                {
                    superGainCount += regionValue;
                }
            }
            string doneText = string.Format(GlobalStringData.GROWTH_FUND_GAIN, superGainCount, superCount);
            _giftPage.SetGiftStatus(doneText);
        }

        //============= override =================
        protected override string GetGiftTitle()
        {
            return GlobalStringData.GROWTH_FUND_TITLE;
        }

        protected override string GetConditionText(GiftTemplate template)
        {
            return string.Format(GlobalStringData.GROWTH_FUND_CONDITION, template.GetCondition);
        }

        public override bool HasGainPrivilege(uint conditionRule)
        {
            // Returns false for an invalid main player before reading ownership; otherwise the
            // fund must be owned and GiftDataManager must report the level condition met.
            if(World.AoI.MainPlayer.isValid == false)
            {
                return false;
            }
            return World.AoI.MainPlayer.Instance().CanGetGrowthFund() && World.WorldSingleton<World.GiftDataManager>.Instance().CanGainLevelGift(conditionRule);
        }

        public override void OnTriggerPay()
        {
            ushort purchaseId = PayData.Instance().GetGrowthFund();
            // With client pre-check on, a purchase still in its pay cooldown shows a notice and an
            // already-owned fund logs an error; with it off, both checks are skipped and the
            // purchase is sent directly.
            if(DebugLogic.Instance().GetClientPreCheck())
            {
                if(World.WorldSingleton<World.PayDataManager>.Instance().IsInPayCD(purchaseId))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.PAY_CD);
                    return;
                }

                if(World.AoI.MainPlayer.Instance().CanGetGrowthFund())
                {
                    Log.Error("GrowthFundLogic.OnTriggerPay already buy");
                    return;
                }
            }
            PayLogic.Instance().Purchase(purchaseId);
            // The cooldown is added right after the request, so a repeat tap within it is stopped
            // by the pre-check above.
            World.WorldSingleton<World.PayDataManager>.Instance().AddPayCD(purchaseId, 60);
        }

        public override ushort GetStatus()
        {
            if(World.AoI.MainPlayer.Instance().CanGetGrowthFund())
            {
                return WelfareBaseCore.STATUS_HAS_BUY;
            }
            return WelfareBaseCore.STATUS_SUPER;
        }
    }
}
