/*
 * Pooled data for one schedule row, keyed in its list by the key string; activityName holds one
 * name per day, read by index.
 */
using System;
using System.Collections.Generic;
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class WeekActivityListItemData : SimplePool<WeekActivityListItemData>, IListItemDataListener
    {
        public string key;

        public List<string> activityName = new List<string>();

        public WeekActivityListItemData()
        {
        }

        public bool IsUserDataEqual(object obj)
        {
            return key == Convert.ToString(obj);
        }

        public void ToPool()
        {
            SimplePool<WeekActivityListItemData>.ToPool(this);
        }

        /// <summary>
        /// Empties the name list in place, reusing the same list object, and returns this for
        /// chaining.
        /// </summary>
        public WeekActivityListItemData Reset()
        {
            activityName.Clear();
            return this;
        }
    }
}
