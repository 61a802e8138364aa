/*
 * Declares plain game data records and numeric code tables for chests, cities, combat stats,
 * containers, crafting, currency exchange, daily goals, movement, dynamic mail rules and exams.
 * Each record class derives from the Struct base type and describes itself through two overrides.
 * versionHash returns a fixed per-class constant. metaData returns a static array that lists each
 * field as a byte tag followed by its name, in declaration order, with a Type appended for nested
 * records. The constant classes beside the records only hold integer codes and limits. No member
 * computes anything, and a new record starts with numbers at zero and with strings and nested
 * records null until the caller fills them.
 */
using PKit;
namespace TELNERIO
{
namespace Common
{
namespace ChestDef
{
	//
	// struct ChestTemplate
	//
public class ChestTemplate : Struct
{
		/// <summary>
		/// Fixed version number handed out by versionHash. Nothing recomputes it, so adding,
		/// removing or retyping a field leaves it unchanged unless it is edited by hand as well.
		/// </summary>
		public const uint __VHASH__ = 2902947501U;
		//fields
		public System.UInt16 ReqLevelMin;//ReqLevelMin
		public System.UInt16 ReqLevelMax;//ReqLevelMax
		/// <summary>
		/// The two preview strings start as null, because the constructor assigns nothing.
		/// </summary>
		public System.String OrdinaryPreview;//OrdinaryPreview
		public System.String SeniorPreview;//SeniorPreview
		/// <summary>
		/// Loot IDs here are UInt32, unlike the UInt16 level fields above them.
		/// </summary>
		public System.UInt32 OrdinaryLootID;//OrdinaryLootID
		public System.UInt32 SeniorLootID;//SeniorLootID
		/// <summary>
		/// The constructor is empty, so a new ChestTemplate has zero levels and loot IDs and null
		/// preview strings until every field is set.
		/// </summary>
		public	ChestTemplate()
		{
		}
		/// <summary>
		/// The array reads as tag and name pairs in the same order as the fields above. Each tag
		/// matches its field's declared type: 12 sits with the UInt16 fields, 31 with the String
		/// fields and 14 with the UInt32 fields. Adding, removing or reordering a field without
		/// editing this array leaves the metadata describing a different layout from the class.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"ReqLevelMin",(System.Byte)12,"ReqLevelMax",(System.Byte)31,"OrdinaryPreview",(System.Byte)31,"SeniorPreview",(System.Byte)14,"OrdinaryLootID",(System.Byte)14,"SeniorLootID"};
		/// <summary>
		/// Returns the class constant without reading any instance state, so every ChestTemplate
		/// reports the same value.
		/// </summary>
		public override uint versionHash()
		{
			return ChestTemplate.__VHASH__;
		}
		/// <summary>
		/// Returns the shared static array itself rather than a copy. Readonly only fixes the
		/// reference, so a caller that writes into an element changes the metadata for every
		/// instance.
		/// </summary>
		public override System.Object[] metaData()
		{
			return ChestTemplate.__META__;
		}
	}

} // namespace ChestDef
namespace City
{
	//
	// struct CityTechnologyContent
	//
public class CityTechnologyContent : Struct
{
		/// <summary>
		/// Version constant for CityTechnologyContent, returned unchanged by versionHash.
		/// </summary>
		public const uint __VHASH__ = 3113617804U;
		//fields
		public System.UInt16 city_id;//城池ID
		/// <summary>
		/// Signed Int32, so a technology value can be negative, unlike the unsigned contribution
		/// field in CityContribution.
		/// </summary>
		public System.Int32 technology_content;//科技提升度
		public	CityTechnologyContent()
		{
		}
		/// <summary>
		/// Tag 13 sits with the Int32 field here, the same pairing used for every Int32 field in
		/// this document.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"city_id",(System.Byte)13,"technology_content"};
		public override uint versionHash()
		{
			return CityTechnologyContent.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CityTechnologyContent.__META__;
		}
	}

	//
	// struct CityContribution
	//
public class CityContribution : Struct
{
		public const uint __VHASH__ = 116335497U;
		//fields
		public System.UInt16 city_id;//城池ID
		/// <summary>
		/// Guild IDs are UInt64 and are tagged 16 in the metadata.
		/// </summary>
		public System.UInt64 guild_id;//贡献度来源的帮派
		/// <summary>
		/// Unsigned, so a contribution value cannot go below zero.
		/// </summary>
		public System.UInt32 contribution;//贡献度数值
		public	CityContribution()
		{
		}
		/// <summary>
		/// Three tag and name pairs, in field order: UInt16, UInt64, then UInt32.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"city_id",(System.Byte)16,"guild_id",(System.Byte)14,"contribution"};
		public override uint versionHash()
		{
			return CityContribution.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CityContribution.__META__;
		}
	}

	//
	// struct CityStock
	//
public class CityStock : Struct
{
		public const uint __VHASH__ = 2521528235U;
		//fields
		public System.UInt16 city_id;//城池ID
		public System.UInt64 guild_id;//拥有城池的帮派ID
		/// <summary>
		/// stock is a signed Int32, while CityTemplate.TotalStock is a UInt16. A stock value can
		/// therefore be negative, or exceed 65535, where TotalStock cannot.
		/// </summary>
		public System.Int32 stock;//城池库存
		public	CityStock()
		{
		}
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"city_id",(System.Byte)16,"guild_id",(System.Byte)13,"stock"};
		public override uint versionHash()
		{
			return CityStock.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CityStock.__META__;
		}
	}

	//
	// struct CityTemplate
	//
public class CityTemplate : Struct
{
		public const uint __VHASH__ = 1875096166U;
		//fields
		public System.UInt16 CityID;//CityID
		public System.String CityName;//CityName
		/// <summary>
		/// ProsperityInit and NpcInvestment are signed Int32. NpcInit, TotalStock and
		/// ProsperityDecay are UInt16, limited to 0 through 65535.
		/// </summary>
		public System.Int32 ProsperityInit;//ProsperityInit
		public System.UInt16 NpcInit;//NpcInit
		public System.UInt16 TotalStock;//TotalStock
		public System.UInt16 ProsperityDecay;//ProsperityDecay
		public System.Int32 NpcInvestment;//NpcInvestment
		/// <summary>
		/// CityName and CityIcon are the only strings in this record, and both are null on a new
		/// instance.
		/// </summary>
		public System.String CityIcon;//CityIcon
		public	CityTemplate()
		{
		}
		/// <summary>
		/// Eight pairs, kept in the same order as the fields. Inserting a field in the class means
		/// inserting its pair at the matching position here.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"CityID",(System.Byte)31,"CityName",(System.Byte)13,"ProsperityInit",(System.Byte)12,"NpcInit",(System.Byte)12,"TotalStock",(System.Byte)12,"ProsperityDecay",(System.Byte)13,"NpcInvestment",(System.Byte)31,"CityIcon"};
		public override uint versionHash()
		{
			return CityTemplate.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CityTemplate.__META__;
		}
	}

