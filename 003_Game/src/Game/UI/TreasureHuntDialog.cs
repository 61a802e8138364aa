/*
 * Builds the treasure-hunt screen. It holds a map texture with a list of dig spots, eight reward
 * slots, up to four level stars, cost displays, and three buttons whose clicks go to
 * TreasureHuntLogic. Callers fill it through the setters. Each dig spot is found again by its
 * treasureIndex, which is stored as the list item's user data. Every method that changes spots or
 * rewards sets _bIsRebuildQualityEffect, and RestartEquipQualityFX consumes that flag to restart
 * the quality effects once on all reward slots and list items. Clear resets the whole screen
 * through ClearTreasure.
 */
using System.Collections.Generic;
using Engine.Pool;
using Engine.UI;
using Game.GameLogic;
using UnityEngine;
using Utils;

namespace Game.UI
{
    public class TreasureHuntDialog : Dialog
    {
        /// <summary>
        /// Number of reward slots. Awake expects children named Reward1 through Reward8.
        /// </summary>
        private const int TREASURE_REWARDS_NUM = 8;

        private UIImage _treasureMap = null;             //藏宝图
        private UIListCtrl _treasureContainer = null;    //可挖掘容器

        private UIButton _refreshButton = null;          //刷新按钮
        private UILabel _refreshConsume = null;          //刷新消耗

        private UIButton _startButton = null;            //开始按钮
        private UIMoneyCtrl _startConsume = null;          //开始挖掘消耗钻石

        private UIButton _bigTreasureButton = null;      //挖掘大宝藏按钮
        private UIMoneyCtrl _bigTreasureConsume = null;    //消耗钻石

        /// <summary>
        /// Filled once in Awake with one entry per reward slot, in slot order, so an index into
        /// this list matches the user data given to that slot.
        /// </summary>
        private List<TreasureHuntRewardItem> _treasureRewards = new List<TreasureHuntRewardItem>();

        private UILabel _remainDigCount = null;         //剩余可挖掘次数
        private List<UISprite> _starLevelList = null;   //宝藏等级星星
        private UISprite _treasureMapBg = null;			//藏宝图背景		
        /// <summary>
        /// Set by every change to spots or rewards. RestartEquipQualityFX clears it after
        /// restarting the effects.
        /// </summary>
        private bool _bIsRebuildQualityEffect = false;  //当切回活动界面时需要重新创建品质特效

        private UILabel _activityTip = null;                //开挖的时间限制文本

        protected override void Awake()
        {
            base.Awake();

            _treasureMap = AddComponentToChild<UIImage>("TreasureMap", true);
            _treasureContainer = AddComponentToChild<UIListCtrl>("TreasureMap/TreasureContainer", true);
            GameObject gameObject = GetChildObject("TreasureMap/TreasureContainer/TreasureItem", true);
            // The listener pairs TreasureHuntItem views with TreasureHuntItemData, passing the
            // TreasureItem child object and the container object.
            _treasureContainer.SetListener(new ListCtrlListener<TreasureHuntItem, TreasureHuntItemData>(gameObject, _treasureContainer.gameObject));

            _refreshButton = GetChild<UIButton>("RefreshButton", true);
            _refreshConsume = GetChild<UILabel>("RefreshConsume", true);

            _startButton = GetChild<UIButton>("StartButton", true);
            _bigTreasureButton = GetChild<UIButton>("BigTreasureButton", true);

            _treasureRewards = new List<TreasureHuntRewardItem>();
            for (int i = 0; i < TREASURE_REWARDS_NUM; ++i)
            {
                // Child names are 1-based while user data is 0-based: Reward1 gets 0 and Reward8
                // gets 7, and TreasureHuntRewardItem sends that value back on click.
                TreasureHuntRewardItem treasureHuntRewardItem = AddComponentToChild<TreasureHuntRewardItem>("Reward" + (i + 1), true);
                treasureHuntRewardItem.SetUserData(i);
                _treasureRewards.Add(treasureHuntRewardItem);
            }

            _remainDigCount = GetChild<UILabel>("RemainDigCount", true);
            _starLevelList = new List<UISprite>();
            for (int i = 1; i <= 4; ++i)
            {
                UISprite starSprite = GetChild<UISprite>("StarLevel" + i, true);
                // A missing star is skipped, so the list can hold fewer than four and later stars
                // move down. For example, with StarLevel2 missing, StarLevel3 sits at index 1.
                if (null == starSprite)
                {
                    continue;
                }
                _starLevelList.Add(starSprite);
            }

            _treasureMapBg = GetChild<UISprite>("TreasureMap/TreasureMapBg", true);
            _startConsume = AddComponentToChild<UIMoneyCtrl>("StartConsume", true);
            _bigTreasureConsume = AddComponentToChild<UIMoneyCtrl>("SpecialStartConsume", true);

            if (null != _bigTreasureButton)
            {
                EventDelegate.Add(_bigTreasureButton.onClick, OnTriggerBigTreasureButton);
            }
            if (null != _refreshButton)
            {
                EventDelegate.Add(_refreshButton.onClick, OnTriggerRefreshButton);
            }
            if (null != _startButton)
            {
                EventDelegate.Add(_startButton.onClick, OnTriggerStartButton);
            }

            _activityTip = GetChild<UILabel>("ActivityTip", true);
        }

