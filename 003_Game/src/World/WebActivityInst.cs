/*
 * Client-side state of one web-configured activity: its schedule, type, reward limit, a list of
 * pooled condition objects, and an open status worked out from server time. Assign with the
 * server's activity definition copies the fields, rebuilds the condition list from con_params and
 * recomputes the open status. Assign with the player's record then fills in progress values and
 * claimed counts by condition index. Changes reach the listener through the condition setters and
 * SetOpen, and only when a value changes. Instances are recycled through a static list, and Reset
 * returns every condition to the condition pool.
 */
using System.Collections.Generic;
using Data;
using TELNERIO.Common.OperatingActivitiesDef;
using Engine.Pool;

namespace World
{
    /// <summary>
    /// 网页配置活动
    /// </summary>
    public class WebActivityInst : OperatingActivityInst
    {
        public const int STATUS_NOT_OPEN = 0;
        public const int STATUS_OPEN = 1;
        public const int STATUS_CLOSE = 2;
        /// <summary>
        /// 关注的condtion
        /// </summary>
        public ushort condition;

        /// <summary>
        /// Stack of recycled instances shared by FromPool and ToPool; the last one added is handed
        /// out first.
        /// </summary>
        private static List<WebActivityInst> cache = new List<WebActivityInst>();
        private IWebActivityListener mListener;
        private List<WebActivityCondition> mConditons = new List<WebActivityCondition>();
        private int mOpenStatus;

        public WebActivityInst()
        {
        }

        public List<WebActivityCondition> condition_list
        {
            get
            {
                return mConditons;
            }
        }

        public void SetWebActivityListener(IWebActivityListener listener)
        {
            mListener = listener;
        }

        /// <summary>
        /// 是否是系统维护类型
        /// </summary>
        /// <returns></returns>
        public bool IsSystemActivity()
        {
            return activity_type == ActivityType.SYSTEM_ACTIVITY;
        }
        /// <summary>
        /// 是否是充值总额触发类型
        /// </summary>
        /// <returns></returns>
        public bool IsPayDayCount()
        {
            return activity_type == ActivityType.PAY_DAY_COUNT;
        }

        public bool IsSinglePay()
        {
            return activity_type == ActivityType.SINGLE_PAY_VALUE;
        }

        public bool CanGainReward(WebActivityCondition con)
        {
            return con.CanGainReward(UseParam2ForTargetCount());
        }
        

        /// <summary>
        /// 通用赋值
        /// </summary>
        /// <param name="inst"></param>
        public void Assign(OperatingActivityInst inst)
        {
            sequence_id = inst.sequence_id;
            name = inst.name;
            start_time = inst.start_time;
            finish_time = inst.finish_time;
            activity_type = inst.activity_type;
            con_params = inst.con_params;
            is_daily_reset = inst.is_daily_reset;
            // Goes through SetMaxRewardCount so the listener hears when the limit changes.
            SetMaxRewardCount(inst.get_reward_count);
            //中缓存条件的要求完成情况
            RefreshConditions();
            //刷新活动状态
            RefreshActivityStatus();
        }