	//
	// struct CityOwnershipInfo
	//
public class CityOwnershipInfo : Struct
{
		public const uint __VHASH__ = 3319968923U;
		//fields
		public System.UInt16 map_template_id;//占领地图战场ID
		public System.UInt16 faction;//占领玩家的势力
		public	CityOwnershipInfo()
		{
		}
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"map_template_id",(System.Byte)12,"faction"};
		public override uint versionHash()
		{
			return CityOwnershipInfo.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CityOwnershipInfo.__META__;
		}
	}

} // namespace City
namespace CombatDataDef
{
/// <summary>
/// The combat codes run without gaps from 1 to 26, with INVALID at 0. An array sized by MAX
/// therefore has one slot for each code from 0 through 26.
/// </summary>
public class CombatType
{
	public const int INVALID = 0;
	public const int NPC = 1;
	public const int ITEM = 2;
	public const int PET = 3;
	public const int IDENTIFY = 4;
	public const int FACTION = 5;
	public const int REINCARNATE = 6;//转生战力ID
	public const int WING_BASE = 7;//挂饰基础战力ID
	public const int WING_STONE = 8;//挂饰子弹战力占
	public const int WING_SOUL = 9;//挂饰守护之魂战力
	public const int WING_GHOST = 10;//挂饰英魂战斗类型ID
	public const int PULSE = 11;
	public const int FATE = 12;
	public const int IMPROVE = 13;
	public const int SPECIAL_JOB_SKILL = 14;//特殊战力ID，与技能的损耗值关联
	public const int TITLE = 15;
	public const int SEAL = 16; //战印系统
	public const int RIDE_STRENGTHEN = 17 ; //神兵强化系统
	public const int RIDE_STAR = 18 ; //神兵升星系统
	public const int RIDE_IMPROVE = 19 ; //神兵斩魂系统
	public const int GOD_WEAPON_STAR = 20 ; //天盘升星系统
	public const int GOD_WEAPON_SPELL = 21 ; //天盘铭文系统
	public const int EQUIP_STRENGTHEN = 22 ;//装备强化系统
	public const int PET_SOUL = 23;//宠物附魂
	public const int RAISE_RING_QUALITY = 24;
	public const int RAISE_RING_LEVEL = 25;
	public const int RAISE_RING_STAR = 26;
	/// <summary>
	/// MAX is one past the last real code. A new code takes this value and MAX moves up by one.
	/// </summary>
	public const int MAX = 27;
}

	//
	// struct CombatTemplateData
	//
public class CombatTemplateData : Struct
{
		public const uint __VHASH__ = 989131434U;
		//fields
		public System.Int16 CombatType;//CombatType
		public System.Int32 CombatID;//CombatID
		public System.Int16 Level;//Level
		public System.Int32 STR;//STR
		public System.Int32 AGI;//AGI
		public System.Int32 VIT;//VIT
		public System.Int32 SPI;//SPI
		public System.Int32 INT;//INT
		public System.Int32 MAG;//MAG
		public System.Int32 HP_Max;//HP_Max
		public System.Int32 HP_Regen;//HP_Regen
		public System.Int32 MP_Max;//MP_Max
		public System.Int32 MP_Regen;//MP_Regen
		public System.Int32 Power_Max;//Power_Max
		public System.Int32 Power_Regen;//Power_Regen
		/// <summary>
		/// The only Single field in this record, tagged 21 in the metadata. The other stat fields
		/// are Int32 or Int16.
		/// </summary>
		public System.Single Power_RegenInterval;//Power_RegenInterval
		public System.Int32 MeleeAttack;//MeleeAttack
		public System.Int32 MagicAttack;//MagicAttack
		public System.Int32 MagicCure;//MagicCure
		public System.Int32 MagicCureReduce_Rate;//MagicCureReduce_Rate
		public System.Int32 Melee_Armor;//Melee_Armor
		public System.Int32 Magic_Armor;//Magic_Armor
		public System.Int32 MeleeAttack_Hit_Value;//MeleeAttack_Hit_Value
		public System.Int32 MagicAttack_Hit_Value;//MagicAttack_Hit_Value
		public System.Int32 Dodge_Value;//Dodge_Value
		public System.Int32 Melee_Critical_Value;//Melee_Critical_Value
		public System.Int32 Magic_Critical_Value;//Magic_Critical_Value
		public System.Int32 CriticalReduce_Value;//CriticalReduce_Value
		public System.Int32 CriticalDamage_Value;//CriticalDamage_Value
		public System.Int32 CriticalDamageReduce_Value;//CriticalDamageReduce_Value
		public System.Int32 Challenge_Value;//Challenge_Value
		public System.Int32 EF_Max;//EF_Max
		public System.Int32 EF_Regen;//EF_Regen
		public System.Int32 Move_Speed;//Move_Speed
		public System.Int32 Chase_Speed;//Chase_Speed
		public System.Int32 Attack_Frequency;//Attack_Frequency
		public System.Int32 Exp;//Exp
		public System.Int32 PublicSpellExp;//PublicSpellExp
		public	CombatTemplateData()
		{
		}
		/// <summary>
		/// The pairs follow the declared field order exactly. 11 sits with the two Int16 fields, 21
		/// with Power_RegenInterval and 13 with every Int32 stat, so a new stat needs its pair at
		/// the same position.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)11,"CombatType",(System.Byte)13,"CombatID",(System.Byte)11,"Level",(System.Byte)13,"STR",(System.Byte)13,"AGI",(System.Byte)13,"VIT",(System.Byte)13,"SPI",(System.Byte)13,"INT",(System.Byte)13,"MAG",(System.Byte)13,"HP_Max",(System.Byte)13,"HP_Regen",(System.Byte)13,"MP_Max",(System.Byte)13,"MP_Regen",(System.Byte)13,"Power_Max",(System.Byte)13,"Power_Regen",(System.Byte)21,"Power_RegenInterval",(System.Byte)13,"MeleeAttack",(System.Byte)13,"MagicAttack",(System.Byte)13,"MagicCure",(System.Byte)13,"MagicCureReduce_Rate",(System.Byte)13,"Melee_Armor",(System.Byte)13,"Magic_Armor",(System.Byte)13,"MeleeAttack_Hit_Value",(System.Byte)13,"MagicAttack_Hit_Value",(System.Byte)13,"Dodge_Value",(System.Byte)13,"Melee_Critical_Value",(System.Byte)13,"Magic_Critical_Value",(System.Byte)13,"CriticalReduce_Value",(System.Byte)13,"CriticalDamage_Value",(System.Byte)13,"CriticalDamageReduce_Value",(System.Byte)13,"Challenge_Value",(System.Byte)13,"EF_Max",(System.Byte)13,"EF_Regen",(System.Byte)13,"Move_Speed",(System.Byte)13,"Chase_Speed",(System.Byte)13,"Attack_Frequency",(System.Byte)13,"Exp",(System.Byte)13,"PublicSpellExp"};
		public override uint versionHash()
		{
			return CombatTemplateData.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CombatTemplateData.__META__;
		}
	}

} // namespace CombatDataDef
namespace ContainerDef
{
/// <summary>
/// Holds namespace-wide limits in a class named _. Several namespaces declare a class with this
/// name, so a reference must be qualified by its namespace, as in
/// ContainerDef._.ITEM_CONTAINER_MAX_BAG_COUNT.
/// </summary>
public class @_
{
	public const uint ITEM_CONTAINER_MAX_EQUIP_COUNT = 12;
	/// <summary>
	/// The bag and role repository maximums are both 150. The group repository allows 200.
	/// </summary>
	public const uint ITEM_CONTAINER_MAX_BAG_COUNT = 150;
	public const uint ITEM_CONTAINER_MAX_ROLE_REPOSITORY_COUNT = 150;
	public const uint ITEM_CONTAINER_MAX_GROUP_REPOSITORY_COUNT = 200;
	public const uint ITEM_CONTAINER_MAX_PICKUP_COUNT = 15;
}

/// <summary>
/// Container codes cover both the skill containers and the item containers.
/// </summary>
public class ContainerType
{
	public const int INVALID = 0;				/// 无效类型
	public const int MAGIC_SELF_JOB = 1;				/// 本职业技能容器类型
	public const int MAGIC_PUBLIC = 2;				/// 通用技能容器类型
	public const int MAGIC_SUPER = 3; 				/// 超武技能容器类型
	public const int MAGIC_OTHER_JOB = 4;				/// 他职业技能容器类型
	/// <summary>
	/// MAGIC_COUNT and BAG share the value 5. A value of 5 cannot be told apart by this test alone,
	/// and a switch cannot list both as case labels because C# rejects duplicate case values.
	/// </summary>
	public const int MAGIC_COUNT = 5;				/// 技能容器数量
	/// <summary>
	/// The item containers continue from 5 up to PICKUP at 11. The codes from 12 up follow them
	/// without a gap.
	/// </summary>
	public const int BAG = 5;				/// 背包物品容器类型
	public const int REPOSITORY = 6;				/// 角色仓库物品容器类型
	public const int PET_CARRY = 7;				/// 宠物携带物品容器类型
	public const int PET_WAREHOUSE = 8;				/// 宠物仓库物品容器类型
	public const int GROUP_REPOSITORY = 9;				/// 帮派仓库物品容器类型
	public const int EQUIP = 10;				/// 装备物品容器类型
	public const int PICKUP = 11;					/// 拾取物品容器类型
	public const int MAGIC_CRAFT = 12;
	public const int AUX_SKILL = 13; 				/// 辅助技能ID
	public const int FATE_EQUIP = 14; 				/// 角色装备容器类型
	public const int FATE_BAG = 15; 				/// 角色背包容器类型
	public const int PET_SKILL = 16; 				/// 宠物技能容器类型
}

