/*
 * Drives the activity entrance window. Awake looks up the labels, buttons, countdown, four reward
 * slots and three info panels by child path, and wires their clicks to ActivityLogic or
 * ItemDetailLogic. Callers then fill the window through the public setters. SetShowBoss chooses
 * which of the activity, boss or battlefield panels is visible, hides the picture in the boss view
 * and shows the VIP button only in the activity view. Reward slots carry their item ID as user
 * data, so a click on a slot can open that item's details. Most setters null-check their widget
 * before writing to it.
 */
using UnityEngine;
using System.Collections.Generic;
using Module;
using Game.GameLogic;

namespace Game.UI
{
    public class ActivityEntranceDialog : Dialog
    {
        private UILabel m_ActivityNameLabel;
        private Engine.UI.UIImage m_ActivityPicImage;
        private UILabel m_ActivityDescLabel;
        private UIButton m_EnterButton;
        private UIButton m_VIPButton;
        private UILabel m_VIPButtonLabel;
        private UIGrid m_ButtonContainer;
        private UILabel m_EnterButtonLabel;
        private GameObject m_AvatarContainer;
        private UIWidget m_ActivityInfo;
        private UILabel m_EnterCount;
        private UIButton m_BuyButton;
        private Engine.UI.UIDigitCountDown m_EnterCD;
        private UIButton m_ClearCDButton;
        private UIWidget m_BossInfo;
        private UILabel m_RefreshTime;
        private UIWidget m_BattleFieldInfo;
        private UILabel m_BattleFieldDesc;
        /// <summary>
        /// Holds the three info panels. A panel's position in this list is the type value
        /// SetShowBoss compares against.
        /// </summary>
        private List<UIWidget> m_AllSubWidget;
        /// <summary>
        /// Holds the reward slots in order: entry i is the child named "Reward" + (i + 1).
        /// </summary>
        private List<Engine.UI.UIItemSlot> m_RewardList;
        private UILabel m_LightMountianDesc;

        /// <summary>
        /// Pass one of these to SetShowBoss. Each value equals the position of its panel in
        /// m_AllSubWidget, so it must stay in step with the order in which Awake adds the panels.
        /// </summary>
        public const int SHOW_ACTIVITY = 0;

        public const int SHOW_BOSS = 1;

        public const int SHOW_BATTLEFIELD = 2;

        public ActivityEntranceDialog()
            : base()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            this.m_ActivityNameLabel = this.GetChild<UILabel>("ActivityName");
            this.m_ActivityPicImage = this.AddComponentToChild<Engine.UI.UIImage>("ActivityPic");
            this.m_ActivityDescLabel = this.GetChild<UILabel>("ActivityDesc");
            this.m_ButtonContainer = this.GetChild<UIGrid>("ButtonContainer");
            this.m_EnterButton = this.GetChild<UIButton>("ButtonContainer/EnterButton");
            this.m_VIPButton = this.GetChild<UIButton>("ButtonContainer/VIPButton");
            this.m_VIPButtonLabel = this.GetChild<UILabel>("ButtonContainer/VIPButton/Label");
            this.m_EnterButtonLabel = this.GetChild<UILabel>("ButtonContainer/EnterButton/Label");            
            this.m_ActivityInfo = this.GetChild<UIWidget>("ActivityInfo");
            this.m_EnterCount = this.GetChild<UILabel>("ActivityInfo/EnterCount");
            this.m_BuyButton = this.GetChild<UIButton>("ActivityInfo/BuyCount");
            this.m_ClearCDButton = this.GetChild<UIButton>("ActivityInfo/ClearCD");
            this.m_EnterCD = this.AddComponentToChild<Engine.UI.UIDigitCountDown>("ActivityInfo/EnterCD");
            this.m_EnterCD.SetShowType(2);
            this.m_BossInfo = this.GetChild<UIWidget>("BossInfo");
            this.m_RefreshTime = this.GetChild<UILabel>("BossInfo/RefreshTime");
            this.m_BattleFieldInfo = this.GetChild<UIWidget>("BattleFieldInfo");
            this.m_BattleFieldDesc = this.GetChild<UILabel>("BattleFieldInfo/BattleFieldDesc");
            this.m_AvatarContainer = this.GetChildObject("AvatarContainer");
            this.m_RewardList = new List<Engine.UI.UIItemSlot>();
            // Builds Reward1 to Reward4 from a zero-based i. All four slots share one click
            // handler, which tells them apart through UIItemSlot.current.
            for (int i = 0; i < 4; ++i)
            {
                var reward = this.AddComponentToChild<Engine.UI.UIItemSlot>("Reward" + (i + 1));
                EventDelegate.Add(reward.onClick, OnRewardQualityLabelClick);
                this.m_RewardList.Add(reward);
            }
            // The order of these three Add calls fixes the indices SetShowBoss uses: ActivityInfo
            // is 0, BossInfo is 1 and BattleFieldInfo is 2.
            this.m_AllSubWidget = new List<UIWidget>();
            this.m_AllSubWidget.Add(this.m_ActivityInfo);
            this.m_AllSubWidget.Add(this.m_BossInfo);
            this.m_AllSubWidget.Add(this.m_BattleFieldInfo);
            // Centring keeps the row balanced when the VIP button is hidden. ShowVIPButton asks
            // the grid to lay out again after each visibility change.
            this.m_ButtonContainer.centerChildren = true;
            //绑定事件
            EventDelegate.Add(this.m_EnterButton.onClick, OnTriggerEnter);
            EventDelegate.Add(this.m_BuyButton.onClick, OnTriggerBuyCount);
            EventDelegate.Add(this.m_ClearCDButton.onClick, OnTriggerClearCD);
            EventDelegate.Add(this.m_VIPButton.onClick, OnTriggerVIPButton);
            m_LightMountianDesc = this.GetChild<UILabel>("LightMountainDesc");
            // The boss panel starts hidden. The other two panels keep their prefab visibility
            // until SetShowBoss runs.
            this.m_BossInfo.isVisible = false;
        }

