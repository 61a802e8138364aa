/*
 * Reward dialog: a list of ActivityRewardListItem rows built from the RewardPanel/List/ListItem
 * template and keyed by rewardIndex, plus a claim button that calls ActivityRewardLogic.
 */
using UnityEngine;
using Game.GameLogic;
using Engine.UI;
using System.Collections.Generic;

namespace Game.UI
{
    public class ActivityRewardDialog : Dialog
    {
        private UIListCtrl m_ActivityRewardList;
        private UIButton m_GetButton;
        public ActivityRewardDialog()
            : base()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            var activityItem = GetChildObject("RewardPanel/List/ListItem");
            // The list control is created only when the template exists. Without it
            // m_ActivityRewardList stays null, and RemoveAllReward and AddReward do nothing.
            if (activityItem != null)
            {
                this.m_ActivityRewardList = this.AddComponentToChild<UIListCtrl>("RewardPanel/List");   //列表要在自己的层次中
                var listCtrlListener = new ListCtrlListener<ActivityRewardListItem, ActivityRewardListItemData>(activityItem, this.m_ActivityRewardList.gameObject);
                this.m_ActivityRewardList.SetListener(listCtrlListener);     //实现监听方法
            }
            this.m_GetButton = this.GetChild<UIButton>("GetReward");
            if (this.m_GetButton != null)
            {
                EventDelegate.Add(this.m_GetButton.onClick, OnClickGetButton);
            }
        }

        /// <summary>
        /// 点击领取按钮触发函数
        /// </summary>
        private void OnClickGetButton()
        {
            // Passes no reward data; ActivityRewardLogic handles the claim without input from this
            // dialog.
            ActivityRewardLogic.Instance().OnTriggerGetReward();
        }

        public void RemoveAllReward()
        {
            if (this.m_ActivityRewardList != null)
            {
                this.m_ActivityRewardList.RemoveAllItem();
            }
        }
        public void AddReward(ActivityRewardListItemData item)
        {
            if (this.m_ActivityRewardList != null)
            {
                // Rows are keyed by rewardIndex boxed as user data.
                this.m_ActivityRewardList.AddItem(item, (object)item.rewardIndex, false);
            }
        }
    }
}
