/*
 * Runs the role-type picker of the creation screen. CreateRoleItem wraps one toggle entry; when
 * its toggle turns on, it sets the static current to itself, runs its onSelect delegates and
 * clears current again, so a listener can tell which item fired. CreateRoleListDialog registers
 * one listener on each entry, maps the item to its list index and hands that index to
 * RoleCreateLogic. The selection shown on screen is then driven back through SetSelectRoleIndex.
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
	public class CreateRoleItem : UIComponent
	{
		/// <summary>
		/// Non-null only while an item's onSelect delegates are executing.
		/// </summary>
		public static CreateRoleItem current;
		UISprite rSelect;
		UIToggle rToggle;
		TweenColor greyAnim;
		public List<EventDelegate> onSelect = new List<EventDelegate>();
		protected override void Awake()
		{
			base.Awake();
			rSelect = GetChild<UISprite>("SelectRole",true);
			rToggle = GetChild<UIToggle>("normalRole",true);
			greyAnim = GetChild<TweenColor>("normalRole",true);
			if(rToggle)EventDelegate.Add(rToggle.onChange,OnChangeCallback);
		}
		void OnChangeCallback()
		{
			// Only the switch to on is reported; turning a toggle off raises nothing.
			if(rToggle.value)
			{
				current = this;
				EventDelegate.Execute(onSelect);
				current = null;
			}
		}

		public void SetSelect(bool flag)
		{
			if(rToggle)rToggle.value = flag;
		}

		public void SetDisable(bool flag)
		{
			if(null != rToggle)
			{
				rToggle.enabled = !flag;
			}
			if(null != rSelect)
			{
				rSelect.isVisible = !flag;
			}
			// Rewinds the color tween, then plays it forward when disabling and in reverse when
			// enabling.
			if(null != greyAnim)
			{
				greyAnim.ResetToBeginning();
				if(true == flag)
				{
					greyAnim.PlayForward();
				}
				else
				{
					greyAnim.PlayReverse();
				}
			}
		}
	}

	public class CreateRoleListDialog : Dialog
	{
		private List<CreateRoleItem> roleItems;
		const int MaxCreateRoleItemCount = 5;
		UISprite roleProperty;
		List<UILabel> propertyList;
		protected override void Awake ()
		{
			base.Awake ();
			roleItems = new List<CreateRoleItem>();
			AddCreateRoleItem("Role1");
			AddCreateRoleItem("Role2");
			AddCreateRoleItem("Role3");
			AddCreateRoleItem("Role4");
			AddCreateRoleItem("Role5");
			// The sixth entry "Temp" is the last item, which SetSelectRoleIndex picks for -1 when
			// every named child was found; missing children are skipped, which shifts every later
			// index down.
			AddCreateRoleItem("Temp");
			roleProperty = GetChild<UISprite> ("RoleProperty", true);
			propertyList = new List<UILabel> ();
			// Looks up labels "Property1" to "Property5"; labels that are not found are skipped,
			// so the list can hold fewer than five.
			for (int i = 0; i < MaxCreateRoleItemCount; ++i) {
				UILabel label = GetChild<UILabel> (string.Format ("Property{0}", i + 1), true);
				if (null != label) {
					propertyList.Add (label);
				}
			}
		}

		void AddCreateRoleItem(string name)
		{
			CreateRoleItem roleItem = AddComponentToChild<CreateRoleItem>( name );
			if(null == roleItem)
			{
				return;
			}
			EventDelegate.Add(roleItem.onSelect,OnSelectCallback);
			roleItems.Add( roleItem );
		}

		void OnSelectCallback()
		{
			CreateRoleItem roleItem = CreateRoleItem.current;
			if(null == roleItem)
			{
				return;
			}
			int iIndex = roleItems.IndexOf( roleItem );
			if(iIndex == -1)
			{
				return;
			}
			RoleCreateLogic.Instance ().OnChangeCreateRoleIndex (iIndex);
		}

		public void SetSelectRoleIndex(int index)
		{
			// -1 turns on only the last entry and leaves the others as they are. Any other value
			// is checked against every entry except the last, for example index 2 turns item 2 on
			// and items 0, 1 and 3 off.
			if(index == -1)
			{
				roleItems[roleItems.Count-1].SetSelect(true);
			}
			else
			{
				for(int i=0;i<roleItems.Count-1;i++)
				{
					CreateRoleItem item = roleItems[i];
					if(null == item)
					{
						continue;
					}
					item.SetSelect(i == index);
				}
			}
		}

		public void SetRoleDisable(int index, bool isDisable)
		{
			// Out-of-range indices are ignored.
			if (index < 0 || index >= roleItems.Count)
				return;
			CreateRoleItem item = roleItems [index];
			if (null == item) {
				return;
			}
			item.SetDisable (isDisable);
		}

		public void SetRoleProperty(string name)
		{
			if (null != roleProperty) {
				roleProperty.spriteName = name;
			}
		}

		public void SetRolePropertyVisible (bool bVisible)
		{
			if (null != roleProperty) {
				roleProperty.isVisible = bVisible;
			}
		}
	}
}
