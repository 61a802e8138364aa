/*
 * Defines the row view and the pooled row data for the saved-account list shown by LoginPage.
 * AccountItemData carries an account name and a numeric ID. AccountItem copies the name to its
 * label and puts the ID into the row's user data, which the list later matches against through
 * IsUserDataEqual.
 */
using UnityEngine;
using Engine.UI;
using Engine.Pool;
using Game.GameLogic;

namespace Game.UI {
	// Item
	public class AccountItem : UIListItem, IListItemListener<AccountItemData> {

		private UILabel m_AccountTxt; // 账号
		private UIButton m_AccountRemoveBtn; // 删除item
		private UIButton m_ItemButton; // 点击表现

		protected override void Awake()
		{
			base.Awake();
			m_AccountTxt = GetChild<UILabel>("Account", true);
			m_AccountRemoveBtn = GetChild<UIButton>("Remove",true);
			if (m_AccountRemoveBtn != null)
			{
				EventDelegate.Add(m_AccountRemoveBtn.onClick, OnTriggerRemove);
			}
			
			m_ItemButton = GetChild<UIButton>("SelButton", true);
			if (m_ItemButton != null)
            {
				EventDelegate.Add(m_ItemButton.onClick, OnTriggerButton);
			}
		}
		
        public void Assign(AccountItemData data)
        {
			SetAccountTxt(data.account);
			// The ID stored here is the key LoginPage uses to find this row again for updates and
			// removals.
			SetUserData(data.accountID);
        }
        #region 触发事件
        // 删除账号
        private void OnTriggerRemove()
        {
		}

		private void OnTriggerButton()
        {
        }
        #endregion
        #region 方法
        void SetAccountTxt(string info)
		{
			if (m_AccountTxt != null)
			{
				m_AccountTxt.text = info;
			}
		}
		#endregion
	}

	// Item Data
	public class AccountItemData : SimplePool<AccountItemData>, IListItemDataListener {

		public string account; // 账号
		public uint accountID; // 账号ID


        public bool IsUserDataEqual(object userData)
        {
			// userData must be a boxed uint, as LoginPage supplies; unboxing any other type with
			// this cast throws.
			return accountID == (uint)userData;
        }

        public AccountItemData Reset()
        {
			// Clears both fields before the object is reused from the pool, so a recycled entry
			// carries no earlier account.
			account = string.Empty;
			accountID = 0;
			return this;
        }

        public void ToPool()
        {
			ToPool(this);
        }
	}
}
