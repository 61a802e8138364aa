/*
 * Shared base page for the god-weapon screens. Awake looks up child widgets by path and builds the
 * weapon and property lists only where their template rows exist. It also wires the activate,
 * level-up and consume-slot clicks. Every click is forwarded to the GodWeaponLogic singleton; a
 * consume slot is identified by its position in _consumeItem. The logic side drives the page back
 * through the public setters, which fill lists, labels, slots and visibility. Each setter does
 * nothing when its widget was not found, so a layout may leave parts out.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.GameLogic;
using Engine;
using Engine.Pool;
using Engine.Utility;
using Engine.UI;
using TELNERIO.Proto;

namespace Game.UI
{
	class GodWeaponBasePage : UIPage, ICraftProductUIListener, IPropertyPageListener
	{
		/// <summary>
		/// Upper bound on consume slots looked up as Show/ConsumeItem0, Show/ConsumeItem1, and so
		/// on.
		/// </summary>
		private const int MAX_CONSUME = 2;
		private const int MAX_PROPERTY = 12;

		protected UIListCtrl _weaponItemList;
		protected ListCtrlListener<GodWeaponListItem, GodWeaponListItemData> _weaponListener;

		protected UIListCtrl _propertyItemList;
		private ListCtrlListener<WingPropertyListItem, WingPropertyListItemData> _propertyListener;

		protected UIButton _activateButton;
		protected UIButton _levelUpButton;

		protected UILabel _explainContent1;
		protected UILabel _explainContent2;

		protected UILabel _consumeMoney;
		protected UILabel _consumeLevel;

		protected List<UIItemSlot> _consumeItem = new List<UIItemSlot>();

		private Transform _showTrans;
		private Transform _infoTrans;

		protected override void Awake()
		{
			base.Awake();

			#region 神器列表初始化
			// The template lookup passes false, so a layout without a weapon list is tolerated. In
			// that case _weaponItemList stays null and every weapon-list setter below becomes a
			// no-op.
			GameObject itemTemplate = GetChildObject("ItemList/ItemListPanel/ItemList/ListItem", false);
			if (null != itemTemplate)
			{
				_weaponItemList = AddComponentToChild<UIListCtrl>("ItemList/ItemListPanel/ItemList");
				_weaponListener = new ListCtrlListener<GodWeaponListItem, GodWeaponListItemData>(itemTemplate, _weaponItemList.gameObject);
				_weaponItemList.SetListener(_weaponListener);
			}
			#endregion

			_activateButton = GetChild<UIButton>("Show/ActivateButton", false);
			if (null != _activateButton)
			{
				EventDelegate.Add(_activateButton.onClick, OnTriggerActiveButton);
			}

			_levelUpButton = GetChild<UIButton>("Show/LevelUp", false);
			if (null != _levelUpButton)
			{
				EventDelegate.Add(_levelUpButton.onClick, OnTriggerLevelUp);
			}

			#region 神器详细信息界面初始化
			_explainContent1 = GetChild<UILabel>("Info/Explain/ExplainContent0");
			_explainContent2 = GetChild<UILabel>("Info/Explain/ExplainContent1");

			itemTemplate = GetChildObject("Info/PropertyListPanel/PropertyList/ListItem", false);
			if (null != itemTemplate)
			{
				_propertyItemList = AddComponentToChild<UIListCtrl>("Info/PropertyListPanel/PropertyList");
				_propertyListener = new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(itemTemplate, _propertyItemList.gameObject);
				_propertyItemList.SetListener(_propertyListener);
			}
			#endregion

			#region 神器激活界面初始化
			// The loop stops at the first slot that cannot be added. _consumeItem may then hold
			// fewer than MAX_CONSUME entries; for example, if ConsumeItem1 is missing, only index
			// 0 exists.
			for (int i = 0; i < MAX_CONSUME; i++)
			{
				UIItemSlot item = AddComponentToChild<UIItemSlot>("Show/ConsumeItem" + i);
				if (null == item)
				{
					Module.Log.Error(string.Format("GodWeaponLevelUpPage.Awake Can't Add Component To Show/ConsumeItem{0}", i));
					break;
				}
				_consumeItem.Add(item);
				EventDelegate.Add(item.onClick, OnTriggerConsumeItem);
			}
			_consumeMoney = GetChild<UILabel>("Show/ConsumeMoneyLabel");
			_consumeLevel = GetChild<UILabel>("Show/ConsumeLevelLabel");
			#endregion

			_showTrans = transform.Find("Show");
			_infoTrans = transform.Find("Info");
		}

		public void OnTriggerConsumeItem()
		{
			// UIItemSlot.current identifies which slot raised the click; all slots share this one
			// handler.
			UIItemSlot item = UIItemSlot.current;
			if (null == item)
			{
				return;
			}

			// The slot's position in _consumeItem, which matches its ConsumeItemN suffix, is the
			// index the logic receives. Slots not in the list are ignored.
			int index = _consumeItem.IndexOf(item);
			if (-1 == index)
			{
				return;
			}
			GodWeaponLogic.Instance().OnTriggerConsumeItem(index);
		}

		public void OnTriggerActiveButton()
		{
			GodWeaponLogic.Instance().OnTriggerActivateButton();
		}

		public void OnTriggerLevelUp()
		{
			GodWeaponLogic.Instance().OnTriggerLevelUpButton();
		}

		#region setting
		public void SetActivateButtonVisible(bool visible)
		{
			if(null != _activateButton)
			{
				_activateButton.isVisible = visible;
			}
		}

		public void SetLevelUpButtonVisible(bool visible)
		{
			if (null != _levelUpButton)
			{
				_levelUpButton.isVisible = visible;
			}
		}

		public void AddGodWeaponItem(GodWeaponListItemData data)
		{
			if (null != _weaponItemList)
			{
				// Rows are keyed by godWeaponID, the same value
				// GodWeaponListItemData.IsUserDataEqual compares against when the list searches by
				// key.
				_weaponItemList.AddItem(data, data.godWeaponID);
			}
		}

		public void UpdateGodWeaponItem(int index, GodWeaponListItemData data)
		{
			if (null != _weaponItemList)
			{
				_weaponItemList.UpdateItemAt(index, data);
			}
		}

		/// <summary>
		/// Reports 0 when the weapon list was never built, so callers can treat a missing list as
		/// empty.
		/// </summary>
		public int GetGodWeaponCount()
		{
			if (null != _weaponItemList)
			{
				return _weaponItemList.items.Count;
			}
			return 0;
		}

		public void RemoveAllGodWeaponItem()
		{
			if (null != _weaponItemList)
			{
				_weaponItemList.RemoveAllItem();
			}
		}

		public void SetSelectGodWeapon(int index)
		{
			if (null != _weaponItemList)
			{
				_weaponItemList.SetSelItem(index);
			}
		}

		#region setting infomation
		public void SetExplainContentUp(string text)
		{
			if (null != _explainContent1)
			{
				_explainContent1.text = text;
			}
		}

		public void SetExplainContentDown(string text)
		{
			if (null != _explainContent2)
			{
				_explainContent2.text = text;
			}
		}

		/// <summary>
		/// Returns null for out-of-range indices, including those beyond a list that was cut short
		/// in Awake. Callers then skip the update.
		/// </summary>
		private UIItemSlot GetConsumeItem(int index)
		{
			if (index < 0 || index >= _consumeItem.Count)
			{
				return null;
			}
			return _consumeItem[index];
		}

		/// <summary>
		/// Fills one consume slot in full. An out-of-range index is silently ignored. The level
		/// defaults to 0 when not given.
		/// </summary>
		public void SetConsumeItemInfo(int index, UIAtlas atlas, string icon, string count, string quality, string qualityFX, ushort level = 0)
		{
			UIItemSlot item = GetConsumeItem(index);
			if (null == item)
			{
				return;
			}
			item.SetAtlas(atlas);
			item.SetIcon(icon);
			item.SetCount(count);
			item.SetQuality(quality);
			item.SetQualityFX(qualityFX);
			item.SetLevel(level);
		}

		public void SetConsumeLevel(string text)
		{
			if (null != _consumeLevel)
			{
				_consumeLevel.text = text;
			}
		}

		public void SetConsumeMoney(string text)
		{
			if (null != _consumeMoney)
			{
				_consumeMoney.text = text;
			}
		}

		public void SetSuccessRate(string text)
		{
		}
		#endregion

		#endregion
		public void RemoveAllProperty()
		{
			if (null != _propertyItemList)
			{
				_propertyItemList.RemoveAllItem();
			}
		}

		public void AddProperty(WingPropertyListItemData data)
		{
			if (null != _propertyItemList)
			{
				// Property rows are keyed by propertyIndex rather than a weapon id.
				_propertyItemList.AddItem(data, data.propertyIndex);
			}
		}

		/// <summary>
		/// Toggles the Show and Info subtrees together, hiding or showing both the activation
		/// controls and the detail panel.
		/// </summary>
		public void SetShowAndInfoVisible(bool visible)
		{
			if (null != _showTrans)
			{
				_showTrans.gameObject.SetActive(visible);
			}
			if (null != _infoTrans)
			{
				_infoTrans.gameObject.SetActive(visible);
			}
		}
	}
}
