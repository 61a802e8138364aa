/*
 * One page of the friend dialog: a list of FriendListItem rows keyed by role ID, plus add, remove
 * and chat buttons. AddFriend inserts a row. UpdateFriend inserts when the ID is absent and
 * otherwise updates the row in place, and RemoveFriend deletes by ID. Remove reads the selected
 * row's user data, the roleID given at insert, and sends it to FriendLogic; add and chat only
 * forward the click. FriendDialog uses this class for its friend, foe and shield pages.
 */
using Engine.UI;
using LitJson;
using UnityEngine;

namespace Game.UI
{
    public class FriendBasePage : UIComponent
    {
        /// <summary>
        /// 列表控制
        /// </summary>
        ListCtrlListener<FriendListItem, FriendListItemData> _listener = null;

        UIListCtrl _friendListCtrl = null;

        /// <summary>
        /// 加好友按钮
        /// </summary>
        UIButton _pageFuncBtnAdd = null;

        /// <summary>
        /// 删除按钮
        /// </summary>
        UIButton _pageFuncBtnRemove = null;

        /// <summary>
        ///  对话
        /// </summary>
        UIButton _pageFuncBtnChat = null;

        UILabel _friendCountLabel = null;


        public FriendBasePage()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            // 列表
            GameObject listTemplate = GetChildObject("FriendListPanel/FriendList/ListItem");
            // The list control and its listener exist only when the row template is found.
            if(listTemplate != null)
            {
                _friendListCtrl = AddComponentToChild<UIListCtrl>("FriendListPanel/FriendList");
                _listener = new ListCtrlListener<FriendListItem, FriendListItemData>(listTemplate, _friendListCtrl.gameObject);
                _friendListCtrl.SetListener(_listener);
            }
            // 按钮
            _pageFuncBtnAdd = GetChild<UIButton>("AddButton");
            _pageFuncBtnRemove = GetChild<UIButton>("RemoveButton");
            _pageFuncBtnChat = GetChild<UIButton>("TalkButton", false);
            _friendCountLabel = GetChild<UILabel>("FriendCount", false);

            if(_pageFuncBtnChat != null)
            {
                EventDelegate.Add(_pageFuncBtnChat.onClick, OnTriggerChat);
            }

            if(_pageFuncBtnAdd != null)
            {
                EventDelegate.Add(_pageFuncBtnAdd.onClick, OnTriggerAdd);
            }

            if(_pageFuncBtnRemove != null)
            {
                EventDelegate.Add(_pageFuncBtnRemove.onClick, OnTriggerRemove);
            }

        }

        void OnTriggerChat()
        {
            GameLogic.FriendLogic.Instance().OnTriggerChat();
        }

        /// <summary>
        /// Virtual so subclasses can add their own reset; FriendDialog calls it on each page as it
        /// registers the page.
        /// </summary>
        public virtual void Clear()
        {
            RemoveAllFriend();
        }

        void OnTriggerRemove()
        {
            int index = _friendListCtrl.GetSelItem();
            // -1 means no row is selected, and the button then does nothing.
            if(index == -1)
            {
                return;
            }
            // The user data is unboxed as ulong, which matches roleID being stored as UInt64 in
            // AddFriend.
            ulong id = (ulong)_friendListCtrl.GetSelItemUserData();
            GameLogic.FriendLogic.Instance().OnTriggerRemoveFriend(id);
        }

        void OnTriggerAdd()
        {
            GameLogic.FriendLogic.Instance().OpenFriendAddDialog();
        }

        public void AddFriend(FriendListItemData data)
        {
            if(_friendListCtrl != null)
            {
                // roleID is the lookup key used by RemoveFriend, UpdateFriend and
                // FriendListItemData.IsUserDataEqual.
                _friendListCtrl.AddItem(data, data.roleID, false);
            }
        }

        public void RemoveAllFriend()
        {
            if(_friendListCtrl != null)
            {
                _friendListCtrl.RemoveAllItem();
            }
        }

        public void RemoveFriend(ulong id)
        {
            if(_friendListCtrl != null)
            {
                _friendListCtrl.RemoveItemByUserData(id, true);
            }
        }

        public void UpdateFriend(FriendListItemData data)
        {
            // A negative index means the ID is not listed, so the data is added instead. For
            // example, an update for ID 42 on an empty list inserts a new row.
            int idx = _friendListCtrl.GetItemIndexByUserData(data.roleID, false);
            if(idx < 0)
            {
                AddFriend(data);
            }
            else
            {
                if(_friendListCtrl != null)
                {
                    _friendListCtrl.UpdateItemAt(idx, data);
                }
            }
        }
    }
}
