/*
 * Schedules timed triggers from TriggerTimeData and reports each one to a listener when its time
 * arrives. RecalTriggerData builds one pooled TriggerInst per time template: CheckNextTriggerTime
 * computes an absolute time on the ServerTime.GetRealTime scale, and InsertTriggerInfo places it
 * in triggerList, ordered from the latest at index 0 to the earliest at the end. OnMinutePass runs
 * CheckTrigger, which fires every entry whose time has passed since the previous check,
 * reschedules repeating ones and hands the property template to the listener.
 */
using System.Collections.Generic;
using Ark;
using Data;
using Engine.Pool;


namespace World
{   
    public class TriggerManager : WorldSingleton<TriggerManager>, IGameTimeListener
    {
        /// <summary>
        /// Receives OnTriggerTimeEnd; while it is null, due triggers are still removed and
        /// rescheduled, but no one is told.
        /// </summary>
        ITriggerListener triggerListener = null;

        /// <summary>
        /// Real time of the previous CheckTrigger, starting at 0; a trigger fires only if its time
        /// lies after this and at or before the current time.
        /// </summary>
        int lastRealTime = 0;
        /// <summary>
        /// Sorted by nextTriggerTime in descending order, so the soonest trigger is last;
        /// CheckTrigger and GetNextTriggerTime scan from the end and rely on this order.
        /// </summary>
        List<TriggerInst> triggerList = new List<TriggerInst>();
        public TriggerManager() 
        {
            // Registers with ServerTime so that its time callbacks, OnMinutePass in particular,
            // reach this manager.
            ServerTime.Instance().PluginListener(this); 
        }

        public void SetTriggerListener(ITriggerListener listener)
        {
            triggerListener = listener;
        }

        #region IGameTimeListener接口
        public void InitTime()
        {
        }
        public void OnDayPass()
        {
        }
        public void OnMonthPass()
        {
        }
        public void OnMinutePass()
        {
            CheckTrigger();
        }
        #endregion

        /// <summary>
        /// Returns every instance to the pool and rebuilds the schedule from all time templates;
        /// until this runs, the list is empty and nothing fires.
        /// </summary>
        public void RecalTriggerData()
        {
            foreach (TriggerInst triggerInst in triggerList)
            {
                SimplePool<TriggerInst>.ToPool(triggerInst);
            }
            triggerList.Clear();

            Dictionary<ushort, Data.TriggerTimeTemplate> timeDic = Data.TriggerTimeData.Instance().TriggerTimeTemplateDic;
            foreach (KeyValuePair<ushort, Data.TriggerTimeTemplate> kvs in timeDic)
            {
                Data.TriggerTimeTemplate timeTemp = kvs.Value;
                CheckNextTriggerTime(timeTemp);
            }
        }

