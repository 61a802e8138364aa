/*
 * Row view for one game level: name, icon, tip, lock mask, red dot and two reward star and label
 * pairs. Assign stores gameLevelID as the row's user data and sends each field to its widget. A
 * tap reads the ID back with Convert.ToUInt16 and passes it to GameLevelLogic.
 */
using Engine.UI;
using System;
using UnityEngine;

namespace Game.UI
{
    public class GameLevelItem : UIListItem, IListItemListener<GameLevelItemData>
    {
        UILabel _tipLabel = null;
        UILabel _gameLevelName = null;
        UIImage _gameLevelIcon = null;
        UISprite _logoMask = null;
        UISprite _redPoint = null;
        /// <summary>
        /// Both arrays hold two entries; Assign reads rewardStar and rewardTypeText at indices 0
        /// and 1, so the data needs at least two of each.
        /// </summary>
        UIStarCtrl[] _rewardStarArr = new UIStarCtrl[2];
        UILabel[] _rewardTypeTextArr = new UILabel[2];

        public GameLevelItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _tipLabel = GetChild<UILabel>("TipInfo");
            _gameLevelName = GetChild<UILabel>("GameLevelName");
            _gameLevelIcon = AddComponentToChild<UIImage>("GameLevelIcon");
            _logoMask = GetChild<UISprite>("Mask");
            _redPoint = GetChild<UISprite>("RedPoint");
            for(int i = 0; i < 2; i++)
            {
                // A missing child leaves a null entry, which Assign then skips.
                _rewardStarArr[i] = AddComponentToChild<UIStarCtrl>("RewardStar" + (i + 1));
                if(_rewardStarArr[i] != null)
                {
                    _rewardStarArr[i].SetSimpleStar(true);
                }
                _rewardTypeTextArr[i] = GetChild<UILabel>("RewardTypeLabel" + (i + 1));
            }
        }

        public void Assign(GameLevelItemData data)
        {
            // The ID is set first because OnTriggerButton reads it back from the user data.
            SetUserData(data.gameLevelID);
            SetGameLevelName(data.gameLevelName);
            SetIcon(data.gameLevelIcon);
            SetTips(data.tipsInfo);
            SetOpen(data.open);
            SetRedPoint(data.showRedPoint);
            for(int i = 0; i < 2;i++)
            {
                if(_rewardStarArr[i] != null)
                {
                    // A star count of 0 hides both the stars and their label. For example,
                    // rewardStar {3, 0} shows the first pair and hides the second; the text is
                    // still assigned.
                    _rewardStarArr[i].visible = data.rewardStar[i] != 0;
                    _rewardStarArr[i].ShowStar(data.rewardStar[i]);
                }
                if(_rewardTypeTextArr[i]!=null)
                {
                    _rewardTypeTextArr[i].isVisible = data.rewardStar[i] != 0;
                    _rewardTypeTextArr[i].text = data.rewardTypeText[i];
                }
            }
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // Convert.ToUInt16 works with any numeric type gameLevelID is boxed as; a value above
            // 65535 throws OverflowException.
            GameLogic.GameLevelLogic.Instance().OnClickedGameLevel(Convert.ToUInt16(GetUserData()));
        }

        void SetGameLevelName(string name)
        {
            if (_gameLevelName != null)
            {
                _gameLevelName.text = name;
            }
        }

        void SetIcon(string icon)
        {
            if (_gameLevelIcon != null)
            {
                _gameLevelIcon.SetTexture(icon, 500);
            }
        }

        void SetTips(string tips)
        {
            if (_tipLabel != null)
            {
                _tipLabel.text = tips;
            }
        }

        void SetOpen(bool open)
        {
            // _button is not null-checked here; an open level shows the button and hides the mask,
            // and a locked level does the reverse.
            _button.isVisible = open;
            if(_logoMask != null)
            {
                _logoMask.isVisible = !open;
            }
        }

        void SetRedPoint(bool show)
        {
            if (_redPoint != null)
            {
                _redPoint.isVisible = show;
            }
        }
    }
}
