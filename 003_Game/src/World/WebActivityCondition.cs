/*
 * Holds one condition of a web-configured activity: its configured type and parameters, the
 * player's progress value and how many rewards were claimed. Progress and claimed counts change
 * only through the setters, which notify the attached listener only when a value actually changes.
 * Reward availability comes from dividing progress by a target taken from param2 or param1.
 * Instances are pooled, and Reset clears progress and drops the listener.
 */
using Engine.Pool;
using TELNERIO.Common.OperatingActivitiesDef;

namespace World
{
    /// <summary>
    /// 网页配置活动条件
    /// </summary>
    public class WebActivityCondition : SimplePool<WebActivityCondition>, IPool<WebActivityCondition>
    {
        public uint sequenceID;
        public uint conditionType;
        public int conditionIndex;
        public int conditionParam1;
        public int conditionParam2;
        public uint giftID;

        public int completeValue;
        public int gainGiftCount;
        private IWebActivityListener mListener;

        public WebActivityCondition()
        { }

        public void SetListener(IWebActivityListener listener)
        {
            this.mListener = listener;
        }

        public bool IsGemCompose()
        {
            return conditionType == (uint)ConditionType.COMPOSE_GEM_TYPE_LEVEL;
        }

        public int GetGemType()
        {
            return conditionParam1;
        }


        /// <summary>
        /// Relies on the ConditionType ordering: every key from EQUIP_STRENGTHEN_LEVEL through PET_LEVEL is measured
        /// against a target level.
        /// </summary>
        public bool IsCalByTargetLevel()
        {
            return conditionType >= (uint)ConditionType.EQUIP_STRENGTHEN_LEVEL && conditionType <= (uint)ConditionType.PET_LEVEL;
        }

        /// <summary>
        /// The caller picks which parameter is the target. WebActivityInst passes false only for
        /// pay-day-count activities, so those use param1.
        /// </summary>
        public int GetTargetCount(bool useParam2 = true)
        {
            int targetCount;
            if (useParam2)
            {
                targetCount = conditionParam2;
            }
            else
            {
                targetCount = conditionParam1; 
            }

            return targetCount;
        }

        public int GetCompleteCount()
        {
            return completeValue;
        }

        public void SetCompleteValue(int value)
        {
            // An unchanged value returns early, so the listener fires only on real changes.
            if(completeValue == value)
            {
                return;
            }
            completeValue = value;
            if(mListener != null)
            {
                mListener.OnCompleteValueChange(this);
            }
        }

        public void SetGainGiftCount(int count)
        {
            if(gainGiftCount == count)
            {
                return;
            }
            gainGiftCount = count;
            if(mListener != null)
            {
                mListener.OnGainGiftCountChange(this);
            }
        }

        public bool CanGainReward(bool useParam2 = true)
        {
            // With 2 rewards earned and gainGiftCount 1 this is true; once gainGiftCount reaches 2
            // it turns false.
            return gainGiftCount < GetTotalRewardCount(useParam2);
        }

        public int GetTotalRewardCount(bool use2 = true)
        {
            // Integer division drops remainders. A target of 0 yields no rewards.
            int targetCount = GetTargetCount(use2);
            if (targetCount == 0)
            {
                return 0;
            }
            // Example: completeValue 250 with a target of 100 gives 2 rewards, and completeValue
            // 99 gives 0.
            return GetCompleteCount() / targetCount;
        }


        public void ToPool()
        {
            SimplePool<WebActivityCondition>.ToPool(this);
        }

        public WebActivityCondition Reset()
        {
            sequenceID = 0;
            // -1 marks a condition not yet placed by WebActivityInst.RefreshConditions, which
            // writes the real index.
            conditionIndex = -1;
            conditionParam1 = 0;
            conditionParam2 = 0;
            giftID = 0;

            completeValue = 0;
            gainGiftCount = 0;
            mListener = null;
            return this;
        }
    }

}
