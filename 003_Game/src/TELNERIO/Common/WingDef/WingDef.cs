/*
 * Wing definitions: WingLevelType names a wing's upgrade tracks, WingResultType the outcomes of an
 * upgrade attempt, WingCombatIDTableType the kinds of combat table, WingData a holder's list of
 * levels, and WingCombatIDTemplate a row mapping job, type and level to a CombatID.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common;

namespace TELNERIO.Common.WingDef
{
    using PKit;
	/// <summary>
    /// 翅膀升级类型
    /// </summary>
    public class WingLevelType
    {
        /// <summary>
        /// Tracks run from 0 to 9 with no invalid code, so MAX, 10, equals the number of tracks and
        /// every value is a valid zero-based index.
        /// </summary>
        public const int WING_LEVEL_UP = 0;      // 翅膀升级
        public const int WING_STRENGTHEN = 1;    // 翅膀强化
        public const int STONE_STRENGTHEN_1 = 2; // 宝石1强化
        public const int STONE_STRENGTHEN_2 = 3; // 宝石2强化
        public const int STONE_STRENGTHEN_3 = 4; // 宝石3强化
        public const int STONE_STRENGTHEN_4 = 5; // 宝石4强化
        public const int STONE_STRENGTHEN_5 = 6; // 宝石5强化
        public const int STONE_STRENGTHEN_6 = 7; // 宝石6强化
        public const int ADD_SOUL           = 8; // 灵魄_加成
        public const int ADD_GHOST          = 9; // 魂魄_加成


        public const int MAX = 10;             // 上限
    }
    public class WingResultType
    {
        /// <summary>
        /// Codes follow the invalid-zero, success-one layout, and MAX, 15, is one past
        /// FAIL_NO_RIGHT.
        /// </summary>
        public const int INVALID = 0;            // 无效
        public const int SUCCESS = 1;            // 成功
        public const int FAIL_LIMIT_ROLE_LV = 2; // 主角色等级限制
        public const int FAIL_LIMIT_MONEY = 3;   // 铜币限制
        public const int FAIL_LIMIT_SMONEY = 4;  // 金币限制
        public const int FAIL_LIMIT_ITEM = 5;    // 升级道具限制
        public const int FAIL_LIMIT_WING_LV = 6; // 翅膀等级限制
        public const int FAIL_LIMIT_WING_STRENGTHEN_LV = 7; // 翅膀强化等级限制
        public const int FAIL_LIMIT_FULL = 8;    // 满级不能升级
        public const int FAIL_OVERFLOW = 9;      // 超过上限
        public const int FAIL_NO_TP = 10;        // 次数不够
        public const int FAIL_LIMIT_VIM = 11;    // 体力不足
        public const int FAIL_LIMIT_VIGOUR = 12; // 活力不足
        public const int FAIL_BAD_LUCK = 13;     // 进入幸运广场
        public const int FAIL_NO_RIGHT = 14;     // 没有权限

        public const int MAX = 15;               // 上限,M-OUT
    }
    // CombatTable for Wing
    public class WingCombatIDTableType
    {
        /// <summary>
        /// From 2 to 9 these codes coincide numerically with WingLevelType: WING_STONE_1 and
        /// STONE_STRENGTHEN_1 are both 2, and WING_SOUL and ADD_SOUL are both 8. They differ at 0
        /// and 1: here 0 is INVALID and 1 the base table, while there 0 is level-up and 1
        /// strengthening.
        /// </summary>
        public const int INVALID = 0;   // 无效
        public const int WING_BASE = 1; // 翅膀基础锻炼
        public const int WING_STONE_1 = 2; // 宝石1锻炼
        public const int WING_STONE_2 = 3; // 宝石2锻炼
        public const int WING_STONE_3 = 4; // 宝石3锻炼
        public const int WING_STONE_4 = 5; // 宝石4锻炼
        public const int WING_STONE_5 = 6; // 宝石5锻炼
        public const int WING_STONE_6 = 7; // 宝石6锻炼
        public const int WING_SOUL = 8; // 灵魄锻炼
        public const int WING_GHOST = 9; // 魂魄锻炼
        public const int MAX = 10; //上限, M-OUT
    }
	public class WingData : PKit.Struct
	{
		public const uint __VHASH__ = 2267975212U;
		/// <summary>
		/// level_list has no fixed length in the type, so code that indexes it must check Count
		/// first.
		/// </summary>
		public List<ushort> level_list;
		/*--- __METAEND__ ---*/
		public static readonly System.Object[] __META__ = new System.Object[] {(byte)111, (byte)12, "level_list", };
		public override uint versionHash() { return __VHASH__; }
		public override System.Object[] metaData() { return __META__; } 
    } // partial class WingData 

    /* Wing Combat Table */
    public class WingCombatIDTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 177472031U;
        public ushort Job;
        public ushort Type;
        public ushort Level;
        public uint   CombatID;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] { (byte)12, "Job", (byte)12, "Type", (byte)12, "Level", (byte)14, "CombatID", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class WingCombatIDTemplate 
}
