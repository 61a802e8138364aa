/*
 * Declares auction constants, result codes and catalog groupings, along with the PKit.Struct
 * records used for auctions. AuctionID pairs an auction type with a 64-bit instance id, and
 * AuctionProfile nests that id with price, stack and time data. AuctionItemData and AuctionPetData
 * each join the same profile to a detail record holding either an item or a pet instance, so item
 * and pet listings share one header layout. AuctionQueryRule carries the filter fields, and
 * AuctionCatalogTemplate describes one catalog row with display names.
 */
using PKit;
namespace TELNERIO.Common.AuctionDef
{
	public class _
	{
		/// <summary>
		/// Page size of 20 rows; a listing of 45 rows spans three pages of 20, 20 and 5.
		/// </summary>
		public const ushort AUCTION_ROWS_PER_PAGE = 20;
		
	}

	/// <summary>
	/// Codes 2 through 27 are failure reasons and MAX is 28, one past the last. NONE at 0 is kept
	/// apart from SUCCESS at 1.
	/// </summary>
	public class AuctionResultCode
	{
		public const int NONE = 0;
		public const int SUCCESS = 1;
		public const int FAIL_SERVER_INNER = 2;
		public const int FAIL_AUCTION_MAX = 3;
		public const int FAIL_REMOVE_PET = 4;
		public const int FAIL_NOT_FOUND_AUCTION = 5;
		public const int FAIL_INVALID_ITEM = 6;
		public const int FAIL_LOCKED_ITEM = 7;
		public const int FAIL_BIND_ITEM = 8;
		public const int FAIL_QUEST_ITEM = 9;
		public const int FAIL_NO_ENOUGH_SMONEY = 10;
		public const int FAIL_NO_ENOUGH_MONEY = 11;
		public const int FAIL_INVALID_AUCTION_MONEY_PRICE = 12;
		public const int FAIL_INVALID_AUCTION_SMONEY_PRICE = 13;
		public const int FAIL_INVALID_AUCTION_PRICE = 14;
		public const int FAIL_INVALID_BID_PRICE = 15;
		public const int FAIL_INVALID_ROLE_STATUS = 16;
		public const int FAIL_BID_SELF_AUCTION = 17;
		public const int FAIL_BID_AS_BIDDER = 18;
		public const int FAIL_NOT_AUCTION_OWNER = 19;
		public const int FAIL_HAS_BID = 20;
		public const int FAIL_NO_PET = 21;
		public const int FAIL_FIGHTING_PET = 22;
		public const int FAIL_RIDE_READY_PET = 23;
		public const int FAIL_TRADING_PET = 24;
		public const int FAIL_BIND_PET = 25;
		public const int FAIL_PET_EXPIRE = 26;
		public const int FAIL_NO_CATALOG_OR_SUBCATALOG = 27;
		public const int MAX = 28;
		
	}

	public class AuctionType
	{
		public const int NONE = 0;
		public const int ITEM = 1;
		public const int PET = 2;
		
	}

	public class AuctionPeriod
	{
		public const int NONE = 0;
		public const int HOURS_1 = 1;
		public const int HOURS_2 = 2;
		public const int HOURS_3 = 3;
		
	}

	public class AuctionPayType
	{
		public const int NONE = 0;
		public const int PAY_SMONEY = 1;
		public const int PAY_MONEY = 2;
		
	}

	/// <summary>
	/// Values 7 to 9 are unassigned and OTHER jumps to 10. MAX at 11 therefore bounds the range,
	/// but not every number below it is a catalog.
	/// </summary>
	public class AuctionCatalog
	{
		public const int NONE = 0;
		public const int EQUIPMENT = 1;
		public const int MARTERIAL = 2;
		public const int PRODUCT = 3;
		public const int BOOK = 4;
		public const int CONSUME = 5;
		public const int PET = 6;
		public const int OTHER = 10;
		public const int MAX = 11;
		
	}

