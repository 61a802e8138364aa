/*
 * Declares two generic client messages: AutoTransferStart at 0x7530, with the same hash as the
 * classes of that name in the auction and CE namespaces, and RequestSubmitRequestByID at 0x7531.
 */
using PKit;

namespace TELNERIO.Proto.C2OS_Common
{
public class AutoTransferStart : PKit.Message
{
	public const ushort __MSGID__ = 0x7530;

	public const uint __VHASH__ = 0x9A5CE553;

	
	public static readonly object[] __META__ = new object[] {
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestSubmitRequestByID : PKit.Message
{
	public const ushort __MSGID__ = 0x7531;

	public const uint __VHASH__ = 0x89B5FBD1;

	/// <summary>
	/// request_type is a ushort code and receiver_id is a 64-bit ID, tagged 12 and 16.
	/// </summary>
	public ushort request_type;
	public ulong receiver_id;
	
	public static readonly object[] __META__ = new object[] {
		(byte)12, "request_type",
		(byte)16, "receiver_id"
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}

} // namespace TELNERIO.Proto.C2OS_Common {
