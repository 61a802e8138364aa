/*
 * Turns one world activity's server schedule into a current phase and counts down to the next
 * phase boundary. Assign fills mPeriods with boundary times derived from begin_time and end_time.
 * CalPhase takes as the phase the index of the first boundary still in the future, so the phase
 * constants match positions in mPeriods. Update, fed elapsed seconds by WorldActivityManager,
 * lowers the countdown, recomputes the phase when it runs out and tells the listener of changes. A
 * second countdown fires a one-time half-hour preview notice.
 */
using Engine;
using Engine.Pool;
using Data;
using TELNERIO.Common.WorldActivityDef;

namespace World
{
    /// <summary>
    /// 确定某个世界活动是否开始计数并触发状态改变
    /// </summary>
    public class WorldActivityTimeInst : SimplePool<WorldActivityTimeInst>, IPool<WorldActivityTimeInst>
    {
        public const ushort PHASE_UNOPENED = 0;
        /// <summary>
        /// 预告阶段
        /// </summary>
        public const ushort PHASE_PREVIEW = 1;
        /// <summary>
        /// 入口阶段
        /// </summary>
        public const ushort PHASE_ENTRANCE = 2;
        /// <summary>
        /// 攻击阶段
        /// </summary>
        public const ushort PHASE_ATTACK = 3;
        /// <summary>
        /// 活动结束
        /// </summary>
        public const ushort PHASE_END = 4;
        /// <summary>
        /// 阶段数量
        /// </summary>
        public const ushort PHASE_COUNT = 5;

        private ushort mCurPhase = 0;
        /// <summary>
        /// 当前阶段剩余时间
        /// </summary>
        private float mRemainTimer = 0;
        private ushort mWorldActivityType;
        private uint mWorldActivityData;
        private IWorldActivityTimeListener mListener;

        private float mHalfHourPreviewRemainTimer = 0;


        //预告(20XX年X月X日开放,30分钟前开启预告)，开始，结束
        int[] mPeriods = new int[(int)(WorldActivityPeriodType.PERIOD_COUNT)];

        public WorldActivityTimeInst()
        {
        }

        public static uint CalKey(ushort mainType, uint subType)
        {
            // The main type fills the top 8 bits and the sub type the low 24. Only the low 8 bits
            // of mainType survive the shift, and keys stay distinct only while subType is below
            // 2^24. Example: mainType 3 and subType 5 give 0x03000005.
            return ((uint)mainType << 24 | (uint)subType);
        }

        /// <summary>
        /// 为不同阶段挂上时间
        /// </summary>
        /// <param name="timeInfo"></param>
        public void Assign(WorldActivityTime timeInfo)
        {
            mWorldActivityType = timeInfo.world_activity_type;
            mWorldActivityData = timeInfo.sub_type;
            mPeriods[(int)(WorldActivityPeriodType.BEFORE_PREVIEW)] = (int)timeInfo.begin_time - (int)GlobalValueData.ACTIVITY_GAMELEVEL_PREVIEW_TIME;
            mPeriods[(int)(WorldActivityPeriodType.PREVIEW)] = (int)timeInfo.begin_time;
            // CalDayTime returns 0 for activities other than the two it lists. For those, this
            // entry equals the preview entry, and CalPhase passes over the entrance phase.
            mPeriods[(int)(WorldActivityPeriodType.ENTRANCE)] = (int)timeInfo.begin_time + (int)CalDayTime(mWorldActivityType);
            mPeriods[(int)(WorldActivityPeriodType.END)] = (int)timeInfo.end_time;
            // The search starts from index 0, so a reassigned schedule can move back to an earlier
            // phase.
            mCurPhase = CalPhase(0);
            int halfHourPreviewTime = (int)timeInfo.begin_time - (int)GlobalValueData.ACTIVITY_HALFHOUR_PREVIEW_TIME;
            // Countdown to begin_time minus the half-hour lead, as given by ServerTime; it fires
            // in Update only if it starts above 0.
            mHalfHourPreviewRemainTimer = WorldSingleton<ServerTime>.Instance().GetRemainTime(halfHourPreviewTime);
        }

        public void SetListener(IWorldActivityTimeListener listener)
        {
            mListener = listener;
        }

