/*
 * Builds the reward rows shown on the generic activity page, one row per condition of the
 * currently selected activity. UpdateRewardContent clears the page and adds a row for each
 * condition, while OnConditionChange and UpdateOneGift rebuild a single existing row in place.
 * Each row is filled in UpdateOneConditionContent from the activity instance, the condition and
 * the condition's dynamic gift. If that gift is not cached yet, the row is skipped and the gift
 * details are requested from the server. The page object must first be bound through
 * SetWebActivityInfoPage, and until then every refresh returns without doing anything.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine.Utility;
using Engine;
using Engine.Unity;
using Game.UI;
using World;
using Module;
using Data;
using World.Item;

namespace Game.GameLogic
{
    /// <summary>
    /// web活动逻辑具体处理类，从这里可以直接获得活动相关内容
    /// </summary>
    public class WebActivityInfoLogic : WebActivityCoreBase { 
        #region 常量定义 

        const int CONDITION_TYPE_SINGLE_VALUE = 0;// 单数据值
        const int CONDITION_TYPE_STREE_VALUE = 1; // 三数据值
        const int CONDITION_TYPE_DOUBLE_VALUE = 2; // 双数据值
        const int CONDITION_TYPE_FOUR_VALUE = 3; // 四数据值
        const int REWARD_TYPE_DAY_COUNT = 1; // 天数领取
        const int REWARD_TYPE_MONEY_COUNT = 2; // 累计充值领取
        const int REWARD_TYPE_DAILY_MONEY_COUNT = 3; // 每日领取
        const int ride_repeat_time_param_index = 10; //坐骑活动重复次数参数下标

        /// <summary>
        /// Set only through SetWebActivityInfoPage and stays null until then, so every refresh
        /// below checks it first.
        /// </summary>
        WebActivityInfoPage _webActivityInfoPage = null; // 活动界面基础显示类

        #endregion

        #region 初始化

        public WebActivityInfoLogic()
            : base()
        {
        }

        /// <summary>
        /// The page is given to the base class and also kept here typed, so this class can call the
        /// info-page methods that add and update gift rows.
        /// </summary>
        public void SetWebActivityInfoPage(WebActivityInfoPage p)
        {
            SetActivityBasePage(p);
            _webActivityInfoPage = p;
        }
        #endregion

        #region 响应函数

        /// <summary>
        /// 更新列表信息
        /// </summary>
        public override void UpdateRewardContent()
        {
            // Without a bound page there is nothing to draw, so the refresh is skipped silently
            // rather than logged.
            if (_webActivityInfoPage == null)
            {
                return;
            }
            WebActivityInst inst = GetCurActivityInst();
            if (inst == null)
            {
                Log.Error("WebActivityInfoLogic.UpdateRewardContent no reward");
                return;
            }
            List<WebActivityCondition> conditionList = inst.condition_list;
            // Rows are rebuilt from scratch, so a condition whose gift is not cached is left out
            // until a later full refresh adds it again.
            _webActivityInfoPage.RemoveAllGiftItem();
            foreach (WebActivityCondition condition in conditionList)
            {
                UpdateOneConditionContent(inst, condition, false);
            }
        }

        /// <summary>
        /// Only reacts when the condition belongs to the activity this page is showing, and then
        /// rebuilds just that one row in place.
        /// </summary>
        public override void OnConditionChange(WebActivityCondition condition)
        {
            if (_curWebActivityID == condition.sequenceID)
            {
                // The instance is checked for null here, since UpdateOneConditionContent reads
                // it once the gift is known.
                WebActivityInst inst = WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(condition.sequenceID);
                if (inst == null)
                {
                    return;
                }
                UpdateOneConditionContent(inst, condition, true);
            }
        }
        /// <summary>
        /// 更新单个条件label
        /// </summary>
        /// <param name="condition"></param>
        void UpdateOneConditionContent(WebActivityInst inst, WebActivityCondition condition, bool isUpdate)
        {
            if (condition == null) 
            {
                return;
            }
            WebActivityInfoItemData itemData = null;
            // The false argument asks for a cache lookup only; a miss returns null instead of
            // creating the gift.
            DynamicGiftInst dynamicGift = DynamicGiftManager.Instance().GetGiftInst(condition.giftID, false);
            if (dynamicGift == null) 
            {
                // Asks the server for the gift details and gives up on this row for now;
                // WebActivityLogic.OnDynamicGiftAdd later calls UpdateRewardContent while the
                // dialog is shown, and that call draws the row.
                WebActivityLogic.Instance().RequestDynamicGiftDetail(condition.giftID);
                return;
            }
            string giftName = string.Empty;
            // Row data comes from a shared pool, and every field the page reads is set below
            // before the item is handed over.
            itemData = Engine.Pool.SimplePool<WebActivityInfoItemData>.FromPool();
            itemData.conditionIndex = condition.conditionIndex;
            itemData.condition = GetCondition(inst, condition);
            itemData.progress = GetProgressText(inst, condition);
            itemData.payButtonText = GetPayButtonText(inst);
            UpdateGiftIcon(dynamicGift, itemData);
            // Computed once and used both for the button caption and for the stored flag, so the
            // two always agree.
            bool hasGainMaxReward = inst.HasGainMaxRewardCount(condition);
            itemData.buttonTitle = GetGainButtonText(hasGainMaxReward);
            itemData.hasGainMaxReward = hasGainMaxReward;
            itemData.canGainGift = condition.CanGainReward(true);
            itemData.canGainGiftCount = GetCanGainReward(inst, condition);
            // When isUpdate is true the page replaces the row that already exists for this
            // condition; when it is false a new row is appended, which UpdateRewardContent relies
            // on after RemoveAllGiftItem.
            if (isUpdate)
            {
                _webActivityInfoPage.UpdateGiftItem(itemData);
            }
            else
            {
                _webActivityInfoPage.AddGiftItem(itemData);
            }
        }

        /// <summary>
        /// 获取可领取次数
        /// </summary>
        /// <param name="inst"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        string GetCanGainReward(WebActivityInst inst, WebActivityCondition condition)
        {
            // Only system activities and single-pay activities show a claimable count; every other
            // kind gets an empty label.
            if (!inst.IsSystemActivity() && !inst.IsSinglePay())
            {
                return string.Empty;
            }
            // Example: 5 rewards are earned but the activity caps rewards at 3, so the total
            // becomes 3; with 1 already gained the label shows 2. If the gained count is equal to
            // or higher than the total, the label is empty instead.
            int totalreward_count = condition.GetTotalRewardCount(!inst.IsPayDayCount());
            if (inst.HasLimitRewardCount() && totalreward_count > inst.GetMaxRewardCount())
            {
                totalreward_count = inst.GetMaxRewardCount();
            }
            if (totalreward_count <= condition.gainGiftCount)
            {
                return string.Empty;
            }
            return string.Format(GlobalStringData.CAN_GAIN_GIFT_COUNT, totalreward_count - condition.gainGiftCount);
        }
        /// <summary>
        /// 获取condition格式化文字
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        string GetCondition(WebActivityInst inst, WebActivityCondition condition)
        {
            // This is the default template, used by the daily-pay branch and the final branch;
            // both system-activity branches replace it with a template indexed by condition type.
            string text = GetConditionTextFormat(inst.activity_type, inst.is_daily_reset);
            string conditionValueText = string.Empty;
            // Daily-pay conditions fill two slots: conditionParam1 as the number of purchases and
            // the target count as the second value.
            if (inst.IsPayDayCount())// 如果是每日充值
            {
                SystemInfoArgs args = new SystemInfoArgs(2);
                args.SetValue(0, condition.conditionParam1); // 购买份数
                args.SetValue(1, condition.GetTargetCount(true));
                conditionValueText = textParser.ParseText(text, args);
            }
            else if (inst.IsSystemActivity())
            {
                // Gem-compose conditions put the gem colour name in the first slot; if the gem
                // type has no mapping, GetGemTypeText returns null and logs an error.
                if (condition.IsGemCompose())
                {
                    SystemInfoArgs args = new SystemInfoArgs(2);
                    args.SetValue(0, GetGemTypeText(condition.GetGemType()));
                    args.SetValue(1, condition.GetTargetCount(true));
                    text = GlobalStringData.SYSTEM_ACTIVITY_TYPE[condition.conditionType];
                    conditionValueText = textParser.ParseText(text, args);
                }
                else
                {
                    SystemInfoArgs args = new SystemInfoArgs(1);
                    args.SetValue(0, condition.GetTargetCount(true));
                    text = GlobalStringData.SYSTEM_ACTIVITY_TYPE[condition.conditionType];
                    conditionValueText = textParser.ParseText(text, args);
                }
            }
            else
            {
                // Every other activity type fills a single slot with the condition's target count.
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, condition.GetTargetCount(true));
                conditionValueText = textParser.ParseText(text, args);
            }
            return conditionValueText;
        }
        /// <summary>
        /// A max of 0 means there is no cap, so it is never reported as reached. Example: max 3
        /// with total 3 returns true, and max 0 with total 9 returns false.
        /// </summary>
        bool CheckShowMaxReward(int maxCount, int totalCount)
        {
            if (maxCount == 0)
                return false;
            return totalCount >= maxCount;
        }
        bool IsSystemActivityType(int conditionType)
        {
            return conditionType == 7;
        }
        /// <summary>
        /// Type 6 formats both condition params, type 7 goes through GetGuildLevelText, and every
        /// other type formats only conditionParam2.
        /// </summary>
        string GetSysActivityConditionText(int conditionType, string bodyStr, WebActivityCondition condition)
        {
            switch (conditionType)
            {
                case 6:
                    return string.Format(bodyStr, condition.conditionParam1, condition.conditionParam2);
                case 7:
                    return GetGuildLevelText(condition.conditionType, condition.conditionParam2, condition.conditionParam1);
                default:
                    return string.Format(bodyStr, condition.conditionParam2);
            }
        }
        /// <summary>
        /// Condition type 22 turns param2 into level text, type 14 shows the gem colour taken from
        /// param1 together with param2, and any other type formats param2 alone.
        /// </summary>
        string GetGuildLevelText(uint condition_type, int param2, int param1)
        {
            if (condition_type == 22)//公会等级
            {
                return string.Format(GlobalStringData.SYSTEM_ACTIVITY_TYPE[condition_type], RoleDataLogic.GetLevelText((ushort)param2));
            }
            else if(condition_type == 14)  //红宝石等级
            {
                return string.Format(GlobalStringData.SYSTEM_ACTIVITY_TYPE[condition_type], GetGemTypeText(param1), param2);
            }
            return string.Format(GlobalStringData.SYSTEM_ACTIVITY_TYPE[condition_type], param2);   
        }
        /// <summary>
        /// Maps gem type codes 1, 2, 3 and 10 to the four entries of GEM_TYPE in that order. Any
        /// other code logs an error and returns null.
        /// </summary>
        string GetGemTypeText(int gemType)
        {
            switch (gemType)
            {
                case 1: //红
                    return GlobalStringData.GEM_TYPE[0];
                case 2://绿
                    return GlobalStringData.GEM_TYPE[1];
                case 3://蓝
                    return GlobalStringData.GEM_TYPE[2];
                case 10://黄
                    return GlobalStringData.GEM_TYPE[3];
            }
            Log.Error("WebActivityInfoLogic.GetGemTypeText can not find gentype" + gemType);
            return null;
        }
        /// <summary>
        /// 是否可以领取礼包
        /// </summary>
        /// <param name="activity_type"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
            bool CanGainGift(int activity_type, WebActivityCondition condition)
        {
            if (condition == null) 
            {
                return false;
            }
            // The number of completed rounds is completeValue divided by the round size. Type 6
            // uses conditionParam1 as that size, while types 1, 2, 4 and 7 use conditionParam2.
            // Example: 250 / 100 = 2 rounds with 1 already gained returns true. Any other type
            // logs an error and returns false.
            switch (activity_type)
            {
                case 6:
                {
                    int error_count = condition.completeValue / condition.conditionParam1;
                    return error_count - condition.gainGiftCount > 0;
                }
                case 1:
                case 2:
                case 4:
                case 7:
                {
                    int error_count = condition.completeValue / condition.conditionParam2;
                    return error_count - condition.gainGiftCount > 0;
                }
            }
            Log.Error("WebActivityInfoLogic.CanGainGift can not find type" + activity_type);
            return false;
        }
        /// <summary>
        /// Builds the progress text made of a current value and a target. For types 1, 2 and 7 the
        /// current value is the remainder within the current round, or the full target once a max
        /// has been reached. Example: completeValue 250 with conditionParam2 100 gives 50 against
        /// 100.
        /// </summary>
        string GetGift(int activity_type, WebActivityCondition condition,bool hasGainMaxReward,bool hasGainMaxLimitReward)
        {
            if (condition == null)
            {
                return null;
            }
            int value = condition.completeValue;
            switch (activity_type)
            {
                case 4:
                    return string.Empty;
                case 1:
                case 2:
                case 7:
                    // Condition types 12 to 22 show no progress text at all.
                    if (condition.conditionType > 11 && condition.conditionType <= 22)
                    {
                        return string.Empty;
                    }
                    if (hasGainMaxReward || hasGainMaxLimitReward)
                    {
                        value = condition.conditionParam2;
                    }
                    else
                    {
                        value = value % condition.conditionParam2;
                    }
                    return string.Format(GlobalStringData.TWO_VALUE_FORMAT, value, condition.conditionParam2);
                case 6://vip
                    if (hasGainMaxReward)
                    {
                        value = condition.conditionParam1;
                    }
                    else
                    {
                        value = value %condition.conditionParam1;
                    }
                    return string.Format(GlobalStringData.TWO_VALUE_FORMAT, condition.completeValue, condition.conditionParam1);
            }
            Log.Error("WebActivityInfoLogic.CanGainGift can not find type" + activity_type);
            return null;
        }
        /// <summary>
        /// 更新单个礼包
        /// </summary>
        /// <param name="condition"></param>
        public void UpdateOneGift(WebActivityCondition condition)
        {
            // Looks the instance up again by the condition's own sequenceID, so this works no
            // matter which activity the page is currently showing.
            WebActivityInst inst = WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(condition.sequenceID);
            if (inst == null)
            {
                return;
            }
            UpdateOneConditionContent(inst, condition, true);
        }
        /// <summary>
        /// Daily-reset conditions read from the daily string table, shifted down by one index;
        /// every other case indexes the non-daily table directly by condition type.
        /// </summary>
        string GetConditionBodyStr(ushort condition_type, bool is_daily_reset)
        {
            if (is_daily_reset)
            {
                if (condition_type == 1 || condition_type == 1)
                {
                    return GlobalStringData.DAILY_WEBACTIVITY_CONDITION[condition_type - 1];
                }
            }
            return GlobalStringData.NOT_DAILY_WEBACTIVITY_CONDITION[condition_type];
        }
        /// <summary>
        /// Fills the row's reward slots in order from the gift's detail list, and a skipped entry
        /// does not use up a slot.
        /// </summary>
        void UpdateGiftIcon(DynamicGiftInst gift, WebActivityInfoItemData info)
        {
            List<DynamicGiftDetail> rewardItemList = gift.refGiftDetail;
            int index = 0;
            foreach (DynamicGiftDetail giftDetail in rewardItemList) 
            {
                // Entries with a zero value or a zero type are treated as empty and produce no
                // slot.
                if (giftDetail.giftValue == 0 || giftDetail.giftType == 0) 
                {
                    continue;
                }
                string giftName = string.Empty;
                string countText = giftName;
                string iconName = giftName;
                string qulity = giftName;
                string qulityFX = giftName;
                uint itemTemplateID = 0;
                countText = string.Format("{0}", giftDetail.giftValue);
                UIAtlas curAtlas = UIAssets.GetItemAtlas();
                switch (giftDetail.giftType)
                {
                    // Gift types 3 and 6 hold an item template ID directly. Every other type is
                    // first mapped to an item through RewardItemHelper.
                    case 3:
                    case 6:
                    {
                        ItemTemplate item = ItemTemplateData.Instance().GetItemTemplate(giftDetail.giftID, true);
                        if (item == null)
                        {
                            continue;
                        }
                        curAtlas = UIAssets.GetItemAtlas(item);
                        iconName = item.Icon;
                        qulity = GlobalStringData.ITEM_QUALITY_SPRITE[(int)item.Quality];
                        qulityFX = GlobalStringData.ITEM_QUALITY_FX[(int)item.Quality];
                        itemTemplateID = giftDetail.giftID;
                        break;
                    }
                    // This path sets no quality effect, so qualityFX stays an empty string for
                    // these rewards.
                    default:
                    {
                        uint rewardItemID = RewardItemHelper.GetGiftItemID(giftDetail.giftType);
                        ItemTemplate item = ItemTemplateData.Instance().GetItemTemplate(rewardItemID, true);
                        if (item == null)
                        {
                            continue;
                        }
                        curAtlas = UIAssets.GetItemAtlas(item);
                        iconName = item.Icon;
                        qulity = GlobalStringData.ITEM_QUALITY_SPRITE[(int)item.Quality];
                        itemTemplateID = rewardItemID;
                        break;
                    }
                }
                // Rewards beyond the row's fixed slot count are dropped, but the loop keeps
                // running over the remaining entries.
                if (index >= info.allRewardItemInfo.Length) 
                {
                    continue;
                }
                WebActivityInfoItemData.RewardItemInfo rewardInfo = info.allRewardItemInfo[index];
                rewardInfo.count = countText;
                rewardInfo.icon = iconName;
                rewardInfo.itemTemplateID = itemTemplateID;
                rewardInfo.quality = qulity;
                rewardInfo.qualityFX = qulityFX;
                rewardInfo.atlas = curAtlas;
                ++index;
            }
        }
        #endregion
        #region 内部函数

        /// <summary>
        /// Picks the completed caption when the maximum has been reached and the normal caption
        /// otherwise.
        /// </summary>
        string GetTitleText(bool isHasCompleteMax)
        {
            string title;
            if (isHasCompleteMax)
            {
                title = GlobalStringData.VIP_GAIN_GIFT_COMPLETE;
            }
            else
            {
                title = GlobalStringData.VIP_GAIN_GIFT;
            }
            return title;
        }
         /// <summary>
        /// 活动删除时候的处理
        /// </summary>
        /// <param name="webActivityId"></param>
        public void OnActivityRemove(uint webActivityId)
        {
            // Clears the page only when the removed activity is the one currently shown; removing
            // any other activity leaves the page as it is.
            if (_curWebActivityID == webActivityId)
            {
                if (_webActivityInfoPage != null)
                {
                    _webActivityInfoPage.Clear();
                }
            }
        }
        #endregion
    }
}
