/*
 * Answers a request to start the idle bot. result is nonzero when the bot cannot start, and
 * is_protect says whether protection time was added.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 请求挂机宝时是否增加保护时间的标记
	 */
	public class ReplyStartAuxBot : Message
	{

		public new const ushort __MSGID__ = 6130;

		public new const uint __VHASH__ = 3233650320;


		//是否增加保护时间
		public bool is_protect;

		//详见ESReplyStartAuxBotErrorCode，非0不能挂机
		public ushort result;


		public ReplyStartAuxBot()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.BL, "is_protect", 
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
