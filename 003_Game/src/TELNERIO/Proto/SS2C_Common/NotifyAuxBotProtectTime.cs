/*
 * Reports extra protection time for the idle bot together with the resulting end time. add_time is
 * a signed int while cur_time is unsigned, and their tags in __META__ differ to match.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 第一视角-进入场景中-挂机宝相关消息-保护时间通知
	 */
	public class NotifyAuxBotProtectTime : Message
	{

		public new const ushort __MSGID__ = 6132;

		public new const uint __VHASH__ = 1402919868;


		//增加的保护时间s
		public int add_time;

		//保护结束时间s
		public uint cur_time;


		public NotifyAuxBotProtectTime()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.SI, "add_time", 
			BaseType.UI, "cur_time"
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
