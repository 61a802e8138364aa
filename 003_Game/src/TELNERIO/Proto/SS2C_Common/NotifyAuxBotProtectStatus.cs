/*
 * Sent when protection for the idle bot changes, pairing an enter flag with the protection end
 * time in seconds. The meta array lists both fields in declaration order, each after its tag.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 第一视角-进入场景中-挂机宝相关消息-保护状态变化通知
	 */
	public class NotifyAuxBotProtectStatus : Message
	{

		public new const ushort __MSGID__ = 6131;

		public new const uint __VHASH__ = 2429384519;


		//是否是进入
		public bool is_enter;

		//保护结束时间s
		public uint protect_time;


		public NotifyAuxBotProtectStatus()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.BL, "is_enter", 
			BaseType.UI, "protect_time"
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
