using UnityEngine;
using Game.GameLogic;
using Data;
using System.Collections.Generic;
using System;
using Module;

namespace Game.UI
{
    /// <summary>
    /// Invite confirm dialog with four reward slots that open item details when clicked.
    /// </summary>
    public class ActivityInviteDialog : OKCancelConfirmDialog
    {
        private List<Engine.UI.UIItemSlot> m_RewardList;

        protected override void Awake()
        {
            base.Awake();
            this.m_RewardList = new List<Engine.UI.UIItemSlot>();
            for (int i = 0; i < 4; ++i)
            {
                var reward = this.AddComponentToChild<Engine.UI.UIItemSlot>("Reward" + (i + 1));
                // Slots that fail to attach are skipped, so the list may hold fewer than four
                // entries.
                if (reward != null)
                {
                    EventDelegate.Add(reward.onClick, OnRewardQualityLabelClick);
                    this.m_RewardList.Add(reward);
                }
            }
        }

        /// <summary>
        /// 点击奖励查看详细
        /// </summary>
        private void OnRewardQualityLabelClick()
        {
            var icon = Engine.UI.UIItemSlot.current;
            // IndexOf also covers a null current slot or a click from another dialog's slot: both
            // give -1 and are ignored.
            var index = this.m_RewardList.IndexOf(icon);
            if (index < 0)
            {
                return;
            }
            // Convert.ToUInt16 accepts any convertible numeric user data, unlike a direct unboxing
            // cast.
            var itemID = Convert.ToUInt16(icon.GetUserData());
            ItemDetailLogic.Instance().ShowItemDetail((uint)itemID);
        }

        /// <summary>
        /// 删掉奖励
        /// </summary>
        public void RemoveAllReward()
        {
            foreach (var reward in this.m_RewardList)
            {
                reward.DeleteItem();
            }
        }
        /// <summary>
        /// 修改奖励
        /// </summary>
        /// <param name="index">奖励编号</param>
        /// <param name="itemID">模版ID</param>
        /// <param name="iconName">图标</param>
        /// <param name="countLabel">数量</param>
        public void SetReward(int index, ushort itemID, string iconName, string countLabel)
        {
            var reward = GetReward(index);
            if (reward == null)
                return;
            // The icon comes from the item ID; iconName is not used.
            UIAssets.UpdateItemIcon(reward, itemID);
            reward.SetCount(countLabel);
        }

        private Engine.UI.UIItemSlot GetReward(int index)
        {
            // The bound is fixed at 4, not the list count, so index 3 throws if a slot was skipped
            // in Awake; negative indices also throw.
            if (index >= 4)
            {
                Log.Error("ActivityInviteDialog.GetReward index out of range:" + index);
                return null;
            }
            return this.m_RewardList[index];
        }
    }
}
