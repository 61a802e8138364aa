/*
 * Serves as the base for the welfare panel's tab logics. It defines the tab status codes, and
 * virtual hooks for entering, leaving, paying, claiming and red-point checks with empty or false
 * defaults. It also holds gift lookup helpers that subclasses share. GetItemGiftData turns a
 * job-specific item gift template into a pooled row with up to four reward slots. IsCurLogic lets
 * a subclass skip UI work unless WelfareLogic reports it as the current tab.
 */
using System.Collections.Generic;

using Engine;
using Engine.Utility;

using Game.UI;

using TELNERIO.Proto;

using Data;

namespace Game.GameLogic
{
    public class WelfareBaseCore
    {
        /// <summary>
        /// Status codes returned by GetStatus overrides; the base GetStatus returns 0, the same
        /// value as STATUS_NONE.
        /// </summary>
        protected const ushort STATUS_NONE = 0;
        protected const ushort STATUS_LIMIT = 1;
        protected const ushort STATUS_HAS_BUY = 2;
        protected const ushort STATUS_RECOMMAND = 3;
        protected const ushort STATUS_SUPER = 4;
        public WelfareBaseCore()
        {

        }

        public virtual void OnEnter()
        {

        }

        public virtual void OnLeave()
        {

        }

        public virtual ushort GetStatus()
        {
            return 0;
        }

        public virtual void OnGainGiftButton(uint conditionRule)
        {
            if(DebugLogic.Instance().GetClientPreCheck() == false)
            {
                return;
            }
        }

        public virtual void OnTriggerPay()
        {

        }

        protected virtual GiftBaseItemData GetItemGiftData(ItemGiftTemplate template, uint templateID)
        {
            if(template == null)
            {
                return null;
            }
            List<ItemGiftDetail> detailList = template.GetGiftDetail();           
            int itemIndex = 0;
            string icon,quality, qualityFx, count, itemName;
            uint itemCount = 0;
            uint itemTemplateID = 0;
            GiftBaseItemData item = Engine.Pool.SimplePool<GiftBaseItemData>.FromPool();
            UIAtlas atlas = null;

            // Skips entries with a zero value or zero type, and entries GiftLogic cannot resolve.
            // Only the first four resolved entries fill slots 0 to 3, and later ones are passed
            // over; e.g. six resolved entries fill four slots.
            foreach(ItemGiftDetail detail in detailList) 
            {
                if(detail.giftValue == 0 || detail.giftType == 0)
                {
                    continue;
                }

                bool exist = GiftLogic.GetGiftItemDetail(detail.giftType, detail.giftID, detail.giftValue,
                    out itemTemplateID, out atlas, out icon, out count, out itemName, out quality, out qualityFx, out itemCount);
                if(exist == false)
                {
                    continue;
                }
                if(itemIndex >= 4)
                {
                    continue;
                }

                GiftBaseItemData.RewardItemInfo info = item.allRewardItemInfo[itemIndex];
                info.count = count;
                info.atlas = atlas;
                info.icon = icon;
                info.itemTemplateID = itemTemplateID;
                info.quality = quality;
                info.qualityFX = qualityFx;
                itemIndex ++;
            }
            // The row is marked claimable here, so its button title is the gain text.
            item.templateID = templateID;     
            item.canGainReward = true;
            item.gainButtonTitle = GetGainButtonTitle(item.canGainReward);
              
            return item;
        }

        protected GiftGroup GetGiftGroup(ushort giftGroupId)
        {
            return GiftTemplateData.Instance().GetGiftGroup(giftGroupId);
        }

        protected ItemGiftTemplate GetGiftTemplate(uint giftID)
        {
           // Gift templates are resolved for the main player's job.
           ItemGiftTemplate itemTemplate = ItemGiftTemplateData.Instance().GetItemGiftTemplate(giftID, World.AoI.MainPlayer.Instance().GetJob());
            return itemTemplate;
        }

        protected string GetGainButtonTitle(bool canGain)
        {
            if(canGain)
            {
                return GlobalStringData.VIP_GAIN_GIFT;
            }
            return GlobalStringData.VIP_GAIN_GIFT_COMPLETE;
        }

        public virtual bool IsShowRedPoint()
        {
            return false;
        }

        public virtual bool IsCurLogic()
        {
            // WelfareLogic compares against this instance, so subclasses can return early from UI
            // refreshes while another tab is showing.
            return WelfareLogic.Instance().IsCurLogic(this);
        }
    }
}
