/*
 * Controller for the daily first-pay activity page, built on WebActivityCoreBase. It reads the
 * current activity's first condition, formats the reward percentage and the reward name into the
 * page text, and enables or disables the pay button depending on whether the maximum reward count
 * has been gained. A condition change on the current activity triggers a full refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using World;
using Module;
using Game.UI;
using TELNERIO.Proto;
using TELNERIO.Proto.S2C_WebActivity;
using TELNERIO.Common.WebActivityDef;
using PKit;
using Data;

namespace Game.GameLogic
{
    public class DailyFirstPayLogic : WebActivityCoreBase
    {
        DailyFirstPayPage _dailyPage;
        public DailyFirstPayLogic() : base()
        {
            
        }

        /// <summary>
        /// Stores the page both in the base class and locally; UpdateRewardContent writes to
        /// _dailyPage, so this must run first.
        /// </summary>
        public void SetCurPage(DailyFirstPayPage page)
        {
            SetActivityBasePage(page);
            _dailyPage = page;
        }

        public override void UpdateRewardContent()
        {
            WebActivityInst inst = GetCurActivityInst();
            if (inst == null)
            {
                Log.Error("DailyFirstPayLogic.UpdateRewardContent no activity");
                return;
            }
            List<WebActivityCondition> conditionList = inst.condition_list;
            if (conditionList == null || conditionList.Count <= 0)
            {
                Log.Error("RepetitionPayLogic.UpdateRewardContent no condition");
                return;
            }
            // Only the first condition of the activity is used.
            WebActivityCondition temCondition = conditionList[0];
            if (temCondition == null)
            {
                Log.Error("RepetitionPayLogic.UpdateRewardContent empty condition");
                return;
            }
            UpdatePayButton();
            // conditionParam2 is formatted as a percentage, and conditionParam1 indexes
            // DAILY_FIRST_PAY_REWARD, so it must be a valid index there.
            string pecent = string.Format(GlobalStringData.PERCENT_FORMAT, temCondition.conditionParam2);
            string rewardText = string.Format(GlobalStringData.DAILY_FIRST_PAY, pecent, GlobalStringData.DAILY_FIRST_PAY_REWARD[temCondition.conditionParam1]);
            _dailyPage.SetRewardInfo(rewardText);
        }

        public override void OnConditionChange(WebActivityCondition data)
        {
            // Changes belonging to other activities are ignored.
            if (_curWebActivityID == data.sequenceID)
            {
                UpdateRewardContent();
            }
        }

        public void UpdatePayButton()
        {
            // The activity is looked up in the manager by _curWebActivityID, not through
            // GetCurActivityInst.
            WebActivityInst inst = WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(_curWebActivityID);
            if (inst == null)
            {
                return;
            }
            bool isMaxGain = inst.HasGainMaxRewardCount(0);
            // Once the maximum has been gained, the button shows the completed text and is
            // disabled; otherwise it shows the pay text and stays enabled.
            string tipText = isMaxGain? GlobalStringData.HAS_COMPLETE : GlobalStringData.PAY_BUTTON_TEXT;

            if (_dailyPage != null)
            {
                _dailyPage.SetPayButtonText(tipText);
                _dailyPage.SetPayButtonEnable(!isMaxGain);
            }
        }
    }
}
