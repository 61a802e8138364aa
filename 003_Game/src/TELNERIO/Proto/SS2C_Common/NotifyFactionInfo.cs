/*
 * Updates the client on faction battle damage totals and remaining health. The accessors return
 * static constants, so every instance has the same ID 6142, hash and field list.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 阵营信息
	 */
	public class NotifyFactionInfo : Message
	{
	
		public new const ushort __MSGID__ = 6142;
	
		public new const uint __VHASH__ = 2935757851;
	
	
		//正义阵营伤害值
		public uint evil_damage_value;
	
		//邪恶阵营伤害值
		public uint justice_damage_value;
	
		//当前剩余血量百分比，value=100*x %
		public ushort left_hp_percent;
	
	
		public NotifyFactionInfo()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.UI, "evil_damage_value",
			BaseType.UI, "justice_damage_value",
			BaseType.US, "left_hp_percent"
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
