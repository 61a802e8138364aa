/*
 * Defines the integer codes and row layouts for public actions. PublicActionType names the action,
 * PublicActionConsumeType names the currency it draws on, and PublicActionReultCode names the
 * outcome. The Struct subclasses describe rows: one carries an action type, a level, a consume
 * type and a formula ID; one holds formula parameters; two hold gain amounts; and a separate row
 * covers kill combos. Each Struct class reports its layout through metaData, which returns an
 * array listing every field's type tag and name in declaration order, and through versionHash,
 * which returns a fixed constant. The array and the fields agree only while both are edited
 * together.
 */
using System;
using PKit;
using Ark4;

namespace TELNERIO.Common.PublicActionDef
{
/// <summary>
/// Codes run from 1 to 17 and then from 20 to 62, so 18 and 19 name no action. MAX (63) is one past
/// the highest code, not the number of actions, which is 60 (17 plus 43).
/// </summary>
public class PublicActionType
{
	public const int INVALID = 0;

	public const int MG_FUND_DONATION = 1;			// 帮派建设资金捐献
	public const int MG_TECH_DONATION = 2;			// 帮派科技捐献
	public const int CITY_INVEST = 3;				// 城市投资
	public const int WTECH_DONATION_BUY = 4;			// 方寸山科技捐献额外捐献
	public const int EXCHANGE_MONEY = 5;			// 元宝兑换金钱
	public const int EXCHANGE_PUBLIC_SPELL_EXP = 6;	// 元宝兑换技能点
	public const int EXCHANGE_PET_EXP = 7;			// 元宝兑换宠物经验

	public const int EXCHANGE_EF = 8;				// 精魄兑换碎片

	public const int ENTER_SECRET_LAND = 9;		// 进入秘境
	public const int WTECH_DONATION = 10;			// 方寸山科技捐献

	public const int PLAYER_EXERCISE = 11;		// 外城英雄榜闯关次数
	public const int ENTER_CHALLENGE = 12;		// 挑战试炼
	public const int SECURICAR_REFRESH = 13;		// 刷新护送镖车秘境
	public const int SECURICAR_BUY_COUNT = 14;	// 购买护送镖车秘境次数
	public const int REFRESH_TREASURE = 15;		// 刷新挖宝地点
	public const int START_TREASUREHUNT = 16;		// 开始挖宝
	public const int PLAYER_EXERCISE_MANOR = 17;	// 庄族英雄谱

	public const int BUY_SECRET_ENTER_COUNT_SMONEY = 20;		// 用百金购买秘境进入次数
	public const int BUY_SECRET_ENTER_COUNT_MONEY = 21;		// 用金钱购买秘境进入次数
	public const int BUY_CHALLENGE_ENTER_COUNT_SMONEY = 22;	// 用百金购买试炼进入次数
	public const int BUY_CHALLENGE_ENTER_COUNT_MONEY = 23;	// 用金钱购买试炼进入次数
	public const int CLEAR_CD = 24;							// 清除CD
	public const int FRESH_DAILY_QUEST = 25;					// 刷新日常任务
	public const int FRESH_FACTION_QUEST = 26;				// 刷新阵营任务
	public const int BUY_FINISH_QUEST_SMONEY = 27;			// 用百金完成任务（包含CD时间）
	public const int SONG_JIN_LOW_REWARD = 28;				// 诵经普通奖励
	public const int SONG_JIN_MID_REWARD = 29;				// 诵经高级奖励
	public const int SONG_JIN_HIGH_REWARD = 30;				// 诵经传说奖励
	public const int REFRESH_SPECIAL_TREASURE = 31;		// 刷新特殊挖宝地点
	public const int START_SPECIAL_TREASUREHUNT = 32;		// 开始特殊挖宝
	public const int LOW_MG_PRAY = 33;						// 帮派祈福（1次）
	public const int MID_MG_PRAY = 34;						// 帮派祈福（5次）
	public const int HIGH_MG_PRAY = 35;						// 帮派祈福（10次）

	public const int EXCHANGE_1 = 36;			//元宝兑换加成1
	public const int EXCHANGE_2 = 37;			//元宝兑换加成2
	public const int EXCHANGE_3 = 38;			//元宝兑换加成3

