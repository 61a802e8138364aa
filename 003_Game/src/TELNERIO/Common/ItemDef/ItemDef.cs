/*
 * Defines the integer codes that classify items (consume modes, equipment slots, classes,
 * subclasses, ranks and qualities), plus two PKit.Struct records for item templates and display
 * models. The records return fixed version hashes and static metadata arrays that pair each field
 * name with a one-byte tag; strings carry tag 31. Subclass codes restart at 1 inside each class
 * group, so a subclass number identifies a kind of item only together with an ItemClass value.
 */
using System.Net.Sockets;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.ItemDef
{
	public class @_
	{
		/// <summary>
		/// Equals uint.MaxValue, the largest value a uint destroy-time field can hold.
		/// </summary>
		public const uint UNKNOWN_ITEM_DESTROY_TIME = 0xffffffffU;
	}

	public class ItemConsumeType
	{
		public const int INVAILD = 0;
		public const int STACK = 1;
		public const int USE = 2;
	}

	/// <summary>
	/// Slots run 0 to 11 with no gaps, and SLOT_COUNT, 12, is one past the last, so it can size an
	/// array indexed by slot.
	/// </summary>
	public class EquipSlotType
	{
		public const int SLOT_WEAPON = 0;
		public const int SLOT_CLOTHES = 1;
		public const int SLOT_CAP = 2;
		public const int SLOT_SHOES = 3;
		public const int SLOT_CUFF = 4;
		public const int SLOT_PANTS = 5;
		public const int SLOT_BELT = 6;
		public const int SLOT_HIDDENWEAPONS = 7;
		public const int SLOT_NECKLACE = 8;
		public const int SLOT_WAISTFALLING = 9;
		public const int SLOT_PENDANT = 10;
		public const int SLOT_DRESS = 11;
		public const int SLOT_COUNT = 12;
	}


	public class ItemClass
	{
		public const int EQUIPMENT = 1;
		public const int CONSUMABLE = 2;
		public const int BOOK = 3;
		public const int MATERIAL = 4;
		public const int TELEPORT = 5;
		public const int QUEST = 6;
		public const int OTHERS = 7;
		public const int SPECIAL = 8;
		public const int GEM = 9;
		public const int STRENGTHEN = 10;
	}

	/// <summary>
	/// Groups follow ItemClass order, from equipment through strengthen, and each ends with an _END
	/// value one past its last member. Each equipment subclass value is one more than the
	/// EquipSlotType slot of the same name: WEAPON is 1 against SLOT_WEAPON 0, and DRESS is 12
	/// against SLOT_DRESS 11.
	/// </summary>
	public class ItemSubClass
	{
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
		public const int PENDANT = 11;
		public const int DRESS = 12;
		public const int EQUIP_END = 13;
		/// <summary>
		/// The consumable group starts again at 1, so MEDICINE equals WEAPON, and only the item's
		/// class tells the two apart.
		/// </summary>
		public const int MEDICINE = 1;
		public const int GIFTBAG = 2;
		public const int TREASURECHEST = 3;
		public const int NAVIGATEFLAGBAG = 4;
		public const int ADDITION = 5;
		public const int DISCOUNT_CARD = 6;
		public const int CONSUME_END = 7;
		public const int MAGICBOOK = 1;
		public const int SPELLBOOK = 2;
		public const int SKILLBOOK = 3;
		public const int FORMULABOOK = 4;
		public const int PETBOOK = 5;
		public const int RIDEBOOK = 6;
		public const int BOOK_END = 7;
		public const int MINERALS = 1;
		public const int TEXTILE = 2;
		public const int FUR = 3;
		public const int METAL = 4;
		public const int CLOTH = 5;
		public const int LEATHER = 6;
		public const int STRENGTHENSTONE = 7;
		public const int WOOD = 8;
		public const int FOOD = 9;
		public const int PRODUCTIONDRAWINGS = 10;
		public const int TOOL = 11;
		public const int TRAP = 12;
		public const int SAPLING = 13;
		public const int SEED = 14;
		public const int SMITHINGSTONE = 15;
		public const int MOULD = 16;
		public const int PET_GHOST = 17;
		public const int SKILLBROKENBOOK = 18;
		public const int MATERIAL_END = 19;
		public const int TELEPORTSCROLL = 1;
		public const int NAVIGATEFLAG = 2;
		public const int TELEPROT_END = 3;
		public const int QUESTITEM = 1;
		public const int QUEST_END = 2;
		public const int COMMODITY = 1;
		public const int SUNDRIES = 2;
		public const int OTHERS_END = 3;
		public const int MONEY = 1;
		public const int SMONEY = 2;
		public const int SPECIAL_END = 3;
		/// <summary>
		/// Gem subclasses run 1 to 22 with no gaps, so GEM_END is 23.
		/// </summary>
		public const int GEM_HP_Max = 1;
		public const int GEM_HP_Regen = 2;
		public const int GEM_MP_Max = 3;
		public const int GEM_MP_Regen = 4;
		public const int GEM_Power_Max = 5;
		public const int GEM_Power_Regen = 6;
		public const int GEM_MeleeAttack = 7;
		public const int GEM_MagicAttack = 8;
		public const int GEM_MagicCure = 9;
		public const int GEM_MagicCureReduce_Rate = 10;
		public const int GEM_Melee_Armor = 11;
		public const int GEM_Magic_Armor = 12;
		public const int GEM_MeleeAttack_Hit_Value = 13;
		public const int GEM_MagicAttack_Hit_Value = 14;
		public const int GEM_Dodge_Value = 15;
		public const int GEM_Melee_Critical_Value = 16;
		public const int GEM_Magic_Critical_Value = 17;
		public const int GEM_CriticalReduce_Value = 18;
		public const int GEM_CriticalDamage_Value = 19;
		public const int GEM_CriticalDamageReduce_Value = 20;
		public const int GEM_Challenge_Value = 21;
		public const int GEM_SPECIAL = 22;
		public const int GEM_END = 23;
		public const int IDENTIFY = 1;
		public const int PUNCH = 2;
		public const int ADVANCE_PUNCH = 3;
		public const int ATTACH_STAR = 4;
		public const int DRESS_MOUNT_STONE = 5;
		public const int SUPER_DRESS_MOUNT_STONE = 6;
		public const int STRENGTHEN_END = 7;
	}

	/// <summary>
	/// Ranks and qualities both use 0 for NONE. Quality codes rise from GRAY at 1 to RED at 7.
	/// </summary>
	public class ItemRank
	{
		public const int NONE = 0;
		public const int NORMAL = 1;
		public const int NICE = 2;
		public const int PERFECT = 3;
	}

	public class ItemQuality
	{
		public const int NONE = 0;
		public const int GRAY = 1;
		public const int WHITE = 2;
		public const int GREEN = 3;
		public const int BLUE = 4;
		public const int PURPLE = 5;
		public const int ORANGE = 6;
		public const int RED = 7;
	}

	/// <summary>
	/// Each field is paired in __META__ with a tag matching its type: 12 for ushort, 14 for uint,
	/// 13 for int, 1 for bool and 31 for string.
	/// </summary>
	public class ItemTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0xde4af762;

		public ushort ItemTypeID = 0;
		/// <summary>
		/// Name, Introduction, Summary and Icon start null; only the value-type fields get explicit
		/// defaults.
		/// </summary>
		public string Name;
		public ushort ItemLevel = 0;
		public ushort Quality = 0;
		/// <summary>
		/// Inside this class the fields ItemClass and ItemConsumeType hide the constant classes of
		/// the same names. Code here must qualify those classes to reach their constants.
		/// </summary>
		public ushort ItemClass = 0;
		public ushort ItemSubclass = 0;
		public ushort RequiredSex = 0;
		public ushort RequiredJob = 0;
		public ushort EquipOnBody = 0;
		public ushort RequiredLevel = 0;
		public uint RequiredEFMAX = 0U;
		public ushort RequiredSpell = 0;
		public ushort RequiredMapType = 0;
		public ushort RequiredSpellLevel = 0;
		public ushort RequiredSocial = 0;
		public ushort ChantSkillID = 0;
		public ushort OwnMax = 0;
		public ushort ItemConsumeType = 0;
		public ushort ItemConsumeValue = 0;
		public ushort ScriptID = 0;
		public ushort CombatID = 0;
		public uint ItemCD = 0U;
		public ushort ItemCDGroup = 0;
		public bool IsDisappear = false;
		public ushort UseOutType = 0;
		public uint UseOutTime = 0U;
		public int Price = 0;
		public string Introduction;
		public string Summary;
		public string Icon;
		public uint CommonField1 = 0U;
		public ushort CommonField2 = 0;
		public ushort CommonField3 = 0;
		public ushort LogFlag = 0;
		public int RideImproveExp = 0;
		public ItemTemplate()
		{
		}
		/// <summary>
		/// All 35 fields appear in declaration order. A new field must be added here in the same
		/// position to be described.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)12, "ItemTypeID" ,(byte)31, "Name" ,(byte)12, "ItemLevel" ,(byte)12, "Quality" ,(byte)12, "ItemClass" ,(byte)12, "ItemSubclass" ,(byte)12, "RequiredSex" ,(byte)12, "RequiredJob" ,(byte)12, "EquipOnBody" ,(byte)12, "RequiredLevel" ,(byte)14, "RequiredEFMAX" ,(byte)12, "RequiredSpell" ,(byte)12, "RequiredMapType" ,(byte)12, "RequiredSpellLevel" ,(byte)12, "RequiredSocial" ,(byte)12, "ChantSkillID" ,(byte)12, "OwnMax" ,(byte)12, "ItemConsumeType" ,(byte)12, "ItemConsumeValue" ,(byte)12, "ScriptID" ,(byte)12, "CombatID" ,(byte)14, "ItemCD" ,(byte)12, "ItemCDGroup" ,(byte)1, "IsDisappear" ,(byte)12, "UseOutType" ,(byte)14, "UseOutTime" ,(byte)13, "Price" ,(byte)31, "Introduction" ,(byte)31, "Summary" ,(byte)31, "Icon" ,(byte)14, "CommonField1" ,(byte)12, "CommonField2" ,(byte)12, "CommonField3" ,(byte)12, "LogFlag" ,(byte)13, "RideImproveExp" };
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
	/// Pairs a ushort item type id with two model strings, Model_male and Model_female, both null
	/// until set.
	/// </summary>
	public class ItemDisplayInfo : PKit.Struct
	{
		public const uint __VHASH__ = 0x5b2d6c30;

		public ushort ItemTypeID = 0;
		public string Model_male;
		public string Model_female;
		public ItemDisplayInfo()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "ItemTypeID" ,(byte)31, "Model_male" ,(byte)31, "Model_female" };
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
