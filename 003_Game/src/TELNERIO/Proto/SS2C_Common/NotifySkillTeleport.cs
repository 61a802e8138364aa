/*
 * Broadcasts an instant move caused by a skill: aoi_id picks the affected object and to_location
 * gives where it ends up. Unlike NotifyMoveReset, it keys the object by a 64-bit AOI ID rather
 * than a uint scene object ID.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 技能瞬间移动
	 */
	public class NotifySkillTeleport : Message
	{

		public new const ushort __MSGID__ = 6165;

		public new const uint __VHASH__ = 2882525410;


		//广播受击者Objid
		public ulong aoi_id;

		//最终位置
		public TELNERIO.Common.Define.Location to_location;


		public NotifySkillTeleport()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.UL, "aoi_id", 
			BaseType.MB, "to_location", typeof(TELNERIO.Common.Define.Location)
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