	public const int BUY_LADDER_BATTLE_COUNT = 39;  //购买天梯战斗次数

	public const int DRAW_PET_EGG_1 = 40;
	public const int DRAW_PET_EGG_5 = 41;
	public const int DRAW_PET_EGG_10 = 42;

	public const int ADD_SIGNIN = 43;		        //购买补签

	public const int EVIL_TAKE_REWARD_LOW = 44;		// 欺师灭祖悬赏（1次）
	public const int EVIL_TAKE_REWARD_MID = 45;		// 欺师灭祖悬赏（5次）
	public const int EVIL_TAKE_REWARD_HIGH = 46;	// 欺师灭祖悬赏（10次）

	public const int BLOOD_TAKE_REWARD_LOW = 47;	// 江湖追杀（1次）
	public const int BLOOD_TAKE_REWARD_MID = 48;	// 江湖追杀（5次）
	public const int BLOOD_TAKE_REWARD_HIGH = 49;	// 江湖追杀（10次）

	public const int RAND_SHOP_MANUAL_REFRESH = 50;	// 随机商店手动刷新

	public const int PK_KING_TAKE_REWARD_LOW = 51;	// 玩家pk王（1次）
	public const int PK_KING_TAKE_REWARD_MID = 52;	// 玩家pk王（5次）
	public const int PK_KING_TAKE_REWARD_HIGH = 53;	// 玩家pk王（10次）

	public const int BUY_SELF_CREATE_SKILL_COUNT = 54;	// 购买自创武功研究次数

	public const int BUY_ENTER_MATERIAL_COUNT_1 = 55;	// 购买挑战初级随机副本次数
	public const int BUY_ENTER_MATERIAL_COUNT_2 = 56;	// 购买挑战中级随机副本次数
	public const int BUY_ENTER_MATERIAL_COUNT_3 = 57;	// 购买挑战高级随机副本次数
	public const int BUY_ENTER_MATERIAL_COUNT_4 = 58;	// 购买挑战神秘随机副本次数
	public const int BUY_ENTER_MATERIAL_COUNT_5 = 59;	// 购买挑战不朽随机副本次数

	public const int DRAW_CHEST_LOW = 60;	// 低级宝箱
	public const int DRAW_CHEST_NORMAL = 61;// 普通宝箱
	public const int DRAW_CHEST_HIGH = 62;	// 高级宝箱

	public const int MAX = 63;
}

/// <summary>
/// Three currencies fill codes 1 to 3, 0 marks no valid type, and MAX (4) is one past the last
/// code.
/// </summary>
public class PublicActionConsumeType
{
	public const int INVALID = 0;
	public const int SMONEY = 1;
	public const int MONEY = 2;
	public const int BIND_SMONEY = 3;
	public const int MAX = 4;
}

/// <summary>
/// Here zero is SUCCESS rather than an INVALID marker as in the other code sets in this file, so a
/// result field left at its default value reads as success. Failure codes run from 1 to 7.
/// </summary>
public class PublicActionReultCode
{
	public const int SUCCESS = 0;
	public const int FAIL_NO_ENOUGH_SMONEY = 1;
	public const int FAIL_NO_ENOUGH_MONEY = 2;
	public const int FAIL_OVER_ACTION_MAX = 3;
	public const int FAIL_OVER_WTECH_DONATION_MAX = 4;
	public const int FAIL_NO_ENOUGH_BIND_SMONEY = 5;
	public const int FAIL_PET_CARRY_FULL = 6;
	public const int FAIL_BAG_FULL = 7;
	public const int MAX = 8;
}

public class PublicActionConsumeTemplate : Struct
{
	public const uint __VHASH__ = 2829232114;
	/// <summary>
	/// ActionType stores a PublicActionType code. Those codes are int constants from 0 to 63, so
	/// they convert to this ushort field implicitly as constants, but an int variable holding one
	/// needs an explicit cast.
	/// </summary>
	public ushort ActionType;
	public ushort Level;
	/// <summary>
	/// ConsumeType stores a PublicActionConsumeType code, and only 1 to 3 name a real currency.
	/// </summary>
	public ushort ConsumeType;
	public ushort FormulaID;

