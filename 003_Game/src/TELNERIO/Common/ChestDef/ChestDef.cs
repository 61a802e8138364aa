/*
 * Sets the recent-chest record cap and lists chest tiers and open-chest result codes; only SUCCESS
 * (1) marks success, and 2–6 each name a distinct failure.
 */
using PKit;

namespace TELNERIO.Common.ChestDef
{
	public class @_ 
	{
		public const ushort LAST_CHEST_RECORD_COUNT_MAX = 5;
	}

	// 宝箱类型
	public class ChestType
	{
		public const int INVALID = 0;
		public const int LOW = 1;
		public const int NORMAL = 2;
		public const int HIGH = 3;
	}

	//! 开宝箱结果
	public class ChestResultCode
	{
		public const int INVALID = 0;
		public const int SUCCESS = 1;	//! 成功
		public const int FAIL_MONEY_LIMIT = 2; //! 金币达上限
		public const int FAIL_SMONEY_LIMIT = 3; //! 神玉达上限
		public const int FAIL_BIND_SMONEY_LIMIT = 4; //! 绑定神玉达上限
		public const int FAIL_SPACE_LIMIT = 5;	//! 空间不足
		public const int FAIL_COUNT_LIMIT = 6; //! 宝箱库存达到上限
	}
}
