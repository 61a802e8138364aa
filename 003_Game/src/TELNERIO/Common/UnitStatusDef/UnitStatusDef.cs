/*
 * Unit logic status definitions in three parallel tables. UnitLogicStatus gives each status one
 * bit for use in a combined mask, UnitLogicStatusEnum gives the same statuses as zero-based
 * indices, and UnitLogicStatusEffect gives the bits for restrictions. For every status the bit
 * equals 1 << index: RIDE is index 4 and 0x10, and PK_COMBAT is index 24 and 0x1000000. Adding a
 * status therefore means adding both entries at matching positions and raising
 * UnitLogicStatusEnum.MAX. UnitLogicStatusEffectTemplate pairs a LogicStatus value with an Effect
 * value as two uints.
 */
using System; 

namespace TELNERIO.Common.UnitStatusDef
{
    using PKit;

    /*****************************************************************************
    
        效果位定义

    *****************************************************************************/
    public class UnitLogicStatus
    {
        /// <summary>
        /// NONE is the empty mask and has no index in UnitLogicStatusEnum; a unit that is both dead
        /// and in combat has mask 0x01 | 0x08 = 0x09.
        /// </summary>
        public const int NONE          = 0;
        public const int DEAD          = 0x01;
        public const int SCENE_PROTECTED = 0x02;  // 有上下文的保护状态
        public const int NPC_BORN      = 0x04;
        public const int COMBAT		= 0x08;
        public const int RIDE			= 0x010;	// 骑乘
        public const int HUNKER		= 0x020;	// 蛰伏(保持蛰伏状态的模式称为“蛰伏模式”）
        public const int STALL			= 0x040;	// 摆摊
        public const int TRADE			= 0x080;	// 交易
        public const int DUEL			= 0x0100;	// 决斗
        public const int STUN			= 0x0200;
        public const int HIBERNATE		= 0x0400;
        public const int SILENCE		= 0x0800;
        public const int FROZEN		= 0x01000;	// 临时时间状态: 被冰封
        public const int INVINCIBLE	= 0x02000;	// 临时时间状态: 守护效果
        public const int TETANIC		= 0x04000;	// 僵直状态
        public const int NPC_RETREAT	= 0x08000;	// 怪物正在返回出生点过程中
        public const int CHAKRA		= 0x010000;	// 蓄力状态
        public const int KNOCK_DOWN	= 0x020000;	// 击倒状态
        public const int KNOCK_FLY		= 0x040000;	// 击飞状态
        public const int INTERACTIVE	= 0x080000;	// 互动状态
        public const int INSTANT_CAST	= 0x0100000;// 瞬发状态
        public const int FIRST_ATTACK	= 0x0200000;// 第一击
        public const int SPRINT		= 0x400000;// 冲刺状态
        public const int VIP_TRIAL		= 0x800000;// VIP体验状态
        /// <summary>
        /// The highest bit in use is 1 &lt;&lt; 24; an int mask has room up to 1 &lt;&lt; 30 before
        /// the sign bit, so six more statuses fit.
        /// </summary>
        public const int PK_COMBAT      = 0x1000000; // PK战斗
    }
    public class UnitLogicStatusEnum
    {
        public const int DEAD          = 0;
        public const int SCENE_PROTECTED = 1;  // 有上下文的保护状态
        public const int NPC_BORN      = 2;
        public const int COMBAT		= 3;
        public const int RIDE			= 4;	// 骑乘
        public const int HUNKER		= 5;	// 蛰伏(保持蛰伏状态的模式称为“蛰伏模式”）
        public const int STALL			= 6;	// 摆摊
        public const int TRADE			= 7;	// 交易
        public const int DUEL			= 8;	// 决斗
        public const int STUN			= 9;
        public const int HIBERNATE		= 10;
        public const int SILENCE		= 11;
        public const int FROZEN		= 12;	// 临时时间状态: 被冰封
        public const int INVINCIBLE	= 13;	// 临时时间状态: 守护效果
        public const int TETANIC		= 14;	// 僵直状态
        public const int NPC_RETREAT	= 15;	// 怪物正在返回出生点过程中
        public const int CHAKRA		= 16;	// 蓄力状态
        public const int KNOCK_DOWN	= 17;	// 击倒状态
        public const int KNOCK_FLY		= 18;	// 击飞状态
        public const int INTERACTIVE	= 19;	// 互动状态
        public const int INSTANT_CAST	= 20;	// 瞬发状态
        public const int FIRST_ATTACK	= 21;	// 第一击
        public const int SPRINT		= 22;	// 冲刺状态
        public const int VIP_TRIAL		= 23;	// VIP体验状态
        public const int PK_COMBAT      = 24;	// PK战斗
        /// <summary>
        /// MAX is 25, one past PK_COMBAT, so it counts the indexed statuses and can size a
        /// per-status array.
        /// </summary>
        public const int MAX           = 25;
    }
    public class UnitLogicStatusEffect
    {
        /// <summary>
        /// Effects are fourteen independent bits from 0x01 to 0x2000 that combine with OR; a status
        /// that forbids both moving and using skills has effect 0x08 | 0x04 = 0x0C.
        /// </summary>
        public const int NONE          = 0;
        public const int FORBID_PICK   = 0x01;
        public const int FORBID_USE_ITEM = 0x02;
        public const int FORBID_USE_SKILL = 0x04;
        public const int FORBID_MOVE   = 0x08;
        public const int FORBID_HP_REGEN = 0x10;
        public const int FORBID_POWER_REGEN = 0x20;
        public const int FORBID_MP_REGEN = 0x40;
        public const int FORBID_THEW_REGEN = 0x80;
        public const int FORBID_HURT   = 0x100;
        public const int FORBID_HUNKER = 0x200;
        public const int FORBID_RIDE   = 0x0400;
        public const int FORBID_SPRINT = 0x0800;    // 禁止冲刺
        public const int FORBID_OP_ITEM = 0x01000;  // 禁止操作物品
    	public const int FORBID_COMBAT_SKILL = 0x02000;  // 禁止使用战斗技能
    }

    /*****************************************************************************
    
        逻辑状态表结构

    *****************************************************************************/
	public class UnitLogicStatusEffectTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 2928400332U;
        /// <summary>
        /// Both fields are uint, so Effect is wide enough for any OR of the UnitLogicStatusEffect
        /// bits, whose union is 0x3FFF.
        /// </summary>
        public uint LogicStatus;    // 逻辑状态
        public uint   Effect;        // 效果
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)14, "LogicStatus", (byte)14, "Effect", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class UnitLogicStatusEffectTemplate 
} // namespace TY.Common.UnitStatusDef
