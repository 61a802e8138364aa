/*
 * Declares client auction requests as PKit.Message classes numbered 0x5492 to 0x549B, with
 * AutoTransferStart and AutoTransferEnd at either end of the range. The item and pet listing
 * requests share the pay type, period, fixed price and starting bid, and differ only in how the
 * goods are identified: by a bag slot or by a pet instance ID. The query, cancel and bid requests
 * refer to auctions through AuctionID records, nested with tag 102, and a list adds tag 111. Each
 * class returns its constant ID, version hash and __META__ table.
 */
using System.Collections.Generic;

using TELNERIO.Common.AuctionDef;

using PKit;

namespace TELNERIO.Proto.C2OS_Auction
{
/// <summary>
/// Its version hash 0x9A5CE553 equals that of the AutoTransferStart classes in the CE and Common
/// namespaces, so only the message ID, 0x5492 here, tells them apart.
/// </summary>
public class AutoTransferStart : PKit.Message
{
	public const ushort __MSGID__ = 0x5492;

	public const uint __VHASH__ = 0x9A5CE553;

	
	public static readonly object[] __META__ = new object[] {
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestGiveItemAuction : PKit.Message
{
	public const ushort __MSGID__ = 0x5493;

	public const uint __VHASH__ = 0xF903C62D;

	public ushort pay_type;
	public ushort auction_period;
	/// <summary>
	/// Prices are signed int (tag 13), so the type itself allows negative values.
	/// </summary>
	public int fixed_price;
	public int init_bidder_price;
	/// <summary>
	/// The item is identified by a ushort bag slot, whereas the pet request below uses a 64-bit
	/// instance ID.
	/// </summary>
	public ushort bag_item_slot_id;
	
	public static readonly object[] __META__ = new object[] {
		(byte)12, "pay_type",
		(byte)12, "auction_period",
		(byte)13, "fixed_price",
		(byte)13, "init_bidder_price",
		(byte)12, "bag_item_slot_id"
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestGivePetAuction : PKit.Message
{
	public const ushort __MSGID__ = 0x5494;

	public const uint __VHASH__ = 0x66BBA8FE;

	public ushort pay_type;
	public ushort auction_period;
	public int fixed_price;
	public int init_bidder_price;
	/// <summary>
	/// pet_inst_id is a ulong (tag 16), the only 64-bit field in this file.
	/// </summary>
	public ulong pet_inst_id;
	
	public static readonly object[] __META__ = new object[] {
		(byte)12, "pay_type",
		(byte)12, "auction_period",
		(byte)13, "fixed_price",
		(byte)13, "init_bidder_price",
		(byte)16, "pet_inst_id"
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestQueryAuctionProfile : PKit.Message
{
	public const ushort __MSGID__ = 0x5495;

	public const uint __VHASH__ = 0xE7A23DBA;

	/// <summary>
	/// The whole query rule is one nested AuctionQueryRule record, tagged 102 with its type after
	/// the name.
	/// </summary>
	public AuctionQueryRule rule;
	
	public static readonly object[] __META__ = new object[] {
		(byte)102, "rule", typeof(AuctionQueryRule)
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestQueryAuctionDetail : PKit.Message
{
	public const ushort __MSGID__ = 0x5496;

	public const uint __VHASH__ = 0x1234706F;

	/// <summary>
	/// As far as the type goes, the list may hold any number of AuctionID records, including none.
	/// </summary>
	public List<AuctionID> auction_id_list;
	
	public static readonly object[] __META__ = new object[] {
		(byte)111, (byte)102, "auction_id_list", typeof(AuctionID)
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestQueryMyAuction : PKit.Message
{
	public const ushort __MSGID__ = 0x5497;

	public const uint __VHASH__ = 0xA5171F88;

	
	/// <summary>
	/// Has no fields, so the request is identified by its ID alone, as RequestQueryMyBid is below.
	/// </summary>
	public static readonly object[] __META__ = new object[] {
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestQueryMyBid : PKit.Message
{
	public const ushort __MSGID__ = 0x5498;

	public const uint __VHASH__ = 0x2EBA7622;

	
	public static readonly object[] __META__ = new object[] {
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestCancelAuction : PKit.Message
{
	public const ushort __MSGID__ = 0x5499;

	public const uint __VHASH__ = 0xDF7A750F;

	public AuctionID auction_id;
	
	public static readonly object[] __META__ = new object[] {
		(byte)102, "auction_id", typeof(AuctionID)
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


public class RequestGivePrice : PKit.Message
{
	public const ushort __MSGID__ = 0x549A;

	public const uint __VHASH__ = 0xB671C97D;

	/// <summary>
	/// A bid names one auction and a signed int price.
	/// </summary>
	public AuctionID auction_id;
	public int price;
	
	public static readonly object[] __META__ = new object[] {
		(byte)102, "auction_id", typeof(AuctionID),
		(byte)13, "price"
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}


/// <summary>
/// Closes the 0x5492 to 0x549B range; its hash matches that of the AutoTransferEnd class in the CE
/// namespace.
/// </summary>
public class AutoTransferEnd : PKit.Message
{
	public const ushort __MSGID__ = 0x549B;

	public const uint __VHASH__ = 0x88E15403;

	
	public static readonly object[] __META__ = new object[] {
	};
	
	public override ushort messageID() { return __MSGID__; }
	public override uint versionHash() { return __VHASH__;}
	public override object[] metaData() { return __META__; }
}

} // namespace TELNERIO.Proto.C2OS_Auction {
