/*
 * Team definitions shared across the game: int code tables for team operation results, quit
 * reasons, reward allocation modes and the results of calling teammates, plus PKit.Struct message
 * records for members, member changes, nearby teams and players. Each record class overrides
 * versionHash and metaData to return its own __VHASH__ constant and __META__ array. That array
 * names every field as a string literal after a byte tag, in declaration order, so renaming or
 * reordering a field leaves the two out of step unless the array is edited to match. The code
 * tables are plain int constants, not enums, so nothing stops an out-of-range int from being
 * stored where a code is expected.
 */
using System; 
using TELNERIO.Common; 
using TELNERIO.Common.Define; 

namespace TELNERIO.Common.TeamDef
{
    /// <summary>
    /// 队伍查询结果信息
    /// </summary>
    public class TeamResultCode 
    {
        /// <summary>
        /// Zero is the invalid result and success is 1, so a default-initialised int reads as
        /// TEAM_RESULT_INVALID rather than as success.
        /// </summary>
        public const int TEAM_RESULT_INVALID 			= 0;   // 无效结果返回
        public const int TEAM_RESULT_SUCCESS 			= 1;   // 成功
        public const int TEAM_RESULT_FAIL_NOT_TEAM_LEADER = 2; // 不是队长
        public const int TEAM_RESULT_FAIL_OFFLINE 		= 3; // 目标离线
        public const int TEAM_RESULT_FAIL_NOT_TEAM_EXIST 	= 4; // 队伍已经不存在
        public const int TEAM_RESULT_FAIL_HAS_TEAM 		= 5; // 目标存在对伍关系
        public const int TEAM_RESULT_FAIL_FULL_TEAM 		= 6; // 已经满员
        public const int TEAM_RESULT_FAIL_SYS_BUSY 		= 7; // 系统出错, 应该不会用到
        public const int TEAM_RESULT_FAIL_REPEAT_REQUEST 	= 8; // 已经发出过请求
        public const int TEAM_RESULT_FAIL_MATCH_VERSION 	= 9; // 目标客户端版本号不匹配
        public const int TEAM_RESULT_FAIL_NO_TP 			= 10; // 次数已用完
        public const int TEAM_RESULT_FAIL_ROLE_LEVEL 		= 11; // 目标等级太低
        public const int TEAM_RESULT_FAIL_QUEST 			= 12; // 任务队伍需要一个队伍一个人
        public const int TEAM_RESULT_FAIL_ENTER_COUNT 	= 13; // 进入次数不足
        public const int TEAM_RESULT_FAIL_NOT_IN_MATCH 	= 14; // 不在可匹配的地图
        public const int TEAM_RESULT_FAIL_IN_CD 			= 15; // 在匹配CD中
        public const int TEAM_RESULT_FAIL_TAR_MAP_DIFF 	= 16; // 目标匹配时挂机，两者地图不同，成员人数为0
        public const int TEAM_RESULT_FAIL_NOT_FOUND_ROLE  = 17; // 目标当前为角色不在线
        public const int TEAM_RESULT_FAIL_COUPLE_LIMIT    = 18; // 两个不是情侣关系
        public const int TEAM_RESULT_FAIL_COUPLE_LEVEL_LIMIT = 19; // 等级与情侣的等级差超过10级

        /// <summary>
        /// MAX is one past the highest code, 19, so it equals the number of codes from 0 to 19 and
        /// can size a table indexed by code; a new code taking 20 would have to move MAX to 21.
        /// </summary>
        public const int MAX = 20; // 数量
    }

    /// <summary>
    /// 队伍退出原因
    /// </summary>
    public class TeamQuitReason 
    {
        public const int TQR_INVALID	= 0; // 无效结果返回
        public const int TQR_EXIT		= 1; // 主动退出
        public const int TQR_KICK_OFF	= 2; // 队长踢人
    }

    /// <summary>
    /// 组队副本奖励分配方式
    /// </summary>
    public class TeamRewardAllocMode 
    {
        /// <summary>
        /// Valid modes run from 1 to 3, with 0 marking an unset mode; no MAX is defined, so
        /// TRAM_JOB_TURN is the highest valid mode.
        /// </summary>
        public const int TRAM_INVALID		= 0; // 无效
        public const int TRAM_FREE			= 1; // 自由分配
        public const int TRAM_BY_TURN		= 2; // 轮流分配
        public const int TRAM_JOB_TURN      = 3; // 按职业轮换分配
    }

    /// <summary>
    /// 呼叫队员击火结果
    /// </summary>
    public class CallTeamMemberResultCode
    {
        /// <summary>
        /// Codes run from 0 to 10 with the same invalid-zero, success-one layout as TeamResultCode,
        /// but the two tables overlap numerically: 2 is FAIL_MAP_LIMIT here and
        /// TEAM_RESULT_FAIL_NOT_TEAM_LEADER there. A code therefore means nothing without knowing
        /// which table produced it.
        /// </summary>
        public const int INVALID			= 0; // 无效结果返回
        public const int SUCCESS			= 1; // 成功
        public const int FAIL_MAP_LIMIT		= 2; // 所在地图限制
        public const int FAIL_ROLE_STATUS_LIMIT		= 3; // 目标角色状态限制
        public const int FAIL_TIME_OUT		= 4; // 已超过1分钟
        public const int FAIL_NO_TEAM		= 5; // 无队伍
        public const int FAIL_TEAM_SIZE_LIMIT = 6; // 队伍中人数只有1人
        public const int FAIL_NO_SAME_TEAM	= 7; // 目标中无击火人的队友
        public const int FAIL_NO_CALL		= 8; // 无召唤发起人
        public const int FAIL_SMONEY_LIMIT	= 9; // 金子不足
        public const int FAIL_ROLE_LEVEL_LIMIT	= 10; // 角色等级不足
    }

