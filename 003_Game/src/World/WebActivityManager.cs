/*
 * Keeps every web-configured activity by sequence id, along with the groups that share progress
 * for watched condition types. Server activity definitions go through AddWebActivity, which
 * creates or reassigns a pooled WebActivityInst. Only on creation does it join the activity to the
 * group of its first watched condition type. Player records go through AddGainInst. As a game-time
 * listener, the manager recomputes open status each minute and clears daily progress each day.
 * Listener calls report additions, updates, removals and day changes. Watched groups survive
 * RemoveAllWebActivity, which only empties them.
 */
using Engine;
using Engine.Pool;
using System.Collections.Generic;
using Data;

namespace World
{
    public class WebActivityManager : WorldSingleton<WebActivityManager>, IGameTimeListener
    {

        /// <summary>
        /// 保存所有活动
        /// </summary>
        private Dictionary<uint, WebActivityInst> mAllWebActivities = new Dictionary<uint, WebActivityInst>();
        /// <summary>
        /// 条件类型对应条件组
        /// </summary>
        private Dictionary<ushort, WebActivityConditionGroup> mWatchConditionTypeGroups = new Dictionary<ushort, WebActivityConditionGroup>();
        /// <summary>
        /// Change flag read and written by outside callers. It starts true, and
        /// MakeAllConditionGroupChange sets it again.
        /// </summary>
        private bool mConditionGroupChange = true;
        private IWebActivityListener mListener;

        public WebActivityManager()
        {
            //监听分钟流逝 用于检测活动是否开启
            WorldSingleton<ServerTime>.Instance().PluginListener(this);
        }

        public void SetListener(IWebActivityListener listener)
        {
            this.mListener = listener;
        }

        #region 数据相关
        public Dictionary<uint, WebActivityInst> AllWebActivities
        {
            get
            {
                return mAllWebActivities;
            }
        }

        public Dictionary<ushort, WebActivityConditionGroup> WatchConditionTypeGroups
        {
            get
            {
                return mWatchConditionTypeGroups;
            }
        }

        public void SetConditionGroupChange(bool change)
        {
            mConditionGroupChange = change;
        }

        public bool GetConditionGroupChange()
        {
            return mConditionGroupChange;
        }


        /// <summary>
        /// 清理状态
        /// </summary>
        public void Clear()
        {
            RemoveAllWebActivity();
        }

        /// <summary>
        /// 重置所有活动的状态
        /// </summary>
        public void ResetAllWebActivity()
        {
            foreach (KeyValuePair<uint, WebActivityInst> kvp in mAllWebActivities)
            {
                WebActivityInst inst = kvp.Value;
                inst.ResetGainInfo();
            }
        }

        /// <summary>
        /// 关注某个条件类型
        /// </summary>
        /// <param name="conditionType"></param>
        public void WatchActivity(ushort conditionType)
        {
            WebActivityConditionGroup group;
            // The group is created only when missing, so watching a type twice keeps the existing
            // group and its stored count.
            mWatchConditionTypeGroups.TryGetValue(conditionType, out group);
            if (group == null)
            {
                group = new WebActivityConditionGroup();
                mWatchConditionTypeGroups.Add(conditionType, group);
            }
        }

        public bool IsWatchedConditionType(ushort conditionType)
        {
            return mWatchConditionTypeGroups.ContainsKey(conditionType);
        }

        private bool hasWatchCondition(TELNERIO.Common.OperatingActivitiesDef.OperatingActivityInst inst, out ushort type)
        {
            type = 0;
            if (inst == null)
            {
                return false;
            }

            // Returns the first watched type in con_params order, so an activity with several
            // watched types joins only one group.
            foreach (TELNERIO.Common.OperatingActivitiesDef.ConditionParam cp in inst.con_params)
            {
                if (IsWatchedConditionType(cp.type))
                {
                    type = cp.type;
                    return true;
                }
            }
            return false;
        }

        public void MakeAllConditionGroupChange()
        {
            mConditionGroupChange = true;
            foreach (KeyValuePair<ushort, WebActivityConditionGroup> kvp in mWatchConditionTypeGroups)
            {
                WebActivityConditionGroup group = kvp.Value;
                if (group != null)
                {
                    group.SetDataChange(true);
                }
            }
        }

        /// <summary>
        /// 获取条件组
        /// </summary>
        /// <param name="conditionType"></param>
        /// <returns></returns>
        public WebActivityConditionGroup GetConditionGroup(ushort conditionType)
        {
            WebActivityConditionGroup group;
            mWatchConditionTypeGroups.TryGetValue(conditionType, out group);
            return group;
        }

