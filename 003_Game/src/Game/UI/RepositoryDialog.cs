/*
 * Warehouse dialog with two item lists, the bag and the repository, and a tidy button for each.
 * Both lists use RepositoryListItem rows built from RepositoryListItemData. Each add, clear or
 * update on either list sets mHasBeforequality. RestartEquipQualityFX clears it and restarts the
 * quality effects of the repository rows. Tidy clicks go to ItemLogic, and row clicks go to
 * RepositoryLogic inside RepositoryListItem.
 */
using Engine;
using Engine.UI;
using UnityEngine;

using Data;
using World;

using System.Collections.Generic;
using Game.GameLogic;

namespace Game.UI
{
    public class RepositoryDialog : Dialog
    {
        public UIButton _tidyBagButton;
        public UIButton _tidyRepositoryButton;
        public UIListCtrl _bagList;
        public UIListCtrl _repositoryList;

        /// <summary>
        /// Set by every list change on either list and cleared by RestartEquipQualityFX. Effects
        /// are restarted at most once per batch of changes.
        /// </summary>
        bool mHasBeforequality = false;

        public RepositoryDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            _tidyBagButton = this.GetChild<UIButton>("BagTidyButton", true);
            if (_tidyBagButton != null)
            {
                EventDelegate.Add(_tidyBagButton.onClick, OnTridyBag);
            }
            _tidyRepositoryButton = this.GetChild<UIButton>("RepositoryTidyButton", true);
            if (_tidyRepositoryButton != null)
            {
                EventDelegate.Add(_tidyRepositoryButton.onClick, OnTridyRepository);
            }

            // The list component is added before its template row is looked up. The row object and
            // the list's game object are both passed to the listener.
            _bagList = AddComponentToChild<UIListCtrl>("BagListPanel/ItemList", true);
            GameObject bagListItemGo = GetChildObject("BagListPanel/ItemList/ListItem", true);
            if (_bagList != null)
            {
                _bagList.SetListener(new ListCtrlListener<RepositoryListItem, RepositoryListItemData>(bagListItemGo, _bagList.gameObject));
            }

            _repositoryList = AddComponentToChild<UIListCtrl>("RepositoryListPanel/ItemList", true);
            GameObject repoListItemGo = GetChildObject("RepositoryListPanel/ItemList/ListItem", true);
            if (_repositoryList != null)
            {
                _repositoryList.SetListener(new ListCtrlListener<RepositoryListItem, RepositoryListItemData>(repoListItemGo, _repositoryList.gameObject)); 
            }
        }

        void OnTridyBag()
        {
            ItemLogic.Instance().OnTriggerTidyBag();
        }

        void OnTridyRepository()
        {
            ItemLogic.Instance().OnTriggerTidyRepository();
        }

        #region Bag

        public void AddBagItem(RepositoryListItemData data)
        {
            mHasBeforequality = true;

            if (_bagList != null)
            {
                // The row's user data is the itemID. RepositoryListItemData.IsUserDataEqual
                // compares against slotIndex as an int instead.
                _bagList.AddItem(data, data.itemID, false);
            }
        }

        public void RemoveBagAllItem()
        {
            mHasBeforequality = true;

            if (_bagList != null)
            {
                _bagList.RemoveAllItem();
            }
        }

        public void UpdateBagItem(int index, RepositoryListItemData data)
        {
            mHasBeforequality = true;

            if (_bagList != null)
            {
                _bagList.UpdateItemAt(index, data);
            }
        }
        #endregion

        #region Repository

        public void AddRepositoryItem(RepositoryListItemData data)
        {
            mHasBeforequality = true;

            if (_repositoryList != null)
            {
                _repositoryList.AddItem(data, data.itemID, false);
            }
        }

        public void RemoveRepositoryAllItem()
        {
            mHasBeforequality = true;

            if (_repositoryList != null)
            {
                _repositoryList.RemoveAllItem();
            }
        }

        public void UpdateRepositoryItem(int index, RepositoryListItemData data)
        {
            mHasBeforequality = true;

            if (_repositoryList != null)
            {
                _repositoryList.UpdateItemAt(index, data);
            }
        }

        /// <summary>
        /// Does nothing unless a list changed since the last call. It then walks only the
        /// repository list's rows and skips null entries and rows that are not RepositoryListItem.
        /// Two calls in a row with no list change in between restart the effects only once.
        /// </summary>
        public void RestartEquipQualityFX()
        {
            if (mHasBeforequality)
            {
                mHasBeforequality = false;
                List<UIListItem> itemList = _repositoryList.items;
                IEnumerator<UIListItem> enumerator = itemList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    UIListItem prefabItem = enumerator.Current;
                    if (prefabItem != null)
                    {
                        RepositoryListItem curentItem = prefabItem as RepositoryListItem;
                        if (curentItem == null)
                            continue;
                        curentItem.RestartQualityFX();
                    }
                }
            }
        }
        #endregion
    }
}