        //重新启动装备品质特效
        public void RestartEquipQualityFX()
        {
            // Does nothing unless something has changed since the last restart, so repeated calls
            // with no change in between restart nothing.
            if (_bIsRebuildQualityEffect)
            {
                _bIsRebuildQualityEffect = false;

                //Update Reward
                foreach (TreasureHuntRewardItem treasureHuntRewardItem in _treasureRewards)
                {
                    if (null != treasureHuntRewardItem)
                    {
                        treasureHuntRewardItem.RestartQualityFX();
                    }
                }

                //Update Map
                List<UIListItem> allShowedItems = _treasureContainer.items;
                foreach (UIListItem item in allShowedItems)
                {
                    if (null != item)
                    {
                        TreasureHuntItem treasureHuntItem = item as TreasureHuntItem;
                        if (null == treasureHuntItem)
                        {
                            continue;
                        }
                        treasureHuntItem.RestartQualityFX();
                    }
                }
            }
        }

        public void SetBackground(string spname)
        {
            if (null != _treasureMapBg)
            {
                _treasureMapBg.spriteName = spname;
            }
        }

        private void OnTriggerBigTreasureButton()
        {
            TreasureHuntLogic.Instance().OnTriggerSpecialTreasure();
        }

        private void OnTriggerRefreshButton()
        {
            TreasureHuntLogic.Instance().OnTriggerRefresh();
        }

        private void OnTriggerStartButton()
        {
            TreasureHuntLogic.Instance().OnTriggerStart();
        }

        //设置宝藏等级  
        public void SetTreasureLevel(int level)
        {
            for (int i = 0; i < _starLevelList.Count; ++i)
            {
                // A star shows when its index is below level. Level 2 shows stars 0 and 1 and
                // hides the rest, 0 or less hides all, and any level above the star count shows
                // all.
                _starLevelList[i].isVisible = (i < level);
            }
        }

        public void SetRemainDigCount(string text)
        {
            if (null != _remainDigCount)
            {
                _remainDigCount.text = text;
            }
        }

        public float GetMapWidth()
        {
            if (null != _treasureMap)
            {
                return _treasureMap.GetTextureWidth();
            }
            // With no map component, the width and height fall back to 1 rather than 0.
            return 1;
        }

        public float GetMapHeight()
        {
            if (null != _treasureMap)
            {
                return _treasureMap.GetTextureHeight();
            }
            return 1;
        }

        public void EnableRefreshButton(bool enabled)
        {
            if (null != _refreshButton)
            {
                _refreshButton.isEnabled = enabled;
            }
        }

        public void SetRefreshConsume(string text)
        {
            if (null != _refreshConsume)
            {
                _refreshConsume.text = text;
            }
        }

        public void SetStartConsume(string text)
        {
            if (null != _startConsume)
            {
                // The start cost and the free-start text share one money control. SetStartConsume
                // and SetStartNoConsume each pass their text to it through a different method.
                _startConsume.SetSMoney(text);
            }
        }

        public void SetStartNoConsume(string text)
        {
            if (null != _startConsume)
            {
                _startConsume.SetFreeConsume(text);
            }
        }

        public void SetSpecialTreasureConsume(string text)
        {
            if (null != _bigTreasureConsume)
            {
                _bigTreasureConsume.SetSMoney(text);
            }
        }

        //设置藏宝图
        public void SetTreasureMap(string name)
        {
            if (null != _treasureMap)
            {
                _treasureMap.SetTexture(name, 500); //设置地图资源
            }
        }

        //移除所有宝藏 RemoveAllTreasure
        public void RemoveAllTreasure()
        {
            _bIsRebuildQualityEffect = true;
            if (null != _treasureContainer)
            {
                _treasureContainer.RemoveAllItem();
            }
        }

