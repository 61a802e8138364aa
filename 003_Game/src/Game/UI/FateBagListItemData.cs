/*
 * Pooled data for one fate bag slot, keyed by globalIndex. Reset clears the template ID, index,
 * count, open flag and template reference for reuse.
 */
using Engine.Pool;
using Games.GeneratedPlayerCmdClass;
using Engine.UI;

namespace Game.UI
{
	public class FateBagListItemData : SimplePool<FateBagListItemData>, IListItemDataListener
	{
		public ushort fateTemplateID;
		public ushort globalIndex;
		public string itemCount;
        public bool slotOpen;

        public Data.FateTemplate fateTemplate;

        public bool IsUserDataEqual(object rhs)
        {
            // Unboxing cast: rhs must be a boxed ushort, such as the globalIndex that FateBagPage
            // passes as the row key.
            return this.globalIndex == (ushort)rhs;
        }

        public FateBagListItemData Reset()
        {
            this.fateTemplateID = 0;
            this.globalIndex = 0;
            this.itemCount = string.Empty;
            this.slotOpen = false;
            this.fateTemplate = null;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
