/*
 * Builds and drives the month, quarter and permanent card entries of a welfare page from the pay
 * table. UpdateAllItem walks PayData.allpayTable, and for each month-card template fills a pooled
 * item with icon, remaining-time text, button caption and claimed flag. Each of these comes from
 * the card's gift type, which gives its expiry time in GiftDataManager, and from its limit type,
 * which gives the role's remaining claim count in RoleLimitManager. OnTriggerButton either
 * requests the gift of an active card or starts a purchase. The red point and button status
 * summarise the same validity and claimed checks across all cards.
 */
using UnityEngine;
using Game.UI;
using TELNERIO.Proto;
using World;
using Data;

namespace Game.GameLogic
{
    public class MonthCardLogic : WelfareBaseCore
    {
        private static MonthCardLogic instance;
        /// <summary>
        /// Page set through SetCurPage; item rebuilds are skipped while it is null or not shown.
        /// </summary>
        private MonthCardPage page;
        public MonthCardLogic()
        {
        }

        /// <summary>
        /// Lazily creates the shared instance on first call and returns the same object afterwards.
        /// </summary>
        public static MonthCardLogic Instance()
        {
            if (instance == null)
            {
                instance = new MonthCardLogic();
            }
            return instance;
        }

        public void SetCurPage(MonthCardPage page)
        {
            this.page = page;
        }

        private bool IsCurPgaeShow()
        {
            return page != null && page.IsShow();
        }

        /// <summary>
        /// Clears the page and re-adds one item per month-card template in table order, skipping
        /// pay entries that are not cards. OnEnter calls it, so the list is refreshed each time the
        /// welfare entry is entered with the page shown.
        /// </summary>
        public void UpdateAllItem()
        {
            if(!IsCurPgaeShow())
            {
                return;
            }
            page.RemoveAllItem();
            foreach(PayTemplate temp in PayData.allpayTable)
            {
                if(temp == null)
                {
                    return;
                }
                if(!temp.IsMonthCard())
                {
                    continue;
                }
                AddMonthCard(temp);
            }
        }

        private void AddMonthCard(PayTemplate template, bool isAdd = true)
        {
            if(template == null)
            {
                return;
            }
            // Item data is taken from a shared pool instead of being allocated, then handed to the
            // page through AddMonthCardItem or UpdateMonthCardItem.
            MonthCardItemDate data = Engine.Pool.SimplePool<MonthCardItemDate>.FromPool();
            data.icon = GetIconByGoodsType(template.GoodsType);
            data.title = template.Name;
            data.typeID = template.GoodsID;
            // countOfDay is empty for an inactive card (see GetTimeText).
            data.countOfDay = GetTimeText(template.GoodsID);
            data.buttonTitle = GetTriggerButtonText(template.GoodsID, template.Price);
            // Claimed is only reported for an active card: an inactive card whose limit counter
            // reads zero still shows as unclaimed.
            data.isGainGift = IsMonthCardValid(template.GoodsID) && 
                              HasGainedGift(template.GoodsID);
            // isAdd false replaces an existing entry instead of appending; UpdateAllItem uses the
            // default true after clearing the page.
            if(isAdd)
            {
                page.AddMonthCardItem(data);
            }
            else
            {
                page.UpdateMonthCardItem(data);
            }
        }

        /// <summary>
        /// Maps each card type to an entry of PAY_ICON; unknown types fall back to the same entry
        /// as quarter cards.
        /// </summary>
        private string GetIconByGoodsType(ushort type)
        {
            switch(type)
            {
                case (ushort)PAY_COMMODITY_TYPE.MONTH_CARD:
                    return GlobalStringData.PAY_ICON[1];
                case (ushort)PAY_COMMODITY_TYPE.QUARTER_CARD:
                    return GlobalStringData.PAY_ICON[0];
                case (ushort)PAY_COMMODITY_TYPE.EVER_CARD:
                    return GlobalStringData.PAY_ICON[2];
                default:
                    return GlobalStringData.PAY_ICON[0];
            }
        }

