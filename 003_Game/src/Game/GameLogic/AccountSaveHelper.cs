/*
 * Keeps the player's ID, login session, phone number and bind flag in memory and persists them
 * through Unity PlayerPrefs under four fixed keys. Values are cached with SetSaveInfo and
 * SetPhoneNum, written to storage by Save, and read back by Load.
 */
using UnityEngine;

namespace Game.GameLogic
{
	//存取的逻辑封装
	public class AccountSaveHelper
	{
		private const string ID = "USER_ID";  // 用于存储玩家ID
		private const string TOKEN = "TOKEID";  // 用于存储玩家登陆Token
        private const string PHONE = "PHONE";  // 用于存储玩家手机号
        private const string IS_BIND = "IS_BIND";

		private int _userID = 0;    // 用户ID
		private string _session;        //登陆令牌
        private int _bindAccount;  //是否是绑定的账户
        private string _phoneNum;

		// 缓存账户信息
		public void SetSaveInfo(int val, string tt, int isBind)
		{
			_userID = val;
			_session = tt;
            _bindAccount = isBind;
		}
        public void SetPhoneNum(string pNum)
        {
            _phoneNum = pNum;
        }

		// 保存账户信息
		public void Save()
		{
			PlayerPrefs.SetString(TOKEN, _session);

            PlayerPrefs.SetString(PHONE, _phoneNum);

			PlayerPrefs.SetInt(ID, _userID);

            PlayerPrefs.SetInt(IS_BIND, _bindAccount);
		}

		public void Load()
		{
			_session = PlayerPrefs.GetString(TOKEN);
            _phoneNum = PlayerPrefs.GetString(PHONE);
            _bindAccount = PlayerPrefs.GetInt(IS_BIND);


			// PlayerPrefs returns 0 or an empty string for a key that was never saved, so a first
			// Load gives ID 0 and an empty session and phone number.
			_userID = PlayerPrefs.GetInt(ID);
		}

		public int GetUserID()
		{
			return _userID;
		}

		public string GetSession()
		{
			return _session;
		}
        public string GetPhoneNum()
        {
            return _phoneNum;
        }

        /// <summary>
        /// Only the stored value is_bind.BIND counts as bound; UNBIND and any other number give
        /// false.
        /// </summary>
        public bool IsBind()
        {
            if ((int)is_bind.BIND == _bindAccount)
            {
                return true;
            }
            else if ((int)is_bind.UNBIND == _bindAccount)
            {
                return false;
            }

            return false;
        }

		public void ClearAccount()
		{
            _bindAccount = (int)is_bind.UNBIND;
			_userID = -1;
			_session = string.Empty;
		}

		/// <summary>
		/// Only the -1 written by ClearAccount means no account, so an ID of 0 still counts as an
		/// account.
		/// </summary>
		public bool HasAccount()
		{
			return _userID != -1;
		}

	}


}
