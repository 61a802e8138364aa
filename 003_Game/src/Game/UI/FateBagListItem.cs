/*
 * A row in the fate bag grid, built around a BagItemSlot. Assign records the slot's globalIndex
 * and sets whether the slot is open. It then either clears the slot or fills its icon, count and
 * quality sprite from the fate template. Clicking sends the stored index to FateBagLogic.
 */
using Engine;
using Engine.Pool;
using Engine.Utility;
using Engine.UI;
using Data;
using Games.LogicObj;

namespace Game.UI
{
    public class FateBagListItem : UIListItem, IListItemListener<FateBagListItemData>
    {
        BagItemSlot slot;
        /// <summary>
        /// Copied from globalIndex in Assign and sent on click; it is 0 before the first Assign.
        /// </summary>
        ushort instID;
        protected override void Awake()
        {
            base.Awake();
            slot = AddComponentToChild<BagItemSlot>("ItemSlot");
            EventDelegate.Add(slot.onClick, OnTriggerBtn);
        }

        void OnTriggerBtn()
        {
            GameLogic.FateBagLogic.Instance().OnTriggerBagItem(instID);
        }

        public void Assign(FateBagListItemData itemData)
        {
            instID = itemData.globalIndex;
            slot.SetOpen(itemData.slotOpen);
            // A zero template ID and a missing template both count as an empty slot, so the
            // template is read only when it is present.
            if (itemData.fateTemplateID == 0 || itemData.fateTemplate == null)
            {
                slot.DeleteItem();
            }
            else
            {
                slot.SetIcon(itemData.fateTemplate.Icon);
                slot.SetCount(itemData.itemCount);
                // The template's Quality value is used directly as an index into
                // ITEM_QUALITY_SPRITE.
                slot.SetQuality(GlobalStringData.ITEM_QUALITY_SPRITE[itemData.fateTemplate.Quality]);
            }
        }
    }
}
