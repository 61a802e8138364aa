/*
 * Shows guild activities: a list of activity rows, a detail area with icon, description, count and
 * cost, up to four reward slots, and open and path buttons. The page decides nothing itself. Row
 * clicks and both buttons go to GuildActivityLogic, and reward slot clicks open item details
 * through ItemDetailLogic. The detail area, slots and rows are filled only by callers through the
 * public setters. Rows are keyed by activity ID and backed by pooled GuildActivityItemData.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Engine.UI;

// Page

// Item
namespace Game.UI
{
    public class GuildActivityPage : GuildBasePage
    {
        private UISprite _activityIcon;
        private UILabel _activityInfo;
        private UILabel _activityCount;
        private UILabel _activityConsume;

        /// <summary>
        /// Holds only the slots for which AddComponentToChild returned a component, in order
        /// Reward1 to Reward4, so indexes can shift. For example, if Reward2 is missing, index 1
        /// refers to Reward3.
        /// </summary>
        private List<UIItemSlot> _itemSlot;		//物品列表

        private UIListCtrl _listPanel;
        
        private UIButton _openButton;			//开启按钮
        private UIButton _pathButton;			//指引按钮

        private UILabel _allCount;
        
        protected override void Awake()
        {
            base.Awake();
            _activityIcon = this.GetChild<UISprite>("ActivityIcon");
            _activityInfo = this.GetChild<UILabel>("ActivityInfo");
            _activityCount = this.GetChild<UILabel>("ActivityCount");
            _activityConsume = this.GetChild<UILabel>("ActivityConsume");

            _openButton = this.GetChild<UIButton>("OpenButton");
            _pathButton = this.GetChild<UIButton>("PathButton");

            _allCount = this.GetChild<UILabel>("AllCount");

            // 物品
            _itemSlot = new List<UIItemSlot>();
            // Adds up to four slots. Every slot gets the same click handler, which tells slots
            // apart through UIItemSlot.current.
            for(int i=0; i<4; ++i) 
            {
                UIItemSlot itemSlot = this.AddComponentToChild<UIItemSlot>("Reward"+(i+1), false);
                if(itemSlot==null) 
                    continue;
                
                EventDelegate.Add(itemSlot.onClick, OnClickItemSlot);
                _itemSlot.Add(itemSlot);
            }

            // 活动列表
            _listPanel = this.AddComponentToChild<UIListCtrl>("ActivityListPanel/Grid");
            GameObject item = GetChildObject("ActivityListPanel/Grid/ListItem");
            // The template row and the list must both exist before the listener and the selection
            // handler are attached.
            if(_listPanel!=null && item!=null) {
                _listPanel.SetListener( 
                    new ListCtrlListener<GuildActivityItem, GuildActivityItemData>(item, _listPanel.gameObject)); 

                EventDelegate.Add(_listPanel.onChange, OnSelectionChange);
            }

            // 按钮事件
            if(_openButton!=null) {
                EventDelegate.Add(_openButton.onClick, OnClickOpen);
            }
            if(_pathButton!=null) {
                EventDelegate.Add(_pathButton.onClick, OnClickPath);
            }
        }

        private void OnClickItemSlot() {
            
            // UIItemSlot.current identifies the clicked slot; a slot with no user data, such as an
            // emptied one, is ignored.
            UIItemSlot slot = UIItemSlot.current;
            if(slot==null) 
                return;

            if(slot.GetUserData() == null){
                return;
            }

            // The user data is the UInt16 item ID stored by SetRewardItem; it is widened to UInt32
            // for the detail call.
            UInt16 itemID = System.Convert.ToUInt16(slot.GetUserData());
            GameLogic.ItemDetailLogic.Instance().ShowItemDetail((UInt32)itemID, 0);
        }


        // 切换活动
        private void OnSelectionChange() {

        }

        // 开启活动
        private void OnClickOpen() {
            GameLogic.GuildActivityLogic.Instance().OnClickOpenButton();
        }

        // 跳转到相应场景
        private void OnClickPath() {
            GameLogic.GuildActivityLogic.Instance().OnClickPathButton();
        }

        // 设置活动图标
        public void SetActivityIcon(string iconName) {
            if(_activityIcon!=null) {
                _activityIcon.spriteName = iconName;
            }
        }

        // 设置活动说明
        public void SetActivityDesc(string desc) {
            if(_activityInfo!=null) {
                _activityInfo.text = desc;
            }
        }

        // 设置消耗次数
        public void SetActivityCount(string count) {
            if(_activityCount!=null) {
                _activityCount.text = count;
            }
        }

        // 设置引导消费
        public void SetActivityConsume(string consume) {
            if(_activityConsume!=null) {
                _activityConsume.text = consume;
            }
        }

        // 清理活动各信息
        public void ClearActivityInfo() {
            SetActivityIcon(string.Empty);
            SetActivityDesc(string.Empty);
            SetActivityCount(string.Empty);
            SetActivityConsume(string.Empty);

            ClearRewardItem();
        }

        // 获取ItemSlot
        private UIItemSlot GetItemSlotByIndex(int index) {
            
            // Negative or too-large indexes return null, so SetRewardItem ignores them without
            // error.
            if(index<0 || index>=_itemSlot.Count)
                return null;
            
            return _itemSlot[index];
        }

        // 设置活动物品,index为位置,count为数量
        public void SetRewardItem(UIAtlas atlas, int index, UInt16 itemID, string itemIcon, string quality, string count) {
            
            UIItemSlot slot = GetItemSlotByIndex(index);
            if(slot==null) 
                return;
            
            // The item ID is stored as user data so that OnClickItemSlot can later open this
            // item's details.
            slot.SetUserData(itemID);
            slot.SetIcon(itemIcon);
            slot.SetQuality(quality);
            slot.SetCount(count);
            slot.SetAtlas(atlas);
        }

        /// <summary>
        /// Calls DeleteItem on every non-null slot; the slot list itself is kept, so the slots can
        /// be refilled by index.
        /// </summary>
        public void ClearRewardItem() {
            foreach(var item in _itemSlot) {
                if(item==null)
                    continue;

                item.DeleteItem();
            }
        }

        // 选择
        public void SetSelectItem(int index) {
            
            if(_listPanel!=null) {
                _listPanel.SetSelItem(index);
            }
        }

        //增加一项活动显示
        public void AddActivityItem(GuildActivityItemData itemData) {
            if(_listPanel!=null) {
                // activityID is the row key that UpdateActivityItem looks up and that
                // GuildActivityItem.OnTriggerButton reads back.
                _listPanel.AddItem(itemData, itemData.activityID, false);
            }
        }

        // 更新一项活动显示
        public void UpdateActivityItem(GuildActivityItemData itemData) {
            if(_listPanel!=null) {
                // Update or insert: -1 means no row has this ID yet, so one is appended; otherwise
                // the row at that index is redrawn with the new data.
                int index = _listPanel.GetItemIndexByUserData(itemData.activityID);
                if(index == -1) {
                    _listPanel.AddItem(itemData, itemData.activityID, false);
                }
                else{
                    _listPanel.UpdateItemAt(index, itemData);
                }
                
            }
        }


        // 设置今日可参与次数
        public void SetWeekRemainCount(string remainCount) {
            
            if(_allCount!=null) {
                _allCount.text = remainCount;
            }
        }

        // 清理所有活动项
        public void RemoveAllActivityItem() {
            
            if(_listPanel!=null) {
                _listPanel.RemoveAllItem();
            }            
        }
        
        /// <summary>
        /// Empties the detail area and the reward slots, then removes every activity row.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ClearActivityInfo();
            ClearRewardItem();
            RemoveAllActivityItem();
        }
    }

    /// <summary>
    /// Each row stores its activity ID as user data in Assign and reports it to GuildActivityLogic
    /// when triggered, after the base handling.
    /// </summary>
    public class GuildActivityItem : UIListItem,IListItemListener<GuildActivityItemData>
    {
        private UILabel _activityName;
        private UILabel _activityStatus;

        protected override void Awake()
        {
            base.Awake();

            _activityName = this.GetChild<UILabel>("Name");
            _activityStatus = this.GetChild<UILabel>("Status");
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();

            // The cast requires a boxed UInt16, which Assign provides by storing data.activityID.
            UInt16 activityID = (UInt16)GetUserData();
            GameLogic.GuildActivityLogic.Instance().OnClickActivityItem(activityID);
        }
        
        public void Assign(GuildActivityItemData data)
        {
            SetUserData(data.activityID);
            SetActivityName(data.name);
            SetActivityStatus(data.status);
        }

        private void SetActivityName(string name) 
        {
            if(_activityName!=null) {
                _activityName.text = name;
            }
        }

        private void SetActivityStatus(string status) 
        {
            if(_activityStatus!=null) {
                _activityStatus.text = status;
            }
        }
    }

    public class GuildActivityItemData : Engine.Pool.SimplePool<GuildActivityItemData>, IListItemDataListener
    {
        public UInt16 activityID;
        public string name;
        public string status;

        public GuildActivityItemData() {
        }

        /// <summary>
        /// Resets to ID 0 and empty strings and returns this for chaining.
        /// </summary>
        public GuildActivityItemData Reset() {
            activityID = 0;
            name = string.Empty;
            status = string.Empty;

            return this;
        }

        /// <summary>
        /// The same boxed-UInt16 rule as the row applies: any other boxed type throws
        /// InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(System.Object data) 
        {
            return activityID == (UInt16)data;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
