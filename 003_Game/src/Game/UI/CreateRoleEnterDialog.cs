/*
 * Drives the name-entry part of the role creation screen. Awake looks up the name input, the
 * random-name, return and enter-game buttons and the "Bgs" group, and wires each button to a
 * handler that forwards the press to the RoleCreateLogic singleton. The logic side pushes state
 * back through the public setters, such as a generated name or whether entering is allowed. A
 * child that is not found leaves its field null, and the matching setter then does nothing.
 */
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
	public class CreateRoleEnterDialog : Dialog
	{
		UIInput rName;
		UIButton randomName;
		UIButton btnReturn;
		UIButton btnEnter;
		GameObject backgrounds;
		// ☆函数：初始化
		protected override void Awake ()
		{
			base.Awake ();
			rName = GetChild<UIInput>("Name",true);
			randomName = GetChild<UIButton>("Bgs/Random",true);
			btnReturn = GetChild<UIButton>("ReturnButton",true);
			btnEnter = GetChild<UIButton>("EnterGameButton",true);
			if(randomName!=null)
			{
				EventDelegate.Add(randomName.onClick,OnRandomNameCallback);
			}
			if(btnReturn!=null)
			{
				EventDelegate.Add(btnReturn.onClick,OnReturnCallback);
			}
			if(btnEnter!=null)
			{
				EventDelegate.Add(btnEnter.onClick,OnEnterGameCallback);
			}

			backgrounds = GetChildObject("Bgs", true);
		}
		// ☆函数：显示随机按钮
		public void ShowRandomName(bool flag)
		{
			if(randomName!=null)
			{
				randomName.isVisible = flag;
			}
		}
		// ☆函数：当点击随机按钮回调
		void OnRandomNameCallback()
		{
			RoleCreateLogic.Instance().OnClickedRandomName();
		}
		// ☆函数：当点击返回回调
		void OnReturnCallback()
		{
			RoleCreateLogic.Instance().OnClickedReturn();
		}
		// ☆函数：当进入游戏回调
		void OnEnterGameCallback()
		{
			// Reads the name from the input at click time, so an empty string reaches the logic if
			// the field is blank or was not found.
			RoleCreateLogic.Instance().OnClickedEnterGame(GetRoleName());
		}
		// ☆函数：设置随机的名字
		public void SetRoleName(string names)
		{
			if(rName!=null)
			{
				rName.value = names;
			}
		}
		// ☆函数：设置进入游戏按钮是否可用
		public void SetEnterDisable(bool flag)
		{
			if(btnEnter != null)
			{
				// The flag is inverted: true disables the button and false enables it.
				btnEnter.isEnabled = !flag;
			}
		}
		// ☆函数：设置进入游戏按钮是否可见
		public void SetEnterVisible(bool bVisible)
		{
			if (null != btnEnter) {
				btnEnter.isVisible = bVisible;
			}
		}

		public string GetRoleName()
		{
			if(rName!=null)
			{
				return rName.value;
			}
			return string.Empty;
		}

		public void SetBackgroundsVisible(bool bVisible)
		{
			if (null != backgrounds) {
				backgrounds.SetActive (bVisible);
			}
		}

		/// <summary>
		/// Toggles the backgrounds, the enter button and the name input together; the random button
		/// lives under "Bgs", so deactivating the backgrounds hides it as well.
		/// </summary>
		public void ShowCreateArea(bool bShow)
		{
			SetBackgroundsVisible (bShow);
			SetEnterVisible (bShow);
			if (null != rName) {
				rName.gameObject.SetActive (bShow);
			}
		}
	}
}
