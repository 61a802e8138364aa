/*
 * Keeps two parallel lists in step, data objects and pooled item views, and places the views
 * through an NGUI UIGrid or UITable on the same object, with a UIScrollView found among the
 * parents. An IListCtrlListener creates, fills, compares and recycles items and data;
 * ListCtrlListener is a generic one backed by a GameObject pool. Selection is a single index that
 * is shifted when items are removed. Scroll and reposition requests are stored as flags and frame
 * counters and carried out in Update, some after a delay so that layout runs first.
 */
namespace Engine.UI
{
	using System.Collections.Generic;
	using UnityEngine;
	
	/// <summary>
	/// Casts the untyped data and item handed over by the list to the concrete types. A mismatch
	/// logs an error and does nothing.
	/// </summary>
	public class ListCtrlListener<TListItem, TListItemData> : IListCtrlListener 
		where TListItem : UIListItem, IListItemListener<TListItemData>
		where TListItemData	: class, IListItemDataListener
	{
		private Pool.GameObjectPool<TListItem> _pool;
		
		public ListCtrlListener(GameObject objRoot, GameObject perfabList)
		{
			_pool = new Pool.GameObjectPool<TListItem>(objRoot, perfabList);
		}
		
		public void Assign (object data, UIListItem item)
		{
			TListItemData itemData = data as TListItemData;
			if(itemData == null)
			{
				Module.Log.Error("ListCtrlListener.Assign invalid itemdata");
				return;
			}
			TListItem concretItem = item as TListItem;
			if(concretItem == null)
			{
				Module.Log.Error("ListCtrlListener.Assign invalid item");
				return;
			}
			concretItem.Assign(itemData);
		}
		
		/// <summary>
		/// 用于需要重复加载相同uri数据的ui，用于转换成对应item 的userdata类型
		/// </summary>
		/// <returns>
		/// 参数不能为空，如果重复返回true
		/// </returns>
		public bool IsUserDataEqual(object item, object val)
		{
			TListItemData itemData = item as TListItemData;
			if(itemData == null)
			{
				Module.Log.Error("ListCtrlListener.IsUserDataEqual invalid itemdata");
				return false;
			}
			// The stored data object decides equality itself, so the lookup depends on how each
			// data type implements IsUserDataEqual.
			return itemData.IsUserDataEqual(val);
		}
		
		public UIListItem CreateItem ()
		{
			return _pool.FromPool();
		}
		
		public void ResetItem (UIListItem item)
		{
			// Returns the view to the pool; data goes back through ResetData, which calls ToPool
			// on the data object.
			_pool.ToPool(item as TListItem);
		}
		
		public void ResetData(object data)
		{
			TListItemData itemData = data as TListItemData;
			if(itemData == null)
			{
				Module.Log.Error("ListCtrlListener.ResetData invalid data");
				return;
			}
			itemData.ToPool();
		}
	}
	
	public class UIListCtrl : UIComponent
	{
		public const string LISTITEM_NAME = "ListItem{0}";
		/// <summary>
		/// Holds the list that is raising onChange, for the duration of those callbacks only, and
		/// is null otherwise.
		/// </summary>
		public static UIListCtrl current;
		
		private UIGrid	_uigrid;
		private UITable	_uitable;
		protected UIScrollView _scrollView;
		
		private IListCtrlListener _listener;
		
		protected List<UIListItem> _items = new List<UIListItem>();
		private List<System.Object> _data  = new List<System.Object>();
		
		/// <summary>
		/// Index into _items; -1 means nothing is selected.
		/// </summary>
		protected int _selItemIndex = -1;
		
		private bool _autoScroll = false;
		
		private bool _autoScrollToTop = true;
		
		private bool _needScrollToTop = false;
		
		private bool _needScrollToBottom = false;
		
		private int _delayScrollBottom = 0;
		
		private bool	_needRestrict 		= false;
		
		/// <summary>
		/// Frames to wait before a flagged bounds restriction runs. The counter goes 3, 2, 1, 0,
		/// -1, so the restriction runs on the fourth Update, and then the counter is reset.
		/// </summary>
		private const int LAST_FRAME_RESTRINCT	= 3;
		
