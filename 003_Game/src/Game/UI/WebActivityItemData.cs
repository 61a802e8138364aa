/*
 * Pooled data for one activity list entry, matched by webActivityID and wiped by Reset before
 * reuse.
 */
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    public class WebActivityItemData : SimplePool<WebActivityItemData>, IListItemDataListener
    {
        public string webActivityName;
        public uint webActivityID;
        public bool redPoint;
        

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed uint, as WebActivityDialog keys rows by webActivityID.
            return webActivityID == (uint)userData;
        }

        public WebActivityItemData Reset()
        {
            webActivityID = 0;
            webActivityName = string.Empty;
            redPoint = false;
            
            return this;
        }

        /// <summary>
        /// Hides the inherited ToPool with one that returns this object to the SimplePool of its
        /// own type.
        /// </summary>
        public new void ToPool()
        {
            SimplePool<WebActivityItemData>.ToPool(this);
        }
    }
}