	/// <summary>
	/// Each field contributes a type tag followed by its name, in the same order as the
	/// declarations above, with T.UnsignedInt16 standing for each ushort field.
	/// </summary>
	public static readonly object[] __META__ = new object[] {
		T.UnsignedInt16, "ActionType",
		T.UnsignedInt16, "Level",
		T.UnsignedInt16, "ConsumeType",
		T.UnsignedInt16, "FormulaID"
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

/// <summary>
/// The three parameters and MaxValue are signed int, unlike the ushort ID, so negative values can
/// be stored in them.
/// </summary>
public class PublicActionFormulaTemplate : Struct
{
	public const uint __VHASH__ = 2844987902;
	public ushort ID;
	public int p0;
	public int p1;
	public int p2;
	public int MaxValue;

	public static readonly object[] __META__ = new object[] {
		T.UnsignedInt16, "ID",
		T.Int32, "p0",
		T.Int32, "p1",
		T.Int32, "p2",
		T.Int32, "MaxValue"
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

/// <summary>
/// Carries twelve signed int gain amounts with no action or level of its own.
/// PublicActionGainTemplate repeats exactly these fields, with the same names, types and order,
/// after its ActionType and Level.
/// </summary>
public class PublicActionGainData : Struct
{
	public const uint __VHASH__ = 3616132758;
	public int GainMoney;
	public int GainPublicSpellExp;
	public int GainEF;
	public int GainCredit;
	public int GainContribute;
	public int GainExp;
	public int GainFame;
	public int GainPetExp;
	public int MediumGuildGainValue;
	public int MediumGuildGainValue2;
	public int MediumGuildGainValue3;
	public int MediumGuildGainValue4;

	public static readonly object[] __META__ = new object[] {
		T.Int32, "GainMoney",
		T.Int32, "GainPublicSpellExp",
		T.Int32, "GainEF",
		T.Int32, "GainCredit",
		T.Int32, "GainContribute",
		T.Int32, "GainExp",
		T.Int32, "GainFame",
		T.Int32, "GainPetExp",
		T.Int32, "MediumGuildGainValue",
		T.Int32, "MediumGuildGainValue2",
		T.Int32, "MediumGuildGainValue3",
		T.Int32, "MediumGuildGainValue4"
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

public class PublicActionGainTemplate : Struct
{
	public const uint __VHASH__ = 3107203591;
	/// <summary>
	/// These two leading ushort fields are the only difference from PublicActionGainData, and the
	/// __META__ below lists them first to match the declaration order.
	/// </summary>
	public ushort ActionType;
	public ushort Level;
	public int GainMoney;
	public int GainPublicSpellExp;
	public int GainEF;
	public int GainCredit;
	public int GainContribute;
	public int GainExp;
	public int GainFame;
	public int GainPetExp;
	public int MediumGuildGainValue;
	public int MediumGuildGainValue2;
	public int MediumGuildGainValue3;
	public int MediumGuildGainValue4;

	public static readonly object[] __META__ = new object[] {
		T.UnsignedInt16, "ActionType",
		T.UnsignedInt16, "Level",
		T.Int32, "GainMoney",
		T.Int32, "GainPublicSpellExp",
		T.Int32, "GainEF",
		T.Int32, "GainCredit",
		T.Int32, "GainContribute",
		T.Int32, "GainExp",
		T.Int32, "GainFame",
		T.Int32, "GainPetExp",
		T.Int32, "MediumGuildGainValue",
		T.Int32, "MediumGuildGainValue2",
		T.Int32, "MediumGuildGainValue3",
		T.Int32, "MediumGuildGainValue4"
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

public class PublicKillComboTemplate : Struct
{
	public const uint __VHASH__ = 1825523957;
	public ushort KillCombo;
	public ushort SystemInfoID;
	public ushort EndSystemInfoID;
	
	/// <summary>
	/// The trailing comma after the last entry is legal C# and adds no element, so the array still
	/// holds three tag and name pairs for the three fields.
	/// </summary>
	public static readonly object[] __META__ = new object[] {
		T.UnsignedInt16, "KillCombo",
		T.UnsignedInt16, "SystemInfoID",
		T.UnsignedInt16, "EndSystemInfoID",
	};
	
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

} // namespace PublicActionDef
