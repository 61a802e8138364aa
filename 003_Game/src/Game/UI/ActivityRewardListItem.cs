/*
 * List row that shows one reward tier: a name, up to MAX_REWARD_COUNT item slots in a grid, and a
 * label shown when the tier has no rewards. Awake collects the slots named RewardItem1,
 * RewardItem2 and so on, skipping missing ones, so the slot list can be shorter than the data
 * array. Assign fills the row from ActivityRewardListItemData and then asks the grid to reposition
 * its children after their visibility changed.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    public class ActivityRewardListItem : UIListItem, IListItemListener<ActivityRewardListItemData>
    {
        private UILabel m_rewardName = null;
        private List<UIItemSlot> m_rewardItem = null;
        private UIGrid m_itemContainer = null;
        private UILabel m_noRewardLabel = null;

        public ActivityRewardListItem()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            m_rewardItem = new List<UIItemSlot>();

            m_rewardName = GetChild<UILabel>("RewardName", true);

            m_itemContainer = GetChild<UIGrid>("RewardContainer", false);

            for (int iIndex = 0; iIndex < ActivityRewardListItemData.MAX_REWARD_COUNT; ++iIndex)
            {
                // Slot names are 1-based: index 0 looks up RewardContainer/RewardItem1.
                string strName = "RewardContainer/RewardItem" + (iIndex + 1);
                UIItemSlot slot = AddComponentToChild<UIItemSlot>(strName, true);
                // A missing slot is skipped rather than stored as null, so later slots move down;
                // with RewardItem3 absent, list index 2 holds RewardItem4.
                if (null == slot)
                {
                    continue;
                }

                m_rewardItem.Add(slot);
            }

            m_noRewardLabel = GetChild<UILabel>("NoReward", true);
        }

        public void Assign(ActivityRewardListItemData kData)
        {
            if (null != m_rewardName)
            {
                m_rewardName.text = kData.rewardName;
            }

            bool bHasReward = kData.HasReward();
            m_noRewardLabel.isVisible = !bHasReward;

            for (int iIndex = 0; iIndex < ActivityRewardListItemData.MAX_REWARD_COUNT; ++iIndex)
            {
                // Indexes the slot list up to MAX_REWARD_COUNT; indexes past a shorter list
                // yield no slot.
                UIItemSlot slot = iIndex < m_rewardItem.Count ? m_rewardItem[iIndex] : null;
                ActivityRewardListItemData.RewardItemInfo info = kData.allReward[iIndex];
                if (null == slot || null == info)
                {
                    continue;
                }

                // A slot is shown only when its entry's template ID is nonzero; hidden slots are
                // not given a new icon or count.
                slot.visible = !info.IsEmpty();
                if (slot.visible)
                {
                    UIAssets.UpdateItemIcon(slot, info.itemTemplateID);
                    slot.SetCount(info.itemCount);
                }
            }

            if (null != m_itemContainer)
            {
                m_itemContainer.Reposition();
            }
        }
    }
}