	//
	// struct ContainerTemplate
	//
public class ContainerTemplate : Struct
{
		public const uint __VHASH__ = 1405266398U;
		//fields
		public System.UInt16 ContainerType;//ContainerType
		public System.UInt16 ContainerCount;//ContainerCount
		public	ContainerTemplate()
		{
		}
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"ContainerType",(System.Byte)12,"ContainerCount"};
		public override uint versionHash()
		{
			return ContainerTemplate.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return ContainerTemplate.__META__;
		}
	}

	//
	// struct ContainerExtend
	//
public class ContainerExtend : Struct
{
		public const uint __VHASH__ = 3670538375U;
		//fields
		public System.UInt16 ContainerType;//ContainerType
		/// <summary>
		/// ContainerSlotNumber, ExtendReqLevel and ContainerExtendCount are all UInt16.
		/// </summary>
		public System.UInt16 ContainerSlotNumber;//当前格子数
		public System.UInt16 ExtendReqLevel;//ExtendReqLevel
		public System.UInt16 ContainerExtendCount;//ContainerExtendCount
		/// <summary>
		/// There are two consume slots, each a UInt16 type paired with an Int32 count. The counts
		/// are signed, so a negative count fits the type.
		/// </summary>
		public System.UInt16 ExtendConsumeType1;//ExtendConsumeType1
		public System.Int32 ExtendConsumeCount1;//ExtendConsumeCount1
		public System.UInt16 ExtendConsumeType2;//ExtendConsumeType2
		public System.Int32 ExtendConsumeCount2;//ExtendConsumeCount2
		public	ContainerExtend()
		{
		}
		/// <summary>
		/// The tags alternate 12 for the UInt16 types and 13 for the Int32 counts, in field order.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"ContainerType",(System.Byte)12,"ContainerSlotNumber",(System.Byte)12,"ExtendReqLevel",(System.Byte)12,"ContainerExtendCount",(System.Byte)12,"ExtendConsumeType1",(System.Byte)13,"ExtendConsumeCount1",(System.Byte)12,"ExtendConsumeType2",(System.Byte)13,"ExtendConsumeCount2"};
		public override uint versionHash()
		{
			return ContainerExtend.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return ContainerExtend.__META__;
		}
	}

} // namespace ContainerDef
namespace CraftCollectDef
{
	//
	// struct CraftCollectTemplate
	//
public class CraftCollectTemplate : Struct
{
		/// <summary>
		/// Version constant for CraftCollectTemplate.
		/// </summary>
		public const uint __VHASH__ = 2780654635U;
		//fields
		public System.UInt16 NPCID;//节点采集物ID
		public System.UInt16 ReqSkill;//ReqSkill
		/// <summary>
		/// Vim and vigour costs are signed Int32 here, whereas CraftManufactureTemplata stores
		/// ReqVim and ReqVigour as Int16.
		/// </summary>
		public System.Int32 ConsumeVim;//ConsumeVim
		public System.Int32 ConsumeVigour;//ConsumeVigour
		public System.Int32 GainSpellExp;//GainSpellExp
		public System.UInt32 LootID;//LootID
		public	CraftCollectTemplate()
		{
		}
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"NPCID",(System.Byte)12,"ReqSkill",(System.Byte)13,"ConsumeVim",(System.Byte)13,"ConsumeVigour",(System.Byte)13,"GainSpellExp",(System.Byte)14,"LootID"};
		public override uint versionHash()
		{
			return CraftCollectTemplate.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CraftCollectTemplate.__META__;
		}
	}

} // namespace CraftCollectDef
namespace CraftManufactureDef
{
	//
	// struct CraftManufactureTemplata
	//
public class CraftManufactureTemplata : Struct
{
		/// <summary>
		/// Version constant for CraftManufactureTemplata.
		/// </summary>
		public const uint __VHASH__ = 2159660038U;
		//fields
		public System.UInt16 CraftSkillID;//CraftSkillID
		/// <summary>
		/// The four item and count pairs put a UInt32 ID beside an Int16 count, so one slot can
		/// hold at most 32767 items.
		/// </summary>
		public System.UInt32 ReqItemID1;//ReqItemID1
		public System.Int16 ReqItemCount1;//ReqItemCount1
		public System.UInt32 ReqItemID2;//ReqItemID2
		public System.Int16 ReqItemCount2;//ReqItemCount2
		public System.UInt32 ReqItemID3;//ReqItemID3
		public System.Int16 ReqItemCount3;//ReqItemCount3
		public System.UInt32 ReqItemID4;//ReqItemID4
		public System.Int16 ReqItemCount4;//ReqItemCount4
		/// <summary>
		/// ReqMoney and ReqSMoney are separate Int32 costs.
		/// </summary>
		public System.Int32 ReqMoney;//ReqMoney
		public System.Int32 ReqSMoney;//ReqSMoney
		public System.Int16 ReqVim;//ReqVim
		public System.Int16 ReqVigour;//ReqVigour
		public System.UInt32 LootID;//LootID
		public System.Int32 BranchExp;//生活技能经验值
		public	CraftManufactureTemplata()
		{
		}
		/// <summary>
		/// Tag 11 marks each Int16 count and tag 14 each UInt32 ID, interleaved in the same order
		/// as the fields.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"CraftSkillID",(System.Byte)14,"ReqItemID1",(System.Byte)11,"ReqItemCount1",(System.Byte)14,"ReqItemID2",(System.Byte)11,"ReqItemCount2",(System.Byte)14,"ReqItemID3",(System.Byte)11,"ReqItemCount3",(System.Byte)14,"ReqItemID4",(System.Byte)11,"ReqItemCount4",(System.Byte)13,"ReqMoney",(System.Byte)13,"ReqSMoney",(System.Byte)11,"ReqVim",(System.Byte)11,"ReqVigour",(System.Byte)14,"LootID",(System.Byte)13,"BranchExp"};
		public override uint versionHash()
		{
			return CraftManufactureTemplata.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CraftManufactureTemplata.__META__;
		}
	}

} // namespace CraftManufactureDef
namespace CraftPlantDef
{
public class @_
{
	public const int CRAFTPLANT_STAGE_COUNT = 3;
}

/// <summary>
/// These crop operation codes run INSERT=1, REMOVE=2, UPDATE=3. In DataOp the same operations are
/// INSERT=2, DELETE=3, UPDATE=4, so a value from one table must not be read against the other.
/// </summary>
public class DPCropOpType
{
	public const int INVALID = 0;
	public const int INSERT = 1;
	public const int REMOVE = 2;
	public const int UPDATE = 3;
}

