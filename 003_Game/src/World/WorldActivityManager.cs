/*
 * Tracks two kinds of world-activity state sent by the server. Running activities live in
 * mWorldActivities under their effect type, each a pooled WorldActivity whose addition, update and
 * removal are reported to one listener. Scheduled activities live in mWorldActivityTimeInsts under
 * the CalKey of type and sub type, each a pooled WorldActivityTimeInst that works out its own
 * phase. Update batches frame time into steps of about one second and forwards each step to every
 * time instance, which raises phase callbacks itself.
 */
using Engine;
using Engine.Pool;
using System.Collections.Generic;
using TELNERIO.Common.WorldActivityDef;

namespace World
{
    /// <summary>
    /// 世界活动管理器
    /// </summary>
    public class WorldActivityManager : WorldSingleton<WorldActivityManager>
    {
        /// <summary>
        /// The guild war activities (WorldActivityType): the manor fight and the domain fight.
        /// </summary>
        public enum ActivityType
        {
            ACT_MANOR_PVP = WorldActivityType.OPEN_GUILD_FIGHT,
            ACT_DOMAIN_PVP = WorldActivityType.OPEN_DOMAIN_FIGHT,
        }

        /// <summary>
        /// The domain war phases (WorldActivityType): giving up, declaring, fighting.
        /// </summary>
        public enum WAR_ACTIVITY_TYPE
        {
            GUILD_DOMAIN_GIVE = WorldActivityType.GIVE_UP_DOMAIN,
            GUILD_DOMAIN_DECLARE = WorldActivityType.DECLARE_DOMAIN_FIGHT,
            GUILD_DOMAIN_WAR = WorldActivityType.OPEN_DOMAIN_FIGHT,
        }

        /// <summary>
        /// 进行中的活动
        /// </summary>
        private Dictionary<ushort, WorldActivity> mWorldActivities = new Dictionary<ushort, WorldActivity>();
        /// <summary>
        /// 服务器下发的
        /// </summary>
        private Dictionary<uint, WorldActivityTimeInst> mWorldActivityTimeInsts = new Dictionary<uint, WorldActivityTimeInst>();
        private IWorldActivityListener mListener;
        private IWorldActivityTimeListener mTimeListener;

        //刷新时间
        private const float UPDATE_INTERVAL = 1f;
        /// <summary>
        /// Frame time accumulated since the last forwarded step.
        /// </summary>
        private float mUpdateTimer = 0f;

        public WorldActivityManager()
        {
        }

        public void Clear()
        {
            // Only the time instances are released; running activities in mWorldActivities are
            // kept.
            RemoveAllTimeInsts();
        }
        /// <summary>
        /// 世界活动时间检测
        /// </summary>
        /// <param name="elapseTime"></param>
        public override void Update(float elapseTime)
        {
            mUpdateTimer += elapseTime;
            // The whole accumulated time is forwarded, not exactly one second. Frames of 0.4, 0.4
            // and 0.3 give 1.1, which each instance receives before the timer restarts at 0.
            if(mUpdateTimer >= UPDATE_INTERVAL)
            {
                foreach (KeyValuePair<uint, WorldActivityTimeInst> kvp in mWorldActivityTimeInsts)
                {
                    WorldActivityTimeInst inst = kvp.Value;
                    if(inst == null)
                    {
                        continue;
                    }
                    inst.Update(mUpdateTimer);
                }
                mUpdateTimer = 0;
            }
        }

        /// <summary>
        /// key: activityType << 24 | subType
        /// </summary>
        public Dictionary<uint, WorldActivityTimeInst> timeInsts
        {
            get
            {
                return mWorldActivityTimeInsts;
            }
        }
        #region 数据赋值相关
        /// <summary>
        /// 设置对外监听
        /// </summary>
        /// <param name="listener"></param>
        public void SetListener(IWorldActivityListener listener)
        {
            this.mListener = listener;
        }

        public void SetActivityTimeListener(IWorldActivityTimeListener listener)
        {
            this.mTimeListener = listener;

        }

        public bool IsActive(ushort world_activity_type)
        {
            // True only while the type is stored, between AddActivity and RemoveActivity.
            return mWorldActivities.ContainsKey(world_activity_type);
        }

        /// <summary>
        /// 添加某项世界活动
        /// 某项世界活动开始，把状态推送上来
        /// （还有数值等其他属性的变化）
        /// </summary>
        /// <param name="msg"></param>
        public void AddActivity(WorldActivityDataForC msg)
        {
            if(msg == null)
            {
                return;
            }
            AddActivity(msg.EffectType, msg.EffectValue);
        }

