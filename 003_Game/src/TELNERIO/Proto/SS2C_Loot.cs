/*
 * Defines the loot module's messages, three PKit.Struct types and one table of pick-up result
 * codes. The struct types carry a version hash and metadata but no message ID, and they appear
 * here as field types inside messages. IDs run from 17200 for AutoTransferStart to 17212 for
 * AutoTransferEnd. Each metadata array lists a type tag then a field name in declaration order,
 * with a typeof entry after struct fields and struct-list fields.
 */
using System.Collections.Generic;
using PKit;

using TELNERIO.Common.LootDef;
namespace TELNERIO.Proto {
  namespace SS2C_Loot {
/// <summary>
/// Unlike the other code tables in these files, 0 here is SUCCESS rather than INVALID or UNKNOWN,
/// so an int left at its default reads as success.
/// </summary>
public class PickUpResult {
	public const int SUCCESS = 0;// 成功
	public const int FAIL_ITEM_OVER_FLOW = 1;// 物品叠加上限
	public const int FAIL_FULL_BAG = 2;// 背包满
	public const int FAIL_HAS_PICKED = 3;// 物品已被拾取
	public const int LOOT_TYPE_LIMIT = 4;// 掉落类型不再自己的拾取范围
	public PickUpResult(		  ) {
	}
}
public class AutoTransferStart : PKit.Message {
	public const ushort __MSGID__ = 17200;
	public const uint __VHASH__ = 2589779283;
	public AutoTransferStart(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  };

