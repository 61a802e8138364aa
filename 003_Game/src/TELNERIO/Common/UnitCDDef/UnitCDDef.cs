/*
 * Cooldown definitions: CDType codes name what a cooldown applies to, and three PKit records each
 * describe one cooldown in a different form. SvrUnitCD holds an end time in milliseconds,
 * ProtoUnitCD a remaining time, and DPUnitCD an end time in seconds. All three share type, id and
 * max_cd, so converting between them keeps those fields and changes only the time field. Because
 * the two end-time fields differ in unit, moving a value between SvrUnitCD and DPUnitCD means
 * dividing or multiplying by 1000.
 */
using System; 

using TELNERIO.Common.Define; 

namespace TELNERIO.Common.UnitCDDef
{
    /// <summary>
    /// 冷却时间类型
    /// </summary>
    public class CDType
    {
        /// <summary>
        /// INVALID is 0 and the real types run from 1 to 27, so CD_COUNT, 28, equals the number of
        /// codes including 0 and can size an array indexed by type.
        /// </summary>
        public const int INVALID = 0;
        public const int ITEM_TP = 1;       // 道具类型(细分到某一个型号)
        public const int ITEM_GROUP	= 2;		// 道具型号
        public const int SKILL_TP = 3;      // 技能类型(细分到某一个型号)
        public const int SKILL_GROUP = 4;   // 技能型号
        public const int SKILL_PUBLIC = 5;  // 公共技能
        public const int SCENE = 6;         // 场景
        public const int CHANNEL = 7;       // 频道
        public const int PET = 8;           // 宠物
        public const int BILL_BOARD = 9;    // 榜单
        public const int QUEST_TP = 10;      // 任务CD
        public const int MAP_TP = 11;       // 副本地图CD
        public const int CHALLENGE = 12;    // 挑战CD
        public const int SECRETLAND = 13;   // 秘境CD
        public const int VIP_CHALLENGE = 14; // VIP挑战CD
        public const int VIP_SECRETLAND = 15; // VIP秘境CD
        public const int CAMP_RELIVE_CD = 16; // 阵营战复活CD
        /// <summary>
        /// Draw cooldowns are kept per batch size, so a 1-draw and a 10-draw each have their own
        /// code, 17 and 19.
        /// </summary>
        public const int DRAW_PET_EGG_1 = 17;  // 1次抽宠蛋抽取CD
        public const int DRAW_PET_EGG_5 = 18;  // 5次抽宠蛋抽取CD
        public const int DRAW_PET_EGG_10 = 19; // 10次抽宠蛋抽取CD
        /// <summary>
        /// The five material instances take consecutive codes 20 to 24, so instance n is
        /// ENTER_MATERIAL_1 + (n - 1); for example, n = 3 gives 22.
        /// </summary>
        public const int ENTER_MATERIAL_1 = 20; // 进入金币试炼副本
        public const int ENTER_MATERIAL_2 = 21; // 进入经验试炼副本
        public const int ENTER_MATERIAL_3 = 22; // 进入内功试炼副本
        public const int ENTER_MATERIAL_4 = 23; // 进入铸魂试炼副本
        public const int ENTER_MATERIAL_5 = 24; // 进入恋武天下副本
        public const int JOIN_MG = 25;          // 加入帮派
        public const int QUIT_FACTION = 26;     // 退出帮派  
        public const int EXAM = 27;             // 帮派考试
        public const int CD_COUNT = 28;		// CD类型数量
    }
}//namespace TY.Common.UnitCDDef

namespace TELNERIO.Common.UnitCDDef
{
    using PKit;
    /// <summary>
    /// 服务器间冷却时间描述结构
    /// </summary>
    public class SvrUnitCD : PKit.Struct
    {
        public const uint __VHASH__ = 2348939219U;
        public ushort type;           // 终身有效{见CCDTimeType}
        public ulong id;             // 对象id
        /// <summary>
        /// A uint of milliseconds reaches at most 4,294,967,295 ms, about 49.7 days, which bounds
        /// how far ahead this end time can lie on the clock it is measured against.
        /// </summary>
        public uint over_timer;     // 结束时间{毫秒}
        public uint max_cd;         // 最大冷却时间{秒} npc不会用到此协议, 需要支持传0
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "type", (byte)16, "id", (byte)14, "over_timer", (byte)14, "max_cd", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class SvrUnitCD 

    /// <summary>
    /// 客户端冷却时间描述
    /// </summary>
    public class ProtoUnitCD : PKit.Struct
    {
        public const uint __VHASH__ = 1602010127U;
        public ushort type;           // 终身有效{见CDType}
        public ulong id;             // 对象id
        /// <summary>
        /// Because this carries the time left rather than an end time, a receiver can display it
        /// without knowing the sender's clock.
        /// </summary>
        public uint remain_cd;      // 当前物品剩余的冷却时间
        public uint max_cd;         // 最大冷却时间
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "type", (byte)16, "id", (byte)14, "remain_cd", (byte)14, "max_cd", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class ProtoUnitCD

    /// <summary>
    /// 存档冷却时间描述结构
    /// </summary>
    public class DPUnitCD : PKit.Struct
    {
        public const uint __VHASH__ = 3579520183U;
        public ushort type;           // 终身有效{见CCDTimeType}
        public ulong id;             // 对象id
        public uint over_time;     // 结束时间{秒}
        public uint max_cd;         // 最大冷却时间{秒}
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "type", (byte)16, "id", (byte)14, "over_time", (byte)14, "max_cd", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class DPUnitCD 
} // nampespace TY.Common.UnitCDDef
