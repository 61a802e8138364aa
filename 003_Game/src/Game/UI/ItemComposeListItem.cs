/*
 * One row in a composition product list. Assign takes a product ID and an item template ID, shows
 * the template's icon and name, and keeps the product ID so a click can report it to
 * ItemComposeLogic.OnTriggerComposeID.
 */
using UnityEngine;

using Engine;
using Engine.UI;

using Data;
using Game.GameLogic;

namespace Game.UI
{
    public class ItemComposeListItem : UIListItem, IListItemListener<ItemComposeListItemData>
    {
        UIItemSlot mItemSlot;
        UILabel mItemName;
        ushort mProductID;

        protected override void Awake()
        {
            base.Awake();
            mItemSlot = this.AddComponentToChild<UIItemSlot>("ItemSlot", true);
            mItemName = this.GetChild<UILabel>("ItemName", true);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();

            ItemComposeLogic.Instance().OnTriggerComposeID(mProductID);
        }

        #region IListItemListener<ItemComposeListItemData> 成员

        public void Assign(ItemComposeListItemData data)
        {
            // The product ID is stored before the template lookup. A click still reports it even
            // when the template is missing.
            this.mProductID = data.productID;

            ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(data.itemTemplateID, true);
            // When no template is found, the icon and name are not touched and keep their previous
            // contents.
            if (itemTemplate == null)
                return;

            UIAssets.UpdateItemIcon(mItemSlot, data.itemTemplateID);

            mItemName.text = itemTemplate.Name;
        }

        #endregion
    }
}
