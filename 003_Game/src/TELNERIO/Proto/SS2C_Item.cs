/*
 * Defines the item module's messages and three tables of int code constants. Each message subclass
 * pairs a fixed message ID with a version hash and a static metadata array. The array lists every
 * field as a type tag followed by its name, in declaration order: 12 for ushort, 16 for ulong, 1
 * for bool, 102 for a nested struct and 111 for a list. IDs run from 7280 for AutoTransferStart to
 * 7293 for AutoTransferEnd, which bracket the other messages.
 */
using System.Collections.Generic;
using PKit;

using TELNERIO.Common.ItemDataDef;
using TELNERIO.Common.RoleDef;
namespace TELNERIO.Proto {
  namespace SS2C_Item {
/// <summary>
/// These are plain int constants rather than an enum, numbered 0 to 48 without gaps, and the empty
/// constructor makes the class only a holder for the values. A ushort field such as reason_type
/// needs an explicit cast to hold one of them. For example, (ushort)ReasonType.CONTAINER_FULL is 5,
/// and all 49 values fit in that range.
/// </summary>
public class ReasonType {
	public const int INVALID = 0;
	public const int BAD_ITEM = 1;
	public const int BAD_INDEX = 2;
	public const int BAD_CONTAINER = 3;
	public const int BAD_OPERATOR = 4;
	public const int CONTAINER_FULL = 5;
	public const int OWN_COUNT_FULL = 6;
	public const int BAD_EQUIP_INDEX = 7;
	public const int FAIL_USE = 8;
	public const int FAIL_EXTEND = 9;
	public const int REPEAT_USE = 10;
	public const int CONTAINER_LOCKED = 11;
	public const int SLOT_LOCKED = 12;
	public const int SLOT_UNLOCKED = 13;
	public const int DISTANCE_LIMIT = 14;
	public const int LIMIT_ROLE_STATUS = 15;
	public const int LIMIT_LEVEL = 16;
	public const int LIMIT_SEX = 17;
	public const int LIMIT_JOB = 18;
	public const int LIMIT_SOCIAL = 19;
	public const int LIMIT_EFMAX = 20;
	public const int LIMIT_EF = 21;
	public const int LIMIT_SPELL = 22;
	public const int LIMIT_SPELLLEVEL = 23;
	public const int LIMIT_MAP = 24;
	public const int LIMIT_CD = 25;
	public const int LIMIT_USE_COUNT = 26;
	public const int LIMIT_TIME = 27;
	public const int LIMIT_TARGET_SPELLLEVEL = 28;
	public const int EXTEND_LIMIT_LEVEL = 29;
	public const int EXTEND_LIMIT_MONEY = 30;
	public const int EXTEND_LIMIT_SMONEY = 31;
	public const int EXTEND_SUCCESS = 32;
	public const int ERR_PLANT_SKILL_UNLEARNED = 33;
	public const int ERR_PLANT_ITEM_CLASS = 34;
	public const int ERR_PLANT_ITEM_SUBCLASS = 35;
	public const int ERR_PLANT_PLACE = 36;
	public const int ERR_PLANT_DISTANCE = 37;
	public const int ERR_PLANT_VIM_LIMIT = 38;
	public const int ERR_PLANT_VIGOUR_LIMIT = 39;
	public const int ERR_PLANT_RANGE_LIMIT = 40;
	public const int ERR_PLANT_NOT_GUILD_MEMBER = 41;
	public const int ERR_GIFT = 42;
	public const int UNKNOWN = 43;
	public const int NO_ENOUGH_COUNT = 44;
	public const int NEED_DELETE = 45;
	public const int NEED_CLEAR = 46;
	public const int NEED_ADD = 47;
	public const int NEED_SUBTRACT_COUNT = 48;
	public ReasonType(		  ) {
	}
}
/// <summary>
/// Same pattern, numbered 0 to 18 with INVALID at 0, so a zero-initialized field reads as INVALID
/// until it is set.
/// </summary>
public class ItemOpType {
	public const int INVALID = 0;
	public const int SPLIT = 1;
	public const int DRAG = 2;
	public const int AUTO_DRAG = 3;
	public const int DROP = 4;
	public const int REMOVE = 5;
	public const int USE = 6;
	public const int ADD = 7;
	public const int BAG_EXTEND = 8;
	public const int REPOSITORY_EXTEND = 9;
	public const int IDENTIFY = 10;
	public const int MOUNT = 11;
	public const int PUNCH = 12;
	public const int PICK = 13;
	public const int ATTACH_STAR = 14;
	public const int EQUIP_USE_TIME_OUT = 15;
	public const int COMPOSE = 16;
	public const int REFORM = 17;
	public const int ITEM_ORANGE_REMAKE = 18;
	public ItemOpType(		  ) {
	}
}
/// <summary>
/// 0 is reserved for INVALID, 1 means success and 2 means refused because of distance.
/// </summary>
public class CostarEquipResult {
	public const int INVALID = 0;
	public const int SUCCESS = 1;// 成功
	public const int DISTANCE_LIMIT = 2;// 太远
	public CostarEquipResult(		  ) {
	}
}
/// <summary>
/// There are no fields, so the metadata array is empty. The hash 2589779283 is the same on every
/// AutoTransferStart in these files, so only the ID (7280 here) tells them apart.
/// </summary>
public class AutoTransferStart : PKit.Message {
	public const ushort __MSGID__ = 7280;
	public const uint __VHASH__ = 2589779283;
	public AutoTransferStart(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  };

