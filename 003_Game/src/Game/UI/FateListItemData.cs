/*
 * Pooled data for one fate list row, keyed by globalIndex. fateName, fateLevel and fateProperty
 * are display strings, and fateTemplate supplies the icon and quality to FateListItem.
 */
using Engine.Pool;
using System;
using Engine.UI;

namespace Game.UI
{
	public class FateListItemData : SimplePool<FateListItemData>, IListItemDataListener
	{
		public ushort globalIndex;
		public string fateName;
		public string fateLevel;
		public string fateProperty;

        public Data.FateTemplate fateTemplate;

        public bool IsUserDataEqual(object rhs)
        {
            // Unboxing cast: rhs must be a boxed ushort, such as the globalIndex key that
            // FateBasePage passes.
            return this.globalIndex == (ushort)rhs;
        }

        /// <summary>
        /// Sets the key to zero and the three strings to empty, then returns the same instance.
        /// </summary>
        public FateListItemData Reset()
        {
            this.globalIndex = 0;
            this.fateName = String.Empty;
            this.fateLevel = String.Empty;
            this.fateProperty = String.Empty;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
