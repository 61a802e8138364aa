/*
 * List row for a god weapon. Assign copies id, name, icon, red point and purpose from a
 * GodWeaponListItemData. The purpose decides both whether the name shows and which GodWeaponLogic
 * call a click makes.
 */
using UnityEngine;
using Game.GameLogic;
using Engine;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
	public class GodWeaponListItem : UIListItem, IListItemListener<GodWeaponListItemData>
	{
		private ushort _godWeaponId;
		private UILabel _itemName;
		private UISprite _icon;
		private UISprite _redPoint;
		private bool _showRedPoint = false;
		private ushort _purpose;

		public ushort godWeaponID
		{
			get { return _godWeaponId; }
		}

		protected override void Awake()
		{
			base.Awake();

			_itemName = GetChild<UILabel>("ItemName");
			_redPoint = GetChild<UISprite>("RedPoint");
			_icon = GetChild<UISprite>("Icon");
		}

		protected override void OnTriggerButton()
		{
			base.OnTriggerButton();

			// WEAPON_LIST selects the weapon, FAST_SWITCH switches to it, and any other purpose
			// does nothing on click.
			switch(_purpose)
			{
			case GodWeaponListItemData.WEAPON_LIST:
				GodWeaponLogic.Instance().OnTriggerGodWeaponListItem(_godWeaponId);
				break;
			case GodWeaponListItemData.FAST_SWITCH:
				GodWeaponLogic.Instance().OnFastSwitchGodWepaon(_godWeaponId);
				break;
			default:
				break;
			}
		}

		public void Assign(GodWeaponListItemData data)
		{
			SetItemName(data.itemName);
			_godWeaponId = data.godWeaponID;
			_purpose = data.purpose;

			// For a purpose other than the two known values, name visibility keeps whatever state
			// it had before.
			switch (_purpose)
			{
			case GodWeaponListItemData.WEAPON_LIST:
				SetItemNameVisible(true);
				break;
			case GodWeaponListItemData.FAST_SWITCH:
				SetItemNameVisible(false);
				break;
			}
			_showRedPoint = data.showRedPoint;
			SetRedPointVisible(_showRedPoint);
			SetIcon(data.icon);
		}

		/// <summary>
		/// Only the name text and the id are cleared here; Assign overwrites purpose, icon and red
		/// point when the row is reused.
		/// </summary>
		public override IPool Reset()
		{
			if (null != _itemName)
			{
				_itemName.text = string.Empty;
			}
			_godWeaponId = 0;
			return base.Reset();
		}

		public void SetIcon(string iconName)
		{
			if (null != _icon)
			{
				_icon.spriteName = iconName;
			}
		}

		public void SetRedPointVisible(bool visible)
		{
			if (null != _redPoint)
			{
				_redPoint.isVisible = visible;
			}
		}

		public void SetItemName(string name)
		{
			if (null != _itemName)
			{
				_itemName.text = name;
			}
		}

		public void SetItemNameVisible(bool visible)
		{
			if (null != _itemName)
			{
				_itemName.isVisible = visible;
			}
		}
	}
}
