/*
 * Base class for logic modules, with overridable lifecycle hooks and a list of the dialogs the
 * module owns; Clear clears and closes every listed dialog.
 */
using System.Collections.Generic;  
using UnityEngine;  
using Game.UI;

namespace Game.GameLogic
{
	public class LogicBase
	{
		private List < Dialog > _dialogList = new List < Dialog >();

		public LogicBase()
		{
		}
        public virtual void Init()
        {

        }
		public virtual void Clear()
		{
			DestroyDialog();
		}
        public virtual void PostClear()
        {

        }

        public virtual void Update(float deltaTime)
		{
		}

		public virtual void OnScreenSizeChange()
		{
		}

        public virtual void OnCommonLayerChange(bool _bCommonLayerState)
        {

        }

		// Add Dialog : 用来管理GUIDialog
		protected void AddDialog(Dialog dialog)
		{
			// Null and already listed dialogs are ignored, so each dialog is closed once per
			// Clear.
			if ( dialog == null )
			{
				return;	
			}

			if( _dialogList.Contains(dialog) == true )
			{
				return;
			}

			_dialogList.Add( dialog );
		}

		protected void RemoveDialog(ref Dialog g)
		{
			if( g != null )
			{
				_dialogList.Remove(g);
			}

			// The caller's variable is set to null even when it was already null.
			g = null;
		}

		protected void RemoveDialog(Dialog g)
		{
			_dialogList.Remove(g);
		}

		private void DestroyDialog()
		{
			foreach( var dialog in _dialogList)
			{
				if( dialog == null )
				{
					continue;	
				}
				dialog.Clear();
				dialog.Close();
			}
		}
	}
}
