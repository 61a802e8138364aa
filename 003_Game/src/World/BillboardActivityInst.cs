/*
 * Holds one ranking activity from the server: its name, billboard type, start, end and
 * result-display end times, and a reward list mapping rank limits to gift IDs. Assign refills it
 * from a message after returning the old rewards to the pool. End times are turned into remaining
 * time through the server clock, and reward lookups walk the list in the order the message gave
 * it.
 */
using System.Collections.Generic;
using Data;
using Module;
using Engine.Pool;

namespace World
{
    public class BillboardActivityInst : SimplePool<BillboardActivityInst>, IPool< BillboardActivityInst>
    {
        public uint id;
        public string activityName;
        public ushort billboardType;
        public  int startTime;
        public int endTime;
        public int showEndTime;
        public float endRemainTime;
        public float showEndRemainTime;
        IBillboardActivityListener _listener;
        List<BillboardActivityReward> _conditions = new List<BillboardActivityReward>();

        public BillboardActivityInst()
        {
        }

        public void SetListener( IBillboardActivityListener listener )
        {
            _listener = listener;
        }

        public void Assign(TELNERIO.Common.BillboardDef.BillboardActivity2 activityInfo)
        {
            // Rewards from an earlier message go back to the pool first, so repeated updates do
            // not pile up conditions.
            Unassign();

            id = activityInfo.sequence_id;
            activityName = activityInfo.activity_name;
            billboardType = activityInfo.billboard_type;
            startTime = (int)activityInfo.start_time;
            // Unassign leaves the times as they were, so an update with the same finish time keeps
            // the remaining time computed earlier.
            SetEndTime((int)activityInfo.finish_time);
            SetShowEndTime((int)activityInfo.client_show_over_time);

            foreach( TELNERIO.Common.BillboardDef.Activity2Condition condition in activityInfo.conditions )
            {
                BillboardActivityReward rewardData = SimplePool< BillboardActivityReward >.FromPool();
                rewardData.rank = condition.billboard_rank;
                rewardData.dynamicGiftID = condition.dynamic_gift_id;
                _conditions.Add( rewardData);
            }
        }

        public ushort GetRewardPlayerCount()
        {
            if( _conditions.Count <= 0 )
            {
                // With no reward tiers the shown count falls back to a global constant.
                return GlobalValueData.BILLBOARD_ACTIVITY_SHOW_COUNT;
            }

            // The last condition is taken as the widest rank, so with ranks 1, 3, 10 this returns
            // 10.
            return _conditions[_conditions.Count - 1].rank;
        }

        public void SetEndTime(int value)
        {
            if (endTime == value)
            {
                return;
            }
            endTime = value;
            // Recomputed only when the time changes.
            endRemainTime = WorldSingleton<ServerTime>.Instance().GetRemainTime(endTime);
        }
        public void SetShowEndTime(int value)
        {
            if (showEndTime == value)
            {
                return;
            }
            showEndTime = value;
            showEndRemainTime = WorldSingleton<ServerTime>.Instance().GetRemainTime(showEndTime);
        }

        public bool IsEnd()
        {
            return endRemainTime <= 0;
        }

        public bool IsShowingResult()
        {
            // True after the end while the display window has not run out; a remainder of exactly
            // zero still counts as showing.
            return IsEnd() && showEndRemainTime >= 0;
        }

        public BillboardActivityInst Reset()
        {
            id = 0;
            activityName = string.Empty;
            billboardType = 0;
            startTime = 0;
            endTime = 0;
            showEndTime = 0;
            Unassign();
            endRemainTime = 0f;
            showEndRemainTime = 0f;
            return this;
        }

        private void Unassign()
        {
            foreach( BillboardActivityReward reward in _conditions )
            {
                SimplePool< BillboardActivityReward >.ToPool( reward );
            }
            _conditions.Clear();
        }

        public uint GetGiftID( ushort rank )
        {
            // Rank 0 means no rank and gets no gift.
            if( rank == 0 )
            {
                return  0;
            }
            foreach( BillboardActivityReward reward in _conditions )
            {
                // The first tier whose limit reaches the rank wins: with tiers 1, 3, 10, rank 2
                // gets the tier-3 gift and rank 11 gets 0.
                if( rank <= reward.rank )
                {
                     return reward.dynamicGiftID;
                }
            }

            return 0;
        }

        public bool HasAnyDynamicGift(uint dynamicGiftID)
        {
            foreach( BillboardActivityReward reward in _conditions  )
            {
                if( reward.dynamicGiftID == dynamicGiftID )
                {
                    return true;
                }
            }
            return false;
        }
    }
}
