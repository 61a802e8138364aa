/*
 * Row for the bag and repository lists. Assign copies the slot index and the bag global index from
 * the data. It then either empties the slot or fills in atlas, icon, count, binding lock, quality
 * frame, quality effect and level. Finally it sets the slot's open state from the data. A click
 * sends the global index to RepositoryLogic.OnTriggerItem, and RestartQualityFX lets the dialog
 * restart the slot's effect.
 */
using Engine.UI;
using UnityEngine;

using Data;

namespace Game.UI
{
    public class RepositoryListItem : UIListItem, IListItemListener<RepositoryListItemData>
    {
        BagItemSlot mItemSlot;
        ushort mGlobalIndex;
        int mIndex;

        public RepositoryListItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mItemSlot = AddComponentToChild<BagItemSlot>("ItemSlot", true);
            // The click handler is added without a null check, so the "ItemSlot" child must exist.
            EventDelegate.Add(mItemSlot.onClick, new EventDelegate.Callback(OnClickSlot));
        }

        void OnClickSlot()
        {
            GameLogic.RepositoryLogic.Instance().OnTriggerItem(mGlobalIndex);
        }

        public void RestartQualityFX()
        {
            if (mItemSlot != null)
            {
                mItemSlot.RestartQualityFX();
            }
        }

        #region IListItemListener<RepositoryListItemData> 成员

        public void Assign(RepositoryListItemData data)
        {
            mIndex = data.slotIndex;
            mGlobalIndex = data.globalIndex;

            // An itemID of 0 or a missing template both count as an empty slot.
            if (data.itemID == 0 || data.itemTemplate == null)
            {
                mItemSlot.DeleteItem();
            }
            else
            {
                // The atlas is set before the icon, since the icon sprite is chosen by name within
                // the item's own atlas.
                mItemSlot.SetAtlas(UIAssets.GetItemAtlas(data.itemTemplate));
                mItemSlot.SetIcon(data.itemTemplate.Icon);
                mItemSlot.SetCount(data.itemCount);
                mItemSlot.ShowBindingLock(data.isBinding);
                mItemSlot.SetQuality(GlobalStringData.ITEM_QUALITY_SPRITE[(int)data.itemTemplate.Quality]);
                mItemSlot.SetQualityFX(GlobalStringData.ITEM_QUALITY_FX[(int)data.itemTemplate.Quality]);
                mItemSlot.SetLevel(data.itemTemplate.GetLevelSpriteIndex());
            }

            // Runs for both empty and filled slots, so an empty slot can still show as open or
            // closed.
            mItemSlot.SetOpen(data.slotOpen);
        }

        #endregion
    }
}
