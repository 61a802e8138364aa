/*
 * Pooled description of one map marker or path point, matched by roleID.
 */
using UnityEngine;
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class MapPointItemData : SimplePool<MapPointItemData>, IListItemDataListener
    {
        public ulong roleID;

        public string image;

        public Vector3 location;

        public Vector2 size;

        public float rotate;

        public bool needSetSize;

        /// <summary>
        /// Restores the defaults, including the 28 by 28 size that the dialogs' AddMapPoint
        /// parameters also default to.
        /// </summary>
        public MapPointItemData Reset()
        {
            roleID = 0;

            image = string.Empty;

            location = Vector3.zero;

            size = new Vector2(28, 28);
            
            rotate = 0;

            needSetSize = false;

            return this;
        }

        public bool IsUserDataEqual(object other)
        {
            // other must be a boxed ulong; unboxing any other type, even an int, throws
            // InvalidCastException.
            return roleID == (ulong)other;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
