/*
 * Defines the extended-property kind codes and a row that binds a PropertyID to one kind, stored
 * as a ushort, and a signed int PropertyValue. metaData reports the row's layout in declaration
 * order.
 */
using PKit;
using Ark4;

namespace TELNERIO.Common.PublicExtendPropertyDef
{
/// <summary>
/// Codes run from 1 to 14 with no MAX entry, unlike most code sets in these files, so the highest
/// valid kind is POWER_REGEN_PERCENT at 14. THEW_MAX is an ordinary kind code at 4 in that
/// sequence.
/// </summary>
public class PublicExtendPropertyType
{
	public const int INVALID = 0;
	public const int KILL_NPC_EXP_SPELL_EXP_RAISE = 1;	// 击杀NPC获得经验和故事技能经验上升值
	public const int SPEED_SPRINT_RAISE = 2;			// 跑体力状态下的增量
	public const int SPEED_RIDE_RAISE = 3;				// 坐骑体力状态下的增量
	public const int THEW_MAX = 4;
	public const int THEW_REGEN = 5;					// 体力回复速度增加
	public const int KILL_NPC_EXP_RAISE = 6;			// 击杀NPC经验增加值
	public const int KILL_NPC_SPELL_EXP_RAISE = 7;		// 击杀NPC故事技能增加值
	public const int MELEE_ATTACK_PERCENT = 8;			// 内功攻击力比率的加成
	public const int MAGIC_ATTACK_PERCENT = 9;			// 外功攻击力比率的加成
	public const int MELEE_ARMOR_PERCENT = 10;			// 内功防御力比率的加成
	public const int MAGIC_ARMOR_PERCENT = 11;			// 外功防御力比率的加成
	public const int HP_MAX_PERCENT = 12;				// HP最大值百分比增加
	public const int POWER_MAX_PERCENT= 13;				// 真气值最大值百分比增加
	public const int POWER_REGEN_PERCENT = 14;			// 真气回复值百分比增加
}

public class PublicExtendPropertyTemplate : Struct
{
	public const uint __VHASH__ = 2525853372;
	public ushort PropertyID;
	public ushort PropertyType;
	public int PropertyValue;

	public static readonly object[] __META__ = new object[] {
		T.UnsignedInt16, "PropertyID",
		T.UnsignedInt16, "PropertyType",
		T.Int32, "PropertyValue"
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

} // namespace PublicExtendPropertyDef
