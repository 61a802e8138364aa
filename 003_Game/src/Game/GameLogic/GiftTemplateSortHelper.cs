/*
 * Poolable wrapper that pairs a gift template with a sort priority, so that gift lists can be
 * ordered with List.Sort.
 */
using Data;
using Engine.Pool;
using System;

namespace Game.GameLogic
{
    public class GiftTemplateSortHelper : SimplePool<GiftTemplateSortHelper>, IPool<GiftTemplateSortHelper>, IComparable<GiftTemplateSortHelper>
    {
        public GiftTemplate giftTemplate;
        public int priority;

        public GiftTemplateSortHelper()
        {

        }

        public new GiftTemplateSortHelper Reset()
        {
            giftTemplate = null;
            priority = 0;
            return this;
        }

        /// <summary>
        /// Sorts ascending by priority: for priorities 2 and 1000, 2 - 1000 is below zero, so 2
        /// comes first.
        /// </summary>
        public int CompareTo(GiftTemplateSortHelper other)
        {
            return priority - other.priority;
        }
    }
}