	public override ushort messageID() {
		return 17200;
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
/// This derives from PKit.Struct, not PKit.Message, so it has no messageID override. It is used as
/// the data field of NotifyNpcLootBindItems, where it is tagged 102.
/// </summary>
public class NpcLootBindItems : PKit.Struct {
	public const uint __VHASH__ = 204138821;
	public ulong npc_id;
	public LootItem loot_bind_item;
	public NpcLootBindItems(		  ) {
	}
    /// <summary>
    /// Tag 16 goes with the ulong npc_id, and 102 plus typeof(LootItem) with the nested
    /// loot_bind_item.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)16, "npc_id", (byte)102, "loot_bind_item",typeof(LootItem) };

	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyNpcLootBindItems : PKit.Message {
	public const ushort __MSGID__ = 17201;
	public const uint __VHASH__ = 2916782722;
	public NpcLootBindItems data;
	public NotifyNpcLootBindItems(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)102, "data",typeof(NpcLootBindItems) };

	public override ushort messageID() {
		return 17201;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyAllLootItems : PKit.Message {
	public const ushort __MSGID__ = 17202;
	public const uint __VHASH__ = 2620457275;
	public ulong npc_id;
	/// <summary>
	/// A list of LootItemWithWinner structs that is null until assigned.
	/// </summary>
	public List<LootItemWithWinner> loot_items;
	public bool is_boom;
	public NotifyAllLootItems(		  ) {
	}
    /// <summary>
    /// The entries are 16 for npc_id, then the struct-list form for loot_items, then 1 for the bool
    /// is_boom.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)16, "npc_id", (byte)111, (byte)102, "loot_items",typeof(LootItemWithWinner), (byte)1, "is_boom" };

	public override ushort messageID() {
		return 17202;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class ReplyPickUp : PKit.Message {
	public const ushort __MSGID__ = 17203;
	public const uint __VHASH__ = 3441690935;
	public int result;
	public ReplyPickUp(		  ) {
	}
    /// <summary>
    /// The int result carries tag 101, whereas the other int fields in these files carry 13, so the
    /// tag cannot be inferred from the C# type. Copy it as it stands when editing.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)101, "result" };

	public override ushort messageID() {
		return 17203;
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
/// Same layout as NotifyLoseOwnershipForLootItem, npc_id then serial_number, but with its own ID
/// and hash.
/// </summary>
public class NotifyItemPickedUp : PKit.Message {
	public const ushort __MSGID__ = 17204;
	public const uint __VHASH__ = 3810559667;
	public ulong npc_id;
	public ushort serial_number;
	public NotifyItemPickedUp(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)16, "npc_id", (byte)12, "serial_number" };

	public override ushort messageID() {
		return 17204;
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
/// A struct with no message ID, embedded in NotifyRollResult as winner_roll_result.
/// </summary>
public class RollResult : PKit.Struct {
	public const uint __VHASH__ = 224712912;
	public ulong role_id;
	public ushort roll_value;
	public RollResult(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)16, "role_id", (byte)12, "roll_value" };

	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyRollResult : PKit.Message {
	public const ushort __MSGID__ = 17205;
	public const uint __VHASH__ = 3032190620;
	public ulong npc_id;
	public bool is_loot_display;
	public uint item_template_id;
	public ushort count;
	public RollResult winner_roll_result;
	public bool is_team_job_turn;
	public NotifyRollResult(		  ) {
	}
    /// <summary>
    /// Shows every tag kind in one array: 16 ulong, 1 bool, 14 for the uint item_template_id, 12
    /// ushort, 102 with typeof(RollResult) for the nested struct, and 1 bool.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)16, "npc_id", (byte)1, "is_loot_display", (byte)14, "item_template_id", (byte)12, "count", (byte)102, "winner_roll_result",typeof(RollResult), (byte)1, "is_team_job_turn" };

	public override ushort messageID() {
		return 17205;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyLoseOwnershipForLootItem : PKit.Message {
	public const ushort __MSGID__ = 17206;
	public const uint __VHASH__ = 4158067324;
	public ulong npc_id;
	public ushort serial_number;
	public NotifyLoseOwnershipForLootItem(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)16, "npc_id", (byte)12, "serial_number" };

	public override ushort messageID() {
		return 17206;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyPickUpFailForDead : PKit.Message {
	public const ushort __MSGID__ = 17207;
	public const uint __VHASH__ = 1685512472;
	public NotifyPickUpFailForDead(		  ) {
	}
    /// <summary>
    /// Empty because the message has no fields.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  };

	public override ushort messageID() {
		return 17207;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyTeamMatePickUpInfo : PKit.Message {
	public const ushort __MSGID__ = 17208;
	public const uint __VHASH__ = 3879288013;
	public ulong role_id;
	public uint item_template_id;
	public ushort count;
	public NotifyTeamMatePickUpInfo(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)16, "role_id", (byte)14, "item_template_id", (byte)12, "count" };

	public override ushort messageID() {
		return 17208;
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
/// A struct used as the list element of NotifyLootSystemInfo. It pairs a uint tagged 14 with a
/// ushort tagged 12.
/// </summary>
public class LootSystemInfo : PKit.Struct {
	public const uint __VHASH__ = 1725940951;
	public uint item_template_id;
	public ushort system_info_id;
	public LootSystemInfo(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)14, "item_template_id", (byte)12, "system_info_id" };

	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NotifyLootSystemInfo : PKit.Message {
	public const ushort __MSGID__ = 17209;
	public const uint __VHASH__ = 746637493;
	public string role_name;
	public List<LootSystemInfo> loot_system_info;
	public NotifyLootSystemInfo(		  ) {
	}
    /// <summary>
    /// Tag 31 marks the string role_name, which starts null like the list that follows it.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)31, "role_name", (byte)111, (byte)102, "loot_system_info",typeof(LootSystemInfo) };

	public override ushort messageID() {
		return 17209;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class ReplyDrawChest : PKit.Message {
	public const ushort __MSGID__ = 17210;
	public const uint __VHASH__ = 702414540;
	public ushort chest_type;
	public ushort result_code;
	public ReplyDrawChest(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  (byte)12, "chest_type", (byte)12, "result_code" };

	public override ushort messageID() {
		return 17210;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class NofityLoseMoneyForCrime : PKit.Message {
	public const ushort __MSGID__ = 17211;
	public const uint __VHASH__ = 2727506861;
	public int lose_money;
	public NofityLoseMoneyForCrime(		  ) {
	}
    /// <summary>
    /// The int lose_money is tagged 13.
    /// </summary>
    public static readonly object[] __META__ = new object[] {  (byte)13, "lose_money" };

	public override ushort messageID() {
		return 17211;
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
/// Closes this file's ID range at 17212 and shares its hash with the AutoTransferEnd classes in the
/// other namespaces.
/// </summary>
public class AutoTransferEnd : PKit.Message {
	public const ushort __MSGID__ = 17212;
	public const uint __VHASH__ = 2296468483;
	public AutoTransferEnd(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  };

	public override ushort messageID() {
		return 17212;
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
