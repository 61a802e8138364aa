/*
 * Handles star attaching for equipment on top of the core remake flow. Items whose template cannot
 * take stars are refused when placed, with a message. The craft product template is found by the
 * item's suit id rather than its type id, so items with the same suit id share one product. The
 * attached page shows a fixed description and the current star text of the slot-0 item; remaking,
 * consumption and requests come from ItemRemakeCoreBase.
 */
namespace Game.GameLogic
{
    using Data;
    using Game.UI;
    using TELNERIO.Proto;
    using UnityEngine;
    using World;
    using World.Item;

    public class ItemRemakeAttachStar : ItemRemakeCoreBase
    {
        private AttachStarPage _page;

        public ItemRemakeAttachStar()
        {
            // Operation type sent with requests and used as the key for product templates.
            _opType = 5;
        }

        protected override bool CanPutupItem(World.Item.ItemInst itemInst)
        {
            if (!base.CanPutupItem(itemInst))
            {
                return false;
            }
            if (!itemInst.itemTemplate.CanStar())
            {
                SystemInfoManager.Instance().ShowSystemInfo(0x1b6c, null, null, null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Differs from the base lookup only in keying on GetSuitID. Returns null when the slot is
        /// empty or the item can no longer be found.
        /// </summary>
        protected override Data.CraftProductTemplate GetProductTemplate(bool bLog = true)
        {
            ushort opItem = GetOpItem(0);
            if (opItem == 0xffff)
            {
                return null;
            }
            World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
            if (itemInstByGlobalIndex != null)
            {
                return Data.CraftProductData.Instance().GetCraftProductTemplate((ushort) _opType, itemInstByGlobalIndex.itemTemplate.GetSuitID(), bLog);
            }
            return null;
        }

        public override void OnRemakeSuccess(ushort ItemInstId)
        {
            base.OnRemakeSuccess(ItemInstId);
            SystemInfoManager.Instance().ShowSystemInfo(0x1b6d, null, null, null);
        }

        /// <summary>
        /// Sets this class's page and the base page, then writes the fixed description. A null page
        /// is stored without error and gets no description.
        /// </summary>
        public void SetAttachStarPage(AttachStarPage page)
        {
            _page = page;
            SetPage(page);
            if (_page != null)
            {
                _page.SetRemakeDesc(Data.GlobalStringData.ITEMREMAKE_ATTACHSTAR_DESC);
            }
        }

        /// <summary>
        /// An empty slot blanks the property text; a slot whose item cannot be found leaves the
        /// text unchanged.
        /// </summary>
        protected override void UpdateOpItemInfo(int index)
        {
            base.UpdateOpItemInfo(index);
            ushort opItem = GetOpItem(index);
            if (opItem != 0xffff)
            {
                World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
                if (itemInstByGlobalIndex != null)
                {
                    string attachStarText = ItemLogic.GetAttachStarText(itemInstByGlobalIndex);
                    _page.SetItemProeprty(attachStarText);
                }
            }
            else
            {
                _page.SetItemProeprty(string.Empty);
            }
        }

        protected override void PlaySucessSound()
        {
            Engine.Audio.AudioSystem.Instance().PlaySoundByID(0, 0x42, 1, 0f);
        }
    }
}
