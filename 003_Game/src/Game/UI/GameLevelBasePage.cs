/*
 * One tab page of the level dialog: a list of GameLevelItem rows keyed by gameLevelID. Adding,
 * updating by position or ID, removing and scrolling are passed to the list control and skipped
 * when it is missing. onChange is wired to a handler that does nothing.
 */
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    /// <summary>
    /// 关卡基础页
    /// </summary>
    public class GameLevelBasePage : UIPage
    {
        UIListCtrl _listCtrl = null;


        public GameLevelBasePage()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _listCtrl = AddComponentToChild<UIListCtrl>("SubPanel/Grid");
            GameObject listItemTemplate = GetChildObject("SubPanel/Grid/ListItem");

            if(_listCtrl != null)
            {
                // The listener is created whenever the list control exists; the template lookup
                // above is not checked.
                _listCtrl.SetListener(new ListCtrlListener<GameLevelItem, GameLevelItemData>(listItemTemplate, _listCtrl.gameObject));
                EventDelegate.Add(_listCtrl.onChange, OnListItemChanged);
            }
        }

        void OnListItemChanged()
        {

        }

        public void ScrollToItem(int idx)
        {
            if (_listCtrl != null)
            {
                _listCtrl.ScrollToItem(idx);
            }
        }

        public void AddGameLevelItem(GameLevelItemData data)
        {
            if(_listCtrl != null)
            {
                _listCtrl.AddItem(data, data.gameLevelID, false);
            }
        }

        public void UpdateGameLevelItem(int idx, GameLevelItemData itemData)
        {
            if(_listCtrl != null)
            {
                _listCtrl.UpdateItemAt(idx, itemData);
            }
        }

        public void UpdateGameLevelItem(GameLevelItemData data)
        {
            if(_listCtrl != null)
            {
                // An ID that is not listed gives -1 and the update is dropped, whereas
                // FriendBasePage.UpdateFriend adds the row in that case.
                int idx = _listCtrl.GetItemIndexByUserData(data.gameLevelID, true);
                if(idx != -1)
                {
                    _listCtrl.UpdateItemAt(idx, data);
                }

            }
        }

        public void RemoveGameLevelItem(int idx)
        {
            if(_listCtrl != null)
            {
                // Removes by list position, not by level ID.
                _listCtrl.RemoveItem(idx);
            }
        }

        public void RemoveAllGameLevelItem()
        {
            if(_listCtrl != null)
            {
                _listCtrl.RemoveAllItem();
            }
        }
    }
}
