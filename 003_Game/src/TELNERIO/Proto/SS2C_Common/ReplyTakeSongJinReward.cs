/*
 * Answers a claim for the SongJin experience reward. It returns which reward type was claimed and
 * a ushort status code, listed in that order in __META__.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 宋金战结结算经验奖励领取回复
	 */
	public class ReplyTakeSongJinReward : Message
	{

		public new const ushort __MSGID__ = 6162;

		public new const uint __VHASH__ = 2616513713;


		//领取奖励类型 ESongJinRewardType
		public ushort reward_type;

		//状态码
		//详见SL2C_Common.ESongJinResultCode
		public ushort result_code;


		public ReplyTakeSongJinReward()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.US, "reward_type", 
			BaseType.US, "result_code"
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