        void CheckTrigger()
        {
            TriggerInst triggerInst = null;
            TriggerTimeTemplate timeTemplate = null;
            TriggerPropertyTemplate propertyTemplate = null;

            int curRealTime = ServerTime.Instance().GetRealTime();
            // Walks from the soonest entry back toward later ones.
            for (int i = triggerList.Count - 1; i >= 0; i--)
            {
                triggerInst = triggerList[i];
                if (triggerInst == null)
                {
                    continue;
                }
                //后面的触发器不需要检查
                if (triggerInst.nextTriggerTime > curRealTime)
                {
                    // Entries toward index 0 are later still, so the first future entry ends the
                    // scan.
                    break;
                }
                //check指定时间，判断是否到了触发时间
                if (lastRealTime < triggerInst.nextTriggerTime && curRealTime >= triggerInst.nextTriggerTime)
                {
                    // The templates are copied out before the instance goes back to the pool, so
                    // they outlive its reuse.
                    timeTemplate = triggerInst.timeTemplate;
                    propertyTemplate = triggerInst.propertyTemplate;

                    SimplePool<TriggerInst>.ToPool(triggerInst);
                    triggerList.RemoveAt(i);

                    //设置下次触发时间
                    if (timeTemplate.trigger_time_type != 5)
                    {
                        // Type 5 is a fixed time and fires once; every other type gets a new time
                        // in the future, which InsertTriggerInfo places at or before index i.
                        CheckNextTriggerTime(timeTemplate);
                        // Cancels the loop's coming decrement: when the insertion lands below i,
                        // it shifts the entry from i-1 up to i, and that entry must be checked
                        // next rather than skipped.
                        ++i;
                    }

                    //处理触发器
                    if(triggerListener != null)
                    {
                        triggerListener.OnTriggerTimeEnd(propertyTemplate);
                    }
                }
            }
            // Set only after the scan, so a trigger whose time equals this value cannot fire again
            // on the next check.
            lastRealTime = curRealTime;
        }
        //设置下次触发时间
        void CheckNextTriggerTime(TriggerTimeTemplate template)
        {
            // Types 1 to 4 add a span of at least one second to the current real time, and type 5
            // uses trigger_time as is. An unknown type, or a missing property template, leaves the
            // trigger unscheduled.
            if(template == null)
            {
                return;
            }
            int nextTime = 0;
            switch(template.trigger_time_type)
            {
                case 1:
                    //每日循环,找天内离现在最近的(哪怕是现在)
                    int curTimeInDay = ServerTime.Instance().GetSecondOfDay();
                    // Type 1 repeats every trigger_time seconds within the day: with 600 at 1250 s
                    // into the day, the next multiple is 1800, which is 550 s away.
                    int nextTimeInDay = ((curTimeInDay / template.trigger_time) + 1) * template.trigger_time;
                    int timeSpan1 = nextTimeInDay - curTimeInDay;
                    if (timeSpan1 <= 0)
                    {
                        Module.Log.Error(string.Format("TriggerManager invalid timespan {0}", template.trigger_id));
                        timeSpan1 = 1;
                    }
                    nextTime = ServerTime.Instance().GetRealTime() + timeSpan1;
                    break;
                case 2:
                    //每日指定时间,天轴是往前的
                    int curTimeInDay2 = ServerTime.Instance().GetSecondOfDay();
                    int timeSpan2 = 0;
                    // A time already reached today, including exactly now, moves to tomorrow:
                    // trigger 3600 at 7200 s gives a span of 3600 + TIME_DAY_SECOND - 7200.
                    if (curTimeInDay2 < template.trigger_time)
                    {
                        timeSpan2 = template.trigger_time - curTimeInDay2;
                    }
                    else
                    {
                        //明天
                        timeSpan2 = template.trigger_time + Data.GlobalValueData.TIME_DAY_SECOND - curTimeInDay2;
                    }
                    if (timeSpan2 <= 0)
                    {
                        Module.Log.Error(string.Format("TriggerManager invalid timespan {0}", template.trigger_id));
                        timeSpan2 = 1;
                    }
                    nextTime = ServerTime.Instance().GetRealTime() + timeSpan2;
                    break;
                case 3:
                    //每周指定时间
                    int curTimeInWeek = ServerTime.Instance().GetSecondOfWeek();
                    int timeSpan3 = 0;
                    if (curTimeInWeek < template.trigger_time)
                    {
                        timeSpan3 = template.trigger_time - curTimeInWeek;
                    }
                    else
                    {
                        // Same rule over the week, using TIME_WEEK_SECOND.
                        timeSpan3 = template.trigger_time + Data.GlobalValueData.TIME_WEEK_SECOND - curTimeInWeek;
                    }
                    if (timeSpan3 <= 0)
                    {
                        Module.Log.Error(string.Format("TriggerManager invalid timespan {0}", template.trigger_id));
                        timeSpan3 = 1;
                    }
                    nextTime = ServerTime.Instance().GetRealTime() + timeSpan3;
                    break;
                case 4:
                    //每月指定时间
                    int curTimeInMouth = ServerTime.Instance().GetSecondOfMonth();
                    int timeSpan4 = 0;
                    if (curTimeInMouth < template.trigger_time)
                    {
                        timeSpan4 = template.trigger_time - curTimeInMouth;
                    }
                    else
                    {
                        // The month's length is the current month's day count times
                        // TIME_DAY_SECOND.
                        timeSpan4 = template.trigger_time + Data.GlobalValueData.TIME_DAY_SECOND * ServerTime.Instance().GetMonthDays() - curTimeInMouth;
                    }
                    if (timeSpan4 <= 0)
                    {
                        Module.Log.Error(string.Format("TriggerManager invalid timespan {0}", template.trigger_id));
                        timeSpan4 = 1;
                    }
                    nextTime = ServerTime.Instance().GetRealTime() + timeSpan4;
                    break;
                case 5:
                    //指定时间
                    nextTime = template.trigger_time;
                    break;
                default:
                    Module.Log.Error("TriggerManager.CheckNextTriggerTime unknown triggerType:" + template.trigger_time_type);
                    return;
            }

            TriggerPropertyTemplate propertyTemplate = Data.TriggerPropertyData.Instance().GetPropertyTemplate(template.trigger_id);
            InsertTriggerInfo(template, propertyTemplate, nextTime);
        }

        /// <summary>
        /// Scans from the end for the last entry not earlier than nextTime and inserts after it,
        /// keeping the descending order. So [30,20,10] with 15 gives [30,20,15,10], an equal time
        /// lands after the existing ones, and 40 goes to index 0.
        /// </summary>
        void InsertTriggerInfo(TriggerTimeTemplate timeTemp, TriggerPropertyTemplate propTemp, int nextTime)
        {
            if(timeTemp == null || propTemp == null)
            {
                return;
            }

            int posIdx = -1;
            //从后往前找，最靠近0的位置
            posIdx = triggerList.Count - 1;
            for (; posIdx >= 0; posIdx--)
            {
                if (nextTime <= triggerList[posIdx].nextTriggerTime)
                {
                    posIdx++;
                    break;
                }
            }
            // Reached only when no entry qualifies, because the loop then leaves posIdx at -1.
            if(posIdx < 0)
            {
                posIdx = 0;
            }

            TriggerInst inst = SimplePool<TriggerInst>.FromPool();
            inst.timeTemplate = timeTemp;
            inst.propertyTemplate = propTemp;
            inst.nextTriggerTime = nextTime;

            triggerList.Insert(posIdx, inst);
        }

        //查询下次执行时间
        public int GetNextTriggerTime(ushort propType)
        {
            // Returns the soonest time for the given property type, since the scan starts at the
            // earliest entry; it returns 0 when none is scheduled.
            TriggerInst triggerInst = null;
            for (int i = triggerList.Count - 1; i >= 0; i--)
            {
                triggerInst = triggerList[i];
                if(triggerInst == null)
                {
                    continue;
                }
                if(triggerInst.propertyTemplate.property_type == propType)
                {
                    return triggerInst.nextTriggerTime;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Pooled schedule entry; Reset clears all three fields so that a reused instance carries
    /// nothing over.
    /// </summary>
    public class TriggerInst : Engine.Pool.SimplePool<TriggerInst>, Engine.Pool.IPool<TriggerInst>
    {
        public TriggerTimeTemplate timeTemplate;
        public TriggerPropertyTemplate propertyTemplate;
        public int nextTriggerTime;

        public TriggerInst Reset()
        {
            timeTemplate = null;
            propertyTemplate = null;
            nextTriggerTime = 0;
            return this;
        }
    }
}
