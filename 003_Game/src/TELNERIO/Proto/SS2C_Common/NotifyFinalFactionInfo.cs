/*
 * Sends the final cumulative damage of both factions. It has the same two uint fields as
 * NotifyFactionInfo but no health percentage, and it has its own ID and version hash.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 阵营信息
	 */
	public class NotifyFinalFactionInfo : Message
	{
	
		public new const ushort __MSGID__ = 6143;
	
		public new const uint __VHASH__ = 263987150;
	
	
		//正义阵营累计伤害值
		public uint evil_damage_value;
	
		//邪恶阵营累计伤害值
		public uint justice_damage_value;
	
	
		public NotifyFinalFactionInfo()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.UI, "evil_damage_value",
			BaseType.UI, "justice_damage_value"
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
