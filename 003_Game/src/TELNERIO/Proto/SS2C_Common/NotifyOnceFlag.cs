/*
 * Reports one-time action flags: once_status holds the full bit set and once_flag holds the bits
 * newly set by this change. Each is a uint, so at most 32 such actions fit.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 通知客户端一次性标记的状态
	 */
	public class NotifyOnceFlag : Message
	{
	
		public new const ushort __MSGID__ = 6124;
	
		public new const uint __VHASH__ = 664243973;
	
	
		//一次性行为状态值，按位记录
		public uint once_status;
	
		//该次修改新增一次性行为
		public uint once_flag;
	
	
		public NotifyOnceFlag()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.UI, "once_status",
			BaseType.UI, "once_flag"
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
