/*
 * Dialog listing game content entries as images. Each row keeps its UInt16 id and sends it to
 * GameContentLogic when tapped. The list on SubPanel/Grid gets a row listener only when the
 * template exists, and auto-scrolling is turned off either way. Row data is pooled and keyed by
 * id.
 */
using Engine.Pool;
using Engine.UI;
using LitJson;
using System;
using UnityEngine;

namespace Game.UI
{
    public class GameContentDialog : Dialog
    {
        UIListCtrl _contentList = null;
        public GameContentDialog()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _contentList = AddComponentToChild<UIListCtrl>("SubPanel/Grid"); ;
            if(_contentList != null)
            {
                GameObject listItemTemplate = GetChildObject("SubPanel/Grid/ListItem");
                if(listItemTemplate != null)
                {
                    ListCtrlListener<GameContentListItem, GameContentListItemData> listener =
                        new ListCtrlListener<GameContentListItem, GameContentListItemData>(listItemTemplate, _contentList.gameObject);
                    _contentList.SetListener(listener);
                }
                // Both scroll settings apply whether or not the listener was attached.
                _contentList.SetAutoScroll(false);
                _contentList.SetAutoScrollTop(false);
            }
        }

        public void RemoveAllItem()
        {
            if(_contentList != null)
            {
                _contentList.RemoveAllItem();
            }
        }

        public void AddGameContent(GameContentListItemData data)
        {
            if(_contentList != null)
            {
                // id is the row key that IsUserDataEqual matches against.
                _contentList.AddItem(data, data.id, false);
            }
        }
    }

    class GameContentListItem : UIListItem, IListItemListener<GameContentListItemData>
    {
        UIImage _image = null;
        UInt16 _id = 0;

        public GameContentListItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _image = AddComponentToChild<UIImage>("Image");
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // _id is already UInt16, so the cast leaves the value unchanged.
            GameLogic.GameContentLogic.Instance().OnTriggerGameContent((UInt16)_id);
        }

        public void Assign(GameContentListItemData data)
        {
            _id = data.id;
            if(_image != null)
            {
                _image.SetTexture(data.imagePath, 500);
            }
        }
    }

    public class GameContentListItemData : SimplePool<GameContentListItemData>, IListItemDataListener
    {
        public UInt16 id = 0;

        public string imagePath;
        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToUInt16 accepts any convertible number, so a boxed int 7 matches id 7; a
            // value outside 0 to 65535 throws OverflowException.
            return id == Convert.ToUInt16(userData);
        }
        public void ToPool()
        {
            ToPool(this);
        }

        public GameContentListItemData Reset()
        {
            // Clears id and the image path for the next user of the pooled object.
            id = 0;
            imagePath = string.Empty;
            return this;
        }
    }
}
