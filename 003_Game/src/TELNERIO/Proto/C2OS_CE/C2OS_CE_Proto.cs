/*
 * Declares client messages for entrust records, IDs 0x5140 to 0x5145, between AutoTransferStart
 * and AutoTransferEnd markers whose hashes match the auction versions of those classes. The
 * requests submit a record with an operation type, price and lot size, view the full list or the
 * personal list, and cancel one personal record by its 64-bit ID. Each class returns its constant
 * ID, version hash and __META__ table from its three overrides.
 */
using PKit;

namespace TELNERIO.Proto.C2OS_CE
{
public class AutoTransferStart : PKit.Message
{
	public const ushort __MSGID__ = 0x5140;

	public const uint __VHASH__ = 0x9A5CE553;

	
	public static readonly object[] __META__ = new object[] {
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestSubmitEntrustRecord : PKit.Message
{
	public const ushort __MSGID__ = 0x5141;

	public const uint __VHASH__ = 0xBC88771C;

	/// <summary>
	/// price and board_lot are signed int (tag 13), and the operation type is a ushort (tag 12).
	/// </summary>
	public ushort entrust_opt_type;
	public int price;
	public int board_lot;
	
	public static readonly object[] __META__ = new object[] {
		(byte)12, "entrust_opt_type",
		(byte)13, "price",
		(byte)13, "board_lot"
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestViewEntrustRecordList : PKit.Message
{
	public const ushort __MSGID__ = 0x5142;

	public const uint __VHASH__ = 0xC0A2D976;

	/// <summary>
	/// A single uint version_id is the only parameter of the list view.
	/// </summary>
	public uint version_id;
	
	public static readonly object[] __META__ = new object[] {
		(byte)14, "version_id"
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestViewPersonalEntrustRecordList : PKit.Message
{
	public const ushort __MSGID__ = 0x5143;

	public const uint __VHASH__ = 0xBF816B07;

	
	public static readonly object[] __META__ = new object[] {
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestCancelPersonalEntrustRecord : PKit.Message
{
	public const ushort __MSGID__ = 0x5144;

	public const uint __VHASH__ = 0x5719E682;

	/// <summary>
	/// Records are addressed by a ulong ID (tag 16), wider than any other field in this file.
	/// </summary>
	public ulong entrust_record_id;
	
	public static readonly object[] __META__ = new object[] {
		(byte)16, "entrust_record_id"
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


/// <summary>
/// 0x5145 closes this ID range, and the hash matches the auction namespace's AutoTransferEnd.
/// </summary>
public class AutoTransferEnd : PKit.Message
{
	public const ushort __MSGID__ = 0x5145;

	public const uint __VHASH__ = 0x88E15403;

	
	public static readonly object[] __META__ = new object[] {
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}

} // namespace TELNERIO.Proto.C2OS_CE {