	/// <summary>
	/// Values restart at 1 for each group of names, so WEAPON, TOOL, STRENGTHENSTONE, SPELLBOOK,
	/// MEDICINE and FIGHT all equal 1. A sub-catalog number alone is ambiguous without its catalog,
	/// and AuctionQueryRule and AuctionCatalogTemplate both carry the pair.
	/// </summary>
	public class AuctionSubCatalog
	{
		public const int NONE = 0;
		public const int WEAPON = 1;
		public const int CLOTHES = 2;
		public const int CAP = 3;
		public const int SHOES = 4;
		public const int CUFF = 5;
		public const int PANTS = 6;
		public const int BELT = 7;
		public const int HIDDENWEAPONS = 8;
		public const int NECKLACE = 9;
		public const int WAISTFALLING = 10;
		public const int TOOL = 1;
		public const int RAW = 2;
		public const int HALF_FINISHED = 3;
		public const int FINISHED = 4;
		public const int STRENGTHENSTONE = 1;
		public const int SMITHINGSTONE = 2;
		public const int PRODUCTIONDRAWINGS = 3;
		public const int SPELLBOOK = 1;
		public const int SKILLBOOK = 2;
		public const int OTHER_BOOK = 3;
		public const int SKILLBROKENBOOK = 4;
		public const int MEDICINE = 1;
		public const int TREASURECHEST = 2;
		public const int TELEPORTSCROLL = 3;
		public const int OTHER_CONSUME = 4;
		public const int FIGHT = 1;
		public const int RIDE = 2;
		public const int FIGHT_AND_RIDE = 3;
		/// <summary>
		/// MAX is 4, below the first group's top value of 10, so it cannot serve as a range check
		/// for every group.
		/// </summary>
		public const int MAX = 4;
		
	}

	/// <summary>
	/// Two-part key made of an auction type and a 64-bit instance id; inst_id is the only ulong
	/// field among these records.
	/// </summary>
	public class AuctionID : PKit.Struct
	{
		public const uint __VHASH__ = 511289347u;
		public ushort auction_type;
		public ulong inst_id;
		public static readonly object[] __META__ = new object[] { (byte)12, "auction_type", (byte)16, "inst_id" };
		public override uint versionHash() { return AuctionID.__VHASH__; }
		public override object[] metaData() { return AuctionID.__META__; }
	}

	/// <summary>
	/// All eight filter fields are ushort, and __META__ lists them in declaration order.
	/// </summary>
	public class AuctionQueryRule : PKit.Struct
	{
		public const uint __VHASH__ = 3667171759u;
		public ushort catalog;
		public ushort sub_catalog;
		public ushort pay_type;
		public ushort start_level;
		public ushort end_level;
		public ushort require_job;
		public ushort rank;
		public ushort quality;
		public static readonly object[] __META__ = new object[] { (byte)12, "catalog", (byte)12, "sub_catalog", (byte)12, "pay_type", (byte)12, "start_level", (byte)12, "end_level", (byte)12, "require_job", (byte)12, "rank", (byte)12, "quality" };
		public override uint versionHash() { return AuctionQueryRule.__VHASH__; }
		public override object[] metaData() { return AuctionQueryRule.__META__; }
	}

	/// <summary>
	/// Header shared by item and pet listings. remain_auction_time, fixed_price and bidder_price
	/// are signed int, unlike the unsigned template_id, and stack is a ushort.
	/// </summary>
	public class AuctionProfile : PKit.Struct
	{
		public const uint __VHASH__ = 1202636883u;
		public ushort pay_type;
		public AuctionID auction_id;
		public uint template_id;
		public int remain_auction_time;
		public ushort stack;
		public int fixed_price;
		public int bidder_price;
		/// <summary>
		/// The nested auction_id entry takes a tag before its name and typeof(AuctionID) after it,
		/// so it uses three array slots instead of two.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "pay_type", (byte)102, "auction_id", typeof(AuctionID), (byte)14, "template_id", (byte)13, "remain_auction_time", (byte)12, "stack", (byte)13, "fixed_price", (byte)13, "bidder_price" };
		public override uint versionHash() { return AuctionProfile.__VHASH__; }
		public override object[] metaData() { return AuctionProfile.__META__; }
	}

