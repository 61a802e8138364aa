/*
 * Declares the ladder record types built on the Struct base: a full per-role stat entry, a smaller
 * display record, a battle report entry and a snapshot that maps a rank slot to a role. Each class
 * pairs its public fields with a static __META__ array and a __VHASH__ constant, and overrides
 * versionHash and metaData to return them. A field that is added, removed, retyped or moved
 * therefore also needs its entry in that class's __META__ changed so the array keeps matching the
 * declarations.
 */
using System;
using System.Collections.Generic;
using PKit;
using TELNERIO.Common.ItemDataDef;

namespace TELNERIO.Common.LadderInst
{
	/// <summary>
	/// Full ladder entry for one role: rank slot, identity, level, combat stats, skills, equipment
	/// display, wing level and fighting pets. LadderInstForClient and LadderSnapshot each carry
	/// only a few of these fields.
	/// </summary>
	public class LadderData : Struct
	{
		/// <summary>
		/// Returned unchanged by versionHash, and each class in this file has its own value.
		/// </summary>
		public const uint __VHASH__ = 2167833981U;

		public UInt16 array_idx;
		public UInt64 role_id;
		public String role_name;
		public UInt16 job;
		public Int32 combat_value;
		public UInt16 level;
		public Int32 hp_max;
		public Int32 hp_regen;
		public Int32 power_max;
		public Int32 power_regen;
		public Int32 melee_attack;
		public Int32 magic_attack;
		public Int32 magic_cure;
		public Int32 magic_cure_reduce_rate;
		public Int32 melee_armor;
		public Int32 magic_armor;
		public Int32 melee_attack_hit_value;
		public Int32 magic_attack_hit_value;
		public Int32 dodge_value;
		public Int32 melee_critical_value;
		public Int32 magic_critical_value;
		public Int32 critical_reduce_value;
		public Int32 critical_damage_value;
		public Int32 critical_damage_reduce_value;
		public Int32 challenge_value;
		public Int32 move_speed;
		public Int16 attack_frequency;//攻击频率
		/// <summary>
		/// In __META__ a list is written as a 111 tag, then the element's tag, then the name; here
		/// the element tag is 12, as for the other UInt16 fields.
		/// </summary>
		public List<UInt16> skill_ids;
		public EquipDisplayInfo equip_disp_info;
		public UInt16 wing_level;
		/// <summary>
		/// The elements are LadderPetData, so the __META__ entry is 111, 102, the name and
		/// typeof(LadderPetData), the same 102-plus-Type form used for the single equip_disp_info.
		/// </summary>
		public List<LadderPetData> fight_pet_data;

		/// <summary>
		/// One entry per field in declaration order: a byte tag, the field name, and a Type for
		/// nested structs. Tags follow the field type throughout this file, for example 12 on every
		/// UInt16, 13 on every Int32, 16 on UInt64 and 31 on String.
		/// </summary>
		public static readonly Object[] __META__ = { 
	 (byte)12, "array_idx", (byte)16, "role_id", (byte)31, "role_name", (byte)12, "job", (byte)13, "combat_value",
	 (byte)12, "level", (byte)13, "hp_max", (byte)13, "hp_regen", (byte)13, "power_max", (byte)13, "power_regen",
	 (byte)13, "melee_attack", (byte)13, "magic_attack", (byte)13, "magic_cure", (byte)13, "magic_cure_reduce_rate",
	 (byte)13, "melee_armor", (byte)13, "magic_armor", (byte)13, "melee_attack_hit_value", (byte)13, "magic_attack_hit_value",
	 (byte)13, "dodge_value", (byte)13, "melee_critical_value", (byte)13, "magic_critical_value", (byte)13, "critical_reduce_value",
	 (byte)13, "critical_damage_value", (byte)13, "critical_damage_reduce_value", (byte)13, "challenge_value", (byte)13, "move_speed",
	 (byte)11, "attack_frequency", (byte)111, (byte)12, "skill_ids", (byte)102, "equip_disp_info", typeof(EquipDisplayInfo), (byte)12, "wing_level",
	 (byte)111, (byte)102, "fight_pet_data", typeof(LadderPetData)
				 };

		/// <summary>
		/// Both overrides return static members, so every instance reports the same hash and the
		/// same array object.
		/// </summary>
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	} 
    
	//排行榜 展示数据 
	public class LadderInstForClient : Struct
	{
		public const uint __VHASH__ = 922119762U; 

		/// <summary>
		/// These fields have the same names and types as their LadderData counterparts but come in
		/// a different order, and __META__ follows this class's own order rather than LadderData's.
		/// </summary>
		public String role_name;
		public UInt16 level;
		public UInt16 job;
		public UInt16 array_idx;
		public Int32 combat_value;
		public EquipDisplayInfo equip_disp_info;
		public UInt16 wing_level;
		public static readonly Object[] __META__ = { 
	 (byte)31, "role_name", (byte)12, "level", (byte)12, "job", (byte)12, "array_idx", (byte)13, "combat_value", 
	 (byte)102, "equip_disp_info", typeof(EquipDisplayInfo),
	 (byte)12, "wing_level",
				 };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	// 排行榜上的战报记录 
	public class LadderReport : Struct
	{
		public const uint __VHASH__ = 599744926U;

		public bool is_challenge;
		public UInt16 array_idx;
		public string target_name;
		/// <summary>
		/// This field is signed, unlike array_idx, and is tagged 11 in __META__, the same tag as
		/// the Int16 attack_frequency.
		/// </summary>
		public Int16 new_array_idx;
		public UInt32 time;

		public static readonly Object[] __META__ = { 
	 (byte)1, "is_challenge", (byte)12, "array_idx", (byte)31, "target_name", 
				  (byte)11, "new_array_idx", (byte)14, "time" 
				 };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	} 

	//记录排行 快照
	public class LadderSnapshot : Struct
	{
		public const uint __VHASH__ = 3305084288U; 

		public UInt16 array_idx;
		public UInt64 role_id;
		/// <summary>
		/// Holds only a rank slot and a role id, with the same tags those fields carry in
		/// LadderData.
		/// </summary>
		public static readonly Object[] __META__ = { (byte)12, "array_idx", (byte)16, "role_id" };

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
