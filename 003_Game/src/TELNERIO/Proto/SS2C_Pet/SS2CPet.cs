/*
 * Declares the SS2C_Pet message set, IDs 20400 through 20433 in order. It also declares one
 * PKit.Struct, DrawPetEggResultItem, which has no ID of its own and is used as the element type of
 * NotifyDrawPetEggResult's items list. Each message exposes a fixed ID, a __VHASH__ constant and a
 * static __META__ table describing its fields. In those tables a list field puts a 111 code ahead
 * of its element code, and a class-typed field or element adds a typeof entry after code 102. Pets
 * are identified by ulong pet_id values and players by ulong aoi IDs.
 */
namespace TELNERIO.Proto.SS2C_Pet
{

	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 20400;
		/// <summary>
		/// Hash 2589779283 is shared with AutoTransferStart in SS2C_PVP and SS2C_Quest. The ID
		/// 20400, the first in this namespace's range, is what sets this class apart.
		/// </summary>
		public const uint __VHASH__ = 2589779283;
		public AutoTransferStart(){}
		public static readonly object[] __META__ = new object[0];
		/// <summary>
		/// Returns the literal 20400, the same value as __MSGID__. Edit both together when
		/// renumbering.
		/// </summary>
		public override ushort messageID(){return 20400;}
		public override uint versionHash(){return __VHASH__;}
		/// <summary>
		/// Returns the shared static array itself, not a copy. A change made through the returned
		/// reference would affect every instance and every later call.
		/// </summary>
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetOptFail : PKit.Message
	{
		public const ushort __MSGID__ = 20401;
		public const uint __VHASH__ = 3941647849;
		public ushort pet_opt_type;
		public ushort result_code;
		public ulong pet_id;
		public NotifyPetOptFail(){}
		/// <summary>
		/// Entries follow field order, so pet_id comes last here. Most other pet messages declare
		/// and list pet_id first.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)12, "pet_opt_type",
 (byte)12, "result_code",
 (byte)16, "pet_id"
		};
		public override ushort messageID(){return 20401;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyRolePetInfo : PKit.Message
	{
		public const ushort __MSGID__ = 20402;
		public const uint __VHASH__ = 759025611;
		public ushort carry_pet_num;
		public ushort carry_pet_max;
		public ushort warehouse_pet_num;
		public ushort warehouse_pet_max;
		public bool is_fight_pet_visible;
		/// <summary>
		/// A class-typed field, so it is null on a freshly constructed message because the empty
		/// constructor sets nothing.
		/// </summary>
		public TELNERIO.Common.PetDef.RolePetProfile role_pet_profile;
		public NotifyRolePetInfo(){}
		/// <summary>
		/// Thirteen elements: five code-name pairs for the four counts and the flag, then three
		/// slots for role_pet_profile (code 102, name, type).
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)12, "carry_pet_num",
 (byte)12, "carry_pet_max",
 (byte)12, "warehouse_pet_num",
 (byte)12, "warehouse_pet_max",
 (byte)1, "is_fight_pet_visible",
 (byte)102, "role_pet_profile", typeof(TELNERIO.Common.PetDef.RolePetProfile)
		};
		public override ushort messageID(){return 20402;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetList : PKit.Message
	{
		public const ushort __MSGID__ = 20403;
		public const uint __VHASH__ = 1620353328;
		public ulong owner_aoi_id;
		/// <summary>
		/// The same field name appears in ReplyPetExpandHouse. ReplyPetExchangeHouse names its
		/// target house as to_pet_house_type instead.
		/// </summary>
		public ushort pet_house_type;
		public ushort current_expand_count;
		/// <summary>
		/// Not initialised by the constructor, so it is null until assigned, not an empty list.
		/// </summary>
		public System.Collections.Generic.List<TELNERIO.Common.PetInstDef.PetInst> pet_list;
		public ulong fight_pet_id;
		public ulong ready_ride_pet_id;
		public ReplyPetList(){}
		/// <summary>
		/// Fourteen elements in all: code-name pairs for owner_aoi_id, pet_house_type and
		/// current_expand_count (6), four slots for pet_list (111, 102, name, PetInst type), then
		/// pairs for the two ulong IDs (4). Because entries vary in length, the table cannot be
		/// walked in fixed steps of two.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)16, "owner_aoi_id",
 (byte)12, "pet_house_type",
 (byte)12, "current_expand_count",
 (byte)111, (byte)102, "pet_list", typeof(TELNERIO.Common.PetInstDef.PetInst),
 (byte)16, "fight_pet_id",
 (byte)16, "ready_ride_pet_id"
		};
		public override ushort messageID(){return 20403;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetRename : PKit.Message
	{
		public const ushort __MSGID__ = 20404;
		public const uint __VHASH__ = 1802202959;
		public ulong pet_id;
		/// <summary>
		/// Strings pair with code 31 in these tables. The field is null on a new message until it
		/// is set.
		/// </summary>
		public string new_name;
		public ReplyPetRename(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)31, "new_name"
		};
		public override ushort messageID(){return 20404;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetExchangeHouse : PKit.Message
	{
		public const ushort __MSGID__ = 20405;
		public const uint __VHASH__ = 1733385233;
		public ulong pet_id;
		public ushort to_pet_house_type;
		public ReplyPetExchangeHouse(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)12, "to_pet_house_type"
		};
		public override ushort messageID(){return 20405;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetExpandHouse : PKit.Message
	{
		public const ushort __MSGID__ = 20406;
		public const uint __VHASH__ = 3574935217;
		public ushort pet_house_type;
		/// <summary>
		/// Sends current_capacity alongside current_expand_count, whereas ReplyPetList carries only
		/// the expand count.
		/// </summary>
		public ushort current_capacity;
		public ushort current_expand_count;
		public ReplyPetExpandHouse(){}
		public static readonly object[] __META__ = new object[]{(byte)12, "pet_house_type",
 (byte)12, "current_capacity",
 (byte)12, "current_expand_count"
		};
		public override ushort messageID(){return 20406;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetFightVisible : PKit.Message
	{
		public const ushort __MSGID__ = 20407;
		public const uint __VHASH__ = 2330820724;
		public ulong owner_aoi_id;
		public ushort pet_template_id;
		/// <summary>
		/// Sends the pet's template ID and name by value together with the owner's aoi ID, rather
		/// than a pet_id.
		/// </summary>
		public string pet_name;
		public ushort pet_sex;
		public bool is_pair_pets;
		public NotifyPetFightVisible(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "owner_aoi_id",
 (byte)12, "pet_template_id",
 (byte)31, "pet_name",
 (byte)12, "pet_sex",
 (byte)1, "is_pair_pets"
		};
		public override ushort messageID(){return 20407;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetSetVisible : PKit.Message
	{
		public const ushort __MSGID__ = 20408;
		public const uint __VHASH__ = 3583018089;
		public bool visible;
		public ReplyPetSetVisible(){}
		public static readonly object[] __META__ = new object[]{(byte)1, "visible"
		};
		public override ushort messageID(){return 20408;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetFight : PKit.Message
	{
		public const ushort __MSGID__ = 20409;
		public const uint __VHASH__ = 2364874820;
		public ulong pet_id;
		public bool is_cancel;
		public NotifyPetFight(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)1, "is_cancel"
		};
		public override ushort messageID(){return 20409;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetSetRide : PKit.Message
	{
		/// <summary>
		/// Shares owner_aoi_id, pet_template_id, pet_sex and is_pair_pets with
		/// NotifyPetFightVisible, but sends pet_star_lv where that message sends pet_name.
		/// </summary>
		public const ushort __MSGID__ = 20410;
		public const uint __VHASH__ = 2186596561;
		public ulong owner_aoi_id;
		public ushort pet_template_id;
		public ushort pet_star_lv;
		public ushort pet_sex;
		public bool is_pair_pets;
		public NotifyPetSetRide(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "owner_aoi_id",
 (byte)12, "pet_template_id",
 (byte)12, "pet_star_lv",
 (byte)12, "pet_sex",
 (byte)1, "is_pair_pets"
		};
		public override ushort messageID(){return 20410;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetSetRide : PKit.Message
	{
		public const ushort __MSGID__ = 20411;
		public const uint __VHASH__ = 2986142790;
		public ulong pet_id;
		/// <summary>
		/// Has the same two fields as NotifyPetFight (pet_id, is_cancel), with its own ID and hash.
		/// </summary>
		public bool is_cancel;
		public ReplyPetSetRide(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)1, "is_cancel"
		};
		public override ushort messageID(){return 20411;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetUpgrade : PKit.Message
	{
		public const ushort __MSGID__ = 20412;
		public const uint __VHASH__ = 4216943680;
		public ulong pet_id;
		/// <summary>
		/// exp and delta_exp are signed ints paired with code 13, so a negative delta_exp can be
		/// represented. level stays a ushort with code 12.
		/// </summary>
		public int exp;
		public int delta_exp;
		public ushort level;
		public NotifyPetUpgrade(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)13, "exp",
 (byte)13, "delta_exp",
 (byte)12, "level"
		};
		public override ushort messageID(){return 20412;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetReincarnate : PKit.Message
	{
		public const ushort __MSGID__ = 20413;
		public const uint __VHASH__ = 3917297781;
		public ulong pet_id;
		/// <summary>
		/// Holds the whole PetInst alongside pet_id. It is null until assigned.
		/// </summary>
		public TELNERIO.Common.PetInstDef.PetInst pet_inst_data;
		public ReplyPetReincarnate(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)102, "pet_inst_data", typeof(TELNERIO.Common.PetInstDef.PetInst)
		};
		public override ushort messageID(){return 20413;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetRebuild : PKit.Message
	{
		/// <summary>
		/// Has the same field list as ReplyPetReincarnate but its own ID, 20414, and its own hash,
		/// so the two replies cannot be told apart by their shape.
		/// </summary>
		public const ushort __MSGID__ = 20414;
		public const uint __VHASH__ = 2990990338;
		public ulong pet_id;
		public TELNERIO.Common.PetInstDef.PetInst pet_inst_data;
		public ReplyPetRebuild(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)102, "pet_inst_data", typeof(TELNERIO.Common.PetInstDef.PetInst)
		};
		public override ushort messageID(){return 20414;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetTrain : PKit.Message
	{
		public const ushort __MSGID__ = 20415;
		public const uint __VHASH__ = 3621902549;
		public ulong pet_id;
		public ushort pet_property_type;
		/// <summary>
		/// A signed short paired with code 11, so a training result can carry a negative value.
		/// </summary>
		public short train_result_value;
		public ReplyPetTrain(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)12, "pet_property_type",
 (byte)11, "train_result_value"
		};
		public override ushort messageID(){return 20415;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetApplyTrainResult : PKit.Message
	{
		public const ushort __MSGID__ = 20416;
		public const uint __VHASH__ = 1058400421;
		public ulong pet_id;
		public ushort pet_property_type;
		/// <summary>
		/// Same layout as ReplyPetTrain, with train_value in place of train_result_value and a
		/// different ID and hash.
		/// </summary>
		public short train_value;
		public ReplyPetApplyTrainResult(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)12, "pet_property_type",
 (byte)11, "train_value"
		};
		public override ushort messageID(){return 20416;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetTradeResult : PKit.Message
	{
		public const ushort __MSGID__ = 20417;
		public const uint __VHASH__ = 98092538;
		/// <summary>
		/// A list of bare ulong IDs rather than PetInst objects, while in_pets below carries full
		/// instances. Both lists start null.
		/// </summary>
		public System.Collections.Generic.List<ulong> out_pet_ids;
		public System.Collections.Generic.List<TELNERIO.Common.PetInstDef.PetInst> in_pets;
		public NotifyPetTradeResult(){}
		/// <summary>
		/// A scalar list takes three slots (111, element code 16, name) and a class list takes four
		/// (111, 102, name, type), which gives seven elements here.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)111, (byte)16, "out_pet_ids",
 (byte)111, (byte)102, "in_pets", typeof(TELNERIO.Common.PetInstDef.PetInst)
		};
		public override ushort messageID(){return 20417;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetRemove : PKit.Message
	{
		public const ushort __MSGID__ = 20418;
		public const uint __VHASH__ = 2597518343;
		public ulong pet_id;
		public NotifyPetRemove(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id"
		};
		public override ushort messageID(){return 20418;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetNew : PKit.Message
	{
		public const ushort __MSGID__ = 20419;
		public const uint __VHASH__ = 1518372986;
		public TELNERIO.Common.PetInstDef.PetInst pet_inst;
		public ushort src_log_type;
		public NotifyPetNew(){}
		public static readonly object[] __META__ = new object[]{(byte)102, "pet_inst", typeof(TELNERIO.Common.PetInstDef.PetInst),
 (byte)12, "src_log_type"
		};
		public override ushort messageID(){return 20419;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyReadyCastSkill : PKit.Message
	{
		public const ushort __MSGID__ = 20420;
		public const uint __VHASH__ = 3068690000;
		/// <summary>
		/// Names the player by role_aoi_id with a ushort skill_id. No pet ID is sent.
		/// </summary>
		public ulong role_aoi_id;
		public ushort skill_id;
		public NotifyReadyCastSkill(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "role_aoi_id",
 (byte)12, "skill_id"
		};
		public override ushort messageID(){return 20420;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyLearnSkill : PKit.Message
	{
		public const ushort __MSGID__ = 20421;
		public const uint __VHASH__ = 2746734847;
		public ulong pet_id;
		public bool is_skill_up;
		/// <summary>
		/// A signed short with code 11, unlike the ushort counts in this message, so a negative
		/// slot index can be sent.
		/// </summary>
		public short place_skill_idx;
		public ushort new_skill_id;
		public bool is_learn_successful;
		public ushort empty_skill_slots_count;
		public ReplyLearnSkill(){}
		/// <summary>
		/// Six code-name pairs, each two elements long, because no field here is a list or a class
		/// type.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)1, "is_skill_up",
 (byte)11, "place_skill_idx",
 (byte)12, "new_skill_id",
 (byte)1, "is_learn_successful",
 (byte)12, "empty_skill_slots_count"
		};
		public override ushort messageID(){return 20421;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyExpireTime : PKit.Message
	{
		public const ushort __MSGID__ = 20422;
		public const uint __VHASH__ = 3915588911;
		public ulong pet_inst_id;
		/// <summary>
		/// A uint, the only field in this namespace paired with code 14.
		/// </summary>
		public uint expire_time;
		public NotifyExpireTime(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_inst_id",
 (byte)14, "expire_time"
		};
		public override ushort messageID(){return 20422;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	/// <summary>
	/// A PKit.Struct, not a Message. It overrides versionHash and metaData but has no messageID or
	/// __MSGID__, and in this namespace it appears only as the element type of
	/// NotifyDrawPetEggResult.items.
	/// </summary>
	public class DrawPetEggResultItem : PKit.Struct
	{
		public const uint __VHASH__ = 3629879662;
		public ushort item_template_id;
		public ushort stack;
		public DrawPetEggResultItem(){}
		public static readonly object[] __META__ = new object[]{(byte)12, "item_template_id",
 (byte)12, "stack"
		};
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyDrawPetEggResult : PKit.Message
	{
		public const ushort __MSGID__ = 20423;
		public const uint __VHASH__ = 1549536990;
		/// <summary>
		/// pets holds bare ushort values, while items holds DrawPetEggResultItem objects. Both are
		/// null until assigned.
		/// </summary>
		public System.Collections.Generic.List<ushort> pets;
		public System.Collections.Generic.List<DrawPetEggResultItem> items;
		public NotifyDrawPetEggResult(){}
		/// <summary>
		/// The items entry ends with typeof(DrawPetEggResultItem), naming the struct declared just
		/// above, whereas other tables here name TELNERIO.Common types.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)111, (byte)12, "pets",
 (byte)111, (byte)102, "items", typeof(DrawPetEggResultItem)
		};
		public override ushort messageID(){return 20423;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyPetRaiseStar : PKit.Message
	{
		public const ushort __MSGID__ = 20424;
		public const uint __VHASH__ = 3628410059;
		public ulong pet_id;
		public ushort star_level;
		public ReplyPetRaiseStar(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)12, "star_level"
		};
		public override ushort messageID(){return 20424;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetSkillSlotsExpand : PKit.Message
	{
		public const ushort __MSGID__ = 20425;
		public const uint __VHASH__ = 2636952314;
		public ulong pet_id;
		/// <summary>
		/// Reports both empty_slots_count and expand_count. ReplyLearnSkill sends a similar
		/// empty_skill_slots_count.
		/// </summary>
		public ushort empty_slots_count;
		public ushort expand_count;
		public NotifyPetSkillSlotsExpand(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)12, "empty_slots_count",
 (byte)12, "expand_count"
		};
		public override ushort messageID(){return 20425;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	/// <summary>
	/// NotifyRideStarData, NotifyRideStrengthenData and NotifyImproveRideData identify the ride by
	/// a ulong ride_id. The ride train and fail-count messages below use pet_id instead.
	/// </summary>
	public class NotifyRideStarData : PKit.Message
	{
		public const ushort __MSGID__ = 20426;
		public const uint __VHASH__ = 3811113565;
		public ulong ride_id;
		public ushort star_lv;
		public NotifyRideStarData(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "ride_id",
 (byte)12, "star_lv"
		};
		public override ushort messageID(){return 20426;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyRideStrengthenData : PKit.Message
	{
		public const ushort __MSGID__ = 20427;
		public const uint __VHASH__ = 3250938609;
		public ulong ride_id;
		public ushort strengthen_lv;
		public NotifyRideStrengthenData(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "ride_id",
 (byte)12, "strengthen_lv"
		};
		public override ushort messageID(){return 20427;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyImproveRideData : PKit.Message
	{
		public const ushort __MSGID__ = 20428;
		public const uint __VHASH__ = 4040601561;
		public ulong ride_id;
		public ushort improve_lv;
		/// <summary>
		/// A ushort, so it ranges from 0 to 65535, unlike the signed int exp in NotifyPetUpgrade.
		/// </summary>
		public ushort improve_exp;
		public NotifyImproveRideData(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "ride_id",
 (byte)12, "improve_lv",
 (byte)12, "improve_exp"
		};
		public override ushort messageID(){return 20428;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyRideTrainResult : PKit.Message
	{
		public const ushort __MSGID__ = 20429;
		public const uint __VHASH__ = 2501923228;
		public ulong pet_id;
		/// <summary>
		/// A PetInstDef class field, listed with code 102 and its type between two scalar entries.
		/// It is null until assigned.
		/// </summary>
		public TELNERIO.Common.PetInstDef.RideTrainData train_data;
		public ushort pet_opt_type;
		public NotifyRideTrainResult(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)102, "train_data", typeof(TELNERIO.Common.PetInstDef.RideTrainData),
 (byte)12, "pet_opt_type"
		};
		public override ushort messageID(){return 20429;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetSoulChange : PKit.Message
	{
		public const ushort __MSGID__ = 20430;
		public const uint __VHASH__ = 742358622;
		public ulong pet_id;
		public ushort pet_soul_type;
		public ushort soul_level;
		public NotifyPetSoulChange(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)12, "pet_soul_type",
 (byte)12, "soul_level"
		};
		public override ushort messageID(){return 20430;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	/// <summary>
	/// Field layout is identical to NotifyPetRideStarFailCount below; only the ID and hash
	/// distinguish the two.
	/// </summary>
	public class NotifyPetRideStrengthenFailCount : PKit.Message
	{
		public const ushort __MSGID__ = 20431;
		public const uint __VHASH__ = 158913585;
		public ulong pet_id;
		public ushort fail_count;
		public NotifyPetRideStrengthenFailCount(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)12, "fail_count"
		};
		public override ushort messageID(){return 20431;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyPetRideStarFailCount : PKit.Message
	{
		public const ushort __MSGID__ = 20432;
		public const uint __VHASH__ = 7618484;
		public ulong pet_id;
		public ushort fail_count;
		public NotifyPetRideStarFailCount(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "pet_id",
 (byte)12, "fail_count"
		};
		public override ushort messageID(){return 20432;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 20433;
		public const uint __VHASH__ = 2296468483;
		public AutoTransferEnd(){}
		public static readonly object[] __META__ = new object[0];
		/// <summary>
		/// Hash 2296468483 matches AutoTransferEnd in the other namespaces. 20433 is the last ID in
		/// this namespace's range.
		/// </summary>
		public override ushort messageID(){return 20433;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}
}