	//
	// struct CraftPlantTemplate
	//
public class CraftPlantTemplate : Struct
{
		public const uint __VHASH__ = 1089557524U;
		//fields
		public System.UInt32 ItemID;
		/// <summary>
		/// By the field comments, a plant with GrowTime 3600 seconds and a rot time of 1800 seconds
		/// has DestroyTime 5400.
		/// </summary>
		public System.UInt32 GrowTime;//成熟时间(秒)
		public System.UInt32 DestroyTime;//种植物的自动消失时间(=GrowTime+腐烂时间)
		/// <summary>
		/// AreaCoverage and CallNpcID are UInt16, while ItemID, GrowTime and DestroyTime are
		/// UInt32.
		/// </summary>
		public System.UInt16 AreaCoverage;
		public System.UInt16 ReqSkill;//ReqSkill
		public System.UInt16 CallNpcID;//CallNpcID;
		public System.Int32 GainSpellExp;//GainSpellExp
		public System.Int32 GainMoney;//GainMoney
		public System.Int32 ConsumeVim;//ConsumeVim
		public System.Int32 ConsumeVigour;//ConsumeVigour
		/// <summary>
		/// CollectCountMin and CollectCountMax bound a range of collection counts, both UInt16.
		/// </summary>
		public System.UInt16 CollectCountMin;//可采集次数下限
		public System.UInt16 CollectCountMax;//可采集次数上限
		/// <summary>
		/// The four stage paths are strings that start as null.
		/// </summary>
		public System.String Stage1;//种植物第1阶段的模型资源路径
		public System.String Stage2;//种植物第2阶段的模型资源路径
		public System.String Stage3;//种植物第3阶段的模型资源路径
		public System.String Stage4;//种植物第4阶段的模型资源路径
		public	CraftPlantTemplate()
		{
		}
		/// <summary>
		/// Sixteen pairs in field order. 31 tags each of the four stage path strings.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)14,"ItemID",(System.Byte)14,"GrowTime",(System.Byte)14,"DestroyTime",(System.Byte)12,"AreaCoverage",(System.Byte)12,"ReqSkill",(System.Byte)12,"CallNpcID",(System.Byte)13,"GainSpellExp",(System.Byte)13,"GainMoney",(System.Byte)13,"ConsumeVim",(System.Byte)13,"ConsumeVigour",(System.Byte)12,"CollectCountMin",(System.Byte)12,"CollectCountMax",(System.Byte)31,"Stage1",(System.Byte)31,"Stage2",(System.Byte)31,"Stage3",(System.Byte)31,"Stage4"};
		public override uint versionHash()
		{
			return CraftPlantTemplate.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CraftPlantTemplate.__META__;
		}
	}

