/*
 * Pooled data for one source row, holding the source index and name. Reset zeroes both fields and
 * returns the same object, and ToPool hands the object back to SimplePool.
 */
namespace Game.UI
{
    using Engine;
    using Engine.Pool;
    using Engine.UI;

    public class ItemSourceListItemData : SimplePool<ItemSourceListItemData>, IListItemDataListener, IPool<ItemSourceListItemData>
    {
        public int sourceIndex;
        public string sourceName;

        public ItemSourceListItemData()
        {
        }

        public ItemSourceListItemData Reset()
        {
            this.sourceIndex = 0;
            this.sourceName = string.Empty;
            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed int; any other type makes the cast throw.
            return (this.sourceIndex == ((int) userData));
        }

        public void ToPool()
        {
            SimplePool<ItemSourceListItemData>.ToPool(this);
        }
    }
}
