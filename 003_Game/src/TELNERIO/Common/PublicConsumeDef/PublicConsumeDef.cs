/*
 * Holds the codes and row layout for generic costs. The ushort IDs in _ select a cost entry,
 * ConsumeType names what a cost slot spends, and PublicConsumeTemplate is the row. The row has a
 * level range, up to three slots each made of a type, a template ID and a count, and a success
 * rate. metaData returns the field tags and names in declaration order.
 */
using System;
using PKit;
using Ark4;

namespace TELNERIO.Common.PublicConsumeDef
{
/// <summary>
/// These IDs are ushort, the same type as PublicConsumeTemplate.ConsumeID, so they assign without a
/// cast. The numbering skips 2 and 6 to 9.
/// </summary>
public class _
{
	public const ushort RELIVE_CONSUME_ID				= 1;	// 复活
	public const ushort MG_BUILD_CONSUME_ID				= 3;	// 帮派建筑
	public const ushort THINK_CONSUME_ID				= 4;	// 致知
	public const ushort SKILL_UNDERSTAND_CONSUME_ID		= 5;	// 领悟技能
	public const ushort BUY_MG_MANOR_CONSUME_ID			= 10;	// 交易庄园
	public const ushort DEL_MG_FRIEND_CONSUME_ID		= 11;	// 删除帮派好友
	public const ushort CHANGE_MG_FACTION_LEVEL_CONSUME_ID	= 12;	// 改变帮派态度
	public const ushort SET_MG_ENEMY_CONSUME_ID			= 13;	// 宣战
	public const ushort REINCARNATION_CONSUME			= 14;	// 转生
	public const ushort WORLD_TRANSFER_CONSUME_ID		= 15;	// 世界传送
	public const ushort SELF_CREATE_SKILL_THINK_CONSUME_ID		= 16;	// 武功研究
	public const ushort SELF_CREATE_SKILL_RESEARCH_CONSUME_ID	= 17;	// 武功研究
}

public class ConsumeType
{
	public const int INVALID = 0;
	public const int SMONEY = 1;	// 百金
	public const int MONEY = 2;		// 金钱
	public const int ITEM = 3;		// 道具
	public const int PUBLIC_SPELL = 4;// 技能点
	public const int EF = 5;		// 碎片
	public const int MG_FUND = 6;	// 帮派建设资金
	public const int BIND_SMONEY = 7;	// 绑定百金
	public const int ITEM_TOKEN = 8;	// 重置额度牌
	public const int MAX = 9;
}

public class PublicConsumeTemplate : Struct
{
	public const uint __VHASH__ = 1262492317;
	public ushort ConsumeID;
	public ushort LevelMin;
	public ushort LevelMax;
	/// <summary>
	/// Each slot n is ConsumeTypen, ConsumeTemplateIDn and ConsumeCountn taken together. The
	/// template ID is a uint and the count a signed int, while the type is a ushort holding a
	/// ConsumeType code from 0 to 8.
	/// </summary>
	public ushort ConsumeType1;
	public uint ConsumeTemplateID1;
	public int ConsumeCount1;
	public ushort ConsumeType2;
	public uint ConsumeTemplateID2;
	public int ConsumeCount2;
	public ushort ConsumeType3;
	public uint ConsumeTemplateID3;
	public int ConsumeCount3;
	public ushort SuccessRate;

	public static readonly object[] __META__ = new object[] {
		T.UnsignedInt16, "ConsumeID",
		T.UnsignedInt16, "LevelMin",
		T.UnsignedInt16, "LevelMax",
		T.UnsignedInt16, "ConsumeType1",
		T.UInt32, "ConsumeTemplateID1",
		T.Int32, "ConsumeCount1",
		T.UnsignedInt16, "ConsumeType2",
		T.UInt32, "ConsumeTemplateID2",
		T.Int32, "ConsumeCount2",
		T.UnsignedInt16, "ConsumeType3",
		T.UInt32, "ConsumeTemplateID3",
		T.Int32, "ConsumeCount3",
		T.UnsignedInt16, "SuccessRate"
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

} // namespace PublicConsumeDef
