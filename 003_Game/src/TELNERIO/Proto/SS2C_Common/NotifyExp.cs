/*
 * Reports an experience change: cur_exp sets the total on first login or for offline gain, add_exp
 * gives the increase, and log_event_type gives the source. Both experience values are signed
 * 64-bit, so totals beyond the int range fit.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 通知客户端经验改变协议
	 */
	public class NotifyExp : Message
	{
	
		public new const ushort __MSGID__ = 6128;
	
		public new const uint __VHASH__ = 4201406929;
	
	
		//首次上线登录和离线经验信息时，用来初始化经验
		public long cur_exp;
	
		//增加的经验值
		public long add_exp;
	
		//经验产生途径，log打点用
		public ushort log_event_type;
	
	
		public NotifyExp()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.SL, "cur_exp",
			BaseType.SL, "add_exp",
			BaseType.US, "log_event_type"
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
