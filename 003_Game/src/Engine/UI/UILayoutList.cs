/*
 * Turns the list control into a horizontally scrolled carousel whose scroll state is one float,
 * the center position, kept inside a range worked out from the item count and the first item's
 * width. Dragging in the parent scroll view and iTween animation frames both go through
 * SetCenterPos. SetCenterPos maps the position to an index through the layout listener and selects
 * that item. A selection made any other way tweens the position toward that item. Each change sets
 * a dirty flag, and Update passes the item list to the listener's Layout at most once per frame.
 */
namespace Engine.UI
{
	using UnityEngine;
	
	public class UILayoutList : UIListCtrl
	{
		/// <summary>
		/// Provides item size, index-for-position, center-position-for-index and the actual layout.
		/// Without it no scroll range is computed, selection never tweens and Layout is never
		/// called.
		/// </summary>
		private ILayoutListListener _layoutListener;
		
		private int	_centerIndex	= 0;
		private float _centerPos	= 0.0f;
		/// <summary>
		/// Both bounds at zero means the range is not computed yet, which is the condition Update
		/// tests before deriving it.
		/// </summary>
		private float _minScrollPos	= 0.0f;
		private float _maxScrollPos	= 0.0f;
		
		/// <summary>
		/// Scales horizontal drag distance: a 10-unit move in local space shifts the center
		/// position by 20.
		/// </summary>
		private float _dragRatio		= 2.0f;
		private bool _hasMouseDown		= false;
		private bool _lastPressed		= false;
		
		private Vector3 _lastWorldPos 	= Vector3.zero;
		private Vector3 _lastLocalPos   = Vector3.zero;
		private Vector3 _offsetPos 		= Vector3.zero;
		
		private bool _needForceLayout	= false;
		/// <summary>
		/// True only while SetCenterPos drives the selection, so OnSelItemChange can tell the
		/// change came from the position and does not start a tween back toward it.
		/// </summary>
		private bool _tweenToCenter		= false;
		
		protected override void Awake ()
		{
			base.Awake();
			if(_scrollView != null)
			{
				// Takes over the scroll view's press notifications so this list can track the drag
				// itself.
				_scrollView.onPressChange = OnScrollPressChange;
			}
		}
		
		private void OnScrollPressChange(bool pressed)
		{
			if(pressed)
				MouseDown();
			else
				MouseUp();
		}
		
		private void MouseDown()
		{
			_hasMouseDown = true;
			Vector3 pos = UICamera.lastWorldPosition;
			// World position is kept for detecting movement and local position for measuring the
			// drag delta, both with z flattened.
			_lastWorldPos.Set(pos.x, pos.y, 0.0f);
				
			Vector3 localPos = transform.InverseTransformPoint(pos);
			_lastLocalPos.Set(localPos.x, localPos.y, 0.0f);
		}
		
		private void MouseUp()
		{
			_hasMouseDown = false;
		}
		
		public void SetLayoutListener(ILayoutListListener listener)
		{
			_layoutListener = listener;
		}
		
		protected override void OnSelItemChange (int oldValue, int newValue)
		{
			base.OnSelItemChange (oldValue, newValue);
			_needForceLayout = true;
			if(!_tweenToCenter && _layoutListener != null)
			{
				// A selection made by click or code tweens toward that item. A selection made by
				// SetCenterPos is skipped through the flag.
				float pos = _layoutListener.GetCenterPos(_items, newValue);
				TweenToPosition(pos);
			}
		}
		
		public void TweenToPosition(float position)
		{
			float duration = 0.5f; 
			if(_layoutListener != null)
			{
				int index = _layoutListener.GetIndexByPos(_items, position);
				int offset = Mathf.Abs(index - _centerIndex);
				
				// Duration grows by 0.1 s per item crossed. With the target at index 5 and the
				// center at 2 it is 0.3 s. With the same index it would be 0, so it falls back to
				// 0.1 s.
				duration = 0.1f * offset;
				if(duration == 0)
					duration = 0.1f;
			}
			
			// iTween interpolates from the current center and calls OnTweenUpdate by name on this
			// object each frame with the new float.
			iTween.ValueTo(gameObject, iTween.Hash("from", _centerPos, "to", position, "onupdate", "OnTweenUpdate",
					"time", duration,
					"easetype", iTween.EaseType.easeOutSine));
		}
		
