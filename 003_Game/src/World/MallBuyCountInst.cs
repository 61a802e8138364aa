/*
 * Per-item purchase limits for the player, both kinds pooled through SimplePool. MallBuyCountInst
 * holds how many times an item has been bought today and in the current period. MallBuyLimitInst
 * holds an item's time window and purchase caps and tracks which LimitStep the server time falls
 * in. Assign works out the step and the time left to the next boundary; Update counts that time
 * down and works out the step again when it runs out. The listener is notified only when the step
 * actually changes.
 */
using TELNERIO.Common.MallDef;
using Engine.Pool;

namespace World
{
    //玩家某种道具的限购次数
    public class MallBuyCountInst : SimplePool<MallBuyCountInst>, IPool<MallBuyCountInst>
    {
        public ushort itemTemplateID;

        public int dailyBuyCount;

        public int periodBuyCount;

        public MallBuyCountInst()
        {

        }

        public void Assign(MallLimitItemBuyCount data)
        {
            itemTemplateID = data.item_template_id;
            dailyBuyCount = data.daily_personal_buy_count;
            periodBuyCount = data.period_personal_buy_count;
        }

        /// <summary>
        /// True only when all three fields match the server record.
        /// </summary>
        public bool IsEuqal(MallLimitItemBuyCount data)
        {
            if (itemTemplateID != data.item_template_id)
            {
                return false;
            }

            if (dailyBuyCount != data.daily_personal_buy_count)
            {
                return false;
            }

            if (periodBuyCount != data.period_personal_buy_count)
            {
                return false;
            }

            return true;
        }

        public MallBuyCountInst Reset()
        {
            itemTemplateID = 0;
            dailyBuyCount = 0;
            periodBuyCount = 0;
            return this;
        }
    }

    //玩家某种道具的限购时间和次数
    public class MallBuyLimitInst : SimplePool<MallBuyLimitInst>, IPool<MallBuyLimitInst>
    {
        /// <summary>
        /// Chosen from the times and caps. With both times zero the step is PermanentLimit if a cap
        /// is set, else NoLimit; otherwise the server time puts it before, inside or after the
        /// window.
        /// </summary>
        public enum LimitStep
        {
            NoLimit,
            PermanentLimit,
            BeforeLimit,
            Limiting,
            AfterLimit,
        }

        public ushort itemTemplateID;

        public int startTime;

        public int endTime;

        public int dailyLimitCount;

        public int periodLimitCount;

        /// <summary>
        /// Time left until the next step boundary, counted down by Update.
        /// </summary>
        float _curStepElapsedTime;

        public LimitStep limitStep;

        IMallBuyLimitListener _listener;

        public MallBuyLimitInst()
        {

        }

        public void SetListener(IMallBuyLimitListener listener)
        {
            _listener = listener;
        }


        public void Update(float deltaTime)
        {
            // Only BeforeLimit and Limiting count down. AfterLimit gets 0 time from _CalLimitStep
            // and is never ticked again, and the two permanent states have no boundary.
            switch (limitStep)
            {
                case LimitStep.NoLimit:
                case LimitStep.PermanentLimit:
                    break;
                case LimitStep.BeforeLimit:
                case LimitStep.Limiting:
                    _curStepElapsedTime -= deltaTime;
                    // Example: start 1000, end 1600 and server time 1200 give Limiting with 400
                    // left. Once that drops below zero, the step becomes AfterLimit and the
                    // listener hears Limiting to AfterLimit.
                    if (_curStepElapsedTime < 0)
                    {
                        float outTime = 0;
                        var newStep = _CalLimitStep(out outTime);
                        _curStepElapsedTime = outTime;
                        if (limitStep != newStep)
                        {
                            var oldStep = limitStep;
                            limitStep = newStep;
                            if (null != _listener)
                            {
                                _listener.OnBuyLimitStepChange(this, oldStep, newStep);
                            }
                        }
                    }
                    break;
            }
        }

        public bool IsLimitValid()
        {
            // An item with both caps at zero never counts as limited, whatever its step.
            if (dailyLimitCount == 0 && periodLimitCount == 0)
            {
                return false;
            }
            switch (limitStep)
            {
                case LimitStep.PermanentLimit:
                case LimitStep.Limiting:
                    return true;
                default:
                    return false;

            }
        }

        public bool IsPermanentLimit()
        {
            return limitStep == LimitStep.PermanentLimit;
        }

        public void Assign(MallBuyLimitItem data)
        {
            itemTemplateID = data.item_template_id;
            // The times are cast to int to compare with the server time.
            startTime = (int)data.begin_time;
            endTime = (int)data.end_time;
            dailyLimitCount = data.daily_personal_buy_max;
            periodLimitCount = data.period_personal_buy_max;
            // The listener, if one is set, hears of a step change here as well as from Update.
            var newStep = _CalLimitStep(out _curStepElapsedTime);
            if (newStep != limitStep)
            {
                var oldStep = limitStep;
                limitStep = newStep;
                if (null != _listener)
                {
                    _listener.OnBuyLimitStepChange(this, oldStep, limitStep);
                }
            }
        }

        LimitStep _CalLimitStep(out float outTime)
        {
            outTime = 0;
            LimitStep result = LimitStep.NoLimit;
            if (startTime == 0 && endTime == 0)
            {
                if (dailyLimitCount > 0 || periodLimitCount > 0)
                {
                    result = LimitStep.PermanentLimit;
                }
            }
            else
            {
                int curServerTime = WorldSingleton<ServerTime>.Instance().GetRealTime();

                // The window is half-open: the start time is inside it and the end time is not.
                if (curServerTime < this.startTime)
                {
                    result = LimitStep.BeforeLimit;
                    outTime = this.startTime - curServerTime;
                }
                else if (curServerTime >= this.startTime && curServerTime < this.endTime)
                {
                    result = LimitStep.Limiting;
                    outTime = this.endTime - curServerTime;
                }
                else
                {
                    result = LimitStep.AfterLimit;
                }
            }
            return result;
        }

        public MallBuyLimitInst Reset()
        {
            itemTemplateID = 0;
            startTime = 0;
            endTime = 0;
            dailyLimitCount = 0;
            periodLimitCount = 0;
            return this;
        }
    }
}
