/*
 * Pooled data for one dig spot. TreasureHuntItem.Assign consumes it, and the list matches it by
 * treasureIndex when it looks a spot up.
 */
using Engine.Pool;
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    public class TreasureHuntItemData : SimplePool<TreasureHuntItemData>, IListItemDataListener
    {
        public ushort treasureIndex = 0;
        public bool showDig;
        public UIAtlas atlas = null;
        public string treasureIcon;
        public string treasureQuality;
        public string treasureQualityFX;
        public string treasureCount;
        public int posX = 0;
        public int posY = 0;
        public string normalSprite;

        public bool IsUserDataEqual(object userData)
        {
            // The user data must be a boxed ushort; unboxing a boxed int here throws
            // InvalidCastException.
            return treasureIndex == (ushort)userData;
        }

        /// <summary>
        /// showDig resets to true, so a fresh item shows the dig animation. atlas, posX, posY and
        /// normalSprite keep their earlier values.
        /// </summary>
        public TreasureHuntItemData Reset()
        {
            treasureIndex = 0;
            showDig = true;
            treasureIcon = string.Empty;
            treasureQuality = string.Empty;
            treasureCount = string.Empty;
            treasureQualityFX = string.Empty;

            return this;
        }

        public void ToPool()
        {
            SimplePool<TreasureHuntItemData>.ToPool(this);
        }
    }
}
