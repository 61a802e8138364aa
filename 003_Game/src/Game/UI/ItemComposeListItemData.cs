/*
 * Pooled row data for the composition product list. It carries the product ID and the template ID
 * that the row displays, and can be reset and returned to its pool.
 */
using Engine;
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class ItemComposeListItemData : SimplePool<ItemComposeListItemData>, IListItemDataListener
    {
        public ushort productID;    //合成产品的ID
        public ushort itemTemplateID;

        #region IListItemDataListener 成员

        /// <summary>
        /// userData must be a boxed ushort; any other boxed type makes the unboxing cast throw
        /// InvalidCastException. The match is against productID, not itemTemplateID.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return (ushort)userData == this.productID;
        }

        #endregion

        #region IPool 成员

        /// <summary>
        /// Zeroes both IDs and returns this instance, so a reset can be chained with further setup.
        /// </summary>
        public ItemComposeListItemData Reset()
        {
            productID = 0;
            itemTemplateID = 0;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
        #endregion

    }
}
