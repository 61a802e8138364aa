/*
 * Defines the entries and the enter and return buttons of the role selection screen. Each RoleItem
 * shows one role slot with name, level, picture, a delete button and a delete countdown. When its
 * toggle turns on, it publishes itself through the static current while its onSelect delegates
 * run. SelectRoleEnterDialog and the delete button only forward presses to the RoleSelectLogic
 * singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.UI;
using Data;
using Utils;
using Network;
using Game.GameLogic;

namespace Game.UI
{
	public class RoleItem : UIComponent
	{
		public static RoleItem current;
		UIToggle toggle;
		UISprite sNormal;
		UISprite sSelect;
		UILabel lbName;
		UILabel lbLevel;
		UISprite sImg;
		UIButton btnDelete;
		UILabel lbTip;
		UIDigitCountDown cdTime;
		public List<EventDelegate> onSelect = new List<EventDelegate>();
		
		protected override void Awake()
		{
			base.Awake();
			// The toggle and the normal sprite sit on the entry's own object, not on a child.
			toggle = GetComponent<UIToggle>();
			sNormal = GetComponent<UISprite>();
			sSelect = GetChild<UISprite>("Select",true);
			lbName = GetChild<UILabel>("RoleName",true);
			lbLevel = GetChild<UILabel>("RoleLevel",true);
			sImg = GetChild<UISprite>("RoleImg",true);
			btnDelete = GetChild<UIButton>("Delete",true);
			lbTip = GetChild<UILabel>("RoleCreate",true);
			// The delete countdown is added to the "DeleteCD" child and formats its text with a
			// GlobalStringData format.
			cdTime = AddComponentToChild<UIDigitCountDown>("DeleteCD",false);

			if(cdTime!=null)
			{
				cdTime.SetTextFormat( GlobalStringData.ROLECREATE_DELETE_ROLE_TIME_FORMAT );
			}
			if(toggle)
			{
				EventDelegate.Add(toggle.onChange,OnChangeCallback);
			}
			if(btnDelete!=null)
			{
				EventDelegate.Add(btnDelete.onClick,OnDeleteCallback);
			}
		}
		void OnChangeCallback()
		{
			if(toggle.value)
			{
				// current is set only while onSelect runs, so listeners must read it during the
				// call; turning the toggle off raises nothing.
				current = this;
				EventDelegate.Execute(onSelect);
				current = null;
			}
		}
		void OnDeleteCallback()
		{
			// No role index is passed with the delete request.
			RoleSelectLogic.Instance().OnClickedDeleteRole();
		}
		public void SetSelect(bool flag)
		{
			if(toggle)toggle.value = flag;
		}

		public void SetNoramlRole(string name)
		{
			if(null != sNormal)
			{
				sNormal.spriteName = name;
			}
		}

		public void SetSelectRole(string selectName)
		{
			if(null != sSelect)
			{
				sSelect.spriteName = selectName;
			}
		}

		public void SetDeleteVisible(bool bVisible)
		{
			if(null != btnDelete)
			{
				btnDelete.isVisible = bVisible;
			}
		}

		/// <summary>
		/// true shows name, level and picture and hides the "RoleCreate" tip; false does the
		/// reverse.
		/// </summary>
		public void SetRoleVisible(bool flag)
		{
			if(null != lbName)
			{
				lbName.isVisible = flag;
			}
			if(null != lbLevel)
			{
				lbLevel.isVisible = flag;
			}
			if(null != sImg)
			{
				sImg.isVisible = flag;
			}
			if(null != lbTip)
			{
				lbTip.isVisible = !flag;
			}
		}

		public void SetRoleName(string name)
		{
			if (null != lbName) {
				lbName.text = name;
			}
		}

		public void SetRoleLevel(string level)
		{
			if(null != lbLevel)
			{
				lbLevel.text = level;
			}
		}

		public void SetRoleNameImg(string img)
		{
			if (null != sImg) {
				sImg.spriteName = img;
			}
		}

		public void SetDeleteCD(int ns)
		{
			if(null != cdTime)
			{
				// The countdown shows only for a positive time: SetDeleteCD(0) or a negative value
				// hides it without changing its time, while SetDeleteCD(90) shows it with 90
				// seconds remaining.
				cdTime.visible = ns>0;
				if(ns>0)
				{
					cdTime.SetRemainTime(ns);
				}
			}
		}
	}

	public class SelectRoleEnterDialog : Dialog
	{
		UIButton btnReturn;
		UIButton btnEnter;
		
		// ☆函数：初始化
		protected override void Awake ()
		{
			base.Awake ();
			btnReturn = GetChild<UIButton>("ReturnButton",true);
			btnEnter = GetChild<UIButton>("EnterGameButton",true);

			if(btnReturn!=null)
			{
				EventDelegate.Add(btnReturn.onClick,OnReturnCallback);
			}
			if(btnEnter!=null)
			{
				EventDelegate.Add(btnEnter.onClick,OnEnterGameCallback);
			}
		}
		// ☆函数：当点击返回回调
		void OnReturnCallback()
		{
			RoleSelectLogic.Instance().OnClickedReturnButton();
		}
		// ☆函数：当进入游戏回调
		void OnEnterGameCallback()
		{
			RoleSelectLogic.Instance().OnClickedEnterButton();
		}
	}
}
