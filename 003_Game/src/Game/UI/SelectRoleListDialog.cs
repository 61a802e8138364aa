/*
 * Holds the role entries "Role1" to "Role4" of the selection screen, adding each child that is
 * found in that order. A selection from any entry is mapped to its list index, marked here and
 * then reported to RoleSelectLogic.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Engine;
using Engine.UI;
using Data;
using Utils;
using Network;
using Game.GameLogic;

namespace Game.UI
{
	public class SelectRoleListDialog : Dialog
	{
		private List<RoleItem> roleItems;
		protected override void Awake ()
		{
			base.Awake ();
			roleItems = new List<RoleItem>();
			for(int i=1;i<=4;i++)
			{
				AddRoleItem("Role"+i);
			}
		}

		void AddRoleItem(string name)
		{
			RoleItem roleItem = AddComponentToChild<RoleItem>( name );
			if(null == roleItem)
			{
				return;
			}
			EventDelegate.Add(roleItem.onSelect,OnSelectCallback);
			roleItems.Add( roleItem );
		}

		void OnSelectCallback()
		{
			RoleItem roleItem = RoleItem.current;
			if(null == roleItem)
			{
				return;
			}
			int iIndex = roleItems.IndexOf( roleItem );
			if(iIndex == -1)
			{
				return;
			}
			// Updates the toggles and delete buttons here before the logic is notified.
			SetSelectRoleIndex( iIndex );
			RoleSelectLogic.Instance ().OnChangeSelectRoleIndex (iIndex);
		}

		public void SetSelectRoleIndex(int index)
		{
			for(int i=0;i<roleItems.Count;i++)
			{
				RoleItem item = roleItems[i];
				if(null == item)
				{
					continue;
				}
				item.SetSelect(i == index);
				// Only the selected entry shows its delete button.
				item.SetDeleteVisible(i==index);
			}
		}

		public RoleItem GetRoleItem(int index)
		{
			if (index < 0 || index >= roleItems.Count)
				return null;
			return roleItems [index];
		}

		public void HideAllRoleItem()
		{
			// Selects the first entry before every entry is hidden.
			if (null != roleItems[0]) {
				roleItems[0].SetSelect (true);
			}
			for(int i=0;i<roleItems.Count;i++)
			{
				RoleItem item = roleItems[i];
				if(null == item)
				{
					continue;
				}
				item.visible = false;
			}
		}
	}
}
