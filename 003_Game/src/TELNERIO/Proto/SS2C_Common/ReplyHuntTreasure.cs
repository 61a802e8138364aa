/*
 * Answers a treasure-dig request with two ushort indices for the mine, array_idx and cli_hunt_idx.
 * They are listed in that order in __META__.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 服务器回复客户端挖宝请求
	 */
	public class ReplyHuntTreasure : Message
	{

		public new const ushort __MSGID__ = 6123;

		public new const uint __VHASH__ = 3586647466;


		//启事的矿山编号
		public ushort array_idx;

		//启事的矿山序号
		public ushort cli_hunt_idx;


		public ReplyHuntTreasure()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.US, "array_idx",
			BaseType.US, "cli_hunt_idx"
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
