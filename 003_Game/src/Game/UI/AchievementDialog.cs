/*
 * Holds the achievement window: a type list on one side, an achievement list on the other, a
 * completed-count label and a gain-all button. Each achievement row is keyed by its achievementID
 * and each type row by its ushort type, so update calls find a row by that key and add it when it
 * is missing. Selecting a type tells AchievementLogic the new current type, and the gain-all
 * button asks AchievementLogic for all rewards; every setter does nothing when its control was not
 * found in Awake.
 */
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
	public class AchievementDialog : Dialog
    {
        /// <summary>
        /// List of achievement categories; each row's user data is the boxed ushort type.
        /// </summary>
        public UIListCtrl       _typeList  = null;
		/// <summary>
		/// List of achievements; each row's user data is the boxed ushort achievementID.
		/// </summary>
		public UIListCtrl       _list      = null;         
        public UILabel _completedCount = null; 
        public UIButton _gainAllButton = null; 

        public AchievementDialog()
		{
		}

		protected override void Awake()
		{
			base.Awake();
			
			_completedCount = GetChild<UILabel>("CompletedCount");
            _gainAllButton = GetChild<UIButton>("GainAllButton");
            if (_gainAllButton != null)
            {
                // The click handler is only wired up when the button child exists.
                EventDelegate.Add(_gainAllButton.onClick, OnTriggerGainAllGift);
            }

			_list = AddComponentToChild<UIListCtrl>("AchievementPanel/Grid");
			GameObject prefab = GetChildObject("AchievementPanel/Grid/ListItem");
			if( _list != null )
            {
                // Rows are built from the ListItem prefab under the grid and bound to
                // AchievementItem and AchievementItemData.
                _list.SetListener(new ListCtrlListener<AchievementItem, AchievementItemData>(prefab, _list.gameObject));    
            }         

			_typeList = AddComponentToChild<UIListCtrl>("AchievementTypePanel/Grid");
			GameObject typePrefab = GetChildObject("AchievementTypePanel/Grid/ListItem");
                
            if (_typeList != null)
            {
                _typeList.SetListener(new ListCtrlListener<AchievementTypeItem, AchievementTypeItemData>(typePrefab, _typeList.gameObject));    
                // Selection changes in the type list route to OnClickType.
                EventDelegate.Add(_typeList.onChange, OnClickType);
            }         
       	}

        public void AddTypeItem(AchievementTypeItemData data)
        {
            if(_typeList != null)
            {
                // The row is keyed by data.type, the same value that OnClickType unboxes as a
                // ushort.
                _typeList.AddItem(data, data.type, false);
            } 
        }

    
        public void UpdateTypeItem(AchievementTypeItemData data)
        {
            if (_typeList != null)
            {
                // Example: when no row has type 3, index is -1 and a new row is added; otherwise
                // the row at that index is overwritten in place.
                int index = _typeList.GetItemIndexByUserData(data.type, true);
                if(index == -1) 
                {
                    AddTypeItem(data);
                }
                else
                {
                    _typeList.UpdateItemAt(index, data);
                }
            }    
        }

        /// <summary>
        /// With an int argument the value is passed straight to SetSelItem as a row index, not
        /// looked up as a type.
        /// </summary>
        public void SetSelAchievementType(int type)
        {
            if (_typeList != null)
            {
                _typeList.SetSelItem(type);
            }
        }

        /// <summary>
        /// A ushort argument picks this overload, which finds the row holding that type; if no row
        /// has it, the selection stays unchanged.
        /// </summary>
        public void SetSelAchievementType(ushort type)
        {
            if (_typeList != null)
            {
                int index = _typeList.GetItemIndexByUserData(type);
                if (index == -1)
                {
                    return;
                }
                _typeList.SetSelItem(index);
            }
        }

        public void RemoveAllTypeItem()
        {
            if (_typeList != null)
            {
                _typeList.RemoveAllItem();
            }    
        }

        public void AddItem(AchievementItemData data)
        {
            if (_list != null)
            {
                _list.AddItem(data, data.achievementID, false);
            }       
        }

        public void UpdateItem(AchievementItemData data)
        {
            if (_list != null)
            {
                // Same upsert as UpdateTypeItem, keyed by achievementID; the return after AddItem
                // keeps the missing row from also being updated.
                int index = _list.GetItemIndexByUserData(data.achievementID, true);
                if (index == -1)
                {
                    AddItem(data);
                    return;
                }
                _list.UpdateItemAt(index, data);
            }  
        }

        public void RemoveAllItem()
        {
            if (_list != null)
            {
                _list.RemoveAllItem();
            }    
        }

        public void RemoveItem(AchievementItemData data)
        {
            if (_list != null)
            {
                // The row is removed by matching its achievementID, not by object identity.
                _list.RemoveItemByUserData(data.achievementID, true);
            }       
        }

        //切换成就大类
        void OnClickType()
        {
            //切换成就大类
            UIListCtrl ctrl = UIListCtrl.current;
            if (ctrl == null)
            {
                return;
            }

            // The selected row's user data must be a boxed ushort, as stored by AddTypeItem, or
            // the unboxing cast below throws.
            object obj = ctrl.GetSelItemUserData();
            if (obj == null)
            {
                return;
            }

            AchievementLogic.Instance().SetCurAchievementType((ushort)obj);
        }

        void OnTriggerGainAllGift()
        {
            AchievementLogic.Instance().RequestGainAllGift();
        }

        public void SetAchievementCount(string count)
        {
            if (_completedCount != null)
            {
                _completedCount.text = count;
            }
        }
	}

}
