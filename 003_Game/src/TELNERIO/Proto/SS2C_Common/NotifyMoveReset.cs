/*
 * Corrects a scene object's position, giving the corrected Location and the object's uint ID. In
 * __META__ the nested Location entry carries its typeof after the name, so a type change must be
 * mirrored there.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 位置矫正通知
	 */
	public class NotifyMoveReset : Message
	{

		public new const ushort __MSGID__ = 6137;

		public new const uint __VHASH__ = 3490202145;


		//矫正位置
		public TELNERIO.Common.Define.Location location;

		//对象ID
		public uint scene_obj_id;


		public NotifyMoveReset()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.MB, "location", typeof(TELNERIO.Common.Define.Location), 
			BaseType.UI, "scene_obj_id"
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