        /// <summary>
        /// A card is active while the expiry time stored for its gift type still lies in the
        /// future, that is, while the remaining server time is above zero.
        /// </summary>
        private bool IsMonthCardValid(ushort goodsID)
        {
            uint giftID = GetGiftTypeByGoodsID(goodsID);
            int endTime = World.WorldSingleton<GiftDataManager>.Instance().
                GetMonthCardExpiredTime(giftID);

            return World.WorldSingleton<ServerTime>.Instance().GetRemainTime(endTime) > 0;
        }

        /// <summary>
        /// Treats the gift as claimed when the role's remaining count for the card's limit type is
        /// zero.
        /// </summary>
        private bool HasGainedGift(ushort goodsID)
        {
            int limitTypeID = GetLimitTypeIDByGoodsID(goodsID);
            return World.WorldSingleton<RoleLimitManager>.Instance().
                GetRoleLimitRemainCount((ushort)limitTypeID) == 0;
        }

        /// <summary>
        /// Each card type has its own limit counter; a missing template or another goods type gives
        /// 0.
        /// </summary>
        private int GetLimitTypeIDByGoodsID(ushort goodsID)
        {
            PayTemplate template = PayData.Instance().GetPayInstByID(goodsID);
            if(template == null)
            {
                return 0;
            }
            switch(template.GoodsType)
            {
                case (ushort)PAY_COMMODITY_TYPE.MONTH_CARD:
                    return (int)LimitStatus.Enum.GET_MONTH_CARD_GIFT;
                case (ushort)PAY_COMMODITY_TYPE.QUARTER_CARD:
                    return (int)LimitStatus.Enum.GET_QUARTER_CARD_GIFT;
                case (ushort)PAY_COMMODITY_TYPE.EVER_CARD:
                    return (int)LimitStatus.Enum.GET_EVER_CARD_GIFT;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Three outcomes: empty text for an inactive card, GIFT_EVER_GET for the permanent card,
        /// otherwise GIFT_REMAIN_TIME filled with the day count from GetMonth.
        /// </summary>
        private string GetTimeText(ushort goodsID)
        {
            if(!IsMonthCardValid(goodsID))
            {
                return string.Empty;
            }

            if(goodsID == PayData.Instance().GetEverCard())
            {
                return GlobalStringData.GIFT_EVER_GET;
            }
            int dayCount = GetMonth(goodsID);
            string ret = string.Format(GlobalStringData.GIFT_REMAIN_TIME, dayCount);
            return ret;
        }

        /// <summary>
        /// One button handler serves both claim and buy: an active card requests its gift by gift
        /// type, while any other card goes to purchase.
        /// </summary>
        public void OnTriggerButton(ushort goodsID)
        {
            if(IsMonthCardValid(goodsID))
            {
                ushort giftType = (ushort)GetGiftTypeByGoodsID(goodsID);
                RequestGetGift(giftType);
            }
            else
            {
                // With the client pre-check switch on, a goods ID still in its pay cooldown shows
                // a system message and sends nothing.
                if(DebugLogic.Instance().GetClientPreCheck() && World.WorldSingleton<PayDataManager>.Instance().IsInPayCD(goodsID))
	            {
	                SystemInfoManager.Instance().ShowSystemInfo(9703);
	                return;
	            }
                PayLogic.Instance().Purchase(goodsID);
                // The cooldown starts right after the purchase call, so with pre-check on a second
                // press within it is stopped by the check above.
                PayDataManager.Instance().AddPayCD(goodsID, 60.0f);
            }
        }

        /// <summary>
        /// Caption rule: active and claimed gives the complete text, active and unclaimed gives the
        /// claim text, and inactive gives the price formatted into PAY_TEXT.
        /// </summary>
        private string GetTriggerButtonText(ushort goodsID, ushort price)
        {
            if(IsMonthCardValid(goodsID))
            {
                if(HasGainedGift(goodsID))
                {
                    return GlobalStringData.VIP_GAIN_GIFT_COMPLETE;
                }
                return GlobalStringData.VIP_GAIN_GIFT;
            }
            return string.Format(GlobalStringData.PAY_TEXT, price);
        }

        private void RequestGetGift(ushort giftType)
        {
            WebActivityLogic.Instance().RequestMonthCardGift(giftType);
        }

        /// <summary>
        /// Returns whole days left, rounded up, minus one when the gift has been claimed. An expiry
        /// time of 0 returns 0 at once.
        /// </summary>
        private int GetMonth(uint goodsID)
        {
            int dayCount = 0;
            uint giftType = GetGiftTypeByGoodsID(goodsID);
            int endTime = World.WorldSingleton<GiftDataManager>.Instance().
                GetMonthCardExpiredTime(giftType);
            if(endTime == 0)
            {
                return 0;
            }
            endTime = World.WorldSingleton<ServerTime>.Instance().GetRemainTime(endTime);
            if(endTime > 0)
            {
                // Ceiling division: one second left gives 1 day, exactly one day gives 1, and one
                // day plus one second gives 2.
                dayCount = (endTime + GlobalValue.SECOND_PER_DAY - 1) / GlobalValue.SECOND_PER_DAY;
            }
            // Example: 2 days left with the gift claimed shows 1. If no time was left, dayCount
            // would drop to -1, and the clamp keeps it at 0.
            if(HasGainedGift((ushort)goodsID))
            {
                --dayCount;
                if(dayCount < 0)
                {
                    dayCount = 0;
                }
            }
            return dayCount;
        }

        /// <summary>
        /// Resolves goods to gift type through the pay template; an unknown goods ID returns 0
        /// without logging.
        /// </summary>
        public static uint GetGiftTypeByGoodsID(uint goodsID)
        {
			PayTemplate template = PayData.Instance().GetPayInstByID((ushort)goodsID);
			if(template == null)
			{
				return 0;
			}
            return GetGiftTypeByGoodsTemplate(template);
        }

        /// <summary>
        /// Fixed pairing of card type to gift type, used for expiry lookups and claim requests:
        /// month card to VIP_GIFT, quarter card to MONTH_GIFT, permanent card to WEEK_GIFT. Other
        /// goods types log an error and return 0.
        /// </summary>
        public static uint GetGiftTypeByGoodsTemplate(PayTemplate template)
        {
            switch(template.GoodsType)
            {
                case (ushort)PAY_COMMODITY_TYPE.MONTH_CARD:
                    return (uint)GIFT_TYPE.VIP_GIFT;
                case (ushort)PAY_COMMODITY_TYPE.QUARTER_CARD:
                    return (uint)GIFT_TYPE.MONTH_GIFT;
                case (ushort)PAY_COMMODITY_TYPE.EVER_CARD:
                    return (uint)GIFT_TYPE.WEEK_GIFT;
                default:
                    Module.Log.Error("MonthCardLogic.GetGiftIDByGoodsID no goods:" + template.GoodsID);
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Reverse of GetGiftTypeByGoodsTemplate over month-card templates: returns the first match
        /// in table order, or 0 when none matches.
        /// </summary>
        public static ushort GetGoodsIDByGiftType(ushort giftType)
        {
            foreach(PayTemplate temp in PayData.allpayTable)
            {
                if(!temp.IsMonthCard())
                {
                    continue;
                }
                if(GetGiftTypeByGoodsTemplate(temp) ==  giftType)
                {
                    return temp.GoodsID;
                }
            }
            return 0;
        }

        /// <summary>
        /// The red point is on if any card is active with its gift not yet claimed; the loop stops
        /// at the first such card.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            foreach (PayTemplate temp in PayData.allpayTable)
            {
                if(!temp.IsMonthCard())
                {
                    continue;
                }
                if (IsMonthCardValid(temp.GoodsID) && !HasGainedGift(temp.GoodsID))
                {
                    return true;
                }
            }
            return false;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            UpdateAllItem();
        }

        /// <summary>
        /// Returns false as soon as one month card is inactive, so true means every month card is
        /// active, or that the table has none.
        /// </summary>
        private bool IsHasGain()
        {
            foreach (PayTemplate temp in PayData.allpayTable)
            {
                if(!temp.IsMonthCard())
                {
                    continue;
                }
                if (!IsMonthCardValid(temp.GoodsID))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GAIN only when IsHasGain finds every card active; a single inactive card is enough for
        /// CHARGE.
        /// </summary>
        public override ushort GetStatus()
        {
            bool isAnyGain = IsHasGain();
            if(isAnyGain)
            {
                return (ushort)BUTTON_STATUS.GAIN;
            }
            else
            {
                return (ushort)BUTTON_STATUS.CHARGE;   
            }
        }
    }
}