        /// <summary>
        /// 玩家领取后刷新次数
        /// </summary>
        /// <param name="inst"></param>
        public void Assign(PlayerActivityInst inst)
        {
            sequence_id = inst.sequence_id;
            WebActivityCondition con;
            // For a watched condition type, progress comes from the shared
            // WebActivityConditionGroup instead. In that case the per-player values are skipped
            // and only claimed counts are taken from inst.
            if ( !WorldSingleton<WebActivityManager>.Instance().IsWatchedConditionType(condition))
            {
                for (int i = 0; i < inst.values.Count; i++)
                {
                    int val = inst.values[i];
                    con = GetCondition(i);
                    // Conditions are matched by position. The loop runs from 0 upward, so a
                    // condition created for a missing index is always appended at position i.
                    if (con == null)
                    {
                        con = SimplePool<WebActivityCondition>.FromPool();
                        con.sequenceID = sequence_id;
                        con.SetListener(mListener);
                        con.SetCompleteValue(val);
                        mConditons.Add(con);
                    }
                    else
                    {
                        con.SetCompleteValue(val);
                    }
                }
            }
            
            // Claimed counts follow the same index rule and create any condition the loop above
            // did not.
            for (int i = 0; i < inst.rewarded_count.Count; i++)
            {
                int count = (int)inst.rewarded_count[i];
                con = GetCondition(i);
                if (con == null)
                {
                    con = SimplePool<WebActivityCondition>.FromPool();
                    con.sequenceID = sequence_id;
                    con.SetListener(mListener);
                    con.SetGainGiftCount(count);
                    mConditons.Add(con);
                }
                else
                {
                    con.SetGainGiftCount(count);
                }
            }
        }

        private void SetMaxRewardCount(int count)
        {
            // No change means no notification.
            if(count == get_reward_count)
            {
                return;
            }
            get_reward_count = count;
            if(mListener != null)
            {
                mListener.OnGetRewardCountChange(get_reward_count);
            }
        }

        /// <summary>
        /// oper_count
        /// </summary>
        /// <returns></returns>
        public int GetMaxRewardCount()
        {
            return get_reward_count;
        }

        public bool IsOpen()
        {
            return mOpenStatus == STATUS_OPEN;
        }

        public void RefreshActivityStatus()
        {
            int stat = CalculateActivityStatus();
            SetOpen(stat);
        }

        private void RefreshConditions()
        {
            WebActivityCondition con;
            bool create = false;
            // Each index reuses its existing condition or takes a new one from the pool. Once one
            // index is missing, every later one is missing too, so create stays true and each new
            // condition is appended at position i.
            for (int i = 0; i < con_params.Count; i++)
            {
                con = GetCondition(i);
                if (con == null)
                {
                    con = SimplePool<WebActivityCondition>.FromPool();
                    con.SetListener(mListener);
                    create = true;
                }
                else
                {
                    con = mConditons[i];
                }
                con.sequenceID = sequence_id;
                con.conditionIndex = i;
                con.conditionParam1 = con_params[i].param1;
                con.conditionParam2 = con_params[i].param2;
                con.conditionType = con_params[i].type;
                con.giftID = con_params[i].dynamic_gift_id;
                // Zero types are skipped, so condition ends up holding the type of the last
                // condition with a nonzero type.
                if(con.conditionType != 0)
                {
                    condition = (ushort)con.conditionType;
                }
                if (create)
                {
                    mConditons.Add(con);
                }
            }
        }

        private void SetOpen(int isOpen)
        {
            if(mOpenStatus == isOpen)
            {
                return;
            }
            mOpenStatus = isOpen;
            if (mListener != null)
            {
                mListener.OnWebActivityStatusChange(this);
            }
        }

        private int CalculateActivityStatus()
        {
            int now = WorldSingleton<ServerTime>.Instance().GetRealTime();
            // A time equal to either bound counts as open. Example: with start 100 and finish 200,
            // now 99 is not open, 100 and 200 are open, and 201 is closed.
            if (now < start_time)
            {
                return STATUS_NOT_OPEN;
            }
            else if (now > finish_time)
            {
                return STATUS_CLOSE;
            }
            return STATUS_OPEN;
        }

        public bool UseParam2ForTargetCount()
        {
            // Pay-day-count activities measure against param1; every other type uses param2.
            if(IsPayDayCount())
            {
                return false;
            }
            return true;
        }