	//
	// struct ProtoCropData
	//
public class ProtoCropData : Struct
{
		public const uint __VHASH__ = 3099834596U;
		//fields
		public System.UInt32 id; // 作物tmpId
		public System.UInt16 plant_item_id; // 种植物品ID
		/// <summary>
		/// pos is a nested Vector2D reference. A new ProtoCropData has it null until a Vector2D is
		/// assigned.
		/// </summary>
		public TELNERIO.Common.Define.Vector2D pos; // 作物位置坐标
		public System.Single dir; // 作物朝向弧度值
		public System.UInt32 plant_time; // 种植时间
		/// <summary>
		/// UInt16, so the count of remaining collections can range from 0 to 65535.
		/// </summary>
		public System.UInt16 remain_collect_count; // 剩余可采集次数
		public	ProtoCropData()
		{
		}
		/// <summary>
		/// The nested field takes three slots: tag 102, its name, then typeof(Vector2D). The array
		/// is therefore not uniform pairs, and a reader must skip the extra Type after each 102.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)14,"id",(System.Byte)12,"plant_item_id",(System.Byte)102,"pos",typeof(TELNERIO.Common.Define.Vector2D),(System.Byte)21,"dir",(System.Byte)14,"plant_time",(System.Byte)12,"remain_collect_count"};
		public override uint versionHash()
		{
			return ProtoCropData.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return ProtoCropData.__META__;
		}
	}

} // namespace CraftPlantDef
namespace CraftProductDef
{
/// <summary>
/// Product codes are not contiguous: 1, 7 to 10 and 30 are unused. A table indexed directly by code
/// needs room up to MORE and will have empty slots.
/// </summary>
public class ProductType
{
	public const int INVALID = 0;
	public const int STRENGTHEN = 2;
	public const int IDENTIFY = 3;
	public const int MOUNT = 4;
	public const int ATTACH_STAR = 5;
	public const int PICK_GEM = 6;
	public const int GEM_COMPOSE = 11;
	public const int ADVANCE_GEM_COMPOSE = 12;
	public const int REFORM = 13;
	public const int WING_STRENGTHEN = 14;
	public const int WING_LEVEL_UP = 15;
	public const int STONE_STRENGTHEN_1 = 16;
	public const int STONE_STRENGTHEN_2 = 17;
	public const int STONE_STRENGTHEN_3 = 18;
	public const int STONE_STRENGTHEN_4 = 19;
	public const int STONE_STRENGTHEN_5 = 20;
	public const int STONE_STRENGTHEN_6 = 21;
	public const int WING_ADD_SOUL = 22;
	public const int WING_ADD_GHOST = 23;
	public const int ITEM_COMPOSE_MATERIAL = 24;
	public const int ITEM_COMPOSE_MARTIALART = 25;
	public const int ITEM_ORANGE_REMAKE = 26;
	public const int OTHER_COMPOSE = 27;
	public const int KILL_DRAGON = 28;
	public const int OVER_SKY = 29;
	public const int PET_REINCARNATE = 31; //宠物转生
	public const int PET_STAR = 32; //宠物升星
	public const int PET_SOUL_1 = 33; //宠物附魂1
	public const int PET_SOUL_2 = 34; //宠物附魂2
	public const int PET_SOUL_3 = 35; //宠物附魂3
	public const int PET_SOUL_4 = 36; //宠物附魂4
	public const int PET_SOUL_5 = 37; //宠物附魂5
	public const int RAISE_RING_QUALITY = 38; //戒指斩魂
	public const int RAISE_RING_LEVEL = 39; //戒指升级
	public const int RAISE_RING_STAR = 40; //戒指升星
	/// <summary>
	/// MORE is one above the highest code, RAISE_RING_STAR at 40.
	/// </summary>
	public const int MORE = 41;
}

	//
	// struct CraftProductTemplata
	//
public class CraftProductTemplata : Struct
{
		public const uint __VHASH__ = 24974535U;
		/// <summary>
		/// Inside CraftProductTemplata the field name ProductType hides the constants class. Code
		/// in this class must therefore write CraftProductDef.ProductType to reach the codes.
		/// </summary>
		public System.UInt16 ProductType;
		public System.UInt16 CraftSkillID;
		public System.UInt16 ID;
		public System.UInt16 ReqLevel;
		public System.UInt16 ReqItemLevel;
		public System.UInt16 ReqStarLevel;
		/// <summary>
		/// Item IDs here are UInt16. IDs above 65535 fit the UInt32 slots of
		/// CraftManufactureTemplata but not these.
		/// </summary>
		public System.UInt16 ReqItemID1;
		public System.UInt16 ReqItemCount1;
		public System.UInt16 ReqItemID2;
		public System.UInt16 ReqItemCount2;
		public System.UInt16 ReqItemID3;
		public System.UInt16 ReqItemCount3;
		public System.Int32 ReqMoney;
		public System.Int32 ReqSMoney;
		/// <summary>
		/// ResultID and LootID are UInt32, unlike the UInt16 input item IDs.
		/// </summary>
		public System.UInt32 ResultID;
		public System.UInt16 SuccessRate;
		public System.Int16 ReqVim;
		public System.Int16 ReqVigour;
		public System.UInt32 LootID;
		public System.Int32 BranchExp;
		public System.UInt16 ExtraRate;
		public	CraftProductTemplata()
		{
		}
		/// <summary>
		/// Tag 12 marks every UInt16 field, 13 marks ReqMoney, ReqSMoney and BranchExp, 14 marks
		/// the two UInt32 IDs, and 11 marks ReqVim and ReqVigour.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"ProductType",(System.Byte)12,"CraftSkillID",(System.Byte)12,"ID",(System.Byte)12,"ReqLevel",(System.Byte)12,"ReqItemLevel",(System.Byte)12,"ReqStarLevel",(System.Byte)12,"ReqItemID1",(System.Byte)12,"ReqItemCount1",(System.Byte)12,"ReqItemID2",(System.Byte)12,"ReqItemCount2",(System.Byte)12,"ReqItemID3",(System.Byte)12,"ReqItemCount3",(System.Byte)13,"ReqMoney",(System.Byte)13,"ReqSMoney",(System.Byte)14,"ResultID",(System.Byte)12,"SuccessRate",(System.Byte)11,"ReqVim",(System.Byte)11,"ReqVigour",(System.Byte)14,"LootID",(System.Byte)13,"BranchExp",(System.Byte)12,"ExtraRate"};
		public override uint versionHash()
		{
			return CraftProductTemplata.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return CraftProductTemplata.__META__;
		}
	}

} // namespace CraftProductDef
namespace CurrencyExchangeDef
{
public class @_
{
	/// <summary>
	/// By its comment, one board lot is 10 units, so 3 lots stand for 30 units.
	/// </summary>
	public const short BOARD_LOT_RATIO = 10;			/// 每手=10个
	public const short ENTRUST_RECORD_LIST_NUM = 5;			/// 账面数量列表关注的条数
	/// <summary>
	/// Shares the value 5 with ENTRUST_RECORD_LIST_NUM but is a separate constant.
	/// </summary>
	public const short ENTRUST_RECORD_LIST_REFRESH_INTERVAL = 5;
	public const short ENTRUST_RECORD_PERSONAL_MAX = 10;			/// 每个person最多的委托条数
}

public class EntrustOptType
{
	public const int INVALID = 0;				/// 无效
	public const int ENTRUST_BUY = 1;				/// 买入
	public const int ENTRUST_SELL = 2;				/// 卖出
	/// <summary>
	/// MAX is one past ENTRUST_SELL, so the valid order kinds are 1 and 2.
	/// </summary>
	public const int MAX = 3;				/// 最大值
}

public class EntrustOptResult
{
	/// <summary>
	/// SUCCESS is 0 here. In ExamResult, 0 means INVALID and success is 1, so a zero result reads
	/// differently in the two tables.
	/// </summary>
	public const int SUCCESS = 0;				/// 结果-成功
	public const int FAIL_NOT_ENOUGH_SMONEY = 1;				/// 结果-元宝不足
	public const int FAIL_NOT_ENOUGH_MONEY = 2;				/// 结果-金币不足
	public const int FAIL_MAX_PERSONAL_RECORD = 3;				/// 每人委托最大条数
	public const int FAIL_NOT_RECORD = 4;				/// 没有找到委托记录
	public const int FAIL_IS_TRADING = 5;				/// 正在交易中
}

public class PersonalEntrustRecordOptType
{
	public const int INVALID = 0;				/// 无效
	public const int ADD = 1;				/// 增加
	public const int MOD = 2;				/// 更改
	/// <summary>
	/// Three removal codes separate a deal, a cancel and an expiry, so a listener can tell why a
	/// record left the list.
	/// </summary>
	public const int REMOVE_DEAL = 3;				/// 删除(成交)
	public const int REMOVE_CANCEL = 4;				/// 删除(取消)
	public const int REMOVE_EXPIRE = 5;				/// 删除(过期)
}

