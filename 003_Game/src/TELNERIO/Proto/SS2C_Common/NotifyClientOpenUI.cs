/*
 * Asks the client to open a screen identified by ui_id. The three overrides only return this
 * class's constants and meta array.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 客户端UI
	 * S2C协议
	 */
	public class NotifyClientOpenUI : Message
	{

		public new const ushort __MSGID__ = 6163;

		public new const uint __VHASH__ = 595624439;


		//UIID
		//详见SL2C_Common.EClientOpenUI
		public ushort ui_id;


		public NotifyClientOpenUI()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.US, "ui_id"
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
