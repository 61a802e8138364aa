/*
 * Extends the core remake flow to gem operations. Triggering an equipment item fills slot 0 as
 * usual, while triggering a gem passes it to a subclass hook. The page's gem list is filled after
 * the equipment list. Gem rows show how much of a stack is still free after subtracting the slots
 * already using it.
 */
namespace Game.GameLogic
{
    using Engine.Pool;
    using Game.UI;
    using UnityEngine;
    using World;
    using World.Item;

    public abstract class ItemRemakeGemBase : ItemRemakeCoreBase
    {
        /// <summary>
        /// Separate from the base page reference. SetGemBasePage sets only this one, so the base
        /// page must also be set through SetPage.
        /// </summary>
        private GemBasePage _page;

        public override void InitItem()
        {
            base.InitItem();
            this.InitGemList();
        }

        protected abstract void InitGemList();
        /// <summary>
        /// Also removes the gem row whose user data is the removed item's global index.
        /// </summary>
        public override void OnItemRemove(ushort itemIndex, ushort bagIndex)
        {
            base.OnItemRemove(itemIndex, bagIndex);
            this._page.RemoveGemByUserData((ushort) itemIndex);
        }

        /// <summary>
        /// Unlike the base version, this does not consult CanPutupItem before placing an item.
        /// </summary>
        public override void OnTriggerItem(ushort ItemInstIndex)
        {
            World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(ItemInstIndex);
            if (itemInstByGlobalIndex != null)
            {
                if (itemInstByGlobalIndex.IsEquipItem())
                {
                    SetOpItem(0, ItemInstIndex);
                }
                else if (itemInstByGlobalIndex.itemTemplate.IsGem())
                {
                    this.SetGemItem(itemInstByGlobalIndex);
                }
            }
        }

        protected void SetGemBasePage(GemBasePage page)
        {
            this._page = page;
        }

        protected virtual void SetGemItem(World.Item.ItemInst itemInst)
        {
        }

        /// <summary>
        /// Example: a stack of 5 placed in two active slots shows 3, and a negative difference is
        /// clamped to 0. bAdd chooses between adding a new row and updating an existing one.
        /// </summary>
        protected virtual void UpdateGem(World.Item.ItemInst itemInst, bool bAdd)
        {
            int opItemCount = 0;
            ItemRemakeListItemData item = SimplePool<ItemRemakeListItemData>.FromPool();
            item.globalIndex = itemInst.global_index;
            item.itemDesc = itemInst.itemTemplate.Introduction;
            opItemCount = this.GetOpItemCount(itemInst.global_index);
            opItemCount = (int) (itemInst.stack_count - opItemCount);
            if (opItemCount < 0)
            {
                opItemCount = 0;
            }
            string str = $"{opItemCount}";
            item.itemCount = str;
            if (bAdd)
            {
                this._page.AddGem(item);
            }
            else
            {
                this._page.UpdateGem(item);
            }
        }
    }
}
