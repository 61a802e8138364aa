/*
 * Base for web activity pages: holds the shown activity ID and an optional base page for the
 * shared header fields, and gives subclasses text helpers. SetCurActivityID stores the ID and
 * calls UpdateActivityInfo. UpdateActivityInfo loads the activity from WebActivityManager, fills
 * the title, type text and start–end time, then hands over to the subclass's UpdateRewardContent.
 * OnLeave resets the ID to 0 through Clear.
 */
using Game.UI;
using World;
using Data;

namespace Game.GameLogic
{
    public abstract class WebActivityCoreBase
    {
        /// <summary>
        /// Optional; UpdateActivityBaseInfo does nothing while it is unset.
        /// </summary>
        private WebActivityBasePage _activityBasePage;
        /// <summary>
        /// Set to 0 by Clear; subclasses read it to fetch the activity and to match condition
        /// changes.
        /// </summary>
        protected uint _curWebActivityID;
        protected static TextParser textParser = new TextParser();
        public abstract void UpdateRewardContent();
        public abstract void OnConditionChange(WebActivityCondition condition);
        protected WebActivityCoreBase()
        {

        }

        public void SetActivityBasePage(WebActivityBasePage page)
        {
            _activityBasePage = page;
        }

        #region PageManager的接口重写
        public virtual void OnLeave()
        {
            Clear();
        }

        public virtual void OnEnter()
        {
        }
        #endregion

        #region 处理活动基本信息
        public virtual void Clear()
        {
            _curWebActivityID = 0;
        }

        protected void UpdateActivityBaseInfo(WebActivityInst inst)
        {
            if (_activityBasePage == null)
            {
                return;
            }
            _activityBasePage.SetActivityTitle(inst.name);
            string subTitle = WebActivityManager.Instance().GetWebActivityTypeText(inst);
            _activityBasePage.SetActivityInfo(subTitle);
            // Start and finish times are each formatted with WEBACTIVITY_TIME, then joined into
            // WEBACTIVITY_LAST_TIME as a range.
            string timeValue = ServerTime.Instance().FormatTime(GlobalStringData.WEBACTIVITY_TIME, (int)inst.start_time);
            string endValue = ServerTime.Instance().FormatTime(GlobalStringData.WEBACTIVITY_TIME, (int)inst.finish_time);
            subTitle = string.Format(GlobalStringData.WEBACTIVITY_LAST_TIME, timeValue, endValue);
            _activityBasePage.SetActivityTime(subTitle);
        }

        public void SetCurActivityID(uint id)
        {
            _curWebActivityID = id;
            UpdateActivityInfo();
        }

        /// <summary>
        /// If the activity is not found, returns without touching the page; otherwise fills the
        /// header first, then the reward content.
        /// </summary>
        public virtual void UpdateActivityInfo()
        {
            WebActivityInst inst = WebActivityManager.Instance().GetWebActivityInst(_curWebActivityID);
            if(inst == null)
            {
                return;
            }
            UpdateActivityBaseInfo(inst);
            UpdateRewardContent();
        }
        #endregion

        protected virtual WebActivityInst GetCurActivityInst()
        {
            return WebActivityManager.Instance().GetWebActivityInst(_curWebActivityID);
        }

        /// <summary>
        /// conditionType is used directly as an index, into the daily table or the non-daily table.
        /// </summary>
        protected string GetConditionTextFormat(ushort conditionType, bool isDaily)
        {
            if (isDaily)
            {
                return GlobalStringData.DAILY_WEBACTIVITY_CONDITION[conditionType];
            }
            return GlobalStringData.NOT_DAILY_WEBACTIVITY_CONDITION[conditionType];
        }

        /// <summary>
        /// System activities get the IMMEDIATELY caption; all others get the pay caption.
        /// </summary>
        protected string GetPayButtonText(WebActivityInst inst)
        {
            string strText;
            if (inst.IsSystemActivity())
            {
                strText = GlobalStringData.IMMEDIATELY;
            }
            else
            {
                strText = GlobalStringData.PAY_BUTTON_TEXT;
            }
            return strText;
        }

        protected string GetGainButtonText(bool isGainAll)
        {
            string strText;
            if (isGainAll)
            {
                strText = GlobalStringData.VIP_GAIN_GIFT_COMPLETE;
            }
            else
            {
                strText = GlobalStringData.VIP_GAIN_GIFT;
            }
            return strText;
        }

        /// <summary>
        /// Builds the value/target progress text for one condition. Returns null for a null
        /// condition, and an empty string for single-pay activities or conditions counted by target
        /// level.
        /// </summary>
        protected string GetProgressText(WebActivityInst inst, WebActivityCondition condition)
        {
            if(condition == null)
	        {
                return null;
	        }
            int value = condition.completeValue;
            ushort activityType = inst.activity_type;
            bool hadGainAll = inst.HasGainMaxRewardCount(condition);
            bool canGainGift = condition.CanGainReward(inst.UseParam2ForTargetCount());
            string progressValue = string.Empty;
            if (inst.IsSinglePay())
            {
                //这个是隐藏进度显示的
            }
            else
            {

                if(condition.IsCalByTargetLevel())
                {
                    progressValue = string.Empty;
                    return progressValue;
                }
                // A condition ready to claim, or one whose rewards are all taken, shows full as
                // target/target. Otherwise completeValue is reduced modulo the target, so 7
                // against a target of 3 shows 1/3. A target of 0 leaves the raw value.
                int oneCount = condition.GetTargetCount(inst.UseParam2ForTargetCount());
                if (hadGainAll || inst.CanGainReward(condition))
                {
                    value = oneCount;
                }
                else if (oneCount != 0)
                {
                    value %= oneCount;
                }
                progressValue = string.Format(GlobalStringData.TWO_VALUE_FORMAT, value,
                                                                    oneCount);
            }
            return progressValue;
        }
    }
}