		public System.Collections.Generic.List<UIListItem> items
		{
			get{ return _items; }
		}
		
		public List<EventDelegate> onChange = new List<EventDelegate>();
		
		public void SetAutoScroll(bool autoscrollBottom)
		{
			_autoScroll = autoscrollBottom;
		}
		
		public void SetAutoScrollTop(bool autoscrollTop)
		{
			_autoScrollToTop = autoscrollTop;
		}
		
		protected override void Awake ()
		{
			base.Awake();
			_uigrid = GetComponent<UIGrid>();
			_uitable = GetComponent<UITable>();
			
			// If no scroll view is above this object, the grid's and then the table's objects are
			// searched; when both exist, the table's result is kept.
			_scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if(_scrollView == null)
			{
				if(_uigrid != null)
				{
					_scrollView = NGUITools.FindInParents<UIScrollView>(_uigrid.gameObject);    
				}
				
				if(_uitable != null)
				{
					_scrollView = NGUITools.FindInParents<UIScrollView>(_uitable.gameObject);
				}
			}
		}
		
		public UIScrollView uiscrollView
		{
			get { return _scrollView; }
		}
		
		public void SetListener(IListCtrlListener l)
		{
			_listener = l;
		}
		
		public void AddItem(object data, object userdata, bool noResortList = false)
		{
			if(userdata == null)
			{
				Module.Log.Error ("UIListCtrl.AddItem userdata is empty");
			}
			
			_data.Add(data);
			
			UIListItem item = _listener.CreateItem();
			// The name uses the count before the add, so the first item is "ListItem0".
			item.name = string.Format(LISTITEM_NAME, _items.Count);
			
			if(_listener != null)
			{
				_listener.Assign(data, item); 
			}
			item.clickHandle = ItemClick;
			item.userData = userdata;
			
			_items.Add(item);
			
			if(_uigrid != null)
			{
				_uigrid.AddChild(item.transform, false, noResortList);
				
				// With noResortList the grid is not repositioned; otherwise the reposition happens
				// in the next Update.
				if(!noResortList)
					_needRestrict = true;
			}
			
			if(_uitable != null)
			{
			    Transform parent = item.transform.parent;
				item.transform.parent = parent;
				_uitable.repositionNow = true;
			}
			
			if(_autoScroll)
			{
				_needScrollToBottom = true;
				// Bottom scrolling waits one frame: the first Update lowers the counter to 0, and
				// the second lowers it to -1 and scrolls.
				_delayScrollBottom = 1;
			}
			
			OnAddItem();
		}
		
		public virtual void Reposition()
		{
			if(_uitable != null)
			{
				_uitable.repositionNow = true;
			}
			
			if(_uigrid != null)
			{
				_uigrid.repositionNow = true;
			}
		}
		
		public virtual void Update()
		{
			if(_needRestrict)
			{
				_needRestrict = false;
				
				if(_uigrid != null)
				{
				    _uigrid.Reposition();
				}
			}

			// Runs after the grid reposition in the same Update, so a pending scroll uses the new
			// item positions.
			if( _scrollToIndex >= 0 )
			{
				ProcessScrollToItem();
			}
			
			if(_needScrollToTop)
			{
				_needScrollToTop = false;
				ScrollToTop();
			}
			
			if(_needScrollToBottom)
			{
				_delayScrollBottom--;
				if(_delayScrollBottom < 0)
				{
					_needScrollToBottom = false;
					ScrollToBottom();
				}
			}
			
			if(_needScrollRestriect)
			{
				_delayScrollRestrict--;
				if(_delayScrollRestrict < 0)
				{
					_delayScrollRestrict = LAST_FRAME_RESTRINCT;
					_needScrollRestriect = false;
					DelayScroolRestrict();
				}
			}
		}
		
		private void DelayScroolRestrict()
		{
			if(_scrollView != null)
			{
				_scrollView.RestrictWithinBounds(true);
			}
		}
		
		public void SetMaxColumnCount(int count)
		{
			if(_uigrid != null)
			{
				_uigrid.maxPerLine = count;
				_uigrid.Reposition();
			}
			ScrollToTop();
		}
		