	/// <summary>
	/// Returns the literal 7280 rather than __MSGID__, so the two must be kept equal by hand; this
	/// holds for every messageID in these files.
	/// </summary>
	public override ushort messageID() {
		return 7280;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyOpenRepository : PKit.Message {
	public const ushort __MSGID__ = 7281;
	public const uint __VHASH__ = 1252740715;
	public ulong npc_aoi_id;
	public bool is_carry_repo;
	public NotifyOpenRepository(		  ) {
	}
    /// <summary>
    /// Tag 16 goes with the ulong npc_aoi_id, then tag 1 with the bool is_carry_repo.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)16, "npc_aoi_id", (byte)1, "is_carry_repo" };

	public override ushort messageID() {
		return 7281;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyInitContainerInfo : PKit.Message {
	public const ushort __MSGID__ = 7282;
	public const uint __VHASH__ = 2509974621;
	public ushort container_type;
	public ushort slot_count;
	public ushort extend_count;
	/// <summary>
	/// Starts null because the constructor assigns nothing, as do all list and struct fields in
	/// these classes.
	/// </summary>
	public List<ItemInstData> item_list;
	public NotifyInitContainerInfo(		  ) {
	}
    /// <summary>
    /// Tag 12 marks each of the three ushort fields. Tag 111 marks item_list as a list, the
    /// following 102 says its elements are structs, and typeof(ItemInstData) after the name gives
    /// their type.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)12, "container_type", (byte)12, "slot_count", (byte)12, "extend_count", (byte)111, (byte)102, "item_list",typeof(ItemInstData) };

	public override ushort messageID() {
		return 7282;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class ReplyItemOpResult : PKit.Message {
	public const ushort __MSGID__ = 7283;
	public const uint __VHASH__ = 2606688435;
	public ushort op_type;
	public ushort global_index;
	/// <summary>
	/// To store a ReasonType value here, cast it from int to ushort.
	/// </summary>
	public ushort reason_type;
	public ReplyItemOpResult(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)12, "op_type", (byte)12, "global_index", (byte)12, "reason_type" };

	public override ushort messageID() {
		return 7283;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyUpdateItemInfo : PKit.Message {
	public const ushort __MSGID__ = 7284;
	public const uint __VHASH__ = 1991544652;
	public ushort op_type;
	public ushort event_type;
	public List<ItemInstData> update_items;
	public List<ushort> global_indexs;
	public NotifyUpdateItemInfo(		  ) {
	}
    /// <summary>
    /// update_items follows the struct-list form, 111 then 102 with a typeof after the name.
    /// global_indexs is tagged 111 then 12 with nothing after its name, because only struct
    /// elements carry a type entry.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)12, "op_type", (byte)12, "event_type", (byte)111, (byte)102, "update_items",typeof(ItemInstData), (byte)111, (byte)12, "global_indexs" };

	public override ushort messageID() {
		return 7284;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyUpdateAvatar : PKit.Message {
	public const ushort __MSGID__ = 7285;
	public const uint __VHASH__ = 4082237934;
	public ulong aoi_id;
	public List<AvatarChange> update_items;
	public ushort gem_total_level;
	public ushort improve_total_level;
	public NotifyUpdateAvatar(		  ) {
	}
    /// <summary>
    /// The entries keep declaration order: 16 for aoi_id, a list of 102 AvatarChange, then two
    /// ushort tags of 12.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)16, "aoi_id", (byte)111, (byte)102, "update_items",typeof(AvatarChange), (byte)12, "gem_total_level", (byte)12, "improve_total_level" };

	public override ushort messageID() {
		return 7285;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyCloseRepository : PKit.Message {
	public const ushort __MSGID__ = 7286;
	public const uint __VHASH__ = 1856816568;
	public NotifyCloseRepository(		  ) {
	}
    /// <summary>
    /// Empty because the message has no fields, as with AutoTransferStart.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  };

	public override ushort messageID() {
		return 7286;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyItemCast : PKit.Message {
	public const ushort __MSGID__ = 7287;
	public const uint __VHASH__ = 927834929;
	public ulong caster_aoi_id;
	public ushort item_id;
	public NotifyItemCast(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)16, "caster_aoi_id", (byte)12, "item_id" };

	public override ushort messageID() {
		return 7287;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
/// <summary>
/// This has the same fields and metadata as NotifyItemCast, but a different ID and hash, so only
/// those two values separate the messages.
/// </summary>
public class NotifyItemAct : PKit.Message {
	public const ushort __MSGID__ = 7288;
	public const uint __VHASH__ = 3309922080;
	public ulong caster_aoi_id;
	public ushort item_id;
	public NotifyItemAct(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)16, "caster_aoi_id", (byte)12, "item_id" };

	public override ushort messageID() {
		return 7288;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class ReplyCostarEquip : PKit.Message {
	public const ushort __MSGID__ = 7289;
	public const uint __VHASH__ = 2963319091;
	public ushort result;
	public ulong costar_aoi_id;
	/// <summary>
	/// A single nested struct, tagged 102 with typeof(RoleData) after its name, and null until
	/// assigned.
	/// </summary>
	public RoleData role_data;
	public ushort wing_lv;
	public bool is_dress_visible;
	public List<ItemInstData> equips;
	public ReplyCostarEquip(		  ) {
	}
    /// <summary>
    /// Entries follow declaration order, for example: 12 result, 16 costar_aoi_id, 102 role_data,
    /// 12 wing_lv, 1 is_dress_visible, then the ItemInstData list.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)12, "result", (byte)16, "costar_aoi_id", (byte)102, "role_data",typeof(RoleData), (byte)12, "wing_lv", (byte)1, "is_dress_visible", (byte)111, (byte)102, "equips",typeof(ItemInstData) };

	public override ushort messageID() {
		return 7289;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyItemPick : PKit.Message {
	public const ushort __MSGID__ = 7290;
	public const uint __VHASH__ = 2532376738;
	public bool success;
	public NotifyItemPick(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)1, "success" };

	public override ushort messageID() {
		return 7290;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyUpdateItemGlobalIndex : PKit.Message {
	public const ushort __MSGID__ = 7291;
	public const uint __VHASH__ = 152619193;
	public List<ItemGlobalIndex> items;
	public NotifyUpdateItemGlobalIndex(		  ) {
	}
    /// <summary>
    /// The only field is a struct list, so the array holds only the 111, 102, name and typeof
    /// entries.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)111, (byte)102, "items",typeof(ItemGlobalIndex) };

	public override ushort messageID() {
		return 7291;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyItemGemOperate : PKit.Message {
	public const ushort __MSGID__ = 7292;
	public const uint __VHASH__ = 1086049712;
	public ulong item_inst_id;
	public bool is_mount;
	public ushort hole_index;
	public NotifyItemGemOperate(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)16, "item_inst_id", (byte)1, "is_mount", (byte)12, "hole_index" };

	public override ushort messageID() {
		return 7292;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
/// <summary>
/// Closes this file's ID range at 7293 and shares its hash with the AutoTransferEnd classes in the
/// other namespaces.
/// </summary>
public class AutoTransferEnd : PKit.Message {
	public const ushort __MSGID__ = 7293;
	public const uint __VHASH__ = 2296468483;
	public AutoTransferEnd(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  };

	public override ushort messageID() {
		return 7293;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
  }
}