    /// <summary>
    /// A lighter member record made of the team id, role id, name, job, level and online flag that
    /// TeamMemberData also carries, without the combat, map and position state.
    /// </summary>
    public class TeamMemberProfile : PKit.Struct
    {
        public const uint __VHASH__ = 1481907850U;
        public uint team_id;
        public ulong role_id;
        public string name;
        public ushort job;
        public ushort level;
        public bool is_online;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)14, "team_id", (byte)16, "role_id", (byte)31, "name", (byte)12, "job", (byte)12, "level", (byte)1, "is_online", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TeamMemberProfile


    public class TeamMemberData : PKit.Struct
    {
        public const uint __VHASH__ = 4005781534U;
        public uint team_id;
        public ulong role_id;
        public string name;
        public ushort job;
        public ushort level;
        public int hp;
        public int hp_max;
        public int power;
        public int power_max;
        public bool is_online;
        public uint map_id;
        /// <summary>
        /// As a nested struct field, pos is the one entry in __META__ that is followed by a Type
        /// object, typeof(Vector2D), after its name.
        /// </summary>
        public TELNERIO.Common.Define.Vector2D pos;
        public int combat_value;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)14, "team_id", (byte)16, "role_id", (byte)31, "name", (byte)12, "job", (byte)12, "level", (byte)13, "hp", (byte)13, "hp_max", (byte)13, "power", (byte)13, "power_max", (byte)1, "is_online", (byte)14, "map_id", (byte)102, "pos", typeof(global::TELNERIO.Common.Define.Vector2D), (byte)13, "combat_value", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TeamMemberData

    /// <summary>
    /// Carries one changed member attribute at a time: change_type selects which attribute, value
    /// holds the new number and other_info holds any accompanying text.
    /// </summary>
    public class TeamMemberDataChange : PKit.Struct
    {
        public const uint __VHASH__ = 939287841U;
        public ushort change_type;//1 HP, 2 HPMAX, 3 MP, 4 MPMAX, 5 lvl, 6角色状态, 7 vocation
        /// <summary>
        /// A single ulong serves every change_type, so the receiver narrows it back to the width of
        /// the field that the type names; for example, after change_type 5 the value goes into a
        /// level, which is a ushort in TeamMemberData.
        /// </summary>
        public ulong  value;
        public string other_info;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "change_type", (byte)16, "value", (byte)31, "other_info", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TeamMemberDataChange


    /// <summary>
    /// Summary of a team as seen from nearby: the leader's id, name, level and job, followed by the
    /// team id, member count and target map.
    /// </summary>
    public class AOITeamData : PKit.Struct
    {
        public const uint __VHASH__ = 4092106603U;
        public ulong leader_id;
        public string leader_name;
        public ushort leader_level;
        public ushort leader_job;
        public uint team_id;
        public ushort team_member_count;
        public ushort team_tar_map_id;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)16, "leader_id", (byte)31, "leader_name", (byte)12, "leader_level", (byte)12, "leader_job", (byte)14, "team_id", (byte)12, "team_member_count", (byte)12, "team_tar_map_id", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class AOITeamData 

    /// <summary>
    /// 查询世界又玩家的队伍详细信息
    /// </summary>
    public class TeamMemberDesc : PKit.Struct
    {
        public const uint __VHASH__ = 761653106U;
        public ulong role_id;
        public string name;
        public ushort job;
        public ushort level;
        public ushort sex;
        public string mg_name;
        public ushort map_id;
        public bool online;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)16, "role_id", (byte)31, "name", (byte)12, "job", (byte)12, "level", (byte)12, "sex", (byte)31, "mg_name", (byte)12, "map_id", (byte)1, "online", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class TeamMemberDesc 

    /// <summary>
    /// Minimal nearby-player record pairing an aoi_id with a combat_value of the same int type as
    /// TeamMemberData.combat_value.
    /// </summary>
    public class AOIPlayerData : PKit.Struct
    {
        public const uint __VHASH__ = 3082007235U;
        public ulong aoi_id;
        public int combat_value;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)16, "aoi_id", (byte)13, "combat_value", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class AOIPlayerData 

    /// <summary>
    /// Each record names a single member_id with its own err_code, so reporting several members
    /// takes several records.
    /// </summary>
    public class UnmatchTeamMember : PKit.Struct
    {
        public const uint __VHASH__ = 2719700269U;
        public ulong member_id;
        public ushort err_code;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)16, "member_id", (byte)12, "err_code", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class UnmatchTeamMember 
} // namespace TY.Common.TeamDef
