/*
 * Holds chat limits and speaker-position flags, the chat channel types and the channel bit flags.
 */
using PKit;

namespace TELNERIO.Common.ChannelDef 
{
	public class @_
	{
		public const ushort CHANNEL_LEVEL_WORLD = 10;
		public const ushort CHAT_CONTENT_LENGTH_MAX = 300;
		/// <summary>
		/// 0xFFFF equals ushort.MaxValue, 65535, the largest value a ushort can hold.
		/// </summary>
		public const ushort STRING_WITH_PARAMS_FLAG = 0xFFFF;
		//! 喇叭位置标志
		//@{
		public const ushort CHAT_VICE_CHAMPION = (1<<0);
		/// <summary>
		/// The two position bits combine, so a value with both set is 1 | 2 = 3.
		/// </summary>
		public const ushort CHAT_CHAMPION= (1<<1);
		//@}
	}

	//! 聊天频道类型
	public class ChannelType
	{
		public const int CHANNEL_INVALID = 0;
		public const int CHANNEL_WORLD   = 1;
		public const int CHANNEL_MAP     = 2;
		public const int CHANNEL_FACTION = 3;
		public const int CHANNEL_AOI = 4;
		public const int CHANNEL_JOB = 5;
		public const int CHANNEL_TEAM = 6;
		public const int CHANNEL_MEDIUM_GUILD = 7;
		public const int CHANNEL_PRIVATE = 8;
		public const int CHANNEL_BATTLE_FILED = 9;
		public const int CHANNEL_LOUD = 10; // 喇叭
		public const int CHANNEL_PLATFORM = 11;	// 平台
		/// <summary>
		/// CHANNEL_TYPE_MAX is one past CHANNEL_PLATFORM, leaving 1–11 as real types.
		/// </summary>
		public const int CHANNEL_TYPE_MAX = 12;
	};

	//! 聊天频道标志
	public class ChannelFlag 
	{
		/// <summary>
		/// Flag bits do not follow ChannelType numbering. CHANNEL_FACTION is 3, but CF_FACTION is
		/// bit 12, and 1 &lt;&lt; (3 - 1) = 4 is CF_BATTLE_FIELD, so a flag cannot be computed from
		/// a type.
		/// </summary>
		public const int CF_WORLD   = (1 << 0);   // 世界
		public const int CF_MAP     = (1 << 1);   // 地图
		public const int CF_BATTLE_FIELD = (1 << 2);		//战场
		public const int CF_AOI = (1 << 3); //! 视野广播
		public const int CF_JOB = (1 << 4);	 //! 职业聊天
		public const int CF_TEAM = (1 << 5);	//! 队伍聊天
		public const int CF_GUILD = (1 << 6);	//! 公会聊天
		public const int CF_PRIVATE = (1 << 7);	//! 私聊

		//! 客户端处理的方式
		public const int CF_MARQUEE = (1 << 8);		//! 走马灯
		public const int CF_INFO = (1 << 9);		//! refresh info box
		public const int CF_SYSTEMNOTICE = (1 << 10);
		public const int CF_GM = (1 << 11);	//! GM聊天频道
		public const int CF_FACTION = (1 << 12);//! 阵营聊天频道
	}
}
