/*
 * One row of the activity list. Awake binds the row's icon, labels, buttons, countdown and four
 * reward slots. Assign copies an ActivityListItemData into them and picks the join button, the
 * rejoin button or a status text from the activity's status and whether its count is used up. The
 * join, rejoin and help buttons send the row's user data, unboxed as a uint activity key, to
 * ActivityLogic. The help tooltip uses the key that Assign stores instead. Clicking a reward slot
 * opens that item's details from the slot's stored ID.
 */
using System;
using System.Collections.Generic;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    internal class ActivityListItem : UIListItem, IListItemListener<ActivityListItemData>
    {
        private UISprite m_ActivityIcon;
        private UILabel m_ActivityName;
        private UILabel m_ActivityDesc;
        private UILabel m_ActivityCount;
        private UIButton m_HelpButton;
        private UIButton m_JoinButton;
        private UIButton m_ReJoinButton;
        private UISprite m_RedPoint;        
        private UILabel m_ActivityStatus;
        private UISprite m_ActivityFinish;        
        private UIDigitCountDown m_ActivityCD;
        private UILabel m_ActivityTime;
        private List<UIItemSlot> m_RewardList;        
        /// <summary>
        /// A copy of activityKey from the last Assign call. Only the tooltip handler reads it; the
        /// button handlers read userData instead.
        /// </summary>
        private uint m_ActivityID;

        public ActivityListItem() 
            : base()
        {
            
        }
        #region Base Class Animation

        protected override void Awake()
        {
            base.Awake();
            this.m_ActivityIcon = this.GetChild<UISprite>("ActivityIcon");
            this.m_ActivityName = this.GetChild<UILabel>("ActivityName");
            this.m_ActivityDesc = this.GetChild<UILabel>("ActivityDesc");
            this.m_HelpButton = this.GetChild<UIButton>("HelpButton");
            this.m_ActivityCount = this.GetChild<UILabel>("ActivityCount");
            this.m_JoinButton = this.GetChild<UIButton>("JoinButton");
            this.m_ReJoinButton = this.GetChild<UIButton>("ReJoinButton");
            this.m_ActivityStatus = this.GetChild<UILabel>("ActivityStatus");
            m_ActivityFinish = this.GetChild<UISprite>("ActivityFinish");            
            this.m_ActivityCD = this.AddComponentToChild<UIDigitCountDown>("ActivityCD");
            m_ActivityTime = GetChild<UILabel>("ActivityTime", false);
            m_RedPoint = GetChild<UISprite>("JoinButton/RedPoint", false);
            // The countdown text format is set once here and applies to every later SetRemainTime
            // call.
            if (this.m_ActivityCD != null)
            {
                this.m_ActivityCD.SetTextFormat(Data.GlobalStringData.ACTIVITY_GAMELEVEL_OPEN_CD);
            }
            this.m_RewardList = new List<UIItemSlot>();
            // Creates exactly four slots. Assign indexes this list up to
            // ActivityListItemData.MAX_REWARD_ITEM_COUNT, so the two counts must match.
            for (int i = 0; i < 4; ++i)
            {
                var reward = this.AddComponentToChild<UIItemSlot>("Reward" + (i + 1));
                EventDelegate.Add(reward.onClick, OnRewardQualityLabelClick);
                this.m_RewardList.Add(reward);
            }
            if (this.m_JoinButton != null)
            {
                EventDelegate.Add(this.m_JoinButton.onClick, OnTriggerView);
            }
            if (this.m_ReJoinButton != null)
            {
                // Rejoin shares the join handler. Assign shows rejoin in place of join when the
                // count is used up, and both buttons lead to the same template action.
                EventDelegate.Add(this.m_ReJoinButton.onClick, OnTriggerView);
            }
            if (this.m_HelpButton != null)
            {
                EventDelegate.Add(this.m_HelpButton.onClick, OnTriggerHelper);
                this.m_HelpButton.toolTipHandle = OnTriggerActivityTipHandle;
            }
        }

        /// <summary>
        /// 活动ToolTip提示函数句柄
        /// </summary>
        private void OnTriggerActivityTipHandle()
        {
            ToolTipLogic.Instance().HandleActivityToolTip(m_ActivityID);
        }

        /// <summary>
        /// 点击奖励查看物品详情
        /// </summary>
        private void OnRewardQualityLabelClick()
        {
            var icon = Engine.UI.UIItemSlot.current;
            // Ignores the click unless the current slot belongs to this row. A null
            // UIItemSlot.current also gives -1 and is ignored.
            var index = this.m_RewardList.IndexOf(icon);
            if (index < 0)
            {
                return;
            }
            // Convert accepts any convertible numeric user data, unlike the direct unboxing cast
            // used in ActivityEntranceDialog.
            var itemID = Convert.ToUInt16(icon.GetUserData());
            ItemDetailLogic.Instance().ShowItemDetail((uint)itemID);
        }

        /// <summary>
        /// 查看活动介绍
        /// </summary>
        private void OnTriggerHelper()
        {
            // Unboxes userData as uint. ActivityPage adds rows with the uint activityKey as user
            // data; a different boxed type would throw InvalidCastException here.
            ActivityLogic.Instance().OnTriggerActivityHelper((uint)this.userData);            
        }

        /// <summary>
        /// 参与活动模板
        /// </summary>
        private void OnTriggerView()
        {
            ActivityLogic.Instance().OnTriggerActivityTemplate((uint)this.userData);
        }

        #endregion

        /// <summary>
        /// 分配构建数据
        /// </summary>
        /// <param name="data">数据</param>
        public void Assign(ActivityListItemData data)
        {
            this.m_ActivityID = data.activityKey;
            SetActivityIcon(data.activityIcon);
            SetActivityName(data.activityName);
            SetActivityDesc(data.activityDesc);            
            SetActivityCount(data.activityCount);
            // When the count is used up, the remaining-count label is hidden and the finish mark
            // is shown instead.
            SetActivityCountVisible(!data.outActivityCount);
            SetActivityCD(data.activityOpenCD, data.activityOpenTime);
            SetTipVisible(data.showRedPoint);
            // Walks the four data entries alongside the four slots. A null slot or null entry is
            // skipped and keeps its previous state.
            for (int i = 0; i < ActivityListItemData.MAX_REWARD_ITEM_COUNT; ++i)
            {
                var reward = this.m_RewardList[i];
                var rewardData = data.rewardItem[i];
                if (reward == null || rewardData == null)
                {
                    continue;
                }
                // An entry with no icon hides its slot. Otherwise the icon comes from
                // itemTemplateID through UIAssets, so the entry's rewardIcon only decides
                // visibility.
                if (rewardData.IsEmpty())
                {
                    reward.visible = false;
                    continue;
                }
                reward.visible = true;                
                UIAssets.UpdateItemIcon(reward, rewardData.itemTemplateID);
                reward.SetCount(rewardData.rewardCount);                
            }
            // Can-join rows show exactly one button: join when outActivityCount is false, rejoin
            // when it is true. The leading true && has no effect.
            if (data.activityStatus == ActivityListItemData.ActivityStatus.AS_CANJOIN)
            {
                this.m_JoinButton.isVisible = true && !data.outActivityCount;
                this.m_ReJoinButton.isVisible = true && data.outActivityCount;
                this.m_ActivityStatus.isVisible = false;
            }
            else
            {
                this.m_JoinButton.isVisible = false;
                this.m_ReJoinButton.isVisible = false;
                this.m_ActivityStatus.isVisible = true;
                // COMPLETE shows ACTIVITY_ATTACK. INVLID and CLOSED both fall through to
                // ACTIVITY_UNOPENED.
                if (data.activityStatus == ActivityListItemData.ActivityStatus.AS_COMPLETE)
                {
                    this.m_ActivityStatus.text = Data.GlobalStringData.ACTIVITY_ATTACK;
                }
                else
                {
                    this.m_ActivityStatus.text = Data.GlobalStringData.ACTIVITY_UNOPENED;
                }
            }
        }


        /// <summary>
        /// 设置提示显示
        /// </summary>
        /// <param name="visible">可见性</param>
        private void SetTipVisible(bool visible)
        {
            if (m_RedPoint != null)
            {
                m_RedPoint.isVisible = visible;
            }
        }

        /// <summary>
        /// 设置活动图标
        /// </summary>
        /// <param name="iconName">图标名</param>
        private void SetActivityIcon(string iconName)
        {
            if (this.m_ActivityIcon != null)
            {
                this.m_ActivityIcon.spriteName = iconName;
            }
        }

        /// <summary>
        /// 设置活动名称
        /// </summary>
        /// <param name="name">名称</param>
        private void SetActivityName(string name)
        {
            if (this.m_ActivityName != null)
            {
                this.m_ActivityName.text = name;
            }
        }

        /// <summary>
        /// 设置活动描述
        /// </summary>
        /// <param name="activityDesc">描述</param>
        private void SetActivityDesc(string activityDesc)
        {
            if (this.m_ActivityDesc != null)
            {
                this.m_ActivityDesc.text = activityDesc;
            }
        }

        /// <summary>
        /// 设置活动参与数量
        /// </summary>
        /// <param name="count">参与数量</param>
        private void SetActivityCount(string count)
        {
            if (this.m_ActivityCount != null)
            {
                this.m_ActivityCount.text = count;
            }
        }

        /// <summary>
        /// 设置剩余次数的显示单元可见性
        /// </summary>
        /// <param name="visible">可见性</param>
        private void SetActivityCountVisible(bool visible)
        {
            if (this.m_ActivityCount != null)
            {
                this.m_ActivityCount.isVisible = visible;
            }
            if (this.m_ActivityFinish != null)
            {
                this.m_ActivityFinish.isVisible = !visible;
            }
        }

        /// <summary>
        /// 设置活动开启CD
        /// </summary>
        /// <param name="leftSeconds">剩余的秒数</param>
        /// <param name="fTime">开启时间</param>
        private void SetActivityCD(int leftSeconds, int fTime)
        {
            if (this.m_ActivityTime != null)
            {
                // The open-time label shows only above the preview threshold. With a threshold of
                // 100, a value of 150 shows this label, while 50 and 0 hide it.
                this.m_ActivityTime.isVisible = leftSeconds > Data.GlobalValueData.ACTIVITY_HALFHOUR_PREVIEW_TIME;
                // The text is updated even while the label is hidden, so it is already current
                // when the label becomes visible.
                this.m_ActivityTime.text = World.WorldSingleton<World.ServerTime>.Instance().FormatTime(Data.GlobalStringData.ACTIIVTY_OPEN_TIME_FORMAT, fTime);
            }
            if (this.m_ActivityCD != null)
            {
                // The countdown shows only when 0 < leftSeconds <= threshold. With a threshold of
                // 100, a value of 50 shows it, while 150 and 0 hide it; 0 therefore shows neither
                // the countdown nor the time label.
                this.m_ActivityCD.visible = leftSeconds > 0 && !(leftSeconds > Data.GlobalValueData.ACTIVITY_HALFHOUR_PREVIEW_TIME);
                this.m_ActivityCD.SetRemainTime(leftSeconds);
            }
        }
    }
}
