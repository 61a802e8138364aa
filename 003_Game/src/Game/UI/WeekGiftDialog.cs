/*
 * Shows a weekly sign-in dialog: a digit count of signed days, a progress slider, up to eight
 * fixed reward slots, a claim button, and a day-card list laid out by OverlapLayout. Awake binds
 * these by child path. After that, WeekGiftLogic drives the display through the public setters,
 * and day-card selection and the claim button call back into WeekGiftLogic. Day cards are pooled
 * DayCardItemData keyed by day. Reward slots are addressed by 0-based position, so RewardItem1 is
 * index 0.
 */
using System;


using System.Collections.Generic;

using Engine.UI;

using UnityEngine;

using Table = Game.UI;

using Data;

using Core;



namespace Game.UI

{
    public class WeekGiftDialog : Table.Dialog, Game.GameLogic.IGiftRewardListener

    {

        UIDigitSprite _signDays;

        UISlider _signProgress;

        List<global::Engine.UI.UIItemSlot> _rewardItem;

        global::UIButton _gainButton;

        UILabel _gainButtonLabel;



        UILayoutList _dayCardList;



        public WeekGiftDialog() : base()

        {



        }



        protected override void Awake()

        {

            base.Awake();

            {

                _signDays = AddComponentToChild<UIDigitSprite>("SignDays", false);

            }



            {

                _signProgress = GetChild<UISlider>("SignProgressBar");

            }



            {

                _gainButton = GetChild<UIButton>("GainButton");

            }



            {

                _gainButtonLabel = GetChild<UILabel>("GainButton/Label");

            }





            _rewardItem = new List<UIItemSlot>();

            // Slots RewardItem1 to RewardItem8 are added in order, and the loop stops at the first
            // missing one. With RewardItem1 to RewardItem5 present, _rewardItem holds five slots
            // and FindItem rejects index 5 and above.
            for (int i = 0; i < 8; i++)

            {

                UIItemSlot rewardItem = AddComponentToChild<UIItemSlot>( string.Format("RewardItem{0}", i + 1), false);



                if (rewardItem == null)

                    break;



                rewardItem.onClick.Add(new EventDelegate(OnRewardItem));

                _rewardItem.Add(rewardItem);

            }



            {

                _dayCardList = AddComponentToChild<global::Engine.UI.UILayoutList>("DayCardPanel/Grid");



                GameObject listRes = GetChildObject("DayCardPanel/Grid/ListItem");

                // The listener, change handler and layout are attached only when both the list and
                // its ListItem template exist.
                if (_dayCardList != null 

                    && listRes != null)

                {

                    _dayCardList.SetListener(new ListCtrlListener<DayCardItem, DayCardItemData>(listRes, _dayCardList.gameObject));

                    _dayCardList.onChange.Add(new EventDelegate(OnChangeSelectedDate));



                    // The layout's max, min, distance and effect scales come from the list's float
                    // UI parameters 0 to 3, in that order. The layout is attached only after it is
                    // fully configured.
                    OverlapLayout overlapLayout = new OverlapLayout(_dayCardList);

                    overlapLayout.SetMaxScale( _dayCardList.GetFloatUIParam(0, true));

                    overlapLayout.SetMinScale(_dayCardList.GetFloatUIParam(1, true));

                    overlapLayout.SetDistanceScale(_dayCardList.GetFloatUIParam(2, true));

                    overlapLayout.SetEffectScale(_dayCardList.GetFloatUIParam(3, true));

                    _dayCardList.SetLayoutListener(overlapLayout);

                }

            }



            {

                if (_gainButton != null)

                {

                    _gainButton.onClick.Add(new EventDelegate(OnGainSignGift));

                }

            }

        }



        void OnRewardItem()

        {

            UIItemSlot itemSlot = UIItemSlot.current;

            if (itemSlot == null)

            {

                return;

            }



            // The slot's user data is the itemID that UpdateRewardItem stored as a uint.
            uint itemID = (uint)itemSlot.GetUserData();

            Game.GameLogic.ItemDetailLogic.Instance().ShowItemDetail(itemID, 0);



        }



        //领取礼包

        void OnGainSignGift()

        {

            Game.GameLogic.WeekGiftLogic.Instance().OnClickGainButton();

        }



        //索引发生变化

        void OnChangeSelectedDate()

