/*
 * Declares message classes that derive from PKit.Message, each overriding messageID, versionHash
 * and metaData to return its own static constants: a ushort ID, a uint hash and the __META__
 * table. The table lists the public fields in declaration order, each as a type tag byte followed
 * by the field name, with a typeof entry after a VT_OBJECT tag and a VT_VEC tag placed before the
 * element tag of list fields. The constructors are empty, so every field starts at its C# default
 * until a caller sets it. Within each namespace the IDs run consecutively, and where
 * AutoTransferStart or AutoTransferEnd is present it takes the lowest or highest ID. ThinkType
 * holds constants that fit RequestThink.think_type.
 */
using System.Collections.Generic;
using TELNERIO.Common.Define;
using Sheath;

namespace TELNERIO.Proto.C2SS_Shop 
{
	/// <summary>
	/// Carries shop_id and is_high_refresh. All three overrides return static constants rather than
	/// instance state, so every instance reports the same ID, hash and table whatever its fields
	/// hold.
	/// </summary>
	public class RequestRefreshRandomShop : PKit.Message
	{
		/// <summary>
		/// The shop messages here occupy 3337 to 3340, and 3341 is already taken by
		/// C2SS_Trade.AutoTransferStart, so another shop message cannot simply take the next number
		/// without clashing with it.
		/// </summary>
		public const ushort __MSGID__ = 3337;
		public const uint __VHASH__ = 27510848;

		public ushort shop_id;
		public bool is_high_refresh;
		public RequestRefreshRandomShop()
		{
		}

		/// <summary>
		/// Four elements: tag 12 pairs with the ushort shop_id and tag 1 with the bool
		/// is_high_refresh, in the same order as the fields are declared. A field that is added,
		/// renamed or retyped needs the matching change here.
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "shop_id", 
			(byte)1/*VT_BOOL*/, "is_high_refresh"
		};
		/// <summary>
		/// Returns the const directly, so the ID is fixed at compile time and no two instances of
		/// this class can differ in it.
		/// </summary>
		public override ushort messageID()
		{
			return __MSGID__;
		}

	 	/// <summary>
	 	/// The hash is a separate constant from the ID; both are fixed per class, and nothing in
	 	/// this class computes either at run time.
	 	/// </summary>
	 	public override uint versionHash()
	 	{
	 		return __VHASH__;
	 	}

		/// <summary>
		/// Returns the shared static array itself, not a copy. Because static readonly only fixes
		/// the reference, writing into the returned array would change the table for every instance
		/// of this class.
		/// </summary>
		public override object[] metaData()
		{
			return __META__;
		}
	}
}
namespace TELNERIO.Proto.C2SS_Shop 
{
	/// <summary>
	/// Three ushort fields make the request, so count is capped at 65535 and slot and shop_id at
	/// the same range.
	/// </summary>
	public class RequestRandomShopBuy : PKit.Message
	{
		public const ushort __MSGID__ = 3338;
		public const uint __VHASH__ = 392348464;

		public ushort shop_id;
		public ushort slot;
		public ushort count;
		public RequestRandomShopBuy()
		{
		}

		/// <summary>
		/// Six elements, three pairs all tagged 12, matching the three ushort fields in declaration
		/// order: shop_id, slot, count.
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "shop_id", 
			(byte)12/*VT_UINT16*/, "slot", 
			(byte)12/*VT_UINT16*/, "count"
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
namespace TELNERIO.Proto.C2SS_Shop 
{
	/// <summary>
	/// Has no fields, so only its ID 3339 and its hash set it apart from other messages.
	/// </summary>
	public class RequestBuyInvestPlan : PKit.Message
	{
		public const ushort __MSGID__ = 3339;
		public const uint __VHASH__ = 2754441374;

		public RequestBuyInvestPlan()
		{
		}

