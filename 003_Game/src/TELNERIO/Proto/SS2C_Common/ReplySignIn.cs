/*
 * Answers a sign-in or make-up sign-in with a result code, the month's sign mask, the last sign
 * time and how many sign-ins were added. month_sign is an int mask; for example, bits 0 and 1 set
 * give 3.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 签到/补签的返回数据
	 */
	public class ReplySignIn : Message
	{

		public new const ushort __MSGID__ = 6134;

		public new const uint __VHASH__ = 2047372168;


		//EReplySignInResult
		public ushort result_code;

		//月签到掩码
		public int month_sign;

		//上次签到的时间戳
		public uint last_sign_time;

		//增加签到次数
		public ushort add_sign_count;


		public ReplySignIn()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.US, "result_code", 
			BaseType.SI, "month_sign", 
			BaseType.UI, "last_sign_time", 
			BaseType.US, "add_sign_count"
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