		public void ScrollPercentY(float percent)
		{
			if(_scrollView != null)
			{
				_scrollView.SetDragAmount(0, percent, false);
			}
		}
		
		bool _needScrollRestriect	= false;
		int	 _delayScrollRestrict	= LAST_FRAME_RESTRINCT;
		
		int  _scrollToIndex			= -1;        

		public void ScrollToItem(int index)
		{
			if(_scrollView != null)
			{
				_scrollToIndex = index;

				// While a grid reposition is pending, the request waits for Update so that the
				// bounds include the new items.
				if(!_needRestrict)
				{
					ProcessScrollToItem();
				}
			}
		}
		
		private void ProcessScrollToItem()
		{			
			// Bounds are refreshed first. Pending top and bottom scrolls are cancelled so they
			// cannot override this scroll in a later frame.
			_scrollView.InvalidateBounds();
			_scrollView.ScrollToItemIndex(_scrollToIndex,_items.Count);
			_needScrollToTop	= false;
			_needScrollToBottom	= false;
			
			_scrollToIndex		= -1;
		}
		
		public void InsertItemAt (int index, System.Object data)
		{
			
		}
		
		private void ItemClick(UIListItem item)
		{
			if(item == null || _listener == null)
				return;
			int index = _items.IndexOf(item);
			// An item not in the list gives -1, which clears the selection.
			SetSelItem(index);
		}
		
		public void SetSelItem(int index)
		{
			if(_selItemIndex == index)
				return;
			
			int oldIndex = _selItemIndex;
			
			if(_selItemIndex >= 0)
			{
				UIListItem item = GetItem(_selItemIndex);
				if(item != null)
				{
					item.SetSelect(false);
				}
				_selItemIndex = -1;
			}
			
			// The index is stored before SetSelect(true). UIListItem.SetSelect invokes
			// clickHandle, which leads through ItemClick back to this method with the same index,
			// and that call then stops at the equality check.
			_selItemIndex = index;
			
			if(_selItemIndex >= 0)
			{
				UIListItem item = GetItem(_selItemIndex);
				if(item != null)
				{
					item.SetSelect(true);
				}
			}
			
			// The subclass hook runs after the visuals are updated and before the onChange
			// listeners.
			OnSelItemChange(oldIndex, index);
			
			current = this;
			if(EventDelegate.IsValid(onChange))
			{
				EventDelegate.Execute(onChange);
			}
			current = null;
		}
		
		protected virtual void OnAddItem()
		{
			
		}
		
		protected virtual void OnRemoveItem()
		{
			
		}
		
		protected virtual void OnRemoveAll()
		{
			
		}
		
		protected virtual void OnSelItemChange(int oldValue, int newValue)
		{
			
		}
		
		public int GetSelItem()
		{
			return _selItemIndex;
		}
		
		public object GetSelItemUserData()
		{
			if(_selItemIndex == -1)
				return null;
			
			UIListItem item = GetItem(_selItemIndex);
			if(item == null)
				return null;
			return item.userData;
		}
		
		public void ScrollToTop()
		{
			if(_uigrid != null)
			{
				_uigrid.ScrollTop();
			}
			if(_uitable != null)
			{
				_uitable.ScrollTop();
			}
		}
		
		public void ScrollToBottom()
		{
			if(_uitable != null)
			{
				_uitable.ScrollBottom();
			}
		}
		
		public void UpdateItemAt (int index, System.Object newData)
		{
			if(index >= _data.Count || index >= _items.Count)
			{
				Module.Log.Error ("UIListCtrl.UpdateItemAt index out of range:" + index);
				return;
			}
			
			// The old data is handed back to the listener before it is replaced.
			if(_data[index] != null)
			{
				_listener.ResetData(_data[index]);
			}
			
			_data[index] = newData;
			
			UIListItem item = _items[index];
			if(_listener != null)
			{
				_listener.Assign(newData, item);
			}
			
			// Only a table is repositioned here; a grid keeps its layout.
			if(_uitable != null)
			{
				_uitable.repositionNow = true;
			}
		}
		
