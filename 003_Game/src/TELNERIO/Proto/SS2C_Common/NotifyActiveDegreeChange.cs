/*
 * Tells the client its activity value after a change, as message 6135 carrying one int. messageID,
 * versionHash and metaData only hand back this class's constants and its shared meta array.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 活跃度变化的通知
	 */
	public class NotifyActiveDegreeChange : Message
	{

		public new const ushort __MSGID__ = 6135;

		public new const uint __VHASH__ = 1132316512;


		//变化后的活跃度
		public int active_degree;


		public NotifyActiveDegreeChange()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.SI, "active_degree"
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
