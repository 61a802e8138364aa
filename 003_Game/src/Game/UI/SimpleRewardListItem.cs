/*
 * Reward list row that shows one item template's icon and a count string. Clicking it opens the
 * template's details through ItemDetailLogic.
 */
using Engine;
using Engine.UI;
using UnityEngine;

using Data;
using World;
using Game.GameLogic;

namespace Game.UI
{
    public class SimpleRewardListItem : UIListItem, IListItemListener<SimpleRewardListItemData>
    {
        UIItemSlot mItemSlot;
        ushort curTemplateID;

        public SimpleRewardListItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            mItemSlot = this.AddComponentToChild<UIItemSlot>("ItemSlot", true);
            if (mItemSlot != null)
            {
                EventDelegate.Add(mItemSlot.onClick, new EventDelegate.Callback(OnClickItemSlot));
            }
        }

        void OnClickItemSlot()
        {
            // The ushort template ID is widened to uint for the detail call, for example 1001
            // becomes 1001u.
            ItemDetailLogic.Instance().ShowItemDetail((uint)curTemplateID, 0);
        }

        #region IListItemListener<SimpleRewardListItemData> 成员

        public void Assign(SimpleRewardListItemData data)
        {
            curTemplateID = data.itemTemplateID;

            if (mItemSlot != null)
            {
                // The slot is filled only when "ItemSlot" was found; the template ID is stored
                // either way, so a click still uses it.
                UIAssets.UpdateItemIcon(mItemSlot, curTemplateID);

                mItemSlot.SetCount(data.count);
            }
        }

        #endregion
    }
}
