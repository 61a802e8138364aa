/*
 * Pooled row data for simple reward lists. It holds the reward's position, the item template to
 * show and its count text.
 */
using Engine;
using Engine.UI;
using Engine.Pool;

using Data;

namespace Game.UI
{
    public class SimpleRewardListItemData : SimplePool<SimpleRewardListItemData>, IListItemDataListener
    {
        public ushort rewardIndex;
        public ushort itemTemplateID;
        public string count;

        #region IListItemDataListener 成员

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed ushort; another boxed type makes the cast throw
            // InvalidCastException. Rows are matched by rewardIndex, not by template.
            return this.rewardIndex == (ushort)userData;
        }

        #endregion

        #region IPool 成员

        /// <summary>
        /// Zeroes both IDs, empties the count text and returns this instance for chaining.
        /// </summary>
        public SimpleRewardListItemData Reset()
        {
            rewardIndex = 0;
            itemTemplateID = 0;
            count = string.Empty;

            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }

        #endregion
    }
}