        public void Update(float elapseTime)
        {
            // An ended activity stops both countdowns.
            if(mCurPhase == PHASE_END)
            {
                return;
            }
            if (mRemainTimer > 0)
            {
                mRemainTimer -= elapseTime;
                if (mRemainTimer <= 0)
                {
                    ushort oldPhase = mCurPhase;
                    // The search runs onward from the current phase. If several boundaries passed
                    // in one step, the phase jumps past all of them and the listener sees a single
                    // change from oldPhase.
                    mCurPhase = CalPhase(mCurPhase);
                    if (oldPhase != mCurPhase && mListener != null)
                    {
                        mListener.OnActivityPhaseChange(this, oldPhase);
                    }
                }
                
            }
            //半小时预告提示
            if (mHalfHourPreviewRemainTimer > 0 )
            {
                mHalfHourPreviewRemainTimer -= elapseTime;
                // Fires once, on the step where the countdown crosses 0, and stays silent
                // afterwards.
                if (mHalfHourPreviewRemainTimer <= 0 )
                {
                    if (mListener != null)
                    {
                        mListener.OnHalfHourPreviewStart(this);
                    }
                }
            }
        }

        private ushort CalPhase(ushort curPhase)
        {
            int tmpEnd;
            for (ushort i = curPhase; i < mPeriods.Length; i++)
            {
                tmpEnd = mPeriods[i];
                // A boundary equal to the current time counts as passed. Example: with boundaries
                // 100, 200 and 300 and now 250, indices 0 and 1 are skipped, and phase 2 is
                // returned with 50 seconds remaining. Once every entry has passed, the phase is
                // PHASE_END with no countdown.
                if (tmpEnd <= WorldSingleton<ServerTime>.Instance().GetRealTime())
                {
                    continue;
                }
                mRemainTimer = tmpEnd - WorldSingleton<ServerTime>.Instance().GetRealTime();
                return i;
            }
            mRemainTimer = 0;
            return WorldActivityTimeInst.PHASE_END;
        }


        #region 供UI使用的方法

        public ushort GetActivityType()
        {
            return mWorldActivityType;
        }

        public uint GetEffectValue()
        {
            return mWorldActivityData;
        }

        public ushort GetCurPhase()
        {
            return mCurPhase;
        }

        public int GetPhaseRemainTime()
        {
            // Truncated toward zero, so 2.7 seconds reads as 2.
            return (int)mRemainTimer;
        }

        public bool IsEndPhase()
        {
            return mCurPhase == WorldActivityTimeInst.PHASE_END;
        }

        public bool IsOpenPhase()
        {
            return mCurPhase == WorldActivityTimeInst.PHASE_ENTRANCE || mCurPhase == WorldActivityTimeInst.PHASE_ATTACK;
        }

        public bool IsUnopenedPhase()
        {
            return mCurPhase == WorldActivityTimeInst.PHASE_UNOPENED;
        }

        public bool IsPreviewPhase()
        {
            return mCurPhase == WorldActivityTimeInst.PHASE_PREVIEW;
        }

        public bool IsEntrancePhase()
        {
            return mCurPhase == WorldActivityTimeInst.PHASE_ENTRANCE;
        }


        public bool IsAttackPhase()
        {
            return mCurPhase == WorldActivityTimeInst.PHASE_ATTACK;
        }

        /// <summary>
        /// 预告剩余时间
        /// </summary>
        /// <returns></returns>
        public int GetPreviewRemainTime()
        {
            int end = mPeriods[(int)WorldActivityPeriodType.PREVIEW];
            // Time left until begin_time, where the preview phase ends.
            return WorldSingleton<ServerTime>.Instance().GetRemainTime(end);
        }

        public int GetOpenTime()
        {
            return mPeriods[(int)WorldActivityPeriodType.PREVIEW];
        }
        /// <summary>
        /// 结束剩余时间
        /// </summary>
        /// <returns></returns>
        public int GetRemainTime()
        {
            int end = mPeriods[(int)WorldActivityPeriodType.END];
            return WorldSingleton<ServerTime>.Instance().GetRemainTime(end);
        }
        #endregion
        /// <summary>
        /// 计算真个活动的持续天数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private uint CalDayTime(ushort id)
        {
            switch (id)
            {
                case GlobalValueData.ACTIVITY_WULING:
                    {
                        return GlobalValueData.WULING_ENTER_TIME;
                    }
                case GlobalValueData.ACTIVITY_MOHISTS:
                    {
                        return GlobalValueData.MOHISTS_ENTER_TIME;
                    }
            }
            return 0;
        }
        public WorldActivityTimeInst Reset()
        {
            mWorldActivityType = 0;
            mWorldActivityData = 0;
            mCurPhase = 0;
            mRemainTimer = 0;
            mListener = null;
            mHalfHourPreviewRemainTimer = 0;
            return this;
        }
    }

   
}