        /// <summary>
        /// 获取界面上所有使用到的图片的路径
        /// </summary>
        /// <returns>图片的路径</returns>
		public string GetUsingTexture()
        {
            // Returns an empty string instead of null when the picture component is missing, so
            // callers always get a string.
            if (m_ActivityPicImage == null)
            {
                return string.Empty;
            }
            return m_ActivityPicImage.GetTexturePath();
        }
        
        public void SetBattleFieldInfo(string desc)
        {
            if (this.m_BattleFieldDesc != null)
                this.m_BattleFieldDesc.text = desc;
        }
        
        /// <summary>
        /// 获取Avatar容器
        /// </summary>
        public GameObject AvatarContainer
        {
            get { return this.m_AvatarContainer; }
        }
        
        /// <summary>
        /// 查看角色奖励
        /// </summary>
        private void OnRewardQualityLabelClick()
        {
            // UIItemSlot.current is the slot that raised the click. When it is null, nothing
            // happens.
            var icon = Engine.UI.UIItemSlot.current;
            if (icon == null)
            {
                return;
            }
            // This is an unboxing cast, so the user data must be the boxed ushort that SetReward
            // stores. The ID is then widened to uint for ItemDetailLogic.
            var itemID = (ushort)icon.GetUserData();
            ItemDetailLogic.Instance().ShowItemDetail((uint)itemID);
        }
        /// <summary>
        /// 设置奖励
        /// </summary>
        /// <param name="index">奖励编号</param>
        /// <param name="itemID">模版ID</param>
        /// <param name="atlas"></param>
        /// <param name="iconName">图标</param>
        /// <param name="countLabel"></param>
        /// <param name="bgName">背景</param>
        public void SetReward(int index, ushort itemID, UIAtlas atlas, string iconName, string countLabel, string bgName)
        {
            var reward = GetReward(index);
            if (reward == null)
                return;
            // A null or empty icon name hides the slot and returns at once. The hidden slot keeps
            // its earlier atlas, count and item ID.
            if (string.IsNullOrEmpty(iconName))
            {
                reward.visible = false;
                return;
            }
            reward.visible = true;            
            reward.SetAtlas(atlas);
            reward.SetIcon(iconName);
            reward.SetCount(countLabel);
            reward.SetQuality(bgName);
            // Stores the item ID so that OnRewardQualityLabelClick can read it back when the slot
            // is clicked.
            reward.SetUserData(itemID);
            
        }

        /// <summary>
        /// 获取奖励
        /// </summary>
        /// <param name="index">奖励编号</param>
        /// <returns>奖励的UIItemSlot</returns>
        private Engine.UI.UIItemSlot GetReward(int index)
        {
            // An index at or beyond the slot count logs an error and returns null, and SetReward
            // then does nothing. For example, index 4 with four slots only writes the log line.
            if (index >= m_RewardList.Count)
            {
                Log.Error("ActivityEntranceDialog.GetReward index out of range:" + index);
                return null;
            }
            return m_RewardList[index];
        }
        
        /// <summary>
        /// 点击VIP地图按钮
        /// </summary>
        private void OnTriggerVIPButton()
        {
            // The VIP, buy, clear-CD and enter handlers pass no activity data. Each one just calls
            // the matching ActivityLogic method.
            ActivityLogic.Instance().OnTriggerVIPMap();
        }
        
