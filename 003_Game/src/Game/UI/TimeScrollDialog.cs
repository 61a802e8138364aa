/*
 * Builds a dialog with up to seven tabs, a reward list, a progress slider, a picture, a countdown
 * and a claim button. Player input is forwarded to TimeScrollLogic, and that logic sends display
 * state back through the public setters. Awake finds the child widgets by path and wires up their
 * handlers. Reward rows are TimeScrollItem views filled from pooled TimeScrollItemData. The list
 * keys each row by giftID, which lets UpdateRewardItem find a row again and lets a click on a
 * reward open item details for the id stored on its slot.
 */
using UnityEngine;


using System.Collections.Generic;

using Engine.UI;

using Table = Game.UI;



using Data;



#region 限时礼包的UI（新样式）

namespace Game.UI

{
    public class TimeScrollDialog : Table.Dialog

    {

        public UILabel _titleText;

        public UIDigitCountDown _timeDown;

        public UILabel _introduceText;

        public List<global::UIToggle> _allToggle;

        public UILabel _time;

        public global::UIButton _gainGiftButton;

        public global::Engine.UI.UIListCtrl _itemList;

        public global::UISlider _timeScrollBar;

        public List<global::UISprite> _redPoint;

        public global::UISprite _storyPicture;





        public UILabel _gainGiftButtonText;



        public TimeScrollDialog()

            : base()

        {



        }







        protected override void Awake()

        {

            base.Awake();





            { _titleText = GetChild<UILabel>("TimeTitle"); }

            { _storyPicture = GetChild<UISprite>("TimeScroll/Foreground"); }

            { _time = GetChild<UILabel>("Time"); }

            { _timeScrollBar = GetChild<UISlider>("TimeScroll"); }



            { _timeDown = AddComponentToChild<UIDigitCountDown>("Time"); }



            { _gainGiftButtonText = GetChild<UILabel>("GainGiftButton/Label"); }



            global::UIToggle curToggle;

            //添加标签页触发事件

            _allToggle = new List<global::UIToggle>();

            _redPoint = new List<global::UISprite>();

            // Tabs are looked up as TimeScrollBar/Tab1 to Tab7, and a missing tab is skipped
            // without leaving a gap. List positions are therefore compacted: if Tab3 is absent,
            // Tab4 becomes index 2 in _allToggle, and that position is the index every tab method
            // here uses.
            for (int i = 0; i < 7; i++)

            {

                curToggle = GetChild<global::UIToggle>("TimeScrollBar/Tab" + (i + 1));

                if (curToggle == null)

                    continue;

                curToggle.onChange.Add(new global::EventDelegate((OnScrollTab)));

                _allToggle.Add(curToggle);



                // A red point is collected only for a tab that was found and that has a RedPoint
                // child, and it stays hidden until SetRedPoint shows it. A tab without one moves
                // every later red point down a slot relative to _allToggle.
                global::UISprite redPoint = GetChild<global::UISprite>("TimeScrollBar/Tab" + (i + 1) + "/RedPoint");

                if (redPoint == null)

                    continue;



                _redPoint.Add(redPoint);

                redPoint.isVisible = false;

            }



            { _itemList = AddComponentToChild<UIListCtrl>("SubPanel/Grid"); }

            // The ListItem child is the template the listener uses to create each row.
            UnityEngine.GameObject listItemRes = GetChildObject("SubPanel/Grid/ListItem");



            if (_itemList != null)

            {

                // The list binds TimeScrollItem views to TimeScrollItemData. Without _itemList,
                // the list methods that check for null do nothing.
                _itemList.SetListener(new ListCtrlListener<TimeScrollItem, TimeScrollItemData>(listItemRes, _itemList.gameObject));

            }



            {

                _gainGiftButton = GetChild<global::UIButton>("GainGiftButton");



                if (_gainGiftButton != null)

                {

                    _gainGiftButton.onClick.Add(new global::EventDelegate((OnTriggerGainGiftButton)));

                }

            }

        }





        //领取礼包按钮被点击

        void OnTriggerGainGiftButton()

        {

            // All claim handling is in TimeScrollLogic; the dialog only passes the click on.
            Game.GameLogic.TimeScrollLogic.Instance().OnTriggerGainGiftButton();

        }





