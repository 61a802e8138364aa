/*
 * Login page of the official login dialog. It binds the account and password inputs and routes its
 * four buttons to OfficialLoginLogic: login, switch to the sign-in page, switch to the
 * reset-password page, and quick login. It also keeps a list of remembered accounts built from
 * AccountItem rows, with every row keyed by accountID in the add, update and remove methods. All
 * widget access is null-guarded, so a missing child makes the related call do nothing or return
 * null.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;


namespace Game.UI
{
    public class LoginPage : UIPage
    {
        public UIListCtrl _listItem;  // Item列表

        public UIInput _accountInput; // 账号

        public UIInput _passwordInput;// 密码

        public UIButton _loginBtn; // 登录按钮

        public UIButton _signInBtn; // 注册按钮

        public UIButton _forgotPasswordBtn;// 忘记密码

        public UIButton _quicklyLoginBtn; // 快速登录

        public UIButton _OpenAllAccount; // 打开已登陆过的账号列表

        protected override void Awake()
        {
            base.Awake();
            // 账号
            _accountInput = GetChild<UIInput>("AccountInput", true);
            // 密码
            _passwordInput = GetChild<UIInput>("PassWordInput", true);

            // 登录
            _loginBtn = GetChild<UIButton>("LoginBtn", true);
            if (_loginBtn!=null)
            {
                EventDelegate.Add(_loginBtn.onClick, OnTriggerLoginBtn);
            }

            // 注册
            _signInBtn = GetChild<UIButton>("SignInBtn", true);
            if (_signInBtn != null)
            {
                EventDelegate.Add(_signInBtn.onClick, OnTriggerSignInBtn);
            }

            // 忘记密码
            _forgotPasswordBtn = GetChild<UIButton>("ForgotPasswordBtn", true);
            if (_forgotPasswordBtn != null)
            {
                EventDelegate.Add(_forgotPasswordBtn.onClick, OnTriggerForgotPasswordBtn);
            }

            // 快速登录
            _quicklyLoginBtn = GetChild<UIButton>("QuicklyLoginBtn", true);
            if (_quicklyLoginBtn!=null)
            {
                EventDelegate.Add(_quicklyLoginBtn.onClick, OnTriggerQuicklyLoginBtn);
            }

            // ItemList
            _listItem = AddComponentToChild<UIListCtrl>("SubPanel/Grid", true);
            // The ListItem child is the template the listener builds each row from. The list
            // control is added to its parent Grid, so the rows appear there.
            GameObject itemObject = GetChildObject("SubPanel/Grid/ListItem", true);
            if (_listItem != null)
            {
                _listItem.SetListener(new ListCtrlListener<AccountItem, AccountItemData>(itemObject, _listItem.gameObject));
            }
        }

        #region  触发事件

        private void OnTriggerLoginBtn()
        {
            OfficialLoginLogic.Instance().AccountLogin();
        }

        private void OnTriggerSignInBtn()
        {
            // Sign-in and forgot-password open no dialog of their own; they ask OfficialLoginLogic
            // to switch the visible page of the enclosing dialog.
            OfficialLoginLogic.Instance().SetCurPage((int)EPageRender.SignPage);
        }

        private void OnTriggerForgotPasswordBtn()
        {
            OfficialLoginLogic.Instance().SetCurPage((int)EPageRender.ResetPasswordPage);
        }

        private void OnTriggerQuicklyLoginBtn()
        {
            OfficialLoginLogic.Instance().RequestQuickLogin();
        }

        #endregion

        public string GetPassword()
        {
            if (_passwordInput != null)
            {
                return _passwordInput.value;
            }
            // A null result, not an empty string, means the password field was not found.
            return null;
        }

        public string GetAccount()
        {
            if (_accountInput != null)
            {
                return _accountInput.value;
            }
            return null;
        }

        public void SetAccount(string IDStr)
        {
            if (_accountInput != null)
            {
                _accountInput.value = IDStr;
            }
        }

        public void SetPassword(string Password)
        {
            if (_passwordInput != null)
            {
                _passwordInput.value = Password;
            }
        }

        // 增
        public void AddItem(AccountItemData itemData)
        {
            if (_listItem != null)
            {
                // accountID is passed as the row's user data, so later lookups can match it
                // through AccountItemData.IsUserDataEqual.
                _listItem.AddItem(itemData, itemData.accountID, false);
            }
        }

        // 改
        public void UpdateItem(AccountItemData updateItemData)
        {
            if (_listItem != null)
            {
                // Rows are found by account ID, not by position. A result of -1 means no row holds
                // that ID, and the update is dropped silently.
                int itemIndex = _listItem.GetItemIndexByUserData(updateItemData.accountID, true);
                if (itemIndex == -1)
                {
                    return;
                }

                _listItem.UpdateItemAt(itemIndex, updateItemData);
            }
        }

        // 删除所有item
        public void RemoveAllItem()
        {
            if (_listItem != null)
            {
                _listItem.RemoveAllItem();
            }
        }

        // 删
        public void RemoveOneItem(uint itemAccountID)
        {
            if (_listItem != null)
            {
                // Same lookup as UpdateItem: an unknown ID leaves the list unchanged.
                int itemIndex = _listItem.GetItemIndexByUserData(itemAccountID, true);
                if (itemIndex == -1)
                {
                    return;
                }
                _listItem.RemoveItem(itemIndex);
            }
        }
    }
}
