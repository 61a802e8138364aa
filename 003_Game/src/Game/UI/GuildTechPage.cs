/*
 * Guild technology page. It shows a technology list built from pooled GuildTechItemData rows, a
 * detail area for the selected technology, up to three guild item slots, up to three consume item
 * slots, and a level-up button. Selecting a row reads the techID stored as its user data and
 * passes it to GuildTechLogic.OnSelectTech; the level-up button calls OnClickLevelUp. Rows are
 * keyed by techID, which lets UpdateTechItem either replace a row in place or append it. Clear
 * empties both slot groups and the list.
 */
using System;
using System.Collections.Generic;
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;

using Game.GameLogic;

namespace Game.UI
{
	
	/// <summary>
	/// List row data, pooled through Engine.Pool.SimplePool; Reset returns it to techID 0 and empty
	/// strings.
	/// </summary>
	public class GuildTechItemData : Engine.Pool.SimplePool<GuildTechItemData>, IListItemDataListener, Engine.Pool.IPool<GuildTechItemData>
	{
		public ushort techID = 0;
		public string name;
		public string icon;
		public string quality;
		public string level;
		public GuildTechItemData()
		{
			
		}
		
		public GuildTechItemData Reset()
		{
			techID = 0;
			name = string.Empty;
			icon = string.Empty;
			quality = string.Empty;
			level = string.Empty;
			return this;
		}
		
		public bool IsUserDataEqual(object userData)
		{
			// userData must be a boxed ushort, as AddTechItem and GuildTechItem.Assign supply; any
			// other boxed type makes the unboxing cast throw.
			return this.techID == (ushort)userData;
		}
		
		public void ToPool()
		{
			// Hands this object back to SimplePool.
			Engine.Pool.SimplePool<GuildTechItemData>.ToPool(this);
		}
    }


	public class GuildTechPage : GuildBasePage
	{
		//公会科技
		private Engine.UI.UIListCtrl m_TechItemList;
		
		//行会物品
		private List<UIItemSlot> mGuildItems;
		// 已选择科技
		private UIItemSlot m_TechItem;
		
		private UILabel m_TechLevel;
		private UILabel m_PreTech;
		private UILabel m_PreTechLevel;
		private UILabel m_TechInfo;
		
		//升级消耗
		private UILabel mTechConsume;
		private UILabel mGuildFundTitle;
		private UILabel mMaxLevel;
		private List<UIItemSlot> m_ConsumeItems;
		private UIButton m_LevelUpButton;

		public GuildTechPage()
		{
			
		}
		
		// Awake 此函数用于初始化组件变量
		protected override void Awake()
		{
			base.Awake();
			
			// Components
			m_TechItemList = AddComponentToChild<UIListCtrl>("TechListPanel/Grid",true);
			
			GameObject template = GetChildObject("TechListPanel/Grid/ListItem",true);
			if (m_TechItemList != null)
			{
				// Rows are GuildTechItem instances built from the ListItem template, and the
				// list's onChange is routed to OnTechItemChange.
				m_TechItemList.SetListener(new ListCtrlListener<GuildTechItem, GuildTechItemData>(template, m_TechItemList.gameObject));
				EventDelegate.Add(m_TechItemList.onChange, OnTechItemChange);
			}
			
			
			// 公会物品
			mGuildItems = new List<UIItemSlot>();
			
			UIItemSlot itemSlot = null;
			for (int i = 0; i < 3; ++i)
			{
				// Slots GuildItem1 to GuildItem3 are optional, and a missing one is skipped so
				// later slots move up. With GuildItem2 absent, GuildItem3 sits at index 1 for
				// SetGuildItemInfo.
				itemSlot = AddComponentToChild<UIItemSlot>(String.Format("GuildItem{0}",(i+1)),false);
				if (itemSlot == null)
				{
					continue;
				}
				EventDelegate.Add(itemSlot.onClick, OnGuildItemClick);
				mGuildItems.Add(itemSlot);
			}
			
			m_TechItem = AddComponentToChild<UIItemSlot>("TechItem", true);
			
			m_TechLevel = GetChild<UILabel>("Level",false);
			m_PreTech = GetChild<UILabel>("PreTech",false);
			m_PreTechLevel = GetChild<UILabel>("PreTechLevel",false);
			m_TechInfo = GetChild<UILabel>("TechInfo",false);
			mTechConsume = GetChild<UILabel>("TechConsume",false);  //升级消耗
			mGuildFundTitle = GetChild<UILabel>("GuildFundTitle",false);

			mMaxLevel = GetChild<UILabel>("MaxLevel",false);
			
			m_ConsumeItems = new List<UIItemSlot>();
			for (int i = 0; i < 3; ++i)
			{
				// The same rule applies to ConsumeItem1 to ConsumeItem3: indices count only the
				// slots that exist.
				itemSlot = AddComponentToChild<UIItemSlot>(String.Format("ConsumeItem{0}",(i+1)),false);
				if (itemSlot == null)
				{
					continue;
				}
				EventDelegate.Add(itemSlot.onClick, OnConsumeItemClick);
				m_ConsumeItems.Add(itemSlot);
			}
			
			
			// Widgets
			
			
			m_LevelUpButton = GetChild<UIButton>("UpLevelButton", true);
			if (m_LevelUpButton != null)
			{
				EventDelegate.Add(m_LevelUpButton.onClick, OnLevelUpButtonClick);
			}
		}