		/// <summary>
		/// Must stay public and keep this name, because the tween refers to it by the string
		/// "onupdate".
		/// </summary>
		public void OnTweenUpdate(object newVal)
 		{
			if(newVal.GetType() == typeof(float))
			{
				float val = (float)newVal; 
				SetCenterPos(val);
			}
		}
		
		protected override void OnAddItem()
		{
			base.OnAddItem();
			_needForceLayout = true;
		}
		
		protected override void OnRemoveAll ()
		{
			base.OnRemoveAll ();
			_needForceLayout = true;
		}
		
		protected override void OnRemoveItem ()
		{
			base.OnRemoveItem ();
			_needForceLayout = true;
		}
		
		public void ForceLayout()
		{
			_needForceLayout = true;
		}
		
		public override void Update ()
		{
			base.Update ();
			// The range is derived only while both bounds are zero and items exist. For example, 5
			// items 100 wide give 0 to 400. Once set, it is not recomputed when items are added or
			// removed.
			if(_needForceLayout && _minScrollPos == 0.0f && _maxScrollPos == 0.0f && _layoutListener != null)
			{
				if(_items.Count > 0)
				{
					Vector2 itemSize = _layoutListener.GetItemSize(_items[0]);
					_minScrollPos = 0.0f;
					_maxScrollPos = (_items.Count - 1) * itemSize.x;
				}
			}
					
			if(_hasMouseDown)
			{
				Vector3 pos = UICamera.lastWorldPosition;
				
				// Nothing happens until the pointer has moved past a tiny threshold since the last
				// recorded sample.
				if(Mathf.Abs(pos.x - _lastWorldPos.x) > 0.0001f || Mathf.Abs(pos.y - _lastWorldPos.y) > 0.0001f)
				{
					Vector3 localPos = transform.InverseTransformPoint(pos);
					_offsetPos.x = localPos.x - _lastLocalPos.x;
					
					// Only horizontal movement is used; a result outside the range is dropped by
					// SetCenterPos.
					SetCenterPos(_centerPos + _offsetPos.x * _dragRatio);
					
					// Resets the reference point so the next frame measures only the new movement.
					_lastLocalPos.Set(localPos.x, localPos.y, 0.0f);
					_lastWorldPos.Set(pos.x, pos.y, 0.0f);
				}
			}
			
			if(_needForceLayout)
			{
				ForceInternalLayout();
			}
		}
		
		private void ForceInternalLayout()
		{
			_needForceLayout = false;
			if(_layoutListener != null)
			{
				_layoutListener.Layout(_items);
			}
		}
		
		public int GetCenterIndex()
		{
			return _centerIndex;
		}
		
		public void SetCenterIndex(int val)
		{
			if(_centerIndex == val)
				return;
			
			_centerIndex = val;
			_needForceLayout = true;
		}
		
		public void SetCenterPos(float position)
		{
			if(Mathf.Abs(_centerPos  - position) > 0.001f)
			{
				// A position out of range is rejected outright rather than clamped, so a drag past
				// the end leaves the center where it was.
				if(position < _minScrollPos || position > _maxScrollPos)
					return;
				
				_centerPos = position;
				
				if(_layoutListener != null)
				{
					int index = _layoutListener.GetIndexByPos(_items, _centerPos);
					_tweenToCenter = true;
					// Selection and center index follow the position; the flag keeps the resulting
					// OnSelItemChange from starting a tween.
					SetSelItem(index);
					SetCenterIndex(index);
					_tweenToCenter = false;
				}
				
				_needForceLayout = true;
			}
		}
		
		public float GetCenterPos()
		{
			return _centerPos;
		}
	}
}
