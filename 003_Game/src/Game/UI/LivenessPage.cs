/*
 * Drives a liveness page made of a value label and progress bar, up to five milestone gift buttons
 * with labels, a list of daily activity rows, and a button that opens the weekly activity dialog.
 * Awake gathers the milestone widgets by numbered name into three lists, and callers address them
 * afterwards by list position. Activity rows are LivenessItem views filled from pooled
 * LivenessItemData records keyed by activityID, and UpdateItem adds or refreshes a row by that
 * key. Clicks go to WelfareLogic or WeekActivityLogic: gift buttons report their list position,
 * and activity rows report their stored activityID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine.UI;
using Engine.Pool;
using Game.GameLogic;

namespace Game.UI
{
	public class LivenessPage : UIPage
	{
        private UILabel mLivenessValue;
        List<UIButton> mGainButtonList;
        List<UILabel> mLabelList;
        List<UIButton> mCountGainButtonList;
        UISlider mLivenessBar;

        UIListCtrl mActivityList;

        UIButton mWeekActivityButton;

        public LivenessPage()
		{
		}

        protected override void Awake()
        {
            base.Awake();

            this.mLivenessValue = this.GetChild<UILabel>("LivenessValue");
            this.mLivenessBar = this.GetChild<UISlider>("LivenessBar");
            this.mGainButtonList = new List<UIButton>();
            this.mLabelList = new List<UILabel>();
            this.mCountGainButtonList = new List<UIButton>();
            this.mWeekActivityButton = this.GetChild<UIButton>("WeekActivityButton");

            this.mActivityList = this.AddComponentToChild<UIListCtrl>("DailyActivityPanel/Grid");
            GameObject gameObject = GetChildObject("DailyActivityPanel/Grid/ListItem");
            if (mActivityList != null)
            {
                mActivityList.SetListener(new ListCtrlListener<LivenessItem, LivenessItemData>(gameObject, mActivityList.gameObject));
            }

            if (mWeekActivityButton != null)
            {
                EventDelegate.Add(mWeekActivityButton.onClick, OnWeekActivityButtonClicked);
            }

            // Children are looked up as GainGiftButton1 to 5, CanGainGiftButton1 to 5 and Label1
            // to 5. Only found widgets are added, so a list position equals the name's number
            // minus one only while no lower-numbered child is missing.
            for (int i = 0; i < 5; i ++)
            {
                UIButton gainButton = this.GetChild<UIButton>("GainGiftButton" + (i + 1));
                UIButton countGainButton = this.GetChild<UIButton>("CanGainGiftButton" + (i + 1));
                UILabel label = this.GetChild<UILabel>("Label" + (i + 1));
                if (gainButton != null)
                {
                    EventDelegate.Add(gainButton.onClick, OnGainButtonClicked);
                    this.mGainButtonList.Add(gainButton);
                }

                if (countGainButton != null)
                {
                    EventDelegate.Add(countGainButton.onClick, OnCountGainButtonClicked);
                    this.mCountGainButtonList.Add(countGainButton);
                }

                if (label != null)
                {
                    this.mLabelList.Add(label);
                }
            }
        }

        void OnWeekActivityButtonClicked()
        {
            WeekActivityLogic.Instance().OpenWeekActivityDialog();
        }

        /// <summary>
        /// Gain and can-gain buttons both report their position in their own list to the same
        /// WelfareLogic call, so index 2 means the third found button of either kind.
        /// </summary>
        void OnGainButtonClicked()
        {
            UIButton button = UIButton.current;
            int index = this.mGainButtonList.IndexOf(button);
            if (index == -1)
            {
                return;
            }

            WelfareLogic.Instance().OnOpenGiftButton(index);
        }

        void OnCountGainButtonClicked()
        {
            UIButton button = UIButton.current;
            int index = this.mCountGainButtonList.IndexOf(button);
            if (index == -1)
            {
                return;
            }

            WelfareLogic.Instance().OnOpenGiftButton(index);
        }

        public void SetLivenessBar(float value)
        {
            if (null != this.mLivenessBar)
            {
                this.mLivenessBar.value = value;
            }
        }

        /// <summary>
        /// index must lie between 0 and the number of found labels minus one, otherwise the list
        /// indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetCodition(string text, int index)
        {
            if (null != this.mLabelList)
            {
                mLabelList[index].text = text;
            }
        }

        /// <summary>
        /// The argument is inverted: passing true disables the gain button at index, and passing
        /// false enables it. The index range is the same as in SetCodition.
        /// </summary>
        public void SetConditionButton(int index, bool visble)
        {
            if (null != this.mGainButtonList)
            {
                mGainButtonList[index].isEnabled = !visble;
            }
        }

        public void SetCanGainButtonVisible(int index, bool visble)
        {
            if (null != this.mCountGainButtonList)
            {
                mCountGainButtonList[index].isVisible = visble;
            }
        }

        public void SetGainButtonVisble(int index, bool visble)
        {
            if (null != this.mGainButtonList)
            {
                mGainButtonList[index].isVisible = visble;
            }
        }

        public void SetLivenessValue(string value)
        {
            if (null != this.mLivenessValue)
            {
                this.mLivenessValue.text = value;
            }
        }

        public void AddItem(LivenessItemData item)
        {
            if (this.mActivityList != null)
            {
                // activityID is the row key that UpdateItem later searches for.
                mActivityList.AddItem(item, item.activityID);
            }
        }

        public void RemoveAllItem()
        {
            if (mActivityList != null)
            {
                mActivityList.RemoveAllItem();
            }
        }

        public void UpdateItem(LivenessItemData data)
        {
            // Lookup is by activityID, the row key; the match goes through
            // LivenessItemData.IsUserDataEqual.
            int index = mActivityList.GetItemIndexByUserData(data.activityID, true);
            // A result of -1 means no row has this activityID, so the record is appended under
            // that key instead of refreshed.
            if (index == -1)
            {
                mActivityList.AddItem(data, data.activityID);
            }
            else
            {
                mActivityList.UpdateItemAt(index, data);
            }
        }
    }

    /// <summary>
    /// One activity row; it keeps the activityID from the last Assign so its join button can name
    /// the activity.
    /// </summary>
    public class LivenessItem : UIListItem
        , IListItemListener<LivenessItemData>
    {
        UInt16 mActivityID;
        UILabel mTarget;
        UILabel mLiveness;
        UILabel mCompletion;
        UILabel mJoinActivityTitle;
        UIButton mJoinActivityButton;
        UISprite mIcon;

        public LivenessItem()
        {}

        protected override void Awake()
        {
            base.Awake();

            this.mTarget = this.GetChild<UILabel>("Target");
            this.mLiveness = this.GetChild<UILabel>("Liveness");
            this.mCompletion = this.GetChild<UILabel>("Completion");
            this.mJoinActivityTitle = this.GetChild<UILabel>("JoinActivityTitle");
            this.mJoinActivityButton = this.GetChild<UIButton>("JoinActivityButton");
            this.mIcon = this.GetChild<UISprite>("Icon");

            if (mJoinActivityButton != null)
            {
                EventDelegate.Add(mJoinActivityButton.onClick, OnJoinActivityButtonClicked);
            }
        }

        void OnJoinActivityButtonClicked()
        {
            // Uses the activityID stored by the latest Assign, so a reused row opens the activity
            // it currently shows.
            WelfareLogic.Instance().OpenActivityDialog(this.mActivityID);
        }

        /// <summary>
        /// Copies the record into the row: the id, the icon sprite name and four texts. The join
        /// button state is derived from hasCompletion.
        /// </summary>
        public void Assign(LivenessItemData data)
        {
            this.mActivityID = data.activityID;
            if (this.mIcon != null)
            {
                this.mIcon.spriteName = data.icon;
            }

            SetTarget(data.target);
            SetLiveness(data.liveness);
            SetCompletion(data.completion);
            SetJoinActivityTitle(data.joinActivityTitle);
            EnableJoinActivityButton(data.hasCompletion);
        }

        void SetTarget(string text)
        {
            if (this.mTarget != null)
            {
                this.mTarget.text = text;
            }
        }

        void SetLiveness(string liveness)
        {
            if (this.mLiveness != null)
            {
                this.mLiveness.text = liveness;
            }
        }

        void SetCompletion(string value)
        {
            if (this.mCompletion != null)
            {
                this.mCompletion.text = value;
            }
        }

        void SetJoinActivityTitle(string title)
        {
            if (mJoinActivityButton != null)
            {
                this.mJoinActivityTitle.text = title;
            }
        }

        void EnableJoinActivityButton(bool enable)
        {
            if (mJoinActivityButton != null)
            {
                // Assign passes hasCompletion here, so a row with hasCompletion true gets a
                // disabled join button and a row with false gets an enabled one.
                mJoinActivityButton.isEnabled = !enable;
            }
        }
    }

    public class LivenessItemData : SimplePool<LivenessItemData>, IListItemDataListener, IPool<LivenessItemData>
    {
        public UInt16 activityID;

        public string joinActivityTitle;
        public string target;
        public string liveness;
        public string completion;
        public bool hasCompletion;
        public string icon;

        public LivenessItemData()
        {}

        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToUInt16 accepts any convertible key, such as the boxed UInt16 activityID or
            // an int, and throws OverflowException for values outside 0 to 65535.
            return activityID == System.Convert.ToUInt16(userData);
        }

        /// <summary>
        /// Returns the instance for chaining, with activityID back at 0.
        /// </summary>
        public LivenessItemData Reset()
        {
            this.activityID = 0;
            this.target = string.Empty;
            this.liveness = string.Empty;
            this.completion = string.Empty;
            this.joinActivityTitle = string.Empty;
            this.hasCompletion = false;

            return this;
        }

        public void ToPool()
        {
            LivenessItemData.ToPool(this);
        }
    }
}
