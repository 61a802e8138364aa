/*
 * Returns the outcome of a level or skill reincarnation as a single ushort result code. As with
 * the other messages here, its three overrides only expose the class constants and the shared meta
 * array.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 等级转生/宝宝技能转生结果通知
	 */
	public class NotifyReincarnationResult : Message
	{
	
		public new const ushort __MSGID__ = 6166;
	
		public new const uint __VHASH__ = 1077105625;
	
	
		//转生结果
		//详见SL2C_Common.ReincarnationResult
		public ushort result;
	
	
		public NotifyReincarnationResult()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.US, "result"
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
