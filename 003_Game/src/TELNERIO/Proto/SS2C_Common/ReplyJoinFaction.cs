/*
 * Answers a request to join a battle with a single bool, is_success. Because there is no result
 * code, a failure carries no reason.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 玩家加入战局结果消息
	 */
	public class ReplyJoinFaction : Message
	{
	
		public new const ushort __MSGID__ = 6129;
	
		public new const uint __VHASH__ = 2095142307;
	
	
		//是否加入成功
		public bool is_success;
	
	
		public ReplyJoinFaction()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.BL, "is_success"
		};
	
		public override ushort messageID()
		{
			return __MSGID__;
		}
	
		public override uint versionHash()
		{
			return __VHASH__;
		}
	
		public override object[] metaData()
		{
			return __META__;
		}
	}
}