		public void UpdateItemAt (int index)
		{
			if(index >= _data.Count || index >= _items.Count)
			{
				Module.Log.Error ("UIListCtrl.UpdateItemAt index out of range:" + index);
				return;
			}
			
			System.Object data = _data[index];
			UIListItem item = _items[index];
			if(_listener != null)
			{
				_listener.Assign(data, item);
			}
		}
		
		public void RemoveItemByUserData(object data, bool showerr = true)
		{
			if(_listener == null)
				return;
			
			int count = _data.Count;
			for(int i = 0; i < count; i ++)
			{
				// Only the first matching entry is removed.
				if(_listener.IsUserDataEqual(_data[i], data))
				{
					RemoveItem(i);
					return;
				}
			}
	
			if(showerr)
			{
				Module.Log.Error("UIListCtrl.RemveItemByUserData can't find the item:" + data);
			}
		}
		
		public void RemoveItem(int index)
		{
			if(index >= _data.Count || index >= _items.Count)
			{
				Module.Log.Error ("UIListCtrl.RemoveItem index out of range:" + index);
				return;
			}
			
			UIListItem item = _items[index];
			// The selection is cleared if it is the removed item, and shifted down if it lies
			// after it. With the selection at 4 and item 2 removed, it becomes 3.
			if(_selItemIndex == index)
			{
				_selItemIndex = -1;
			}
			
			if(_uigrid != null)
			{
				_uigrid.RemoveChild(item.transform);
			}
			
			if(_uitable != null)
			{
				_uitable.RemoveChild(item.transform);
			}
			
			// The view and the data are recycled while the index still refers to them, and only
			// then removed from both lists.
			_listener.ResetItem(item);
			_listener.ResetData(_data[index]);		
			
			_data.RemoveAt(index);
			_items.RemoveAt(index);
			if(_selItemIndex > index)
			{
				_selItemIndex--;
			}
			_needScrollRestriect = true;
			
			if(_uitable != null)
			{
				_uitable.repositionNow = true;
			}
			
			OnRemoveItem();
		}
		
		public void RemoveAllItem()
		{
			foreach(System.Object data in _data)
			{
				_listener.ResetData(data);
			}
			
			foreach(UIListItem item in _items)
			{
				_listener.ResetItem(item);
			}
			
			if(_uigrid != null)
			{
				_uigrid.RemoveAllChild();
			}
			
			_data.Clear();
			_items.Clear();
			_selItemIndex = -1;
			
			if(_autoScrollToTop)
			{
				_needScrollToTop = true;
			}
			_needScrollRestriect = true;
			// Any pending grid reposition is dropped, since the grid has been emptied.
			_needRestrict = false;
			
			OnRemoveAll();
		}
		
		public int GetItemIndexByUserData(object userdata, bool showerr = true)
		{
			if(_listener == null)
			{
				return -1;
			};
			int count = _data.Count;
			for(int i = 0; i < count; i ++)
			{
				if( _listener.IsUserDataEqual(_data[i], userdata))
				{
					return i;
				}
			}
			if(showerr)
			{
				Module.Log.Error("UIListCtrl.GetItemIndexByUserData can't find the item:" + userdata);
			}
			return -1;
		}
		
		public UIListItem GetItemByUserData(object userdata, bool showerr = true)
		{
			int index = GetItemIndexByUserData(userdata, showerr);
			if(index >= 0)
			{
				return GetItem(index);
			}
	
			if(showerr)
			{
				Module.Log.Error("UIListCtrl.GetItemIndexByUserData can't find the item:" + userdata);
			}
			return null;
		}
		
		
		public UIListItem GetItem(int index)
		{
			if(index >= _items.Count)
			{
				Module.Log.Warning ("UIListCtrl.GetItem index out of range:" + index) ;
				return null;
			}
	
			return _items[index];
		}
		
		public Bounds GetBounds()
		{
			if(_uitable != null)
			{
				return _uitable.GetBounds();
			}
			
			if(_uigrid != null)
			{
				return _uigrid.GetBounds();
			}
			
			// Returns empty Bounds when there is neither a table nor a grid.
			return default(Bounds);
		}
	}
}
