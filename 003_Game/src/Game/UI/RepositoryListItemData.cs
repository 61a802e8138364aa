/*
 * Pooled row data for the bag and repository lists. It holds the item ID, slot position, bag
 * global index, count text, open and binding flags and the item template. Every constructed
 * instance sets the pool's CREATE_COUNT to 10, and InitPool asks the pool to create 100 instances
 * up front.
 */
using Engine;
using Engine.Pool;
using Engine.UI;

using Data;
using JsonTable;
using World;

namespace Game.UI
{
    public class RepositoryListItemData : SimplePool<RepositoryListItemData>, IListItemDataListener
    {
        public uint itemID;
        public int slotIndex;
        /// <summary>
        /// 背包索引
        /// </summary>
        public ushort globalIndex;
        public string itemCount;
        public bool slotOpen;
        public bool isBinding;

        public ItemTemplate itemTemplate;

        public RepositoryListItemData()
        {
            // Writes the static CREATE_COUNT only when it differs from 10, so later constructions
            // leave it as it is.
            if (CREATE_COUNT != 10)
            {
                CREATE_COUNT = 10;
            }
        }

        #region IListItemDataListener 成员

        /// <summary>
        /// Matches by slotIndex. userData must be a boxed int; a boxed uint or ushort makes the
        /// unboxing cast throw InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            int data = (int)userData;
            return this.slotIndex == data;
        }

        #endregion

        /// <summary>
        /// Static. It calls the pool's CreateItem with 100 for this type and does not need an
        /// instance.
        /// </summary>
        public static void InitPool()
        {
            Engine.Pool.SimplePool<RepositoryListItemData>.CreateItem(100);
        }

        #region IPool 成员

        /// <summary>
        /// Restores every field to its empty value: template null and count text empty. It returns
        /// this instance so setup can be chained.
        /// </summary>
        public RepositoryListItemData Reset()
        {
            itemID = 0;
            slotIndex = 0;
            itemTemplate = null;
            itemCount = string.Empty;
            globalIndex = 0;
            slotOpen = false;
            isBinding = false;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }

        #endregion
    }
}
