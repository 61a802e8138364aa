/*
 * Applies the reward-slot pattern to a UI page. Awake finds up to maxCount children named
 * assetName plus a one-based number, keeps those that exist in a packed list and routes all their
 * clicks to one handler. SetItemGiftContent fills a slot by list index, storing itemId as user
 * data and param as the common parameter. A click reads both back and asks ItemDetailLogic to show
 * the item. Clear runs the base page clear and then RemoveAllReward, which deletes each slot's
 * item but leaves its user data in place.
 */
namespace Game.UI
{
    using Data;
    using Engine;
    using Engine.UI;
    using Game.GameLogic;
    using System;
    using UnityEngine;
    using System.Collections.Generic;

    public class GiftIconPage : UIPage, IItemGiftIconListener
    {
        private List<UIItemSlot> _getItemList;
        /// <summary>
        /// This value is used only in Awake, so changing it later has no effect on which slots
        /// exist.
        /// </summary>
        protected int maxCount = 8;
        protected string assetName = "RewardItem";

        public GiftIconPage()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this._getItemList = new List<UIItemSlot>();
            for (int i = 0; i < this.maxCount; i++)
            {
                UIItemSlot item = this.AddComponentToChild<UIItemSlot>(this.assetName + (i + 1), false);
                if (item == null)
                {
                    continue;
                }
                if (item != null)
                {
                    EventDelegate.Add(item.onClick, new EventDelegate.Callback(this._OnReward));
                }
                this._getItemList.Add(item);
            }
        }

        private void _OnReward()
        {
            UIItemSlot current = UIItemSlot.current;
            // All slots share this handler, which identifies the clicked slot by its position in
            // the list. A slot outside the list is ignored.
            int index = this._getItemList.IndexOf(current);
            if (index == -1)
            {
                return;
            }
            object obj2 = current.GetUserData();
            if (obj2 == null)
            {
                return;
            }
            ItemDetailLogic.Instance().ShowItemDetail(Convert.ToUInt32(current.GetUserData()), Convert.ToUInt32(current.GetCommonParam()));
        }

        public void SetItemGiftContent(int index, UIAtlas atlas, string id, string name, string count, string quality, string qualityFX, uint itemId, uint param)
        {
            UIItemSlot slot = this._GetRewardItem(index);
            if (slot == null)
            {
                return;
            }
            slot.SetAtlas(atlas);
            slot.SetCount(count);
            slot.SetIcon(id);
            slot.SetUserData(itemId);
            slot.SetCommonParam(param);
            slot.SetQuality(quality);
            slot.SetQualityFX(qualityFX);
            if (itemId > 0)
            {
                // The template lookup is skipped for itemId 0, and a missing template leaves the
                // level badge unchanged.
                ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(itemId, true);
                if (itemTemplate != null)
                {
                    slot.SetLevel(itemTemplate.GetLevelSpriteIndex());
                }
            }
        }

        private UIItemSlot _GetRewardItem(int index)
        {
            if ((index < 0) || (index >= this._getItemList.Count))
            {
                Module.Log.Error("GiftIconDialog.GetRewardItem index out of range:" + index);
                return null;
            }
            return this._getItemList[index];
        }

        public override void Clear()
        {
            base.Clear();
            this.RemoveAllReward();
        }

        protected void RemoveAllReward()
        {
            foreach (UIItemSlot slot in this._getItemList)
            {
                slot.DeleteItem();
            }
        }
    }
}