	//
	// struct EntrustRecordForView
	//
public class EntrustRecordForView : Struct
{
		public const uint __VHASH__ = 1513806665U;
		//fields
		public System.Int32 price;//价格
		public System.Int32 summary_board_lot;//账面总手数
		public	EntrustRecordForView()
		{
		}
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)13,"price",(System.Byte)13,"summary_board_lot"};
		public override uint versionHash()
		{
			return EntrustRecordForView.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return EntrustRecordForView.__META__;
		}
	}

	//
	// struct EntrustRecordProfile
	//
public class EntrustRecordProfile : Struct
{
		public const uint __VHASH__ = 920695979U;
		//fields
		public System.UInt64 entrust_record_id;//委托ID
		public System.UInt16 entrust_opt_type;//委托类型
		/// <summary>
		/// The price is per lot, so an order at price 50 for 3 lots totals 150. With
		/// total_board_lot 5 and deal_board_lot 2, three lots are still open.
		/// </summary>
		public System.Int32 price;//价格（每手）
		public System.Int32 total_board_lot;//总手数
		public System.Int32 deal_board_lot;//已经成交的手数
		public	EntrustRecordProfile()
		{
		}
		/// <summary>
		/// UInt64 record ID tagged 16, UInt16 order type tagged 12, and three Int32 amounts tagged
		/// 13.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)16,"entrust_record_id",(System.Byte)12,"entrust_opt_type",(System.Byte)13,"price",(System.Byte)13,"total_board_lot",(System.Byte)13,"deal_board_lot"};
		public override uint versionHash()
		{
			return EntrustRecordProfile.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return EntrustRecordProfile.__META__;
		}
	}

} // namespace CurrencyExchangeDef
namespace CurrencyExchangeServerDef
{
public class @_
{
	/// <summary>
	/// 86400 is 24 × 60 × 60, the number of seconds in 24 hours.
	/// </summary>
	public const uint ENTRUST_RECORD_AUTO_CANCEL_INTERVAL = 86400;			/// 委托未成功时，24小时自动撤消
}

	//
	// struct EntrustRecordDBR
	//
public class EntrustRecordDBR : Struct
{
		public const uint __VHASH__ = 2146040592U;
		//fields
		public System.UInt64 EntrustRecordID;//委托ID
		/// <summary>
		/// The record ID and the entruster ID are both UInt64.
		/// </summary>
		public System.UInt64 EntrusterID;//委托人ID
		public System.UInt16 EntrustOptType;//委托类型
		public System.Int32 Price;//价格（每手）
		public System.Int32 TotalBoardLot;//总手数
		public System.Int32 DealBoardLot;//已经成交的手数
		/// <summary>
		/// The time is a UInt32, tagged 14 in the metadata.
		/// </summary>
		public System.UInt32 EntrustTime;//委托时间
		public	EntrustRecordDBR()
		{
		}
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)16,"EntrustRecordID",(System.Byte)16,"EntrusterID",(System.Byte)12,"EntrustOptType",(System.Byte)13,"Price",(System.Byte)13,"TotalBoardLot",(System.Byte)13,"DealBoardLot",(System.Byte)14,"EntrustTime"};
		public override uint versionHash()
		{
			return EntrustRecordDBR.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return EntrustRecordDBR.__META__;
		}
	}

	//
	// struct EntrustRecordBaseDBR
	//
public class EntrustRecordBaseDBR : Struct
{
		public const uint __VHASH__ = 3296495391U;
		//fields
		public System.Int32 LastDealPrice;//最后成交价
		public	EntrustRecordBaseDBR()
		{
		}
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)13,"LastDealPrice"};
		public override uint versionHash()
		{
			return EntrustRecordBaseDBR.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return EntrustRecordBaseDBR.__META__;
		}
	}

} // namespace CurrencyExchangeServerDef
namespace DailyGoalDef
{
/// <summary>
/// The target codes run from 1 to 28 with INVALID at 0.
/// </summary>
public class DailyGoalTargetType
{
	public const int INVALID = 0;
	public const int HEI_FENG = 1; //黑风洞
	public const int YING_DIAN = 2; //赢点数
	public const int EVIL = 3; //妖人来袭
	public const int BLOOD = 4; //血战沙城
	public const int PK_KING = 5; //PK王者
	public const int FACTION_FIGHT = 6; //势力战
	public const int DRAMA = 7; //剧情副本
	public const int TEAM_INST = 8; //组队副本
	public const int YAO_WANG = 9; //妖王魔沙
	public const int TRAVEL = 10; //师徒秘境
	public const int TREASURE = 11; //仙府探宝
	public const int DAILY_QUEST = 12; //日常任务
	public const int FACTION_QUEST = 13; //势力任务
	public const int LADDER = 14; //武林天梯
	public const int FATE = 15; //气运功法
	public const int MG_PRAY = 16; //神威魔域
	public const int BUY_MALL = 17; //限时购买
	public const int HIGH_TREASURE = 18; //高级仙府
	public const int HIGH_TRAVEL = 19; //高级探宝
	public const int HIGH_PRAY = 20; //高级魔域
	public const int SIGN_IN = 21; //高级签到
	public const int QUEST_JOB = 22; //浪子行侠
	public const int AUX_BOT = 23; //辅助机器人
	public const int ENTER_MATERIAL_GAMELEVEL_1 = 24; //满江红副本
	public const int ENTER_MATERIAL_GAMELEVEL_2 = 25; //屠龙副本
	public const int ENTER_MATERIAL_GAMELEVEL_3 = 26; //虎啸副本
	public const int ENTER_MATERIAL_GAMELEVEL_4 = 27; //等我ARG啊副本
	public const int ENTER_MATERIAL_GAMELEVEL_5 = 28; //黄金神殿副本
	/// <summary>
	/// SIZE is one past the last target, 28, so an array sized by SIZE covers codes 0 to 28. DB_MAX
	/// is one higher again, at 30.
	/// </summary>
	public const int SIZE = 29;
	public const int DB_MAX = 30;
}

