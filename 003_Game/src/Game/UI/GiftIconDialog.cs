/*
 * Shows up to maxCount reward items in a dialog and opens item details when one is clicked. Each
 * item sits in a slot found by the child name assetName plus a one-based number.
 * SetItemGiftContent fills a slot by index, storing the item id as the slot's user data and param
 * as its common parameter. The click handler reads both values back and passes them to
 * ItemDetailLogic. Clear empties every slot and drops its user data, so later clicks on it do
 * nothing.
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

    public class GiftIconDialog : Dialog, IItemGiftIconListener
    {
        private List<UIItemSlot> _getItemList;
        /// <summary>
        /// Both fields are read only in Awake, so a subclass has to set them before base.Awake
        /// runs.
        /// </summary>
        protected int maxCount = 8;
        protected string assetName = "RewardItem";

        public GiftIconDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this._getItemList = new List<UIItemSlot>();
            // Missing children are skipped, so list indices are packed. For example, with
            // RewardItem1, RewardItem2 and RewardItem4 present, RewardItem4 becomes index 2.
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
            int index = this._getItemList.IndexOf(current);
            if (index == -1)
            {
                return;
            }
            object obj2 = current.GetUserData();
            // A slot emptied by Clear has null user data, so clicking it opens no detail.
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
            // The level badge is set only for a non-zero id whose template is found. Otherwise the
            // slot keeps the level it had before.
            if (itemId > 0)
            {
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
            for (int i = 0; i < this._getItemList.Count; i++)
            {
                UIItemSlot item = this._GetRewardItem(i);
                if (item == null)
                {
                    break;
                }
                item.DeleteItem();
                item.SetUserData(null);
            }
        }
    }
}