        {

            // The list's selected position is passed on as is. It is the same kind of value that
            // SetSelectIndex takes, not the day key.
            UIListCtrl dateList = UIListCtrl.current;

            if (dateList == null)

                return;



            int index = dateList.GetSelItem();

            Game.GameLogic.WeekGiftLogic.Instance().OnSelectIndexChange(index);

        }



        public void SetSelectIndex(int index)

        {

            if (_dayCardList != null)

            {

                _dayCardList.SetSelItem(index);

            }

        }



        public void AddDayCardItem(DayCardItemData dayCardItemData)

        {

            if (_dayCardList != null)

            {

                // day is the row key. DayCardItemData.IsUserDataEqual unboxes it as ushort, so any
                // lookup must pass a boxed ushort.
                _dayCardList.AddItem(dayCardItemData, dayCardItemData.day);

            }

        }



        //清空日卡显示

        public void RemoveAllDayCardItem()

        {

            if (_dayCardList != null)

            {

                _dayCardList.RemoveAllItem();

            }

        }





        public void SetSignDays(int accumulatedDays)

        {

            if (_signDays != null)

            {

                // The count is displayed as digit sprites.
                _signDays.SetDigit(accumulatedDays);

            }

        }



        public void SetSignProgress(float val)

        {

            if (_signProgress != null)

            {

                _signProgress.value = val;

            }

        }



        public void SetGainButtonLabel(string str)

        {

            if (_gainButtonLabel != null)

            {

                _gainButtonLabel.text = str;

            }

        }



        public void SetGainButtonState(bool val)

        {

            if (_gainButton != null)

            {

                _gainButton.isEnabled = val;

            }

        }



        /// <summary>
        /// index is the 0-based slot position, and FindItem turns an out-of-range index into a
        /// no-op. The item id is stored first so that OnRewardItem can open the details.
        /// </summary>
        public void UpdateRewardItem(int index, uint itemID, global::UIAtlas atlas, string icon, string cur, string quality, string qualityFX)

        {

            UIItemSlot item = FindItem(index);

            if (item == null)

            {

                return;

            }



            item.SetUserData(itemID);

            item.SetAtlas(atlas);

            item.SetIcon(icon);

            item.SetCount(cur);

            item.SetQuality(quality);

            item.SetQualityFX(qualityFX);



            //增加 强化等级 的显示

            if (itemID > 0)

            {

                // An itemID of 0 skips the template lookup. Otherwise, the template's level sprite
                // index is shown when a template exists.
                ItemTemplate temp = ItemTemplateData.Instance().GetItemTemplate(itemID);

                if (null != temp)

                {

                    item.SetLevel(temp.GetLevelSpriteIndex());

                }

            }



        }



        UIItemSlot FindItem(int index)

        {

            if (index < 0 || index >= _rewardItem.Count)

            {

                return null;

            }



            return _rewardItem[index];

        }





        public void ClearRewardItem()

        {

            // Clears each slot's content but keeps the slots in _rewardItem, so indexes stay valid
            // for later UpdateRewardItem calls.
            foreach (var item in _rewardItem)

            {

                if (item == null)

                    continue;



                item.DeleteItem();

            }



        }

    }



    /// <summary>
    /// Day card row. Assign only changes the inherited button's normal sprite to the card icon, and
    /// a null data object is ignored.
    /// </summary>
    public class DayCardItem : Engine.UI.UIListItem, IListItemListener<DayCardItemData>

    {

        public DayCardItem() : base()

        {



        }



        protected override void Awake()

        {

            base.Awake();

        }



        public void Assign(DayCardItemData _data)

        {

            if (null == _data)

            {

                return;

            }



            if (_button != null)

            {

                _button.normalSprite = _data.dayCardIcon;

            }

        }

    }

    public class DayCardItemData : Engine.Pool.SimplePool<DayCardItemData>, Engine.UI.IListItemDataListener, Engine.Pool.IPool<DayCardItemData>

    {

        public ushort day;

        public string dayCardIcon;



        public DayCardItemData()

        {



        }



        /// <summary>
        /// Returns this so the reset can be chained after taking an object from the pool.
        /// </summary>
        public new DayCardItemData Reset()

        {

            day = 0;

            dayCardIcon = string.Empty;



            return this;

        }

        public bool IsUserDataEqual(object userData)

        {

            // userData must be a boxed ushort. AddDayCardItem meets this by passing day.
            return day == (ushort)userData;

        }

        public new void ToPool()

        {

            // Because it is declared with new, this runs only through a DayCardItemData reference.
            Engine.Pool.SimplePool<DayCardItemData>.ToPool(this);

        }

    }



}
