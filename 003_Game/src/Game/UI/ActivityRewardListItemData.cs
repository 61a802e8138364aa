/*
 * Pooled data for one reward tier row: an index used as the list key, a display name, and a fixed
 * array of MAX_REWARD_COUNT reward entries. The constructor fills every array slot with an entry
 * object. Reset then clears those entries in place instead of replacing them, so a pooled instance
 * is reused without new entry allocations. ToPool returns the instance to the SimplePool.
 */
using System;

using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class ActivityRewardListItemData : SimplePool<ActivityRewardListItemData>, IListItemDataListener
    {
        public class RewardItemInfo
        {
            public UInt16 itemTemplateID;
            public string itemCount;

            public RewardItemInfo()
            {
            }

            public void Reset()
            {
                itemTemplateID = 0;
                itemCount = string.Empty;
            }

            /// <summary>
            /// An entry counts as empty when its template ID is 0, the value Reset writes.
            /// </summary>
            public bool IsEmpty()
            {
                return 0 == itemTemplateID;
            }
        }

        public const int MAX_REWARD_COUNT = 8;
        public int rewardIndex = 0;
        public string rewardName = null;

        public RewardItemInfo[] allReward = new RewardItemInfo[MAX_REWARD_COUNT];

        public ActivityRewardListItemData()
            : base()
        {
            for (int i = 0; i < MAX_REWARD_COUNT; ++i)
            {
                allReward[i] = new RewardItemInfo();
            }
        }

        /// <summary>
        /// Returns true at the first entry with a nonzero template ID; an array whose entries are
        /// all empty or null gives false.
        /// </summary>
        public bool HasReward()
        {
            foreach (RewardItemInfo info in allReward)
            {
                if (null != info && !info.IsEmpty())
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsUserDataEqual(object userData)
        {
            return rewardIndex == Convert.ToUInt32(userData);
        }

        public void ToPool()
        {
            SimplePool<ActivityRewardListItemData>.ToPool(this);
        }

        /// <summary>
        /// Returns this so a caller can reset an instance and use it in one expression.
        /// </summary>
        public ActivityRewardListItemData Reset()
        {
            rewardIndex = -1;
            rewardName = string.Empty;

            for (int iIndex = 0; iIndex < MAX_REWARD_COUNT; ++iIndex)
            {
                if (null != allReward[iIndex])
                {
                    allReward[iIndex].Reset();
                }
            }

            return this;
        }
    }
}