		private void OnTechItemChange()
		{
			// UIListCtrl.current identifies the list that raised the event; without it there is
			// nothing to read.
			UIListCtrl list = UIListCtrl.current;
			if(null == list) { return; }
			// The selected row's user data is its techID, set by AddTechItem and Assign, so the
			// cast to UInt16 matches the boxed type.
			UInt16 techID = (UInt16)list.GetSelItemUserData();
			GuildTechLogic.Instance().OnSelectTech(techID);
		}
		
		private void OnGuildItemClick()
		{
		}
		
		private void OnConsumeItemClick()
		{
		}

		private void OnLevelUpButtonClick()
		{
			GuildTechLogic.Instance().OnClickLevelUp();
		}
		
		public void SetLevelUpButton(bool visible)
		{
			if(m_LevelUpButton != null)
			{
				// The flag is written to isEnabled, so false disables the button rather than
				// hiding it.
				m_LevelUpButton.isEnabled = visible;
			}
		}
		
		#region 公共数据

		// m_TechItem
		public void SetTechItem(string icon, string quality, string num)
		{
			if(m_TechItem != null)
			{
				m_TechItem.SetIcon(icon);
				m_TechItem.SetQuality(quality);
				m_TechItem.SetCount(num);
			}
		}
		
		public void SetTechLevel(string value)
		{
			if(m_TechLevel != null)
			{
				m_TechLevel.text = value;
			}
		}
		
		public void SetPreTech(string value)
		{
			if(m_PreTech != null)
			{
				m_PreTech.text = value;
			}
		}
		
		public void SetPreTechLevel(string value)
		{
			if(m_PreTechLevel != null)
			{
				m_PreTechLevel.text = value;
			}
		}
		
		public void SetTechInfo(string value)
		{
			if(m_TechInfo != null)
			{
				m_TechInfo.text = value;
			}
		}

        //升级消耗
        public void SetGuildMoneyConsume(string value)
        {
            if (mTechConsume != null)
            {
                mTechConsume.text = value;
            }
        }
		
		public void SetTechMaxLevel(bool isMaxLevel)
		{
			// At max level the MaxLevel label appears and the cost label and fund title are
			// hidden; false does the reverse.
			if ( mMaxLevel != null )
			{
				mMaxLevel.isVisible = isMaxLevel;
			}

            if (mTechConsume != null)
			{
                mTechConsume.isVisible = !isMaxLevel;
			}

			if (mGuildFundTitle != null)
			{
				mGuildFundTitle.isVisible = !isMaxLevel;
			}
		}

		#endregion

		#region 消耗物品
		
		private UIItemSlot GetConsumeItem(int index)
		{
			// Negative or too-large indices return null, which SetConsumeItemInfo treats as a
			// no-op.
			if(index < 0 || index >= m_ConsumeItems.Count)
			{
				return null;
			}
			return m_ConsumeItems[index];
		}

