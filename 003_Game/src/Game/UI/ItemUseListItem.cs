/*
 * Row in an item-use list. It shows one bag item, found by its global index, in a BagItemSlot.
 * Assign copies the index and a use-source code from the row data and draws the item's icon,
 * quality frame, quality effect, level sprite and stack count. A click looks the item up again in
 * BagManager and opens its details through ItemDetailLogic. When the use source is 1, details open
 * only if PetRemakePetInfo allows a pet experience item to be used.
 */
using Engine;
using Engine.UI;
using UnityEngine;

using Data;
using World;
using World.Item;
using Game.GameLogic;

namespace Game.UI
{
    public class ItemUseListItem : UIListItem, IListItemListener<ItemUseListItemData>
    {
        BagItemSlot mItemSlot;
        ushort mCurGlobalIndex;
        ushort mUseSource;

        public ItemUseListItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            mItemSlot = this.AddComponentToChild<BagItemSlot>("ItemSlot", true);
            if (mItemSlot != null)
            {
                EventDelegate.Add(mItemSlot.onClick, new EventDelegate.Callback(OnClickItemSlot));
            }
        }

        void OnClickItemSlot()
        {
            // The item is fetched again on each click rather than cached. If it has left the bag
            // since Assign, the click does nothing.
            ItemInst item = BagManager.Instance().GetItemInstByGlobalIndex(mCurGlobalIndex);
            if (item == null)
                return;

            // Only source 1 has a gate. Any other value goes straight to the detail view.
            switch (mUseSource)
            {
                case 1:
                    {
                        if (!PetRemakePetInfo.Instance().CanUsePetExpItem())
                            return;
                    }
                    break;
            }

            ItemDetailLogic.Instance().ShowItemDetail(item, 0, 0u);
        }

        #region IListItemListener<ItemUseListItemData> 成员

        public void Assign(ItemUseListItemData data)
        {
            mCurGlobalIndex = data.globalIndex;
            mUseSource = data.useSource;

            if (mItemSlot != null)
            {
                ItemInst item = BagManager.Instance().GetItemInstByGlobalIndex(mCurGlobalIndex);
                // A missing item empties the slot and logs an error, so a stale row shows blank
                // instead of old contents.
                if (item == null)
                {
                    mItemSlot.DeleteItem();
                    Module.Log.Error("PetBookListItem.Assign no item");
                    return;
                }

                ItemTemplate itemTemp = item.itemTemplate;
                mItemSlot.SetIcon(itemTemp.Icon);
                // The quality enum is cast to int and used as an index into both sprite tables, so
                // its values must lie inside those arrays.
                mItemSlot.SetQuality(GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemp.Quality]);
                mItemSlot.SetQualityFX(GlobalStringData.ITEM_QUALITY_FX[(int)itemTemp.Quality]);
                mItemSlot.SetLevel(itemTemp.GetLevelSpriteIndex());

                // The stack count is shown as plain digits, for example 5 becomes "5".
                string count = string.Format("{0}", item.stack_count);
                mItemSlot.SetCount(count);
            }
        }

        #endregion
    }
}
