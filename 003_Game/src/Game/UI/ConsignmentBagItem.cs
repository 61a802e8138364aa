/*
 * Row view and pooled record for one bag item in the consignment list. The record holds only a
 * global bag index. Assign looks that item up in BagManager and fills the slot icon, quality,
 * level, stack count and name from the item's template. Clicking the row sends the stored index to
 * AuctionLogic.
 */
using Data;
using Engine;
using Engine.Pool;
using Engine.UI;
using World.Item;

namespace Game.UI
{
    public class ConsignmentBagItem : UIListItem, IListItemListener<ConsignmentBagItemData>
    {
        private UIItemSlot m_slotItem;
        private UILabel m_labItemName;
        private ushort m_glbIdx;

        public ConsignmentBagItem():base()
        {

        }

        override protected void Awake()
        {
            base.Awake();

            m_slotItem = AddComponentToChild<UIItemSlot>("ItemSlot", true);
            m_labItemName = GetChild<UILabel>("ItemName", true);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            Game.GameLogic.AuctionLogic.Instance().OnTriggerBagItem(m_glbIdx);
        }

        public void Assign(ConsignmentBagItemData data)
        {
            ItemInst itemData = BagManager.Instance().GetItemInstByGlobalIndex(data.globalIndex);
            // No item at this index: the method returns before touching the slot, so the row keeps
            // its earlier contents and m_glbIdx keeps its earlier value.
            if (itemData == null)
                return;

            // 物品icons
            m_slotItem.SetAtlas(UIAssets.GetItemAtlas(itemData.itemTemplate));
            m_slotItem.SetIcon(itemData.itemTemplate.Icon);
            // The quality enum value indexes the sprite and effect name tables, so each quality
            // needs an entry in both tables.
            m_slotItem.SetQuality(GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemData.itemTemplate.Quality]);
            m_slotItem.SetQualityFX(GlobalStringData.ITEM_QUALITY_FX[(int)itemData.itemTemplate.Quality]);
            m_slotItem.SetLevel(itemData.itemTemplate.GetLevelSpriteIndex());

            string count = string.Empty;
            // Count text appears only for stacks above one: a stack of 5 shows "5", and a single
            // item shows nothing.
            if (itemData.stack_count > 1)
            {
                count = string.Format("{0}", itemData.stack_count);
            }

            m_slotItem.SetCount(count);
            m_labItemName.text = itemData.itemTemplate.Name;
            m_glbIdx = data.globalIndex;
        }
    }

    public class ConsignmentBagItemData : SimplePool<ConsignmentBagItemData>, IListItemDataListener, IPool<ConsignmentBagItemData>
    {
        public ushort globalIndex;

        public bool IsUserDataEqual(object inUserData)
        {
            return globalIndex == (ushort)inUserData;
        }

        public ConsignmentBagItemData Reset()
        {
            globalIndex = 0;
            return this;
        }

        public void ToPool()
        {
            ConsignmentBagItemData.ToPool(this);
        }
    }
}
