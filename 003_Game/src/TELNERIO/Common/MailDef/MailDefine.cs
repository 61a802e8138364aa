/*
 * Holds mail limits in one class and player mail operation codes in another; the expiry limit is
 * in seconds, 15 * 24 * 3600 = 1,296,000.
 */
using System;

namespace TELNERIO.Common.MailDef
{
	public class _
	{
		public const UInt16 MAIL_TITLE_LENGTH_MAX = 50;
		public const UInt16 MAIL_CONTENT_LENGTH_MAX = 500;

		//玩家最大邮件数目
		public const UInt16 PLAYER_MAILS_MAX = 100;
		//系统邮件以及退回邮件最大数目
		public const UInt16 SYSTEM_AND_BACK_MAILS_MAX = 100;
		//邮件保存时间限制 15天 
		public const UInt32 MAIL_EXPIRE_TIME_LIMIT = 15 * 24 * 3600;

		// 所有物品 可附件数目限定
		public const UInt16 MAIL_ITEM_NUM_MAX = 1;

		//附加的宠物 
		public const UInt16 MAIL_PET_NUM_MAX = 1;
	}

	public class PlayerMailOptType
	{
		/// <summary>
		/// 0 is INVALID, and the operations run from 1 to 7.
		/// </summary>
		public const int INVALID = 0;

		public const int WRITE_MAIL = 1;
		public const int READ_MAIL = 2;
		public const int BACK_MAIL = 3;
		public const int DELETE_MAIL = 4;

		public const int TAKE_MAIL_ITEM = 5;
		public const int TAKE_MAIL_PET = 6;

		public const int TAKE_GIFT = 7; //预留
	}
}
