/*
 * Tells clients whether a given player's outfit is shown, keyed by that player's 64-bit aoi_id.
 * is_visible is a bool, so the 0 and 1 in its comment map to false and true.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 是否可见服装
	 */
	public class NotifyDressVisible : Message
	{
	
		public new const ushort __MSGID__ = 6140;
	
		public new const uint __VHASH__ = 1630943187;
	
	
		//服装玩家
		public ulong aoi_id;
	
		//是否可见，0不可见，1可见
		public bool is_visible;
	
	
		public NotifyDressVisible()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.UL, "aoi_id",
			BaseType.BL, "is_visible"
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
