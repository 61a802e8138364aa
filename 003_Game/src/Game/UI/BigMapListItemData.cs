/*
 * Pooled data for one big-map list row; its index doubles as the row's lookup key.
 */
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class BigMapListItemData : SimplePool<BigMapListItemData>, IListItemDataListener
    {
        public int index;

        public string title;

        public string titleBg;

        public string name;

        public BigMapListItemData Reset()
        {
            index = -1;

            title = string.Empty;

            titleBg = string.Empty;

            name = string.Empty;

            return this;
        }

        public bool IsUserDataEqual(object other)
        {
            // other must be a boxed int; unboxing any other type throws InvalidCastException.
            return index == (int)other;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