        /// <summary>
        /// 点击购买VIP地图次数
        /// </summary>
        private void OnTriggerBuyCount()
        {
            ActivityLogic.Instance().OnTriggerBuyVIPMapCount();
        }

        /// <summary>
        /// 点击清除VIP地图CD
        /// </summary>
        private void OnTriggerClearCD()
        {
            ActivityLogic.Instance().OnTriggerClearVIPMapCD();
        }
        
        /// <summary>
        /// 点击进入活动
        /// </summary>
        private void OnTriggerEnter()
        {
            ActivityLogic.Instance().OnTriggerJoinActivity();
        }

        /// <summary>
        /// 设置活动名称
        /// </summary>
        /// <param name="name">名称</param>
        public void SetActivityName(string name)
        {
            if (this.m_ActivityNameLabel != null)
            {
                this.m_ActivityNameLabel.text = name;
            }
        }

        /// <summary>
        /// 设置活动图片
        /// </summary>
        /// <param name="iconName">图片名</param>
        public void SetActivityPic(string iconName)
        {
            if (this.m_ActivityPicImage != null)
            {
                this.m_ActivityPicImage.SetTexture(iconName, 500);
            }
        }

        /// <summary>
        /// 设置活动描述
        /// </summary>
        /// <param name="desc">描述</param>
        public void SetActivityDesc(string desc)
        {
            if (this.m_ActivityDescLabel != null)
            {
                this.m_ActivityDescLabel.text = desc;
            }
        }

        /// <summary>
        /// 设置剩余进入次数
        /// </summary>
        /// <param name="count">进入次数</param>
        public void SetEnterCount(string count)
        {
            if (this.m_EnterCount != null)
            {
                this.m_EnterCount.text = count;
            }
        }

        /// <summary>
        /// 设置进入CD
        /// </summary>
        /// <param name="seconds">进入倒计时秒数</param>
        public void SetEnterCD(int seconds)
        {
            if (this.m_EnterCD != null)
            {
                this.m_EnterCD.SetRemainTime(seconds);
            }
        }

        /// <summary>
        /// 设置刷新时间
        /// </summary>
        /// <param name="timeLabel">时间文本</param>
        public void SetRefreshTime(string timeLabel)
        {
            if (this.m_RefreshTime != null)
            {
                m_RefreshTime.text = timeLabel;
            }
        }

        /// <summary>
        /// 按类型显示活动、Boss或战场信息
        /// </summary>
        /// <param name="type">显示类型</param>
        public void SetShowBoss(int type)
        {
            // Shows only the panel whose index equals type. Example: type 1 (SHOW_BOSS) shows
            // BossInfo and hides the picture and the VIP button. Type 2 shows BattleFieldInfo,
            // keeps the picture and hides the VIP button. A type outside 0 to 2 hides all three
            // panels.
            for (int i = 0; i < this.m_AllSubWidget.Count; ++i)
            {
                var widget = this.m_AllSubWidget[i];
                if (widget == null)
                {
                    continue;
                }
                widget.isVisible = i == type;
            }
            // The picture is hidden only in the boss view.
            this.m_ActivityPicImage.visible = type != SHOW_BOSS;
            ShowVIPButton(type == SHOW_ACTIVITY);
        }
        
        public void ShowVIPButton(bool visible)
        {
            if (this.m_VIPButton != null)
            {
                this.m_VIPButton.isVisible = visible;                
            }
            // repositionNow makes the grid lay out its children again, so the buttons that remain
            // stay centred.
            if (this.m_ButtonContainer != null)
                this.m_ButtonContainer.repositionNow = true;
        }

        public void SetVIPButtonText(string text)
        {
            if (this.m_VIPButtonLabel != null)
                this.m_VIPButtonLabel.text = text;
        }

        public void SetEnterButtonText(string text)
        {
            if (this.m_EnterButtonLabel != null)
                this.m_EnterButtonLabel.text = text;
        }

        public void SetEnterButtonEnable(bool bEnable)
        {
            if (null != this.m_EnterButton)
            {
                this.m_EnterButton.isEnabled = bEnable;
            }
        }
        /// <summary>
        /// 附加使用的贴图路径
        /// </summary>
        /// <param name="ret">贴图路径列表，返回用</param>
        public void AppendUsingTexture(HashSet<string> ret)
        {

        }

        public void SetLightMountainVisible(bool bVisible)
        {
            if (null != m_LightMountianDesc)
            {
                // Visibility and text of this label are set separately; SetLightMountain changes
                // only the text.
                m_LightMountianDesc.isVisible = bVisible;
            }
        }

        public void SetLightMountain(string text)
        {
            if (null != m_LightMountianDesc)
            {
                m_LightMountianDesc.text = text;
            }
        }
    }
}
