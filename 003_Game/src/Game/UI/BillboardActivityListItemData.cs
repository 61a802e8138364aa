/*
 * Pooled data for one leaderboard row, keyed in its list by rank; ToPool returns the instance to
 * the SimplePool, and Reset returns this for chaining.
 */
using System;
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class BillboardActivityListItemData : SimplePool<BillboardActivityListItemData>, IListItemDataListener
    {
        public UInt16 rank;
        public string roleName;
        public UInt32 dynamicGiftID;
        public string score;

        public BillboardActivityListItemData()
        {
        }

        /// <summary>
        /// Matches a row by comparing its rank with the user data the list passes in.
        /// </summary>
        public bool IsUserDataEqual(object obj)
        {
            return rank == Convert.ToInt16(obj);
        }

        public void ToPool()
        {
            SimplePool<BillboardActivityListItemData>.ToPool(this);
        }

        public BillboardActivityListItemData Reset()
        {
            rank = 0;
            roleName = string.Empty;
            dynamicGiftID = 0;
            return this;
        }
    }
}
