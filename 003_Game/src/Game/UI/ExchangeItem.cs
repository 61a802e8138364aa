/*
 * One row of the exchange list: shows remaining count, reward text, consumption text, a background
 * sprite and an optional consume-type icon, and reports button clicks. Assign copies every field
 * of an ExchangeItemData into the widgets and remembers its exchangeType. The click handler sends
 * that exchangeType to the ExchangeLogic singleton. Each setter skips a child widget that was not
 * found.
 */
using UnityEngine;
using Engine;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
	public class ExchangeItem : UIListItem, IListItemListener<ExchangeItemData>
	{
        UILabel exchangeNumLabel;
        UILabel exchangeRewardInfoLabel;
        UILabel consumeInfoLabel;
        UISprite changeTypeBg;
        UIButton exchangeButton;
        UISprite consumeTypeBg;
        /// <summary>
        /// Set only by Assign; before the first Assign it is 0, which is the value a click would
        /// report.
        /// </summary>
        ushort currentExchangeType;

        protected override void Awake()
        {
            base.Awake();
            this.exchangeNumLabel = GetChild<UILabel>("ExChangeNumLabel");
            this.exchangeRewardInfoLabel = GetChild<UILabel>("ExchangeRewardInfo");
            this.consumeInfoLabel = GetChild<UILabel>("ConsumInfo");
            this.changeTypeBg = GetChild<UISprite>("ExchangeTypeBg");
            this.exchangeButton = GetChild<UIButton>("ExChangeButton");
            this.consumeTypeBg = GetChild<UISprite>("ConsumInfoBg");

            if(this.exchangeButton != null)
            {
                EventDelegate.Add(this.exchangeButton.onClick, this.OnSelectExchangeType);
            }
        }

        /// <summary>
        /// Sends the type of the row's current data, so a reused row reports whatever Assign last
        /// gave it.
        /// </summary>
        void OnSelectExchangeType()
        {
            GameLogic.ExchangeLogic.Instance().OnClickExchangeItemButton(this.currentExchangeType);
        }

        /// <summary>
        /// Must be called with non-null data; each field goes through its own guarded setter.
        /// </summary>
        public void Assign(ExchangeItemData itemData)
        {
            currentExchangeType = itemData.exchangeType;
            this.SetExchangeNum(itemData.remainCount);
            this.SetBackground(itemData.exchangeBackground);
            this.SetExchangeReward(itemData.rewardInfo);
            this.SetConsumeNum(itemData.exchangeConsume);
            this.SetConsumeTypeIcon(itemData.consumeIcon);
            // Visibility is applied after the sprite name, so a row can hold an icon name while
            // hiding it when isShowConsumeIcon is false.
            this.SetConsumeIconVisible(itemData.isShowConsumeIcon);
        }

        /// <summary>
        /// Takes a sprite name from the atlas already on ConsumInfoBg; the same sprite widget is
        /// shown or hidden by SetConsumeIconVisible.
        /// </summary>
        public void SetConsumeTypeIcon(string resName)
        {
            if(this.consumeTypeBg != null)
            {
                this.consumeTypeBg.spriteName = resName;
            }
        }

        public void SetConsumeIconVisible(bool value)
        {
            if(this.consumeTypeBg != null)
            {
                this.consumeTypeBg.isVisible = value;
            }
        }

        void SetExchangeNum(string num)
        {
            if(this.exchangeNumLabel != null)
            {
                this.exchangeNumLabel.text = num;
            }
        }

        void SetExchangeReward(string rewardInfo)
        {
            if(this.exchangeRewardInfoLabel != null)
            {
                this.exchangeRewardInfoLabel.text = rewardInfo;
            }
        }

        void SetConsumeNum(string consumptionNum)
        {
            if(this.consumeInfoLabel != null)
            {
                this.consumeInfoLabel.text = consumptionNum;
            }
        }

        void SetBackground(string resName)
        {
            if(this.changeTypeBg != null)
            {
                this.changeTypeBg.spriteName = resName;
            }
        }
	}
}