        public bool IsShowRedPoint()
        {
            WebActivityCondition condition;
            for(int i = 0; i < mConditons.Count; i++)
            {
                condition = mConditons[i];
                if(condition == null)
                {
                    continue;
                }

                // A condition that has reached the claim limit shows no red point, even if its
                // progress has earned more rewards.
                if(HasGainMaxRewardCount(condition))
                {
                    continue;
                }
                if (condition.CanGainReward(UseParam2ForTargetCount()))
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasLimitRewardCount()
        {
            // Zero means claims per condition are unlimited.
            return get_reward_count != 0;
        }

        public bool HasGainMaxRewardCount(int index)
        {
            WebActivityCondition con = GetCondition(index);
            if(con == null)
            {
                return false;
            }
            return HasGainMaxRewardCount(con);
        }

        public bool HasGainMaxRewardCount(WebActivityCondition con)
        {
            if(con == null)
            {
                return false;
            }
            if(!HasLimitRewardCount())
            {
                return false;
            }
            // Example: with a limit of 3, gainGiftCount 2 is still below it and 3 has reached it.
            return con.gainGiftCount >= get_reward_count;
        }

        public void ResetGainInfo()
        {
            // Only daily-reset activities clear progress and claimed counts. The setters notify
            // the listener for each condition whose value was nonzero.
            if (is_daily_reset)
            {
                ResetCondition();
                ResetGainGiftCount();
            }
        }


        private void ResetCondition()
        {
            WebActivityCondition con;
            for (int i = 0; i < mConditons.Count; i++)
            {
                con = GetCondition(i);
                if (con != null)
                {
                    con.SetCompleteValue(0);
                }
            }
        }

        private void ResetGainGiftCount()
        {
            WebActivityCondition con;
            for (int i = 0; i < mConditons.Count; i++)
            {
                con = GetCondition(i);
                if (con != null)
                {
                    con.SetGainGiftCount(0);
                }
            }
        }

        private void SetCompleteValue(int index, int value)
        {
            WebActivityCondition con = GetCondition(index);
            if (con != null)
            {
                con.SetCompleteValue(value);
            }
        }

        public void SetCompleteValue(int value)
        {
            foreach(WebActivityCondition con in mConditons)
            {
                if(con != null)
                {
                    con.SetCompleteValue(value);
                }
            }
        }


        private void SetGainGiftCount(int index, uint count)
        {
            WebActivityCondition con = GetCondition(index);
            if (con != null)
            {
                con.SetGainGiftCount((int)count);
            }
        }

        /// <summary>
        /// 获取活动内的某个条件
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public WebActivityCondition GetCondition(int index)
        {
            // An index past the end returns null, which the callers above use to decide whether to
            // create a condition.
            if(index >= mConditons.Count)
            {
                return null;
            }
            return mConditons[index];
        }

        public static WebActivityInst FromPool()
        {
            WebActivityInst item;
            // Pooled instances were already reset by ToPool, so only a freshly built one is reset
            // here.
            if (cache.Count > 0)
            {
                item = cache[cache.Count - 1];
                cache.RemoveAt(cache.Count - 1);
            }
            else
            {
                item = new WebActivityInst();
                item.Reset();
            }
            return item;
        }

        public static void ToPool(WebActivityInst inst)
        {
            if (inst == null)
            {
                return;
            }
            // Reset runs before the duplicate check, so an instance returned twice is reset again
            // but stored only once.
            inst.Reset();
            if (cache.IndexOf(inst) != -1)
            {
                return;
            }
            cache.Add(inst);
        }

        public WebActivityInst Reset()
        {
            sequence_id = 0;
            name = string.Empty;
            activity_type = 0;
            start_time = 0;
            finish_time = 0;
            is_daily_reset = false;
            get_reward_count = 0;
            if(con_params != null)
            {
                con_params.Clear();
            }
            // Conditions go back to their own pool and the list is emptied, so a reused instance
            // starts with no conditions.
            foreach (WebActivityCondition con in mConditons)
            {
                SimplePool<WebActivityCondition>.ToPool(con);
            }
            mConditons.Clear();
            mListener = null;
            mOpenStatus = 0;
            return this;
        }
    }

    
}
