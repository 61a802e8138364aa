/*
 * Pooled data for one system button, matched to list rows by systemID. Reset clears every field
 * before the object is reused.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class SystemButtonItemData : SimplePool<SystemButtonItemData>, IListItemDataListener
    {
        public int systemID;
        public string normalPath;
        public string hoverPath;
        public bool highLight;
        public bool showRedPoint;
        public bool isSubButton;

        public SystemButtonItemData()
        {
        }

        public SystemButtonItemData Reset()
        {
            systemID = 0;
            normalPath = string.Empty;
            hoverPath = string.Empty;
            highLight = false;
            showRedPoint = false;
            isSubButton = false;

            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // The direct cast needs a boxed int. A boxed value of another type throws
            // InvalidCastException, and null throws NullReferenceException.
            return systemID == (int)userData;
        }
        public void ToPool()
        {
            SimplePool<SystemButtonItemData>.ToPool(this);
        }
    }
}
