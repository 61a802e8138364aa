/*
 * Pooled record that pairs an item template with a running count; Reset clears both so a recycled
 * instance starts empty.
 */
using Engine.Pool;
using Data;

namespace World.Item
{
    // 同时为了加速简单化,统计物品个数的帮助类
    public class ItemCountHelper : SimplePool<ItemCountHelper>, IPool<ItemCountHelper>
    {
        public ItemTemplate itemTemplate;
        public int itemCount;

        #region IPool

        public ItemCountHelper Reset()
        {
            itemTemplate = null;
            itemCount = 0;
            return this;
        }

        #endregion
    }
}
