/*
 * One row of a month-card list. Awake finds the row's labels, icon and pay button by child path
 * and hooks the button's click. Assign then copies a MonthCardItemDate into them. The row's user
 * data holds the card's typeID, so a click hands that ID to WebActivityLogic.OnTriggerPayBtn.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class MonthCardItem : UIListItem, IListItemListener<MonthCardItemDate>
    {
        UILabel mCountOfDay;
        UILabel mTitle;
        UILabel mButtonTitle;
        UISprite mIcon;
        UIButton mButton;

        public MonthCardItem()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mCountOfDay = GetChild<UILabel>("Count");
            mIcon = GetChild<UISprite>("RewardIcon");
            mButton = GetChild<UIButton>("PayButton");
            mTitle = GetChild<UILabel>("Title");
            mButtonTitle = GetChild<UILabel>("PayButton/Label");

            if (mButton != null)
            {
                EventDelegate.Add(mButton.onClick, OnClickButton);
            }
        }

        /// <summary>
        /// The list control calls this for a new or refilled row. OnClickButton reads back the
        /// typeID stored as user data here, so its type must stay ushort.
        /// </summary>
        public void Assign(MonthCardItemDate data)
        {
            this.SetButtonTitle(data.buttonTitle);
            this.SetCountOfDay(data.countOfDay);
            this.SetTitle(data.title);
            this.SetIcon(data.icon);
            this.SetUserData(data.typeID);
            // When isGainGift is true, the pay button component's enabled flag is set to false;
            // otherwise it is set to true.
            this.DisableButton(data.isGainGift);
        }

        private void OnClickButton()
        {
            // The unboxing cast works only because Assign stored a ushort typeID. A boxed int or
            // uint here would throw InvalidCastException.
            WebActivityLogic.Instance().OnTriggerPayBtn((ushort)GetUserData());
        }

        public void SetCountOfDay(string count)
        {
            if (mCountOfDay != null)
            {
                mCountOfDay.text = count;
            }
        }

        public void SetIcon(string icon)
        {
            if (mIcon != null)
            {
                mIcon.spriteName = icon;
            }
        }

        public void SetTitle(string title)
        {
            if (mTitle != null)
            {
                mTitle.text = title;
            }
        }

        public void SetButtonTitle(string title)
        {
            if (mButtonTitle)
            {
                mButtonTitle.text = title;
            }
        }

        /// <summary>
        /// Toggles the UIButton component's enabled flag rather than its visibility property. If
        /// the PayButton child was not found, nothing happens.
        /// </summary>
        private void DisableButton(bool disable)
        {
            if (mButton != null)
            {
                mButton.enabled = !disable;
            }
        }
    }
}