        public void SetGainGiftButtonText(string text)

        {

            if (_gainGiftButtonText != null)

            {

                _gainGiftButtonText.text = text;

            }

        }





        //标签被点击

        void OnScrollTab()

        {

            // onChange fires whenever a toggle's value changes, including when it switches off.
            // The value check lets only the tab being switched on reach the logic.
            UIToggle toggle = UIToggle.current;

            if (toggle == null)

                return;



            if (false == UIToggle.current.value)

                return;



            // The index sent to TimeScrollLogic is the tab's position in _allToggle. A toggle that
            // is not registered here gives -1 and is ignored.
            int tabIndex = _allToggle.IndexOf(toggle);

            if (tabIndex == -1)

                return;



            //设置选中状态

            Game.GameLogic.TimeScrollLogic.Instance().OnTriggerButtonBar(tabIndex);

        }





        /// <summary>
        /// index uses the same compacted tab order that OnScrollTab reports.
        /// </summary>
        public void SetCurSelPage(int index)

        {

            if (index >= _allToggle.Count)

                return;



            _allToggle[index].value = true;

        }





        /// <summary>
        /// index counts positions in _redPoint, not in _allToggle. An index past the end is
        /// ignored.
        /// </summary>
        public void SetRedPoint(int index, bool val)

        {

            if (index >= _redPoint.Count)

                return;



            _redPoint[index].isVisible = val;

        }





        /// <summary>
        /// val is passed to the slider unchanged as its fill value.
        /// </summary>
        public void SetTimeScroll(float val)

        {

            if (_timeScrollBar != null)

            {

                _timeScrollBar.value = val;

            }

        }



        public void SetStoryPicture(string spriteName)

        {

            if (_storyPicture != null)

            {

                // The name is resolved against whatever atlas the sprite already uses.
                _storyPicture.spriteName = spriteName;

            }

        }



        public void SetGainGiftButton(bool val)

        {

            if (_gainGiftButton != null)

            {

                // A disabled NGUI button takes no clicks, so OnTriggerGainGiftButton cannot be
                // reached while val is false.
                _gainGiftButton.isEnabled = val;

            }

        }



        /// <summary>
        /// The title and the countdown label share one visibility switch.
        /// </summary>
        public void SetTimeTitleVisible(bool val)

        {

            if (_titleText != null)

            {

                _titleText.isVisible = val;

            }

            if (_time != null)

            {

                _time.isVisible = val;

            }

        }



        public void SetIntroduceInfo(string str)

        {

            if (_introduceText != null)

            {

                _introduceText.text = str;

            }

        }



        //设置时间

        public void SetTimeDown(int seconds)

        {

            if (_timeDown != null)

            {

                // seconds is the remaining time the countdown component starts from.
                _timeDown.SetRemainTime(seconds);

            }

        }



        //清除所有项

        public void RemoveAllItem()

        {

            if (_itemList != null)

            {

                _itemList.RemoveAllItem();

            }

        }



        //添加奖励项

        public void AddRewardItem(TimeScrollItemData itemData)

        {

            if (_itemList != null)

            {

                // giftID is stored as the row's user data, and UpdateRewardItem later matches it
                // through IsUserDataEqual. Each gift therefore needs a distinct giftID for updates
                // to reach the right row.
                _itemList.AddItem(itemData, itemData.giftID);

            }

        }



        public void UpdateRewardItem(TimeScrollItemData _itemData)

        {

            // Looks the row up by its gift id, the key IsUserDataEqual compares against. With no
            // match the row is appended. _itemList is not null-checked here.
            int index = _itemList.GetItemIndexByUserData(_itemData.giftID);

            if (index != -1)

            {

                _itemList.UpdateItemAt(index, _itemData);

            }

            else

            {

                _itemList.AddItem(_itemData, _itemData.giftID);

            }

        }

    }

    /// <summary>
    /// One reward row. Assign copies a TimeScrollItemData into the child item slot and tags both
    /// the row and the slot with the giftID.
    /// </summary>
    public class TimeScrollItem : global::Engine.UI.UIListItem, global::Engine.UI.IListItemListener<TimeScrollItemData>

