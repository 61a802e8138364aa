/*
 * Fills the repeated-pay activity page from the current web activity's first condition. In it,
 * conditionParam2 is the pay amount per reward step and completeValue the total paid.
 * UpdateRewardContent sets the condition text and gift content, asking the server for gift details
 * when they are not cached, then calls UpdatePayValue. UpdatePayValue derives reached, claimable
 * and remaining counts, and these drive the counters, progress bar and button states.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.UI;
using World;
using Data;

namespace Game.GameLogic
{
    public class RepetitionPayLogic : WebActivityCoreBase
    {
        public RepetitionPayLogic()
        {

        }

        /// <summary>
        /// Sets the activity ID without refreshing, unlike SetCurActivityID in the base, which also
        /// redraws.
        /// </summary>
        public void SetCurWebActivity(uint id)
        {
            _curWebActivityID = id;
        }

        private RepetitionPayPage _curPage;

        /// <summary>
        /// Registers the page twice: as the base page for title and time info, and as the typed
        /// page for the reward fields.
        /// </summary>
        public void SetCurPage(RepetitionPayPage page)
        {
            SetActivityBasePage(page);
            _curPage = page;
        }

        public override void UpdateRewardContent()
        {
            if (_curPage == null)
            {
                return;
            }
            WebActivityInst inst = GetCurActivityInst();
            if (inst == null)
            {
                Module.Log.Error("RepetitionPayLogic.UpdateRewardContent no reward");
                return;
            }
            List<WebActivityCondition> conditions = inst.condition_list;
            if (conditions == null || conditions.Count <= 0)
            {
                Module.Log.Error("RepetitionPayLogic.UpdateRewardContent no condition");
                return;
            }
            WebActivityCondition condition = conditions[0];
            if (condition == null)
            {
                Module.Log.Error("RepetitionPayLogic.UpdateRewardContent empty condition");
                return;
            }
            string text = string.Format(GlobalStringData.REPEAT_CONDITION_VALUE, condition.conditionParam2);
            _curPage.SetConditionValue(text);
            // Uses the cached dynamic gift when present; otherwise it asks the server for that
            // gift's details.
            DynamicGiftInst giftInst = DynamicGiftManager.Instance().GetGiftInst(condition.giftID);
            if (giftInst != null)
            {
                GiftLogic.GetDynamicGiftContent(giftInst, _curPage);
            }
            else
            {
                WebActivityLogic.Instance().RequestDynamicGiftDetail(condition.giftID);
            }

            UpdatePayValue();
        }

        public override void OnConditionChange(WebActivityCondition condition)
        {
            // Refreshes only when the changed condition belongs to the shown activity, by
            // comparing its sequenceID with the activity ID.
            if (_curWebActivityID == condition.sequenceID)
            {
                UpdateRewardContent();
            }
        }

        public void UpdatePayValue()
        {
            WebActivityInst activityInst = WebActivityManager.Instance().GetWebActivityInst(_curWebActivityID);
            if (activityInst == null)
            {
                return;
            }
            WebActivityCondition condition = activityInst.condition_list[0];
            if (condition == null)
            {
                return;
            }
            // countMax is subtracted from the reached step count to give the claimable count.
            int countMax = condition.gainGiftCount;
            int actCount = 0;
            // Example: completeValue 250 with conditionParam2 100 gives actCount 2.
            actCount = condition.completeValue / condition.conditionParam2;
            string valueText = string.Empty;
            // With a reward limit, reached steps are capped at get_reward_count and the limit text
            // is shown; without one the limit text stays empty.
            if(activityInst.HasLimitRewardCount())
            {
                if(actCount > activityInst.get_reward_count)
                {
                    actCount = activityInst.get_reward_count;
                }
                valueText = string.Format(GlobalStringData.LIMIT_COUNT, activityInst.get_reward_count);   
            }
            if (_curPage != null)
            {
                _curPage.SetLimitCount(valueText);
            }
            // Continuing the example with countMax 1, curCount is 1 and the claim controls are
            // shown. At 0 or below, curCount is clamped to 0 and the pay button is shown instead.
            int curCount = actCount - countMax;
            bool canGainGift = curCount > 0;
            if(!canGainGift)
            {
                curCount = 0;
            }
            if (_curPage != null)
            {
                valueText = string.Format("{0}", condition.completeValue);
                _curPage.SetTotalPayCount(valueText);
                valueText = string.Format("{0}", curCount);
                _curPage.SetGainGiftCount(valueText);
                _curPage.SetGainGiftVisible(canGainGift);
                _curPage.SetPayButtonVisible(!canGainGift);
                _curPage.SetQuickGainGiftBtnVisible(canGainGift);
                // remainCount is the limit minus countMax. When the activity is limited and
                // remainCount is 0 or less, the button reads HAS_COMPLETE and is disabled.
                int remainCount = activityInst.get_reward_count - countMax;
                if (activityInst.HasLimitRewardCount())
                {
                    valueText = remainCount > 0 ? GlobalStringData.PAY_BUTTON_TEXT : GlobalStringData.HAS_COMPLETE;
                }
                else
                {
                    valueText = GlobalStringData.PAY_BUTTON_TEXT;
                }
                _curPage.SetPayButtonText(valueText);
                if (remainCount <= 0 && activityInst.HasLimitRewardCount())
                {
                    _curPage.SetPayButtonEnabled(false);
                }
                else
                {
                    _curPage.SetPayButtonEnabled(true);
                }
                int remainValue = 0;
                float percent = 0f;
                // Progress shows the part of the current step already paid: 250 % 100 gives 50/100
                // and a bar at 0.5. Once a limited activity has reached its cap, the bar shows
                // full as conditionParam2/conditionParam2.
                if (activityInst.HasLimitRewardCount() && actCount >= activityInst.get_reward_count)
                {
                    remainValue = condition.conditionParam2;
                }
                else
                {
                    remainValue = (condition.completeValue % condition.conditionParam2);
                }
                valueText = string.Format(GlobalStringData.TWO_VALUE_FORMAT, remainValue,
                                                                        condition.conditionParam2);
                _curPage.SetProgressValue(valueText);
                percent = (float)remainValue / condition.conditionParam2;
                _curPage.SetProgressBar(percent);
            }
        }
    }
}