	/// <summary>
	/// Item detail, holding the item instance plus begin_time and has_bid. AuctionPetDetail below
	/// has the same two trailing fields around a pet instance instead.
	/// </summary>
	public class AuctionItemDetail : PKit.Struct
	{
		public const uint __VHASH__ = 256902269u;
		public TELNERIO.Common.ItemDataDef.ItemInstData item_inst;
		public uint begin_time;
		public bool has_bid;
		public static readonly object[] __META__ = new object[] { (byte)102, "item_inst", typeof(TELNERIO.Common.ItemDataDef.ItemInstData), (byte)14, "begin_time", (byte)1, "has_bid" };
		public override uint versionHash() { return AuctionItemDetail.__VHASH__; }
		public override object[] metaData() { return AuctionItemDetail.__META__; }
	}

	public class AuctionPetDetail : PKit.Struct
	{
		public const uint __VHASH__ = 1545557575u;
		public TELNERIO.Common.PetInstDef.PetInst pet_inst;
		public uint begin_time;
		public bool has_bid;
		public static readonly object[] __META__ = new object[] { (byte)102, "pet_inst", typeof(TELNERIO.Common.PetInstDef.PetInst), (byte)14, "begin_time", (byte)1, "has_bid" };
		public override uint versionHash() { return AuctionPetDetail.__VHASH__; }
		public override object[] metaData() { return AuctionPetDetail.__META__; }
	}

	/// <summary>
	/// Item listing made of the shared profile and the item detail, both nested records with their
	/// own typeof entries in __META__.
	/// </summary>
	public class AuctionItemData : PKit.Struct
	{
		public const uint __VHASH__ = 980915845u;
		public AuctionProfile profile;
		public AuctionItemDetail item_detail;
		public static readonly object[] __META__ = new object[] { (byte)102, "profile", typeof(AuctionProfile), (byte)102, "item_detail", typeof(AuctionItemDetail) };
		public override uint versionHash() { return AuctionItemData.__VHASH__; }
		public override object[] metaData() { return AuctionItemData.__META__; }
	}

	public class AuctionPetData : PKit.Struct
	{
		public const uint __VHASH__ = 1635473888u;
		public AuctionProfile profile;
		public AuctionPetDetail pet_detail;
		public static readonly object[] __META__ = new object[] { (byte)102, "profile", typeof(AuctionProfile), (byte)102, "pet_detail", typeof(AuctionPetDetail) };
		public override uint versionHash() { return AuctionPetData.__VHASH__; }
		public override object[] metaData() { return AuctionPetData.__META__; }
	}

	/// <summary>
	/// Catalog table row. Its field AuctionType has the same name as the AuctionType constants
	/// class, so inside this class the bare name means the field, and the constants need full
	/// namespace qualification.
	/// </summary>
	public class AuctionCatalogTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 1722331383u;
		public ushort AuctionType;
		public ushort AuctionClass;
		public ushort AuctionSubClass;
		public ushort Catalog;
		public ushort SubCatalog;
		public string CatalogName;
		public string SubCatalogName;
		public static readonly object[] __META__ = new object[] { (byte)12, "AuctionType", (byte)12, "AuctionClass", (byte)12, "AuctionSubClass", (byte)12, "Catalog", (byte)12, "SubCatalog", (byte)31, "CatalogName", (byte)31, "SubCatalogName" };
		public override uint versionHash() { return AuctionCatalogTemplate.__VHASH__; }
		public override object[] metaData() { return AuctionCatalogTemplate.__META__; }
	}


}
