/*
 * Pooled row data for the item-use list. It carries the bag global index of the item and a
 * use-source code that ItemUseListItem checks on click.
 */
using Engine;
using Engine.Pool;
using Engine.UI;

using Data;
using World;
using World.Item;

namespace Game.UI
{
    public class ItemUseListItemData : SimplePool<ItemUseListItemData>, IListItemDataListener
    {
        public ushort globalIndex;
        public ushort useSource;

        #region IListItemDataListener 成员

        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToUInt16 accepts any numeric user data that fits in a ushort. A value such
            // as 70000 throws OverflowException, and a non-numeric object throws as well.
            return this.globalIndex == System.Convert.ToUInt16(userData);
        }

        #endregion

        #region IPool 成员

        public void ToPool()
        {
            ToPool(this);
        }

        /// <summary>
        /// Clears both fields, so source 0 means no click gate, and returns this instance.
        /// </summary>
        public ItemUseListItemData Reset()
        {
            globalIndex = 0;
            useSource = 0;
            return this;
        }

        #endregion
    }
}
