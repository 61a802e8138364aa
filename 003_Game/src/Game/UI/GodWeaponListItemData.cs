/*
 * Pooled data for one god-weapon list row, matched to its row by godWeaponID. Reset restores the
 * defaults, including the WEAPON_LIST purpose.
 */
using UnityEngine;
using Engine;
using Engine.Pool;
using Engine.UI;
using TELNERIO.Proto;

namespace Game.UI
{
	public class GodWeaponListItemData : SimplePool<GodWeaponListItemData>, IListItemDataListener
	{
		/// <summary>
		/// Purpose values read by GodWeaponListItem: 0 shows the name and selects on click, while 1
		/// hides the name and fast-switches.
		/// </summary>
		public const ushort WEAPON_LIST = 0;
		public const ushort FAST_SWITCH = 1;
		public ushort godWeaponID = 0;
		public string itemName = string.Empty;
		public string icon = string.Empty;
		public bool showRedPoint = false;
		public ushort purpose = 0;

		public bool IsUserDataEqual(object data)
		{
			return godWeaponID == (ushort)data;
		}

		public GodWeaponListItemData Reset()
		{
			godWeaponID = 0;
			itemName = string.Empty;
			icon = string.Empty;
			showRedPoint = false;

			purpose = WEAPON_LIST;

			return this;
		}

		public void ToPool()
		{
			SimplePool<GodWeaponListItemData>.ToPool(this);
		}
	}
}