        public void SetConsumeItemInfo(int index, string icon, string quality, string num)
        {
            UIItemSlot itemSlot = GetConsumeItem(index);
            if (itemSlot == null)
            {
                return;
            }

            itemSlot.SetIcon(icon);
            itemSlot.SetQuality(quality);
            itemSlot.SetCount(num);
      }

		public void ClearAllConsumeItem()
		{
			// Clears every consume slot and skips null entries.
			foreach(UIItemSlot itemSlot in m_ConsumeItems)
			{
				if(itemSlot == null)
				{
					continue;
				}
				itemSlot.DeleteItem();
			}
		}
		#endregion
		

		#region 公会物品
		
		private UIItemSlot GetGuildItem(int index)
		{
			if(index < 0 || index >= mGuildItems.Count)
			{
				return null;
			}
			return mGuildItems[index];
		}
        public void SetGuildItemInfo(int index, string icon, string quality, string num)
        {
            UIItemSlot itemSlot = GetGuildItem(index);
            if (itemSlot == null)
            {
                return;
            }

            itemSlot.SetIcon(icon);
            itemSlot.SetQuality(quality);
            itemSlot.SetCount(num);
        }

		public void ClearAllGuildItem()
		{
			foreach(UIItemSlot itemSlot in mGuildItems)
			{
				if(itemSlot == null)
				{
					continue;
				}
				itemSlot.DeleteItem();
			}
		}
		#endregion
		
		#region 公会科技列表
		
		public void SetSelectTechItem(int value)
		{
			if(null != m_TechItemList)
			{
				m_TechItemList.SetSelItem(value);
			}
		}

		public void AddTechItem(GuildTechItemData data)
		{
			if(null != m_TechItemList)
			{
				m_TechItemList.AddItem(data,data.techID);
			}
		}
		
		public void UpdateTechItem(GuildTechItemData data)
		{
			if(null != m_TechItemList)
			{
				// Looks for the row whose user data equals techID. A result of -1 means there is
				// no such row, so the data is appended instead; the method inserts or replaces.
				int index = m_TechItemList.GetItemIndexByUserData(data.techID, true);
				if(index == -1)
				{
					m_TechItemList.AddItem(data,data.techID);
				}
				else
				{
					m_TechItemList.UpdateItemAt(index,data);
				}
			}
		}

		public void RemoveAllTechItem()
		{
			if(null != m_TechItemList)
			{
				m_TechItemList.RemoveAllItem();
			}
		}

		#endregion
		
		
		public override void Clear()
		{
			// Base clearing runs first, then both slot groups and the technology list are emptied.
			base.Clear();
			ClearAllConsumeItem();
			ClearAllGuildItem();
			RemoveAllTechItem();
		}
		
	}
	/// <summary>
	/// List row for one technology, filled from GuildTechItemData by Assign.
	/// </summary>
	public class GuildTechItem : UIListItem, IListItemListener<GuildTechItemData>
	{
		private UIItemSlot m_item;
		private UILabel m_LevelLable;
		
		public GuildTechItem()
		{
			
		}
		
		// Awake 此函数用于初始化组件变量
		protected override void Awake()
		{
			base.Awake();
			
			// Components
			m_item = AddComponentToChild<UIItemSlot>("ItemSlot", false);
			m_LevelLable = GetChild<UILabel>("Level", false);
		}
		
		
		public void Assign(GuildTechItemData data)
		{
			// Stores techID as the row's user data, the same key that AddTechItem registers and
			// OnTechItemChange reads.
			SetUserData(data.techID);
			// The technology name is passed as the slot's count text, so it is drawn where an item
			// count would appear.
			SetSlot(data.icon, data.quality, data.name);
			SetLevel(data.level);
		}
		
		private void SetSlot(string icon,string quality,string count)
		{
			if(m_item != null)
			{
				m_item.SetIcon(icon);
				m_item.SetQuality(quality);
				m_item.SetCount(count);
			}
		}
		
		private void SetLevel(string value)
		{
			if(m_LevelLable != null)
			{
				m_LevelLable.text = value;
			}
		}
	}
}
