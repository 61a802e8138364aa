/*
 * Pooled data record for one SimpleListItem, matched to its item by the integer key.
 */
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class SimpleListItemData : SimplePool<SimpleListItemData>, IListItemDataListener
    {
        public int itemKey;
        public string icon;
        public string text;
        public bool showRedPoint;

        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToInt32 turns a null userData into 0 and throws for values it cannot
            // convert.
            return itemKey == System.Convert.ToInt32(userData);
        }
        
        public void ToPool()
        {
            ToPool(this);
        }

        public SimpleListItemData Reset()
        {
            itemKey = -1;
            icon = string.Empty;
            text = string.Empty;
            showRedPoint = false;
            return this;
        }
    }
}
