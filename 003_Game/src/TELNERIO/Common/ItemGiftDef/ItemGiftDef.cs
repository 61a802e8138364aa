/*
 * Defines gift constants and result codes, then PKit.Struct records for gift-claim conditions,
 * fixed eight-slot gift templates, dynamic gifts built from a list of entries, and property nodes.
 * Each record returns a fixed version hash and a static metadata array pairing field names with
 * one-byte type tags in declaration order. The two result-code sets use zero differently:
 * GetGiftResultCode.SUCCESS is 0, while in GiftResultCode 0 is INVALID and success is 1.
 */
using System.Net.Sockets;
using System.Collections.Generic;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.ItemGiftDef
{
	public class @_
	{
		/// <summary>
		/// Matches the eight numbered Type/ID/Value/IsInheritTime/BindType groups in
		/// ItemGiftTemplate.
		/// </summary>
		public const ushort GIFT_NUM_MAX = 8;
		public const uint INDEFINITE_EXPIRE_TIME = 0x6c6d22deU;
	}

	/// <summary>
	/// MAX, 17, is one past the last type, INVEST_PLAN at 16, as in the other MAX-ended sets here.
	/// </summary>
	public class GetGiftType
	{
		public const int INVALID = 0;
		public const int ONLINE = 1;
		public const int LEVEL = 2;
		public const int VIP_LEVEL = 3;
		public const int VIP_EVERYDAY = 4;
		public const int TENCENT_YELLOW_LEVEL = 5;
		public const int TENCENT_YELLOW_DAY = 6;
		public const int TENCENT_YELLOW_YEAR_DAY = 7;
		public const int TENCENT_YELLOW_ONCE = 8;
		public const int SEVEN_DAY = 9;
		public const int LIVENESS = 10;
		public const int MONTHLY_CARD = 11;
		public const int WEEKLY_CARD = 12;
		public const int ONE_YUAN_BUY = 13;
		public const int EVER_CARD = 14;
		public const int GROWTH_FUND = 15;
		public const int INVEST_PLAN = 16;
		public const int MAX = 17;
	}

	/// <summary>
	/// MAX, 5, is one past FAIL_EXPIRE.
	/// </summary>
	public class GetGiftResultCode
	{
		public const int SUCCESS = 0;
		public const int FAIL_TAKEN = 1;
		public const int FAIL_COND_LIMIT = 2;
		public const int FAIL_NOT_FOUND = 3;
		public const int FAIL_EXPIRE = 4;
		public const int MAX = 5;
	}

	/// <summary>
	/// Codes 1 to 21 run without gaps, and MAX, 22, is one past TITLE.
	/// </summary>
	public class GiftType
	{
		public const int INVALID = 0;
		public const int SMONEY = 1;
		public const int MONEY = 2;
		public const int ITEM = 3;
		public const int LOOT = 4;
		public const int PUBLIC_SPELL_EXP = 5;
		public const int PET = 6;
		public const int ACTIVE_DEGREE = 7;
		public const int ARENA_CREDIT = 8;
		public const int ARENA_POINT = 9;
		public const int BIND_SMONEY = 10;
		public const int BIND_MONEY = 11;
		public const int EXP = 12;
		public const int LADDER_CREDIT = 13;
		public const int FACTION_CREDIT = 14;
		public const int MG_FUND = 15;
		public const int MG_WOOD = 16;
		public const int MG_MINE = 17;
		public const int MG_JADE = 18;
		public const int MG_CONTRIBUTION = 19;
		public const int JUSTICE_VALUE = 20;
		public const int TITLE = 21;
		public const int MAX = 22;
	}

	/// <summary>
	/// Has no MAX entry; the last code is FAIL_INVALID_DYNAMIC_GIFT_CONTENT at 7.
	/// </summary>
	public class GiftResultCode
	{
		public const int INVALID = 0;
		public const int SUCCESS = 1;
		public const int FAIL_NO_GIFT = 2;
		public const int FAIL_JOB_LIMIT = 3;
		public const int FAIL_FULL_BAG = 4;
		public const int FAIL_ITEM_OVER_FLOW = 5;
		public const int FAIL_PET_NUM_LIMIT = 6;
		public const int FAIL_INVALID_DYNAMIC_GIFT_CONTENT = 7;
	}

	/// <summary>
	/// One row ties a GetGiftType code and a uint condition to a uint gift id. All three default to
	/// 0, and 0 for the type is GetGiftType.INVALID.
	/// </summary>
	public class GetGiftTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0x9755c7d7;

		public ushort GetGiftType = 0;
		public uint GetCondition = 0U;
		public uint GiftID = 0U;
		public GetGiftTemplate()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "GetGiftType" ,(byte)14, "GetCondition" ,(byte)14, "GiftID" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// Eight fixed slots stand in place of a list: slot n is read from Typen, IDn, Valuen,
	/// IsInheritTimen and BindTypen. A slot whose Type is left at 0 holds the same value as
	/// GiftType.INVALID.
	/// </summary>
	public class ItemGiftTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0xb38437b6;

		public uint GiftID = 0U;
		public ushort Job = 0;
		public ushort Type1 = 0;
		public uint ID1 = 0U;
		/// <summary>
		/// Value fields are signed ints (tag 13), while DynamicGiftDetailData.val is a uint (tag
		/// 14).
		/// </summary>
		public int Value1 = 0;
		public bool IsInheritTime1 = false;
		public ushort BindType1 = 0;
		public ushort Type2 = 0;
		public uint ID2 = 0U;
		public int Value2 = 0;
		public bool IsInheritTime2 = false;
		public ushort BindType2 = 0;
		public ushort Type3 = 0;
		public uint ID3 = 0U;
		public int Value3 = 0;
		public bool IsInheritTime3 = false;
		public ushort BindType3 = 0;
		public ushort Type4 = 0;
		public uint ID4 = 0U;
		public int Value4 = 0;
		public bool IsInheritTime4 = false;
		public ushort BindType4 = 0;
		public ushort Type5 = 0;
		public uint ID5 = 0U;
		public int Value5 = 0;
		public bool IsInheritTime5 = false;
		public ushort BindType5 = 0;
		public ushort Type6 = 0;
		public uint ID6 = 0U;
		public int Value6 = 0;
		public bool IsInheritTime6 = false;
		public ushort BindType6 = 0;
		public ushort Type7 = 0;
		public uint ID7 = 0U;
		public int Value7 = 0;
		public bool IsInheritTime7 = false;
		public ushort BindType7 = 0;
		public ushort Type8 = 0;
		public uint ID8 = 0U;
		public int Value8 = 0;
		public bool IsInheritTime8 = false;
		public ushort BindType8 = 0;
		public string GiftName;
		public ItemGiftTemplate()
		{
		}
		/// <summary>
		/// Entries repeat the same five tags per slot (12, 14, 13, 1, 12) and end with tag 31 for
		/// GiftName. A slot added to the class needs five matching entries here.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)14, "GiftID" ,(byte)12, "Job" ,(byte)12, "Type1" ,(byte)14, "ID1" ,(byte)13, "Value1" ,(byte)1, "IsInheritTime1" ,(byte)12, "BindType1" ,(byte)12, "Type2" ,(byte)14, "ID2" ,(byte)13, "Value2" ,(byte)1, "IsInheritTime2" ,(byte)12, "BindType2" ,(byte)12, "Type3" ,(byte)14, "ID3" ,(byte)13, "Value3" ,(byte)1, "IsInheritTime3" ,(byte)12, "BindType3" ,(byte)12, "Type4" ,(byte)14, "ID4" ,(byte)13, "Value4" ,(byte)1, "IsInheritTime4" ,(byte)12, "BindType4" ,(byte)12, "Type5" ,(byte)14, "ID5" ,(byte)13, "Value5" ,(byte)1, "IsInheritTime5" ,(byte)12, "BindType5" ,(byte)12, "Type6" ,(byte)14, "ID6" ,(byte)13, "Value6" ,(byte)1, "IsInheritTime6" ,(byte)12, "BindType6" ,(byte)12, "Type7" ,(byte)14, "ID7" ,(byte)13, "Value7" ,(byte)1, "IsInheritTime7" ,(byte)12, "BindType7" ,(byte)12, "Type8" ,(byte)14, "ID8" ,(byte)13, "Value8" ,(byte)1, "IsInheritTime8" ,(byte)12, "BindType8" ,(byte)31, "GiftName" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}


	/// <summary>
	/// One dynamic-gift entry: a ushort type with a uint id and a uint value, all zero on
	/// construction.
	/// </summary>
	public class DynamicGiftDetailData : PKit.Struct
	{
		public const uint __VHASH__ = 0xce44c6ed;

		public ushort gift_type = 0;
		public uint id = 0U;
		public uint val = 0U;
		public DynamicGiftDetailData()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "gift_type" ,(byte)14, "id" ,(byte)14, "val" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// gift_list starts null. Its metadata gives tag 111, tag 102, the name, then
	/// typeof(DynamicGiftDetailData) as the element type.
	/// </summary>
	public class DynamicGiftData : PKit.Struct
	{
		public const uint __VHASH__ = 0x5b96589f;

		public uint dynamic_gift_id = 0U;
		public List<DynamicGiftDetailData> gift_list;
		public DynamicGiftData()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)14, "dynamic_gift_id" ,(byte)111, (byte)102, "gift_list", typeof(DynamicGiftDetailData)};
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	/// <summary>
	/// Pairs a ushort property type with a signed value, the same shape as SuitPropertyNode.
	/// </summary>
	public class GiftPropertyNode : PKit.Struct
	{
		public const uint __VHASH__ = 0x8278a93c;

		public ushort pro_type = 0;
		public int value = 0;
		public GiftPropertyNode()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "pro_type" ,(byte)13, "value" };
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
