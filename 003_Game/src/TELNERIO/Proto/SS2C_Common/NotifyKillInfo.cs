/*
 * Records a death or a kill for a player: is_killer picks which one, and aoi_id names the player
 * when the push concerns someone else. Both fields appear in __META__ in declaration order.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 死亡次数和击杀次数
	 */
	public class NotifyKillInfo : Message
	{
	
		public new const ushort __MSGID__ = 6141;
	
		public new const uint __VHASH__ = 2975580705;
	
	
		//死亡还是击杀
		public bool is_killer;
	
		//玩家自己的AOI ID，如果有则说明为其他玩家推送
		public ulong aoi_id;
	
	
		public NotifyKillInfo()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.BL, "is_killer",
			BaseType.UL, "aoi_id"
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
