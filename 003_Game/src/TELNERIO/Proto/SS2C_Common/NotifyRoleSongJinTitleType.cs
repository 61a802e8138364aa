/*
 * Updates the title held by a top-three player in the SongJin ranking. It pairs that player's
 * 64-bit AOI ID with a ushort title code, and both appear in __META__ in declared order.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 玩家在宋金战中排行榜前三玩家数据更新通知
	 */
	public class NotifyRoleSongJinTitleType : Message
	{

		public new const ushort __MSGID__ = 6156;

		public new const uint __VHASH__ = 4237317123;


		//角色AOI ID
		public ulong role_aoi_id;

		//称号类型
		//详见SL2C_Common.ESongJinTitleType
		public ushort title_type;


		public NotifyRoleSongJinTitleType()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.UL, "role_aoi_id", 
			BaseType.US, "title_type"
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
