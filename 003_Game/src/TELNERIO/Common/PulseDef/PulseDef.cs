/*
 * Defines the codes and rows for pulse progress. PulseFlag holds status values and standalone
 * numbers, and PulseResultType holds the outcome of an attempt. PulseData records one pulse's
 * current acupoint and level as three ushorts. PulseCombatIDTemplate is a row keyed by pulse,
 * acupoint and level that carries requirements, costs, a rate and a combat ID.
 */
using System;
using PKit;
using Ark4;

namespace TELNERIO.Common.PulseDef
{
/// <summary>
/// The members are not one sequence: PULSE_READY and PULSE_DONE are 0 and 1, while FULL_ACUPOINTS,
/// PULSE_NUM and MAX are separate values (255, 8 and 9).
/// </summary>
public class PulseFlag
{
	public const int PULSE_READY = 0;	// 任督该阶段要打通的穴位已经选好
	public const int PULSE_DONE = 1;	// 任督已经打通

	public const int FULL_ACUPOINTS = 255;	// 打通的所有穴位

	public const int PULSE_NUM = 8;

	public const int MAX = 9;
}

public class PulseResultType
{
	/// <summary>
	/// 0 is INVALID and SUCCESS is 1, so a default-valued result is not a success. This is the
	/// reverse of PublicActionReultCode, where 0 means success.
	/// </summary>
	public const int INVALID = 0;
	public const int SUCCESS = 1;
	public const int FAIL_LIMIT_MONEY = 2;
	public const int FAIL_LIMIT_PUBLIC_SPELL_EXP = 3;
	public const int FAIL_NO_PULSE = 4;	// 该任督还没有解任督
	public const int FAIL_TOP = 5;
	public const int FAIL_BAD_LUCK = 6;
	public const int FAIL_REQUIRE_PULSE = 7;	// 十二正经前置条件不够
	public const int MAX = 8;
}

public class PulseData : Struct
{
	public const uint __VHASH__ = 192766188;
	public ushort pulse_id;
	public ushort cur_acupoint_id;
	public ushort cur_level;		

	public PulseData() { }

	public static readonly object[] __META__ = new object[] 
	{
		T.UnsignedInt16, "pulse_id",
		T.UnsignedInt16, "cur_acupoint_id",	// 任督该阶段要打通的穴位， FULL_ACUPOINTS && PULSE_READY == 该任督完全通过
		T.UnsignedInt16, "cur_level",		// 当前打通穴位的level
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

public class PulseCombatIDTemplate : Struct
{
	public const uint __VHASH__ = 2627299712;
	public ushort PulseID;
	public ushort AcupointID;
	public ushort Level;
	public ushort RequiredLevel;
	public ushort RequiredPulse;
	public ushort RequiredAcupoint;
	public int ConsumePublicSpellExp;
	public int ConsumeMoney;
	public ushort Rate;
	public int CombatID;

	public static readonly object[] __META__ = new object[] {
		T.UnsignedInt16, "PulseID",
		T.UnsignedInt16, "AcupointID",
		T.UnsignedInt16, "Level",
		T.UnsignedInt16, "RequiredLevel",
		T.UnsignedInt16, "RequiredPulse",
		T.UnsignedInt16, "RequiredAcupoint",
		T.Int32, "ConsumePublicSpellExp",
		T.Int32, "ConsumeMoney",
		T.UnsignedInt16, "Rate",
		T.Int32, "CombatID",
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

} // namespace PulseDef