        public void AddActivity(ushort world_activity_type, uint value)
        {
            WorldActivity activity;
            mWorldActivities.TryGetValue(world_activity_type, out activity);
            // An existing activity only gets the new value, and the update notification fires even
            // when the value is unchanged.
            if(activity != null)
            {
                activity.effectValue = value;
                if (mListener != null)
                {
                    mListener.OnWorldActivityUpdate(activity);
                }
            }
            else
            {
                activity = SimplePool<WorldActivity>.FromPool();
                activity.effectType = world_activity_type;
                activity.effectValue = value;
                mWorldActivities.Add(world_activity_type, activity);
                if (mListener != null)
                {
                    mListener.OnWorldActivityAdd(activity);
                }
            }

        }

        /// <summary>
        /// 移除某个结束的世界活动
        /// </summary>
        /// <param name="world_activity_type"></param>
        public void RemoveActivity(ushort world_activity_type)
        {
            WorldActivity activity;
            mWorldActivities.TryGetValue(world_activity_type, out activity);
            if (activity == null)
            {
                return;
            }

            // The activity is returned to the pool before the listener is told, so the listener
            // receives only the type.
            SimplePool<WorldActivity>.ToPool(activity);
            mWorldActivities.Remove(world_activity_type);
            if(mListener != null)
            {
                mListener.OnWorldActivityRemove(world_activity_type);
            }
        }

        #endregion

        #region 世界活动状态时间阶段相关控制
        /// <summary>
        /// 更新世界活动时间，增加时间，各个世界活动也有状态变化
        /// </summary>
        /// <param name="timeInfo"></param>
        public void UpdateWorldActivityTimeInst(WorldActivityTime timeInfo)
        {
            if(timeInfo == null)
            {
                return;
            }
            uint key = WorldActivityTimeInst.CalKey(timeInfo.world_activity_type, timeInfo.sub_type);
            WorldActivityTimeInst inst;
            if (mWorldActivityTimeInsts.TryGetValue(key, out inst))
            {
                // Reassigning recomputes the phase from server time but raises no phase callback
                // here; the listener hears only the update.
                inst.Assign(timeInfo);
                if(mTimeListener != null)
                {
                    mTimeListener.OnWorldActivityTimeInstUpdate(inst);
                }
            }
            else
            {
                inst = SimplePool<WorldActivityTimeInst>.FromPool();
                // The listener is attached only at creation, so a later SetActivityTimeListener
                // does not reach instances already stored.
                inst.SetListener(mTimeListener);
                inst.Assign(timeInfo);
                mWorldActivityTimeInsts.Add(key, inst);
                if (mTimeListener != null)
                {
                    mTimeListener.OnWorldActivityTimeInstAdd(inst);
                }
                // A schedule first seen after it has started gets a phase change from phase 0, so
                // the listener can react to an activity already under way.
                if(!inst.IsUnopenedPhase() && mTimeListener != null)
                {
                    mTimeListener.OnActivityPhaseChange(inst, 0);
                }
            }
        }

        /// <summary>
        /// 世界活动是否开启
        /// </summary>
        /// <param name="world_activity_type"></param>
        /// <param name="sub_type"></param>
        /// <returns></returns>
        public bool IsOpenWorldActivity(ushort world_activity_type, uint sub_type = 0)
        {
            // Passing false keeps a missing schedule out of the log; an absent activity counts as
            // not open.
            WorldActivityTimeInst inst = GetWorldActivityTime(world_activity_type, sub_type, false);
            if(inst != null)
            {
                // Only the entrance and attack phases count as open, the same test as
                // WorldActivityTimeInst.IsOpenPhase.
                if(inst.IsEntrancePhase() || inst.IsAttackPhase())
                {
                    return true;
                }
            }
            return false;
        }

        public WorldActivityTimeInst GetWorldActivityTime(ushort world_activity_type, uint subWorldActivityType = 0, bool message = true)
        {
            uint key = WorldActivityTimeInst.CalKey(world_activity_type, subWorldActivityType);
            WorldActivityTimeInst inst;
            if( !mWorldActivityTimeInsts.TryGetValue(key, out inst))
            {
                if (message)
                {
                    // Logs the main type of the missing key and still returns null.
                    Module.Log.Error("WorldActivityManager.GetWorldActivityTime() no find inst" + world_activity_type);
                }
            }
            return inst;
        }
        /// <summary>
        /// 清理数据
        /// </summary>
        private void RemoveAllTimeInsts()
        {
            foreach (KeyValuePair<uint, WorldActivityTimeInst> kvp in mWorldActivityTimeInsts)
            {
                WorldActivityTimeInst inst = kvp.Value;
                SimplePool<WorldActivityTimeInst>.ToPool(inst);
            }
            mWorldActivityTimeInsts.Clear();
        }
        #endregion

    }
}