    {

        global::Engine.UI.UIItemSlot _itemSlot;





        public TimeScrollItem() : base()

        {



        }



        protected override void Awake()

        {

            base.Awake();



            {

                // The click handler is attached only when the RewardItem child exists.
                _itemSlot = AddComponentToChild<UIItemSlot>("RewardItem");



                if (_itemSlot != null)

                {

                    _itemSlot.onClick.Add(new global::EventDelegate(ClickRewardItem));

                }



            }

        }



        public void Assign(TimeScrollItemData _data)

        {

            // Fills the slot first, then sets the row's user data to giftID, the key the dialog's
            // list uses to find rows.
            SetRewardItem(_data.icon, _data.atlas, _data.count, _data.quality, _data.qualityFX, _data.giftID);

            this.SetUserData(_data.giftID);

        }



        public void RestartQualityFX()

        {

            // Does nothing when the RewardItem child was not found in Awake.
            if (_itemSlot != null)

            {

                _itemSlot.RestartQualityFX();

            }

        }



        /// <summary>
        /// cur is the count text shown on the slot. userData is the giftID, stored on the slot as a
        /// boxed uint so ClickRewardItem can read it back.
        /// </summary>
        void SetRewardItem(string icon, global::UIAtlas atlas, string cur, string quality, string qualityFX, uint userData)

        {

            if (_itemSlot == null)

            {

                return;

            }



            _itemSlot.SetIcon(icon);

            _itemSlot.SetCount(cur);

            _itemSlot.SetUserData(userData);

            _itemSlot.SetQualityFX(qualityFX);

            _itemSlot.SetQuality(quality);

            _itemSlot.SetAtlas(atlas);



            //增加 强化等级 的显示

            if( userData > 0)

            {

                // A giftID of 0, as left by Reset, skips this lookup. Any other id is looked up as
                // an item template, and if one exists its level sprite index is shown on the slot.
                ItemTemplate item = ItemTemplateData.Instance().GetItemTemplate(userData);

                if (null != item)

                {

                    _itemSlot.SetLevel(item.GetLevelSpriteIndex());

                }

            }



        }



        //点击奖励项

        void ClickRewardItem()

        {

            // The slot that raised the click is taken from UIItemSlot.current.
            UIItemSlot itemSlot = UIItemSlot.current;

            object userData = itemSlot.GetUserData();

            if (userData == null)

            {

                return;

            }



            // The unbox to uint matches the uint that SetRewardItem stores on the slot.
            Game.GameLogic.ItemDetailLogic.Instance().ShowItemDetail((uint)itemSlot.GetUserData(), 0);

        }





    }

    /// <summary>
    /// Pooled row data. The dialog's list matches rows through IsUserDataEqual, using giftID as the
    /// key.
    /// </summary>
    public class TimeScrollItemData : Engine.Pool.SimplePool<TimeScrollItemData>, Engine.UI.IListItemDataListener, Engine.Pool.IPool<TimeScrollItemData>

    {

        public uint giftID;

        public string icon;

        public string count;

        public string quality;

        public string qualityFX;

        public global::UIAtlas atlas;



        public TimeScrollItemData() : base()

        {

        }



        public bool IsUserDataEqual(object userData)

        {

            // userData must be a boxed uint, which is what AddItem and GetItemIndexByUserData
            // receive from giftID. Any other boxed type throws InvalidCastException on unboxing.
            return giftID == (uint)userData;

        }



        /// <summary>
        /// Hides the base Reset with new and returns this so the call can be chained. giftID 0
        /// afterwards makes SetRewardItem skip the level lookup.
        /// </summary>
        public new TimeScrollItemData Reset()

        {

            giftID = 0;

            count = string.Empty;

            icon = string.Empty;

            quality = string.Empty;

            qualityFX = string.Empty;



            return this;

        }



        public new void ToPool()

        {

            // Because it is declared with new rather than override, this runs only when called
            // through a TimeScrollItemData reference. It then hands the object to the static
            // SimplePool method.
            Engine.Pool.SimplePool<TimeScrollItemData>.ToPool(this);

        }

    }



}

#endregion
