/*
 * Keeps a two-level table from product type to item ID to fail count, filled from server data.
 * SetFailedCount and UpdateFailedCount do the same thing. After each write, the single listener
 * for that product type is called so its UI can reread counts through GetFailedCount. Clear
 * empties the counts but keeps the listeners.
 */
using System.Collections.Generic;
using TELNERIO.Common.FailCountDef;

namespace World
{
    /// <summary>
    /// 锻造失败次数（按产品类型和物品ID记录，服务器推送）
    /// </summary>
    public class CraftProductInfoManager : WorldSingleton<CraftProductInfoManager>
    {
        public delegate void Listener();

        Dictionary<int, Dictionary<ulong, int>> _failedCount = new Dictionary<int, Dictionary<ulong, int>>();
        Dictionary<int, Listener> _listeners = new Dictionary<int, Listener>();

        public void Clear()
        {
            _failedCount.Clear();
        }

        /// <summary>
        /// 每个产品类型一个监听器，后设的替换先设的
        /// </summary>
        public void SetFailedCountListener(int productType, Listener listener)
        {
            _listeners[productType] = listener;
        }

        public void SetFailedCount(FailCountData data)
        {
            Dictionary<ulong, int> counts;
            if (!_failedCount.TryGetValue(data.product_type, out counts))
            {
                // The inner table for a product type is created the first time data for that type
                // arrives.
                counts = new Dictionary<ulong, int>();
                _failedCount.Add(data.product_type, counts);
            }
            // The count is overwritten, not added to: pushing 3 and then 1 for the same ID leaves
            // 1.
            counts[data.id] = data.fail_count;
            Listener listener;
            // A null listener is allowed and is simply skipped.
            if (_listeners.TryGetValue(data.product_type, out listener) && listener != null)
                listener();
        }

        public void UpdateFailedCount(FailCountData data)
        {
            SetFailedCount(data);
        }

        public int GetFailedCount(int productType, ulong id)
        {
            Dictionary<ulong, int> counts;
            int count;
            if (_failedCount.TryGetValue(productType, out counts) && counts.TryGetValue(id, out count))
                return count;
            // An unknown product type or ID gives 0, the same as a recorded zero.
            return 0;
        }
    }
}
