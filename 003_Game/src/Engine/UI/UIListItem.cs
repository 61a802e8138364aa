/*
 * List entry view that finds its Button and Button/Toggle children on Awake and reports clicks
 * through clickHandle. Selection state drives the toggle and the toggled objects, and entering the
 * selected state also invokes clickHandle. Reset puts the item back to an unselected, unnamed
 * state with no handler, so that the pool can reuse it.
 */
namespace Engine.UI
{
	using UnityEngine;
	
	public class UIListItem : UIComponent, Pool.IPool
	{
		public System.Object		userData;
		
		public Callback<UIListItem> clickHandle;
		
		protected UIButton 				_button;
		
		protected UIToggle 				_toggle;
		
		private UIToggledObjects 		_toggledObj;
		
		protected bool		_select;
		
		protected override void Awake ()
		{
			base.Awake();
			
			_button = GetChild<UIButton>("Button");
			_toggle = GetChild<UIToggle>("Button/Toggle");
			_toggledObj = GetChild<UIToggledObjects>("Button/Toggle");
			
			if(_button != null)
			{
				EventDelegate.Add (_button.onClick, OnTriggerButton);
			}
			
			// Removes the suffix Unity adds to instantiated copies.
			name = NGUITools.TrimCloneName(name);
		}
		
		/// <summary>
		/// 列表项触发点击.
		/// </summary>
		public void ManualTriggerClick()
		{
			if(_button != null)
			{
				_button.ManualTriggerClick();
			}
		}

		/// <summary>
		/// Sets the depth.
		/// </summary>
		/// <param name="depth">
		/// 相对于parent
		/// </param>
		public virtual void SetRelateDepth(int depth)
		{
			if(_button != null)
			{
				UIWidget widget = _button.GetComponent<UIWidget>();
				if(widget != null)
				{
					widget.depth = depth;
				}
			}
		}
		
		public virtual void ResizeCollider()
		{
			if(_button != null)
			{
				UIWidget widget = _button.GetComponent<UIWidget>();
				if(widget != null)
				{
					widget.ResizeCollider();
				}
			}
		}
		
		protected virtual void OnTweenComplete()
		{
			ResizeCollider();
		}
		
		public virtual void SetSelect(bool select)
		{
			// Repeating the same state does nothing, so clickHandle fires only when the item goes
			// from unselected to selected.
			if(_select == select)
				return;
			
			if(_toggle != null)
			{
				_toggle.value = select;
			}
			if(_toggledObj != null)
			{
				if(select)
				{
					_toggledObj.ForceToggle();
				}
				else
				{
					_toggledObj.UnToggle();
				}
			}
			_select = select;
			
			// Selecting follows the same path as a click; inside UIListCtrl this leads back to
			// SetSelItem, which then returns at once.
			if(_select && clickHandle != null)
			{
				clickHandle(this);
			}
		}
		
		protected virtual void OnTriggerButton()
		{
			if(clickHandle != null)
			{
				clickHandle(this);
			}
		}
		
		public virtual Pool.IPool Reset ()
		{
			if(_toggle != null)
			{
				_toggle.value = false;
			}
			
			if(_toggledObj != null)
			{
				_toggledObj.UnToggle();
			}
			
			if(_button != null)
			{
				_button.ResetControlPath();
			}
			
			if(_toggle != null)
			{
				_toggle.ResetControlPath();
			}
			
			// clickHandle is still set here, but going to the unselected state never invokes it.
			SetSelect(false);			
			
			IsDestroyed = false;
						
			clickHandle = null;
			
			// Placeholder name until a list assigns "ListItem{n}" again.
			name = "NoName";
			
			return this;			
		}

	}
}
