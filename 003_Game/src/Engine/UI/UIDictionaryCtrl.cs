/*
 * Keeps a keyed collection of list items in which each non-null user-data key maps both to a data
 * object and to a UI item that a listener creates, fills and resets. AddItem reuses the item
 * already held for a known key or asks the listener for a new one, then assigns the data to it.
 * UpdateItemAt and RemoveItem hand the old data back to the listener through ResetData before
 * replacing or dropping it. A click on an item goes through onItemClick to SetSelItem, which
 * deselects the previous item, selects the new one and fires onChange. SetListener has to be
 * called first, because AddItem refuses to work without a listener.
 */
namespace Engine.UI
{
    using Utils;
    using System.Collections.Generic;
    public class UIDictionaryCtrl : UIComponent
    {
        /// <summary>
        /// The user data's ToString fills the placeholder, so key 42 names its item "ListItem42".
        /// </summary>
        public const string ITEM_NAME = "ListItem{0}";
        /// <summary>
        /// Points at the control raising onChange only while those callbacks run and is null the
        /// rest of the time, so a handler can tell which control changed.
        /// </summary>
        public static UIDictionaryCtrl current;
        private IListCtrlListener mListener;
        /// <summary>
        /// SetSelItem compares this by reference, not by Equals, so an equal but distinct key
        /// counts as a new selection.
        /// </summary>
        private object mSelectedUserData;
        /// <summary>
        /// Both dictionaries are keyed by the same user data; GetItem logs an error when a key is
        /// in this map but has no entry in mItemObjectDict.
        /// </summary>
        private Dictionary<object, object> mUserDataDict = new Dictionary<object, object>();
        private Dictionary<object, UIListItem> mItemObjectDict = new Dictionary<object, UIListItem>();

        public List<EventDelegate> onChange = new List<EventDelegate>();

        public void SetListener(IListCtrlListener listener)
        {
            mListener = listener;
        }

        public void AddItem( object dataObject, object userData )
        {
            if (userData == null)
            {
                Module.Log.Error("UIDictionaryCtrl.AddItem user data is empty");
                return;
            }
            if (mListener == null)
            {
                Module.Log.Error("UIDictionaryCtrl.AddItem no listener");
                return;
            }
            UIListItem listItem = null;
            // A key already present keeps its UI item, so calling AddItem twice with one key
            // re-assigns data to the same item instead of creating a second one.
            if (mUserDataDict.ContainsKey(userData))
            {
                mItemObjectDict.TryGetValue(userData, out listItem);
                if (listItem == null)
                {
                    Module.Log.Error("UIDictionaryCtrl.AddItem can't find item " + userData.ToString());
                }
            }
            if (listItem == null)
            {
                listItem = mListener.CreateItem();
                listItem.name = string.Format(ITEM_NAME, userData.ToString());
                listItem.userData = userData;
                listItem.clickHandle = onItemClick;

                mItemObjectDict[userData] = listItem;
            }

            // Any previous data for the key is overwritten here without being passed to ResetData,
            // unlike in UpdateItemAt.
            mUserDataDict[userData] = dataObject;

            mListener.Assign(dataObject, listItem);
        }

        public void UpdateItemAt(object userData, object dataObject)
        {
            if (userData == null || dataObject == null)
            {
                Module.Log.Error("UIDictionaryCtrl.UpdateItem invalid arg");
                return;
            }
            // The old data is given to ResetData before the new data takes its place.
            if (mUserDataDict.ContainsKey(userData))
            {
                mListener.ResetData(mUserDataDict[userData]);
                mUserDataDict.Remove(userData);
            }
            mUserDataDict[userData] = dataObject;
            UIListItem listItem = null;
            mItemObjectDict.TryGetValue(userData, out listItem);
            // UpdateItemAt never creates an item, so for a key that was never added the data is
            // still stored and only the error is logged.
            if (listItem != null)
            {
                mListener.Assign(dataObject, listItem);
            }
            else
            {
                Module.Log.Error("UIDictionaryCtrl.UpdateItem item inconsistent");
            }
        }

        public void RemoveItem(object userData)
        {
            if (userData == null)
            {
                return;
            }
            if (mListener == null)
            {
                return;
            }

            object dataObject;
            mUserDataDict.TryGetValue(userData, out dataObject);
            // A key whose stored data is null skips ResetData and is not removed from the data map
            // here.
            if (dataObject != null)
            {
                mListener.ResetData(dataObject);
                mUserDataDict.Remove(userData);
            }
            UIListItem uiListItem;
            mItemObjectDict.TryGetValue(userData, out uiListItem);
            if (uiListItem != null)
            {
                // The item is hidden before the listener gets it back through ResetItem.
                uiListItem.isVisible = false;
                mListener.ResetItem(uiListItem);
                mItemObjectDict.Remove(userData);
            }
        }

        /// <summary>
        /// All data is reset first, then all items, and only then are both maps cleared;
        /// mSelectedUserData keeps its old value.
        /// </summary>
        public void RemoveAllItem()
        {
            foreach (KeyValuePair<object,object> iter in mUserDataDict)
            {
                object o = iter.Value as object;
                if (o == null)
                {
                    continue;
                }
                mListener.ResetData(o);
            }
            foreach( KeyValuePair<object,UIListItem> ite in mItemObjectDict)
            {
                UIListItem uiListItem = ite.Value;
                if (uiListItem == null)
                {
                    continue;
                }
                uiListItem.isVisible = false;
                mListener.ResetItem(uiListItem);
            }
            mUserDataDict.Clear();
            mItemObjectDict.Clear();
        }
        
        /// <summary>
        /// Assigned as clickHandle to every item created in AddItem, so a click selects that item's
        /// user data.
        /// </summary>
        private void onItemClick( UIListItem createdObject )
        {
            if( createdObject == null || mListener == null )
            {
                return;
            }
            SetSelItem(createdObject.userData);
        }

        public UIListItem GetItem(object userData)
        {
            if(userData==null)
            {
                return null;
            }
            // Unknown keys return null silently; only a key that has data but no item is logged.
            if(!mUserDataDict.ContainsKey(userData))
            {
                return null;
            }
            UIListItem uiItem;
            mItemObjectDict.TryGetValue(userData, out uiItem);
            if( uiItem == null )
            {
                Module.Log.Error( "UIDictionaryCtrl.GetItem inconsistent" );
            }
            return uiItem;
        }

        public object GetSelItemUserData()
        {
            return mSelectedUserData;
        }

        public void SetSelItem(object userData)
        {
            if (userData == null)
            {
                Module.Log.Error("UIDictionaryCtrl.SetSelItem null");
                return;
            }
            // same user data
            if (object.ReferenceEquals(mSelectedUserData, userData))
            {
                return;
            }
            
            // The previous item is deselected first; if the new key has no item, the selection is
            // still stored and onChange still fires.
            object last = mSelectedUserData;
            if (last != null)
            {
                UIListItem lastUIItem = GetItem(last);
                if (lastUIItem != null)
                {
                    lastUIItem.SetSelect(false);
                }
                mSelectedUserData = null;
            }

            mSelectedUserData = userData;
            if (mSelectedUserData != null)
            {
                UIListItem selUIItem = GetItem(mSelectedUserData);
                if (selUIItem != null)
                {
                    selUIItem.SetSelect(true);
                }
            }
            // current is set only around Execute, so handlers can read it but code outside the
            // callbacks sees null.
            current = this;
            if (EventDelegate.IsValid(onChange))
            {
                EventDelegate.Execute(onChange);
            }
            current = null;
        }
    }
}