        //增加宝藏
        public void AddTreasure(TreasureHuntItemData item)
        {
            _bIsRebuildQualityEffect = true;
            if (null != _treasureContainer)
            {
                // treasureIndex is passed as the item's user data, which is how UpdateTreasure and
                // DigTreasure find the spot later. It is a ushort, which matches the cast in
                // TreasureHuntItemData.IsUserDataEqual.
                _treasureContainer.AddItem(item, item.treasureIndex, false);
            }
        }

        //更新宝藏
        public void UpdateTreasure(TreasureHuntItemData item)
        {
            if (null != _treasureContainer)
            {
                _bIsRebuildQualityEffect = true;
                // Updates the spot in place when one with the same treasureIndex exists. A result
                // of -1 means none exists, and the data is added as a new spot instead, so the
                // method works for both new and known spots.
                int index = _treasureContainer.GetItemIndexByUserData(item.treasureIndex, true);
                if (-1 == index)
                {
                    _treasureContainer.AddItem(item, item.treasureIndex, false);
                }
                else
                {
                    _treasureContainer.UpdateItemAt(index, item);
                }
            }
        }

        //挖掘宝藏
        public void DigTreasure(ushort treasureIndex, UIAtlas atlas, string iconName, string quality, string count, string qualityFX)
        {
            _bIsRebuildQualityEffect = true;
            // The flag is set before the lookup, so even a treasureIndex with no spot marks the
            // effects for restart. This method requires the container found in Awake, because it
            // uses it without a null check.
            int index = _treasureContainer.GetItemIndexByUserData(treasureIndex, true);
            if (-1 == index)
            {
                return;
            }

            // A spot that is found but is not a TreasureHuntItem is logged as an error and left
            // unchanged.
            TreasureHuntItem item = _treasureContainer.GetItem(index) as TreasureHuntItem;
            if (null == item)
            {
                Module.Log.Error("TreasureHuntDialog.DigTreasure empty");
                return;
            }

            item.DigTreasure(atlas, iconName, quality, count, qualityFX);
        }

        //获取宝藏奖励
        private TreasureHuntRewardItem GetRewardObject(int index)
        {
            // Only an index at or past the slot count returns null, and callers then skip the
            // slot.
            if (index >= _treasureRewards.Count)
            {
                return null;
            }
            return _treasureRewards[index];
        }

        //设置宝藏奖励物品
        public void SetRewardItem(int index, UIAtlas atlas, string iconName, string color, string count, string quality)
        {
            // The flag is set even when the index is out of range and no slot changes.
            _bIsRebuildQualityEffect = true;

            TreasureHuntRewardItem rewardItem = GetRewardObject(index);
            if (null == rewardItem)
            {
                return;
            }
            rewardItem.SetItemInfo(atlas, iconName, color, count, quality);
        }

        //设置宝藏奖励覆盖
        public void ShowRewardItemCover(int index, bool show)
        {
            // Unlike SetRewardItem, this does not set the rebuild flag.
            TreasureHuntRewardItem rewardItem = GetRewardObject(index);
            if (null == rewardItem)
            {
                return;
            }
            rewardItem.ShowCover(show);
        }

        //移除所有宝藏奖励
        public void RemoveAllReward()
        {
            _bIsRebuildQualityEffect = true;
            // Each slot deletes its item and hides its cover; the slots themselves stay in the
            // list.
            foreach (TreasureHuntRewardItem item in _treasureRewards)
            {
                item.Clear();
            }
        }

        public override void Clear()
        {
            base.Clear();

            // Clearing the dialog also clears the hunt, so a reopened screen starts with no spots,
            // no rewards, an empty map and a disabled refresh button.
            ClearTreasure();
        }

        //清除宝藏
        public void ClearTreasure()
        {
            RemoveAllTreasure();
            EnableRefreshButton(false);
            SetTreasureMap(string.Empty);
            RemoveAllReward();
            _bIsRebuildQualityEffect = true;
        }

        public void SetActivityTip(string info)
        {
            if (null != _activityTip)
            {
                _activityTip.text = info;
            }
        }

        //设置开始按钮开启状态 
        public void SetStartButtonEnable(bool isEnable)
        {
            if (null != _startButton)
            {
                _startButton.isEnabled = isEnable;
            }
        }

        //设置挖掘大宝藏按钮
        public void SetSpecialTreasureEnable(bool isEnabled)
        {
            if (null != _bigTreasureButton)
            {
                _bigTreasureButton.isEnabled = isEnabled;
            }
        }
    }
}