	//
	// struct TargetData
	//
public class TargetData : Struct
{
		public const uint __VHASH__ = 208594806U;
		//fields
		public System.UInt16 target_type;//目标类型
		/// <summary>
		/// cur_count is UInt16, so it cannot go past 65535.
		/// </summary>
		public System.UInt16 cur_count;//目标次数
		public	TargetData()
		{
		}
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"target_type",(System.Byte)12,"cur_count"};
		public override uint versionHash()
		{
			return TargetData.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return TargetData.__META__;
		}
	}

	//
	// struct DailyGoalTemplate
	//
public class DailyGoalTemplate : Struct
{
		public const uint __VHASH__ = 3378703199U;
		//fields
		public System.UInt16 TargetID;//TargetID
		public System.String TargetName;//TargetName
		public System.UInt16 TargetLevel;//TargetLevel
		public System.UInt16 TargetType;//TargetType
		/// <summary>
		/// TargetCount is UInt16, the same width as TargetData.cur_count.
		/// </summary>
		public System.UInt16 TargetCount;//TargetCount
		public System.UInt16 Liveness;//Liveness
		public System.UInt16 Window;//Window
		/// <summary>
		/// TargetName and Name are separate strings, both null on a new instance.
		/// </summary>
		public System.String Name;//Name
		public System.UInt16 Display;//Display
		public	DailyGoalTemplate()
		{
		}
		/// <summary>
		/// Nine pairs in field order, with 31 on the two strings and 12 on the UInt16 fields.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"TargetID",(System.Byte)31,"TargetName",(System.Byte)12,"TargetLevel",(System.Byte)12,"TargetType",(System.Byte)12,"TargetCount",(System.Byte)12,"Liveness",(System.Byte)12,"Window",(System.Byte)31,"Name",(System.Byte)12,"Display"};
		public override uint versionHash()
		{
			return DailyGoalTemplate.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return DailyGoalTemplate.__META__;
		}
	}

} // namespace DailyGoalDef
namespace Define
{
public class @_
{
	/// <summary>
	/// New records start with zero in every numeric field, so any ID left unset equals INVALID_ID.
	/// </summary>
	public const uint INVALID_ID = 0;//无效ID.
	/// <summary>
	/// These equal int.MaxValue and short.MaxValue.
	/// </summary>
	public const int MAX_VALID_I32 = 2147483647;
	public const short MAX_VALID_I16 = 32767;
	public const uint MAX_ROLE_COUNT = 6;
	/// <summary>
	/// At 3 bytes per character, an 8-character limit budgets 24 bytes.
	/// </summary>
	public const ushort UTF8_SIZE = 3; // ASCII=1, GBK=2, UTF8=3;
}

public class MoveOp
{
	/// <summary>
	/// STOP is 0, the value a numeric field holds before it is assigned.
	/// </summary>
	public const int STOP = 0;
	public const int MOVE = 1;
	public const int MOVE_TO = 2;
}

/// <summary>
/// OP_NONE is 0, so an unset operation field reads as no operation.
/// </summary>
public class DataOp
{
	public const int OP_NONE = 0;
	public const int OP_INIT = 1;
	public const int OP_INSERT = 2;
	public const int OP_DELETE = 3;
	public const int OP_UPDATE = 4;
}

public class BGroupType
{
	/// <summary>
	/// The channel codes run from 0 to 6 with UNKNOWN at 0.
	/// </summary>
	public const int UNKNOWN = 0;
	public const int SYSTEM = 1;
	public const int WORLD = 2;
	public const int SCENE = 3;
	public const int TEAM = 4;
	public const int NEARBY = 5;
	public const int WHISPER = 6;
}

	//
	// struct Vector2D
	//
public class Vector2D : Struct
{
		public const uint __VHASH__ = 175437098U;
		//fields
		public System.Single x;
		public System.Single y;
		public	Vector2D()
		{
		}
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)21,"x",(System.Byte)21,"y"};
		public override uint versionHash()
		{
			return Vector2D.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return Vector2D.__META__;
		}
	}

	//
	// struct Location
	//
public class Location : Struct
{
		public const uint __VHASH__ = 3833039445U;
		//fields
		public TELNERIO.Common.Define.Vector2D pos;
		public System.Single dir;
		public	Location()
		{
		}
		/// <summary>
		/// The nested pos entry has three slots, tag 102, then the name, then typeof(Vector2D). dir
		/// follows with tag 21.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)102,"pos",typeof(TELNERIO.Common.Define.Vector2D),(System.Byte)21,"dir"};
		public override uint versionHash()
		{
			return Location.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return Location.__META__;
		}
	}

	//
	// struct MoveData
	//
public class MoveData : Struct
{
		public const uint __VHASH__ = 2083200202U;
		//fields
		public System.UInt16 move_op;
		/// <summary>
		/// A new MoveData has location and target_pos both null. Filling it means creating a
		/// Location, then a Vector2D inside it, then a second Vector2D for the target.
		/// </summary>
		public TELNERIO.Common.Define.Location location;//当前位置描述
		public TELNERIO.Common.Define.Vector2D target_pos;//目标位置（MO_MOVE常为空）
		public	MoveData()
		{
		}
		/// <summary>
		/// Holds two nested entries, each followed by its Type, so the array has seven elements for
		/// three fields.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"move_op",(System.Byte)102,"location",typeof(TELNERIO.Common.Define.Location),(System.Byte)102,"target_pos",typeof(TELNERIO.Common.Define.Vector2D)};
		public override uint versionHash()
		{
			return MoveData.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return MoveData.__META__;
		}
	}

} // namespace Define
namespace DynamicRuleDef
{
public class RuleRangeType
{
	/// <summary>
	/// ALL_ROLE is 0, the value an unset numeric field holds.
	/// </summary>
	public const int ALL_ROLE = 0;
	public const int SOME_ROLE = 1;
	public const int FIXED_PLATFORM = 2;
}