        /// <summary>
        /// 请求区服首次开启某个活动
        /// </summary>
        /// <param name="inst"></param>
        public void AddWebActivity(TELNERIO.Common.OperatingActivitiesDef.OperatingActivityInst inst)
        {
            WebActivityInst webActivity;
            mAllWebActivities.TryGetValue(inst.sequence_id, out webActivity);
            if (webActivity == null)
            {
                webActivity = WebActivityInst.FromPool();
                // The listener is set before Assign so the conditions created inside Assign carry
                // it and their change notifications reach it.
                webActivity.SetWebActivityListener(mListener);
                webActivity.Assign(inst);
                //关注某个条件的完成情况
                ushort type = 0;
                // Group membership is decided only here, on first creation. A later reassignment
                // with different condition types does not move the activity between groups.
                if (hasWatchCondition(inst, out type))
                {
                    WebActivityConditionGroup group = GetConditionGroup(type);
                    if (group != null)
                    {
                        // Joining the group immediately overwrites the conditions' progress with
                        // the group's shared count.
                        group.AddWebActivityInst(webActivity);
                    }
                }
                mAllWebActivities.Add(inst.sequence_id, webActivity);
                if (mListener != null)
                {
                    mListener.OnWebActivityAdd(webActivity);
                }
            }
            else
            {
                webActivity.Assign(inst);
                if (mListener != null)
                {
                    mListener.OnWebActivityUpdate(webActivity);
                }
            }
        }

        public void RemoveAllWebActivity()
        {
            // Groups are emptied but stay registered, so watched types remain watched after a
            // clear.
            foreach (KeyValuePair<ushort, WebActivityConditionGroup> kvp in mWatchConditionTypeGroups)
            {
                WebActivityConditionGroup group = kvp.Value;
                group.Clear();
            }

            foreach (KeyValuePair<uint, WebActivityInst> kvp2 in mAllWebActivities)
            {
                WebActivityInst webActivity = kvp2.Value;
                if (webActivity == null)
                {
                    continue;
                }
                WebActivityInst.ToPool(webActivity);
            }
            mAllWebActivities.Clear();
        }

        /// <summary>
        /// 移除某个活动
        /// </summary>
        /// <param name="squenceID"></param>
        public void RemoveWebActivity(uint squenceID)
        {
            WebActivityInst webActivity;
            mAllWebActivities.TryGetValue(squenceID ,out webActivity);
            if(webActivity == null)
            {
                return;
            }
            // The group is looked up by the activity's condition field, the last nonzero type set
            // in RefreshConditions.
            ushort type = webActivity.condition;
            WebActivityConditionGroup group = GetConditionGroup(type);
            if (group != null)
            {
                group.RemoveWebActivityInst(webActivity);
            }
            // ToPool resets the instance, so the remove notification takes the sequence id from
            // the parameter.
            WebActivityInst.ToPool(webActivity);
            mAllWebActivities.Remove(squenceID);
            if (mListener != null)
            {
                mListener.OnWebActivityRemove(squenceID);
            }
        }

        private void CalculateActivityOpen()
        {
            foreach (KeyValuePair<uint, WebActivityInst> kvp in mAllWebActivities)
            {
                WebActivityInst inst = kvp.Value;
                if (inst != null)
                {
                    inst.RefreshActivityStatus();
                }
            }
        }

        /// <summary>
        /// 领取奖励时刷新某个活动
        /// </summary>
        /// <param name="inst"></param>
        public void AddGainInst(TELNERIO.Common.OperatingActivitiesDef.PlayerActivityInst inst)
        {
            WebActivityInst webActivity;
            mAllWebActivities.TryGetValue(inst.sequence_id, out webActivity);
            if (webActivity == null)
            {
                // A player record for an unknown activity creates an instance with no listener and
                // no group. A later AddWebActivity for the same id takes the update path and
                // reassigns it.
                webActivity = WebActivityInst.FromPool();
                webActivity.Assign(inst);
                mAllWebActivities.Add(inst.sequence_id, webActivity);
            }
            else
            {
                webActivity.Assign(inst);
            }
        }

        #endregion

        #region 显示数据相关

        public string GetWebActivityTypeText(WebActivityInst act)
        {
            string tableString;
            if (act.is_daily_reset)
            {
                // activity_type indexes the text tables directly; which table is used depends on
                // whether the activity resets daily.
                tableString = GlobalStringData.DAILY_WEBACTIVITY_INTRODUCE[act.activity_type];
            }
            else
            {
                tableString = GlobalStringData.NOT_DAILY_WEBACITIVITY_INTRODUCE[act.activity_type];
            }
            return tableString;
        }
        #endregion

        #region 时间流逝相关
        public void OnDayPass()
        {
            // Progress and claims of daily-reset activities are cleared before the listener is
            // told the day passed.
            ResetAllWebActivity();
            if (mListener != null)
            {
                mListener.OnDayPass();
            }
        }

        public void OnMonthPass()
        {
        }

        public void OnMinutePass()
        {
            // Every activity recomputes its open status from server time, so openings and closings
            // show up within a minute.
            CalculateActivityOpen();
        }

        public bool HasOpenActivity()
        {
            foreach (KeyValuePair<uint, WebActivityInst> kvp in mAllWebActivities)
            {
                WebActivityInst inst = kvp.Value;
                if (inst.IsOpen())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        public WebActivityInst GetWebActivityInst(uint sequenceID)
        {
            WebActivityInst inst;
            mAllWebActivities.TryGetValue(sequenceID, out inst);
            if (inst == null)
            {
                // Logs an error but still returns null for an unknown id, so callers must check
                // the result.
                Module.Log.Error("WebActivityManager.GetWebActivityInst can not find inst by sequenceID" + sequenceID);
            }
            return inst;
        }
    }
}
