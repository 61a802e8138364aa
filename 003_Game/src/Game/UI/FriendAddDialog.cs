/*
 * Dialog for adding a friend by role name: the add button sends the RoleName input text to
 * FriendLogic, and SetInputName lets the logic fill in or clear that field.
 */
using Engine.UI;
using LitJson;
using UnityEngine;

namespace Game.UI
{
    /// <summary>
    /// 加好友
    /// </summary>
    public class FriendAddDialog : Dialog
    {
        UIInput _nameInput = null;
        UIButton _addBtn = null;

        public FriendAddDialog()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _nameInput = GetChild<UIInput>("RoleName");
            _addBtn = GetChild<UIButton>("AddButton");
            if(_addBtn != null)
            {
                EventDelegate.Add(_addBtn.onClick, OnTriggerAdd);
            }
        }

        void OnTriggerAdd()
        {
            // The text is passed unchanged; empty input is not rejected here.
            string name = _nameInput.value;
            GameLogic.FriendLogic.Instance().OnTriggerAddFriend(name);
        }

        public void SetInputName(string name)
        {
            if(_nameInput != null)
            {
                _nameInput.value = name;
            }
        }
    }
}