	//
	// struct DynamicMailData
	//
public class DynamicMailData : Struct
{
		public const uint __VHASH__ = 1935266595U;
		public System.String title;
		public System.String content;
		/// <summary>
		/// money, sMoney and bindSmoney are three separate Int32 amounts.
		/// </summary>
		public System.Int32 money;
		public System.Int32 sMoney;
		public System.Int32 bindSmoney;
		public System.UInt16 pet_template_id;
		public System.UInt32 item_template_id; // 如使用的是宠物蛋ID，则同时填pet_template_id
		public System.UInt16 item_stack;
		public System.UInt16 item_bind_type; // 取值参考Common/Define/enum_def.h::ItemBindType
		/// <summary>
		/// A nested record that stays null on a new DynamicMailData until a DynamicGiftData
		/// instance is assigned.
		/// </summary>
		public TELNERIO.Common.ItemGiftDef.DynamicGiftData dynamic_gift_data;
		public	DynamicMailData()
		{
		}
		/// <summary>
		/// The last entry is the nested gift record, tag 102 followed by its Type.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)31,"title",(System.Byte)31,"content",(System.Byte)13,"money",(System.Byte)13,"sMoney",(System.Byte)13,"bindSmoney",(System.Byte)12,"pet_template_id",(System.Byte)14,"item_template_id",(System.Byte)12,"item_stack",(System.Byte)12,"item_bind_type",(System.Byte)102,"dynamic_gift_data",typeof(TELNERIO.Common.ItemGiftDef.DynamicGiftData)};
		public override uint versionHash()
		{
			return DynamicMailData.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return DynamicMailData.__META__;
		}
	}

	//
	// struct DynamicRuleData
	//
public class DynamicRuleData : Struct
{
		public const uint __VHASH__ = 1979984551U;
		public System.UInt32 dynamic_rule_id; // ID：自动产生
		/// <summary>
		/// UInt16, and zero on a new instance.
		/// </summary>
		public System.UInt16 rule_range_type;
		/// <summary>
		/// role_name and platform are strings, null until set.
		/// </summary>
		public System.String role_name;
		public System.String platform;
		/// <summary>
		/// Levels and create times each come as a min and max pair. Rule start and end times form a
		/// further pair, all UInt32 except the UInt16 levels.
		/// </summary>
		public System.UInt16 role_level_min;
		public System.UInt16 role_level_max;
		public System.UInt32 role_create_time_min;
		public System.UInt32 role_create_time_max;
		public System.UInt32 rule_start_time;
		public System.UInt32 rule_end_time;
		/// <summary>
		/// DynamicRuleData nests DynamicMailData, which in turn nests DynamicGiftData, so filling a
		/// rule fully takes three levels of new objects.
		/// </summary>
		public TELNERIO.Common.DynamicRuleDef.DynamicMailData dynamic_mail_data;
		public	DynamicRuleData()
		{
		}
		/// <summary>
		/// The record ends with the nested mail entry, tag 102 followed by typeof(DynamicMailData).
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)14,"dynamic_rule_id",(System.Byte)12,"rule_range_type",(System.Byte)31,"role_name",(System.Byte)31,"platform",(System.Byte)12,"role_level_min",(System.Byte)12,"role_level_max",(System.Byte)14,"role_create_time_min",(System.Byte)14,"role_create_time_max",(System.Byte)14,"rule_start_time",(System.Byte)14,"rule_end_time",(System.Byte)102,"dynamic_mail_data",typeof(TELNERIO.Common.DynamicRuleDef.DynamicMailData)};
		public override uint versionHash()
		{
			return DynamicRuleData.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return DynamicRuleData.__META__;
		}
	}

	//
	// struct RoleUsedDynamicRuleData
	//
public class RoleUsedDynamicRuleData : Struct
{
		public const uint __VHASH__ = 4089266051U;
		/// <summary>
		/// Pairs a UInt64 role ID with the UInt32 rule ID.
		/// </summary>
		public System.UInt64 role_id; // 玩家CharId
		public System.UInt32 dynamic_rule_id; // 触发过的动态规则id
		public	RoleUsedDynamicRuleData()
		{
		}
		/// <summary>
		/// Tag 16 for the UInt64 role and 14 for the UInt32 rule ID.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)16,"role_id",(System.Byte)14,"dynamic_rule_id"};
		public override uint versionHash()
		{
			return RoleUsedDynamicRuleData.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return RoleUsedDynamicRuleData.__META__;
		}
	}

} // namespace DynamicRuleDef
namespace ExamDef
{
public class ExamResult
{
	/// <summary>
	/// INVALID is 0 and SUCCESS is 1. The failure reasons follow from 2 to 4.
	/// </summary>
	public const int INVALID = 0;
	public const int SUCCESS = 1;
	public const int NOT_IN_ACTIVITY = 2;
	public const int ANSWER_COUNT_LIMIT = 3;
	public const int IN_CD = 4;
}

	//
	// struct ExamQuestionTemplate
	//
public class ExamQuestionTemplate : Struct
{
		public const uint __VHASH__ = 795484567U;
		//fields
		public System.UInt16 ExamQuestionID;//答题题库ID
		/// <summary>
		/// The question text and the four option strings are null on a new instance.
		/// </summary>
		public System.String ExamQuestion;//题目
		public System.String SelectA;//选项A
		public System.String SelectB;//选项B
		public System.String SelectC;//选项C
		public System.String SelectD;//选项D
		/// <summary>
		/// Answer is a UInt16 number, not a string.
		/// </summary>
		public System.UInt16 Answer;//正确答案
		public	ExamQuestionTemplate()
		{
		}
		/// <summary>
		/// Seven pairs, with 12 on the two UInt16 fields and 31 on the five strings, in field
		/// order.
		/// </summary>
		public static readonly System.Object[] __META__ = new System.Object[]{(System.Byte)12,"ExamQuestionID",(System.Byte)31,"ExamQuestion",(System.Byte)31,"SelectA",(System.Byte)31,"SelectB",(System.Byte)31,"SelectC",(System.Byte)31,"SelectD",(System.Byte)12,"Answer"};
		public override uint versionHash()
		{
			return ExamQuestionTemplate.__VHASH__;
		}
		public override System.Object[] metaData()
		{
			return ExamQuestionTemplate.__META__;
		}
	}

} // namespace ExamDef
} // namespace Common
} // namespace TELNERIO
