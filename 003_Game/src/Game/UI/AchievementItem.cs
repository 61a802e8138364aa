/*
 * Fills one achievement row from an AchievementItemData: name, condition, count, progress bar,
 * status flag, claim button and a fixed number of reward slots. Assign stores the achievementID as
 * the row's user data; the claim button reads it back as a ushort. Each reward slot keeps the item
 * template id as its user data, and a parallel list keeps the extra param, so a slot click opens
 * the item detail with both values.
 */
using Engine.UI;
using System;
using UnityEngine;
using System.Collections.Generic;
using L = Module.Log;
using Game.GameLogic;

namespace Game.UI
{
    public class AchievementItem : UIListItem, IListItemListener<AchievementItemData>
    {
        public UILabel _achievementName = null;
        public UILabel _condition = null;
        public UILabel _count = null;
        public UISprite _gainGiftFlag = null;
        public UIButton _gainButton = null;

        public UISlider _expBar = null;

        /// <summary>
        /// One slot per reward index, created in Awake; entries may be null when a child is
        /// missing, and they are still added so that positions match reward indices.
        /// </summary>
        public List<UIItemSlot> _allRewardItem = null;

        /// <summary>
        /// Extra value per filled reward slot, rebuilt on each Assign and read by slot position
        /// when a slot is clicked.
        /// </summary>
        private List<uint> _allRewardItemParam;


        public AchievementItem()
		{
        }

        protected override void Awake()
		{
            base.Awake();
            
            _allRewardItemParam = new List<uint>();

            _achievementName = GetChild<UILabel>("Achievement");
            _condition = GetChild<UILabel>("Condition");
            _count = GetChild<UILabel>("CompletedCount");
            _gainGiftFlag = GetChild<UISprite>("CompletedFlag");
			
			//经验条
			_expBar = GetChild<UISlider>("CompletedExpBar");
			
            _gainButton = GetChild<UIButton>("GainButton");
            if (_gainButton != null)
            {
                EventDelegate.Add(_gainButton.onClick, RequestGainAchievementGift);
            }

            _allRewardItem = new List<UIItemSlot>();

            // Looks for children named RewardItem1, RewardItem2 and so on, up to
            // MAX_REWARD_ITEM_COUNT.
            for (int i = 0; i < AchievementItemData.MAX_REWARD_ITEM_COUNT; i++)
            {
                UIItemSlot item = AddComponentToChild<UIItemSlot>("RewardItem" + (i + 1));
                if (item != null)
                {
                    EventDelegate.Add(item.onClick, OnTriggerRewardItemShowDetail);
                }
                _allRewardItem.Add(item);
            }
        }

        void OnTriggerRewardItemShowDetail()
        {
            UIItemSlot item = UIItemSlot.current;
            // Finds which of this row's slots raised the click; a slot from another row gives -1
            // and is ignored.
            int index = _allRewardItem.IndexOf(item);
            if (index == -1)
            {
                return;
            }
            object obj = item.GetUserData();
            if (obj == null)
            {
                return;
            }
			uint param;
			// When the param list has no entry for this position, 0 is passed as the param.
			if (index < _allRewardItemParam.Count) 
			{
				param = _allRewardItemParam [index];
			} else {
				param = 0;
			}                            		
            // The slot's user data is the item template id that Assign set, unboxed as a uint.
            ItemDetailLogic.Instance().ShowItemDetail((uint)item.GetUserData(), param);
        }


        void RequestGainAchievementGift()
        {
            // The row's user data is the achievementID set in Assign, so the cast to ushort
            // matches what was stored.
            AchievementLogic.Instance().RequestTakeAchReward((ushort)GetUserData());
        }

        public void Assign(AchievementItemData data)
        {
            SetAchievementName(data.achievementName);
            SetCondition(data.condition);
            SetAchievementCount(data.count);
            SetGainButtonVisible(data.isShowButton);
            SetStatueFlag(data.achievementStatue);
            SetStatueFlagVisible(data.isShowStatue);  
            SetUserData(data.achievementID);
            SetExpBar(data.expBar);

            // The param list is cleared first, so values left from an earlier Assign of this
            // pooled row are not reused.
            _allRewardItemParam.Clear();
            
            for (int i = 0; i < AchievementItemData.MAX_REWARD_ITEM_COUNT; i++)
            {
                UIItemSlot iconItem = _allRewardItem[i];

                // A missing slot is skipped without adding a param.
                if (iconItem == null)
                {
                    continue;
                }
                AchievementItemData.RewardItemInfo itemInfo = data.allRewardItemInfo[i];

                if (itemInfo == null)
                {
                    continue;    
                }
                
                iconItem.SetCount(itemInfo.count);
                iconItem.SetAtlas(itemInfo.atlas);
                iconItem.SetIcon(itemInfo.icon);
                iconItem.SetQuality(itemInfo.quality);
                iconItem.SetQualityFX(itemInfo.qualityFX);
                iconItem.SetUserData(itemInfo.itemTemplateID);
                // One param is added per slot that was filled.
                _allRewardItemParam.Add(itemInfo.param);
            }
        }
		/// <summary>
		/// The value goes straight into the slider, which usually shows 0 to 1.
		/// </summary>
		public void SetExpBar(float value)
		{
			if(_expBar != null)
                _expBar.value = value;
		}
	

        private void SetAchievementName(string name)
        {
            if (_achievementName != null)
            {
                _achievementName.text = name;
            }    
        }

        private void SetCondition(string condition)
        {
            if (_condition != null)
            {
                _condition.text = condition;
            }    
        }

        private void SetAchievementCount(string count)
        {
            if (_count != null)
            {
                _count.text = count;
            }    
        }

        private void SetStatueFlag(string name)
        {
            if (_gainGiftFlag != null)
            {
                // The status string is used as a sprite name.
                _gainGiftFlag.spriteName = name;
            }    
        }

        private void SetStatueFlagVisible(bool isShow)
        {
            if (_gainGiftFlag != null)
            {
                _gainGiftFlag.isVisible = isShow;
            }    
        }

        public void SetGainButtonVisible(bool isShow)
        {
            if (_gainButton != null)
            {
                _gainButton.isVisible = isShow;
            }    
        }
    }  
}
