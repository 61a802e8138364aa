/*
 * Tells the client which city the player belongs to in the current scene. ownership_type is a
 * single ushort code, so it can only hold values from 0 to 65535.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 场景中提示玩家当前所属城市
	 */
	public class NotifyCityOwnership : Message
	{

		public new const ushort __MSGID__ = 6145;

		public new const uint __VHASH__ = 3247401058;


		//所属城市，详见：GB2312.SSceneConfig
		public ushort ownership_type;


		public NotifyCityOwnership()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.US, "ownership_type"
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