		/// <summary>
		/// Empty table, like every AutoTransferEnd in this file, yet the hash differs from theirs,
		/// so the hash is not determined by the field list alone.
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Shop 
{
	/// <summary>
	/// This class name recurs in many namespaces in this file with the same hash 2296468483 but a
	/// different ID in each. Code must name it through its namespace; importing two of these
	/// namespaces at once makes the bare name ambiguous.
	/// </summary>
	public class AutoTransferEnd : PKit.Message
	{
		/// <summary>
		/// Highest ID among the shop messages here, one below the first trade ID.
		/// </summary>
		public const ushort __MSGID__ = 3340;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Shortcut 
{
	/// <summary>
	/// Like AutoTransferEnd, this name is reused per namespace; every copy shares hash 2589779283
	/// and an empty table, and only the ID separates them, here 3170, the lowest in C2SS_Shortcut.
	/// </summary>
	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 3170;
		public const uint __VHASH__ = 2589779283;

		public AutoTransferStart()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Shortcut 
{
	/// <summary>
	/// Holds one list and no scalar fields. After the empty constructor slots is null, so a caller
	/// must assign a list before anything walks its entries.
	/// </summary>
	public class RequestModifySlotInfo : PKit.Message
	{
		public const ushort __MSGID__ = 3171;
		public const uint __VHASH__ = 1957845078;

		public List<TELNERIO.Common.ShortcutDef.SlotInfo> slots;
		public RequestModifySlotInfo()
		{
		}

		/// <summary>
		/// One list field takes four elements: VT_VEC, then the element tag VT_OBJECT, then the
		/// name, then the element type. A walker of this table therefore has to take the typeof
		/// after the name whenever the element tag is VT_OBJECT.
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
			(byte)111/*VT_VEC*/,(byte)102/*VT_OBJECT*/, "slots", typeof(TELNERIO.Common.ShortcutDef.SlotInfo)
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
namespace TELNERIO.Proto.C2SS_Shortcut 
{
	/// <summary>
	/// Same shape as RequestModifySlotInfo, a single list of objects, with GroupInfo as the element
	/// type and groups starting null.
	/// </summary>
	public class NotifyModifyGroupInfo : PKit.Message
	{
		public const ushort __MSGID__ = 3172;
		public const uint __VHASH__ = 1226679296;

		public List<TELNERIO.Common.ShortcutDef.GroupInfo> groups;
		public NotifyModifyGroupInfo()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)111/*VT_VEC*/,(byte)102/*VT_OBJECT*/, "groups", typeof(TELNERIO.Common.ShortcutDef.GroupInfo)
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
namespace TELNERIO.Proto.C2SS_Shortcut 
{
	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 3173;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_SkillCast
{
	/// <summary>
	/// Plain int constants, not an enum, so nothing limits RequestThink.think_type to these three
	/// values. Because they are constants within ushort range, C# allows assigning them to that
	/// ushort field without a cast.
	/// </summary>
	public class ThinkType
	{
		/// <summary>
		/// Equals the default of think_type, so a RequestThink whose think_type is never set
		/// carries INVALID.
		/// </summary>
		public const int INVALID = 0;
		public const int SPELL_INST = 1;
		public const int ALL_SPELL = 2;
	}
}
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// Lowest of the SkillCast IDs, which run without gaps from 3200 to 3209.
	/// </summary>
	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 3200;
		public const uint __VHASH__ = 2589779283;

		public AutoTransferStart()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// Mixes four field kinds: a ushort, a ulong, an object and a bool, and is the only message
	/// here with a Vector2D field.
	/// </summary>
	public class RequestCastSkill : PKit.Message
	{
		public const ushort __MSGID__ = 3201;
		public const uint __VHASH__ = 11675191;

		public ushort skill_id;
		public ulong op_aoi_id;
		public TELNERIO.Common.Define.Vector2D pos;
		public bool is_pet_skill;
		public RequestCastSkill()
		{
		}

		/// <summary>
		/// Four fields take nine elements: the three scalar entries use two each, and pos uses
		/// three because its VT_OBJECT tag is followed by typeof(Vector2D).
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "skill_id", 
			(byte)16/*VT_UINT64*/, "op_aoi_id", 
			(byte)102/*VT_OBJECT*/, "pos", typeof(TELNERIO.Common.Define.Vector2D), 
			(byte)1/*VT_BOOL*/, "is_pet_skill"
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
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// Empty request; its table has no entries, so an instance carries nothing beyond its ID and
	/// hash.
	/// </summary>
	public class RequestBreakChant : PKit.Message
	{
		public const ushort __MSGID__ = 3202;
		public const uint __VHASH__ = 2701325378;

		public RequestBreakChant()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// think_type is declared ushort while ThinkType holds int constants; a value above 65535
	/// cannot be stored here, but all three ThinkType values fit.
	/// </summary>
	public class RequestThink : PKit.Message
	{
		public const ushort __MSGID__ = 3203;
		public const uint __VHASH__ = 2022723756;

		public ushort think_type;
		public ushort spell_tp_id;
		public bool is_money_consume;
		public RequestThink()
		{
		}

		/// <summary>
		/// Six elements: tag 12 for think_type and spell_tp_id, tag 1 for is_money_consume, in
		/// declaration order.
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "think_type", 
			(byte)12/*VT_UINT16*/, "spell_tp_id", 
			(byte)1/*VT_BOOL*/, "is_money_consume"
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
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// Three ushort fields, each tagged 12 in the table, so each value is limited to 0 to 65535.
	/// </summary>
	public class RequestCopy : PKit.Message
	{
		public const ushort __MSGID__ = 3204;
		public const uint __VHASH__ = 1147947583;

		public ushort copy_type;
		public ushort copy_id;
		public ushort copy_level;
		public RequestCopy()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "copy_type", 
			(byte)12/*VT_UINT16*/, "copy_id", 
			(byte)12/*VT_UINT16*/, "copy_level"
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
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// skill_id has the same ushort type and tag as RequestCastSkill.skill_id, so a value taken
	/// from one fits the other unchanged.
	/// </summary>
	public class RequestManufacture : PKit.Message
	{
		public const ushort __MSGID__ = 3205;
		public const uint __VHASH__ = 3678309069;

		public ushort skill_id;
		public RequestManufacture()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "skill_id"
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
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// The largest message here: eight fields, so its table holds sixteen elements.
	/// </summary>
	public class RequestProduct : PKit.Message
	{
		public const ushort __MSGID__ = 3206;
		public const uint __VHASH__ = 576858203;

		public ushort product_type;
		public ushort item1_global_idx;
		public ushort item2_global_idx;
		public ushort item3_global_idx;
		public ushort item4_global_idx;
		public bool is_money_consume;
		/// <summary>
		/// The only signed field in this file, tagged 13 rather than one of the unsigned tags; its
		/// range is -2147483648 to 2147483647.
		/// </summary>
		public int common_param;
		public bool is_auto;
		public RequestProduct()
		{
		}

		/// <summary>
		/// Four item indexes share tag 12, then the two bools use tag 1 and common_param tag 13,
		/// matching the field order exactly, item1 through item4 included.
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "product_type", 
			(byte)12/*VT_UINT16*/, "item1_global_idx", 
			(byte)12/*VT_UINT16*/, "item2_global_idx", 
			(byte)12/*VT_UINT16*/, "item3_global_idx", 
			(byte)12/*VT_UINT16*/, "item4_global_idx", 
			(byte)1/*VT_BOOL*/, "is_money_consume", 
			(byte)13/*VT_INT32*/, "common_param", 
			(byte)1/*VT_BOOL*/, "is_auto"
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
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// Carries a single ulong, tag 16, so its table holds two elements.
	/// </summary>
	public class RequestCollect : PKit.Message
	{
		public const ushort __MSGID__ = 3207;
		public const uint __VHASH__ = 2675397577;

		public ulong npc_aoi_id;
		public RequestCollect()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)16/*VT_UINT64*/, "npc_aoi_id"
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
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// The field ID is spelled in capitals, and the name string in the table keeps that same
	/// spelling.
	/// </summary>
	public class RequestItemCompose : PKit.Message
	{
		public const ushort __MSGID__ = 3208;
		public const uint __VHASH__ = 3938766771;

		public ushort product_type;
		public ushort ID;
		public bool is_use_bind;
		public RequestItemCompose()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "product_type", 
			(byte)12/*VT_UINT16*/, "ID", 
			(byte)1/*VT_BOOL*/, "is_use_bind"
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
namespace TELNERIO.Proto.C2SS_SkillCast 
{
	/// <summary>
	/// Highest SkillCast ID, 3209, closing the run that starts at 3200.
	/// </summary>
	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 3209;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Station 
{
	/// <summary>
	/// Opens the Station run, which goes 3381 to 3384.
	/// </summary>
	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 3381;
		public const uint __VHASH__ = 2589779283;

		public AutoTransferStart()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Station 
{
	/// <summary>
	/// Carries only aoi_id, a ulong, with the same name and type as the first field of
	/// RequestStationTravel.
	/// </summary>
	public class RequestOpenStation : PKit.Message
	{
		public const ushort __MSGID__ = 3382;
		public const uint __VHASH__ = 1298055452;

		public ulong aoi_id;
		public RequestOpenStation()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)16/*VT_UINT64*/, "aoi_id"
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
namespace TELNERIO.Proto.C2SS_Station 
{
	/// <summary>
	/// aoi_id comes first and destination_id second, both here and in the table below, so the table
	/// order follows the field order.
	/// </summary>
	public class RequestStationTravel : PKit.Message
	{
		public const ushort __MSGID__ = 3383;
		public const uint __VHASH__ = 3599390366;

		public ulong aoi_id;
		public ushort destination_id;
		public RequestStationTravel()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)16/*VT_UINT64*/, "aoi_id", 
			(byte)12/*VT_UINT16*/, "destination_id"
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
namespace TELNERIO.Proto.C2SS_Station 
{
	/// <summary>
	/// Highest Station ID, 3384.
	/// </summary>
	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 3384;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_SystemConfig 
{
	/// <summary>
	/// Opens the SystemConfig run, 3150 to 3156.
	/// </summary>
	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 3150;
		public const uint __VHASH__ = 2589779283;

		public AutoTransferStart()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_SystemConfig 
{
	/// <summary>
	/// A single list of HotKeyInfo objects; hotkeys is null until assigned.
	/// </summary>
	public class NotifyModifyHotKey : PKit.Message
	{
		public const ushort __MSGID__ = 3151;
		public const uint __VHASH__ = 1466192295;

		public List<TELNERIO.Common.SystemConfigDef.HotKeyInfo> hotkeys;
		public NotifyModifyHotKey()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)111/*VT_VEC*/,(byte)102/*VT_OBJECT*/, "hotkeys", typeof(TELNERIO.Common.SystemConfigDef.HotKeyInfo)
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
namespace TELNERIO.Proto.C2SS_SystemConfig 
{
	/// <summary>
	/// A single ulong field with tag 16, so the whole value is one 64-bit number with no structure
	/// described in the table.
	/// </summary>
	public class NotifyModifySystemConfig : PKit.Message
	{
		public const ushort __MSGID__ = 3152;
		public const uint __VHASH__ = 575109911;

		public ulong system_config;
		public NotifyModifySystemConfig()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)16/*VT_UINT64*/, "system_config"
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
namespace TELNERIO.Proto.C2SS_SystemConfig 
{
	/// <summary>
	/// A single object field without VT_VEC, so the table holds three elements: tag, name and type.
	/// </summary>
	public class NotifyCommonConfig : PKit.Message
	{
		public const ushort __MSGID__ = 3153;
		public const uint __VHASH__ = 2048421101;

		public TELNERIO.Common.SystemConfigDef.CommonConfig common_cfg;
		public NotifyCommonConfig()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)102/*VT_OBJECT*/, "common_cfg", typeof(TELNERIO.Common.SystemConfigDef.CommonConfig)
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
namespace TELNERIO.Proto.C2SS_SystemConfig 
{
	/// <summary>
	/// A single list whose elements are AuxBoxValueNode objects, described with the same
	/// four-element VT_VEC, VT_OBJECT, name, type pattern as the other object lists.
	/// </summary>
	public class NotifyAuxBoxValue : PKit.Message
	{
		public const ushort __MSGID__ = 3154;
		public const uint __VHASH__ = 2117633358;

		public List<TELNERIO.Common.AuxBotDef.AuxBoxValueNode> values;
		public NotifyAuxBoxValue()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)111/*VT_VEC*/,(byte)102/*VT_OBJECT*/, "values", typeof(TELNERIO.Common.AuxBotDef.AuxBoxValueNode)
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
namespace TELNERIO.Proto.C2SS_SystemConfig 
{
	/// <summary>
	/// The only text field in this file, tag 31; as a string it is null after construction.
	/// </summary>
	public class NotifyAuxBoxTeam : PKit.Message
	{
		public const ushort __MSGID__ = 3155;
		public const uint __VHASH__ = 665309827;

		public string teammates;
		public NotifyAuxBoxTeam()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)31/*VT_TEXT*/, "teammates"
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
namespace TELNERIO.Proto.C2SS_SystemConfig 
{
	/// <summary>
	/// Highest SystemConfig ID, 3156.
	/// </summary>
	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 3156;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Team 
{
	/// <summary>
	/// Team IDs start at 19350, five digits, while every other ID in this file lies between 2080
	/// and 3904; all of them still fit the ushort that messageID returns.
	/// </summary>
	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 19350;
		public const uint __VHASH__ = 2589779283;

		public AutoTransferStart()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Team 
{
	/// <summary>
	/// Empty request at 19351.
	/// </summary>
	public class RequestAOITeamList : PKit.Message
	{
		public const ushort __MSGID__ = 19351;
		public const uint __VHASH__ = 2062785654;

		public RequestAOITeamList()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Team 
{
	/// <summary>
	/// Empty request at 19352; its hash differs from RequestAOITeamList's although both tables are
	/// empty.
	/// </summary>
	public class RequestAOIPlayerDataList : PKit.Message
	{
		public const ushort __MSGID__ = 19352;
		public const uint __VHASH__ = 3816843184;

		public RequestAOIPlayerDataList()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Team 
{
	public class RequestAutoTeamMatch : PKit.Message
	{
		public const ushort __MSGID__ = 19353;
		public const uint __VHASH__ = 3116041803;

		/// <summary>
		/// map_id is a ushort, tag 12, with the same name and type as the first field of
		/// RequestAnswerTeamWorldAD.
		/// </summary>
		public ushort map_id;
		public RequestAutoTeamMatch()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "map_id"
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
namespace TELNERIO.Proto.C2SS_Team 
{
	/// <summary>
	/// Two ushort fields, map_id then team_id, giving a four-element table.
	/// </summary>
	public class RequestAnswerTeamWorldAD : PKit.Message
	{
		public const ushort __MSGID__ = 19354;
		public const uint __VHASH__ = 3428990346;

		public ushort map_id;
		public ushort team_id;
		public RequestAnswerTeamWorldAD()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "map_id", 
			(byte)12/*VT_UINT16*/, "team_id"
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
namespace TELNERIO.Proto.C2SS_Team 
{
	/// <summary>
	/// Highest Team ID, 19355.
	/// </summary>
	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 19355;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	/// <summary>
	/// Opens the Trade run, 3341 to 3351, the longest here after SkillCast's, and starts directly
	/// after the shop messages' 3340.
	/// </summary>
	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 3341;
		public const uint __VHASH__ = 2589779283;

		public AutoTransferStart()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	/// <summary>
	/// First of four consecutive empty requests, 3342 to 3345, that differ only in ID and hash.
	/// </summary>
	public class RequestLockTrade : PKit.Message
	{
		public const ushort __MSGID__ = 3342;
		public const uint __VHASH__ = 3215459094;

		public RequestLockTrade()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	public class RequestUnLockTrade : PKit.Message
	{
		public const ushort __MSGID__ = 3343;
		public const uint __VHASH__ = 1239285584;

		public RequestUnLockTrade()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	public class RequestConfirmTrade : PKit.Message
	{
		public const ushort __MSGID__ = 3344;
		public const uint __VHASH__ = 307644148;

		public RequestConfirmTrade()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	public class RequestBreakTrade : PKit.Message
	{
		public const ushort __MSGID__ = 3345;
		public const uint __VHASH__ = 3694772307;

		public RequestBreakTrade()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	/// <summary>
	/// Three fields: a ushort type, a ulong global_index and a ushort trade_index, so the table
	/// mixes tags 12 and 16.
	/// </summary>
	public class RequestAddTradeItem : PKit.Message
	{
		public const ushort __MSGID__ = 3346;
		public const uint __VHASH__ = 2728601564;

		public ushort type;
		public ulong global_index;
		public ushort trade_index;
		public RequestAddTradeItem()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "type", 
			(byte)16/*VT_UINT64*/, "global_index", 
			(byte)12/*VT_UINT16*/, "trade_index"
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	/// <summary>
	/// Takes the same first two fields as RequestAddTradeItem, with the same types and tags, but
	/// has no trade_index.
	/// </summary>
	public class RequestAutoAddTradeItem : PKit.Message
	{
		public const ushort __MSGID__ = 3347;
		public const uint __VHASH__ = 652895353;

		public ushort type;
		public ulong global_index;
		public RequestAutoAddTradeItem()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "type", 
			(byte)16/*VT_UINT64*/, "global_index"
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	/// <summary>
	/// Carries only trade_index, matching the ushort of the same name in RequestAddTradeItem.
	/// </summary>
	public class RequestDelTradeItem : PKit.Message
	{
		public const ushort __MSGID__ = 3348;
		public const uint __VHASH__ = 1662095372;

		public ushort trade_index;
		public RequestDelTradeItem()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "trade_index"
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	public class RequestUpdateTradeMoney : PKit.Message
	{
		public const ushort __MSGID__ = 3349;
		public const uint __VHASH__ = 1356096995;

		/// <summary>
		/// uint with tag 14, so the amount ranges from 0 to 4294967295 and cannot be negative.
		/// </summary>
		public uint money;
		public RequestUpdateTradeMoney()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)14/*VT_UINT*/, "money"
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	public class RequestUpdateTradeSmoney : PKit.Message
	{
		public const ushort __MSGID__ = 3350;
		public const uint __VHASH__ = 305573973;

		/// <summary>
		/// Same type, tag and range as money in RequestUpdateTradeMoney, under the name smoney.
		/// </summary>
		public uint smoney;
		public RequestUpdateTradeSmoney()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)14/*VT_UINT*/, "smoney"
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
namespace TELNERIO.Proto.C2SS_Trade 
{
	/// <summary>
	/// Highest Trade ID, 3351.
	/// </summary>
	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 3351;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_WorldTech 
{
	/// <summary>
	/// Lowest ID in this file, 2080, opening the WorldTech run of three.
	/// </summary>
	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 2080;
		public const uint __VHASH__ = 2589779283;

		public AutoTransferStart()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2SS_WorldTech 
{
	public class RequestDevelopWTech : PKit.Message
	{
		public const ushort __MSGID__ = 2081;
		public const uint __VHASH__ = 2664212076;

		public ushort tech_id;
		/// <summary>
		/// Written in PascalCase unlike the other fields, and its name string in the table keeps
		/// that spelling.
		/// </summary>
		public ushort DonationItemChoice;
		public RequestDevelopWTech()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "tech_id", 
			(byte)12/*VT_UINT16*/, "DonationItemChoice"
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
namespace TELNERIO.Proto.C2SS_WorldTech 
{
	/// <summary>
	/// Highest WorldTech ID, 2082.
	/// </summary>
	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 2082;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2S_AccuratePush 
{
	/// <summary>
	/// Opens the AccuratePush run, 3700 to 3703.
	/// </summary>
	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 3700;
		public const uint __VHASH__ = 2589779283;

		public AutoTransferStart()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2S_AccuratePush 
{
	public class RequestAccuratePushRule : PKit.Message
	{
		public const ushort __MSGID__ = 3701;
		public const uint __VHASH__ = 2063347312;

		/// <summary>
		/// A list of uint values, null until assigned.
		/// </summary>
		public List<uint> rule_ids;
		public RequestAccuratePushRule()
		{
		}

		/// <summary>
		/// A list of scalars takes three elements: VT_VEC, the element tag VT_UINT, then the name.
		/// No typeof follows, unlike the object lists, which need four.
		/// </summary>
		public static readonly object[] __META__ = new object[]
		{
			(byte)111/*VT_VEC*/,(byte)14/*VT_UINT*/, "rule_ids"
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
namespace TELNERIO.Proto.C2S_AccuratePush 
{
	public class RequestAccuratePushFreeBuy : PKit.Message
	{
		public const ushort __MSGID__ = 3702;
		public const uint __VHASH__ = 886500167;

		/// <summary>
		/// A single uint, the same type as each element of rule_ids in RequestAccuratePushRule.
		/// </summary>
		public uint rule_id;
		public RequestAccuratePushFreeBuy()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)14/*VT_UINT*/, "rule_id"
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
namespace TELNERIO.Proto.C2S_AccuratePush 
{
	/// <summary>
	/// Highest AccuratePush ID, 3703.
	/// </summary>
	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 3703;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2S_Exam 
{
	/// <summary>
	/// Opens the Exam run, 3900 to 3904.
	/// </summary>
	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 3900;
		public const uint __VHASH__ = 2589779283;

		public AutoTransferStart()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2S_Exam 
{
	/// <summary>
	/// Empty request at 3901.
	/// </summary>
	public class RequestStartExam : PKit.Message
	{
		public const ushort __MSGID__ = 3901;
		public const uint __VHASH__ = 2451630629;

		public RequestStartExam()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2S_Exam 
{
	public class RequestCommitAnswer : PKit.Message
	{
		public const ushort __MSGID__ = 3902;
		public const uint __VHASH__ = 1201494697;

		/// <summary>
		/// A ushort, tag 12, so values range from 0 to 65535.
		/// </summary>
		public ushort select_id;
		public RequestCommitAnswer()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)12/*VT_UINT16*/, "select_id"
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
namespace TELNERIO.Proto.C2S_Exam 
{
	public class RequestLastExamData : PKit.Message
	{
		public const ushort __MSGID__ = 3903;
		public const uint __VHASH__ = 2207062210;

		/// <summary>
		/// A uint, tag 14; its meaning as a time is not interpreted anywhere in this class.
		/// </summary>
		public uint last_exam_time;
		public RequestLastExamData()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)14/*VT_UINT*/, "last_exam_time"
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
namespace TELNERIO.Proto.C2S_Exam 
{
	/// <summary>
	/// Highest Exam ID, 3904.
	/// </summary>
	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 3904;
		public const uint __VHASH__ = 2296468483;

		public AutoTransferEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2S_Ladder 
{
	/// <summary>
	/// The Ladder namespace has no AutoTransferStart; this class takes its lowest ID, 3600, with
	/// its own hash 1868956259.
	/// </summary>
	public class AutoTransfer2WS : PKit.Message
	{
		public const ushort __MSGID__ = 3600;
		public const uint __VHASH__ = 1868956259;

		public AutoTransfer2WS()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2S_Ladder 
{
	public class RequestMatchLadderTarget : PKit.Message
	{
		public const ushort __MSGID__ = 3601;
		public const uint __VHASH__ = 1019229092;

		/// <summary>
		/// A bool, so it is false unless a caller sets it.
		/// </summary>
		public bool need_rematch;
		public RequestMatchLadderTarget()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)1/*VT_BOOL*/, "need_rematch"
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
namespace TELNERIO.Proto.C2S_Ladder 
{
	public class RequestLadderKings : PKit.Message
	{
		public const ushort __MSGID__ = 3602;
		public const uint __VHASH__ = 4014332768;

		/// <summary>
		/// A uint, tag 14, the only field of this request.
		/// </summary>
		public uint version_code;
		public RequestLadderKings()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)14/*VT_UINT*/, "version_code"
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
namespace TELNERIO.Proto.C2S_Ladder 
{
	public class RequestLadderReport : PKit.Message
	{
		public const ushort __MSGID__ = 3603;
		public const uint __VHASH__ = 3223384602;

		/// <summary>
		/// A uint, tag 14, the only field of this request.
		/// </summary>
		public uint start_time;
		public RequestLadderReport()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
			(byte)14/*VT_UINT*/, "start_time"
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
namespace TELNERIO.Proto.C2S_Ladder 
{
	/// <summary>
	/// Has its own hash 3838289576, not the shared AutoTransferEnd hash, and is not the highest
	/// Ladder ID; AutoTransfer2SS follows at 3605.
	/// </summary>
	public class AutoTransfer2WSEnd : PKit.Message
	{
		public const ushort __MSGID__ = 3604;
		public const uint __VHASH__ = 3838289576;

		public AutoTransfer2WSEnd()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
namespace TELNERIO.Proto.C2S_Ladder 
{
	/// <summary>
	/// Takes 3605, the highest Ladder ID, with an empty table and its own hash 185255783.
	/// </summary>
	public class AutoTransfer2SS : PKit.Message
	{
		public const ushort __MSGID__ = 3605;
		public const uint __VHASH__ = 185255783;

		public AutoTransfer2SS()
		{
		}

		public static readonly object[] __META__ = new object[]
		{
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
