/*
 * Pushes the player's combat power to the client as a single int for screens that show it.
 * metaData returns the shared static array rather than a fresh one, so callers should not change
 * it.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 客户端战力（部分UI需要显示战力）
	 */
	public class NotifyClientCombatPower : Message
	{

		public new const ushort __MSGID__ = 6164;

		public new const uint __VHASH__ = 1862035977;


		//战力
		public int combat_power;


		public NotifyClientCombatPower()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.SI, "combat_power"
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
