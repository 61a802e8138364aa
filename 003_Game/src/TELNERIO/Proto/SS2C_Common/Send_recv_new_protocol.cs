/*
 * Defines the payload classes for one block of messages: each Message subclass has a fixed ushort
 * ID in the consecutive range 6167 to 6219, and three Struct subclasses serve as field or list
 * element types. Every class pairs its public fields with a static __META__ array that names those
 * fields in declaration order, each name preceded by byte tags and, for struct-typed entries,
 * followed by a typeof. messageID(), versionHash() and metaData() hand the ID, the __VHASH__
 * constant and that array to code working through the Message and Struct base types. The aliases
 * at the top bind PulseDef, TeamDef, TitleDef and WingDef to the TELNERIO.Common types.
 */
using System.Collections.Generic;
using PKit;
using TELNERIO.Common;
using PulseDef = TELNERIO.Common.PulseDef;
using TeamDef = TELNERIO.Common.TeamDef;
using TitleDef = TELNERIO.Common.TitleDef;
using WingDef = TELNERIO.Common.WingDef;

// 发送新协议相关的协议

namespace TELNERIO.Proto.SS2C_Common 
{
// 以下代码由协议工具生成，请不要手动修改！
public class NotifyDramaGLDataList : Message
{
    /// <summary>
    /// Message ID for NotifyDramaGLDataList. messageID() below returns the same number as a literal
    /// rather than reading this constant, so changing one without the other puts them out of step;
    /// every message class in this file follows that pattern.
    /// </summary>
    public const ushort __MSGID__ = 6167;
    /// <summary>
    /// Per-type hash returned by versionHash(). Unlike the ID, the method reads this constant, so
    /// editing it here is enough to change what the method reports.
    /// </summary>
    public const uint __VHASH__ = 89483992u;

    /// <summary>
    /// The constructor does not create this list, so it stays null until the sender assigns one.
    /// NotifyDramaGLDataChange (6168) carries a single element of the same DramaGLData type.
    /// </summary>
    public List<GameLevelDef.DramaGLData> datum;

    /// <summary>
    /// Constructors in this file are empty, so list and string fields start as null and numeric and
    /// bool fields start at zero or false.
    /// </summary>
    public NotifyDramaGLDataList()
    {
    }

    /// <summary>
    /// A list entry begins with 0x6f, then the element's tag and the field name; because
    /// DramaGLData is a struct type, the 0x66 tag is used and a typeof closes the entry. The new
    /// modifier hides a same-named base member, so metaData() is the virtual route to this array.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0x66,"datum",typeof(GameLevelDef.DramaGLData) };
    /// <summary>
    /// This override, versionHash() and metaData() together are all of a type's behavior here; code
    /// holding only a Message reference reads the ID, hash and field layout through them.
    /// </summary>
    public override ushort messageID()
    {
        // Same value as __MSGID__, written out directly.
        return 6167;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    /// <summary>
    /// Returns the shared static array itself, not a copy.
    /// </summary>
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Holds one DramaGLData, the same element type as the list in 6167, plus a ushort reason whose
/// values are not defined in this file.
/// </summary>
public class NotifyDramaGLDataChange : Message
{
    public const ushort __MSGID__ = 6168;
    public const uint __VHASH__ = 1286712690u;

    public GameLevelDef.DramaGLData data;
    public ushort reason;

    public NotifyDramaGLDataChange()
    {
    }

    /// <summary>
    /// data is a single struct field, so its entry is 0x66, name and typeof with no leading 0x6f.
    /// The ushort reason gets the 0xc tag that precedes every ushort field in this file.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0x66,"data",typeof(GameLevelDef.DramaGLData),(byte)0xc,"reason" };
    public override ushort messageID()
    {
        return 6168;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Three ushort fields, each tagged 0xc and listed in the same order as declared: gl_id, gl_mode,
/// err_code.
/// </summary>
public class NotifySweepDramaGLFail : Message
{
    public const ushort __MSGID__ = 6169;
    public const uint __VHASH__ = 1485470036u;

    public ushort gl_id;
    public ushort gl_mode;
    public ushort err_code;

    public NotifySweepDramaGLFail()
    {
    }

    /// <summary>
    /// Field names in __META__ are plain strings spelled exactly like the C# fields; renaming a
    /// field without editing its string leaves the two out of step.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0xc,"gl_id",(byte)0xc,"gl_mode",(byte)0xc,"err_code" };
    public override ushort messageID()
    {
        return 6169;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Two ushort fields, so map_id and err_code each range over 0 to 65535; the meaning of err_code
/// values is not defined here.
/// </summary>
public class ReplyWorldTransfer : Message
{
    public const ushort __MSGID__ = 6170;
    public const uint __VHASH__ = 2786502206u;

    public ushort map_id;
    public ushort err_code;

    public ReplyWorldTransfer()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"map_id",(byte)0xc,"err_code" };
    public override ushort messageID()
    {
        return 6170;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// role_aoi_id is a ulong and is tagged 0x10, the tag every ulong field in this file carries;
/// wing_lv is a ushort tagged 0xc.
/// </summary>
public class NotifyWingLvChange : Message
{
    public const ushort __MSGID__ = 6171;
    public const uint __VHASH__ = 260377068u;

    public ulong role_aoi_id;
    public ushort wing_lv;

    public NotifyWingLvChange()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x10,"role_aoi_id",(byte)0xc,"wing_lv" };
    public override ushort messageID()
    {
        return 6171;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Carries one WingDef.WingData struct, resolved through the WingDef alias to
/// TELNERIO.Common.WingDef.
/// </summary>
public class ReplyWingData : Message
{
    public const ushort __MSGID__ = 6172;
    public const uint __VHASH__ = 3078415006u;

    public WingDef.WingData wing_data;

    public ReplyWingData()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x66,"wing_data",typeof(WingDef.WingData) };
    public override ushort messageID()
    {
        return 6172;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Three ushort fields in the order wing_level_type, level_val, result_code.
/// </summary>
public class ReplyAddWingLevel : Message
{
    public const ushort __MSGID__ = 6173;
    public const uint __VHASH__ = 401025881u;

    public ushort wing_level_type;
    public ushort level_val;
    public ushort result_code;

    public ReplyAddWingLevel()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"wing_level_type",(byte)0xc,"level_val",(byte)0xc,"result_code" };
    public override ushort messageID()
    {
        return 6173;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// The result field is named rlt_code here, while most sibling replies use result_code; since
/// __META__ repeats that exact spelling, the name has to stay as it is in both places.
/// </summary>
public class ReplyPulseAction : Message
{
    public const ushort __MSGID__ = 6174;
    public const uint __VHASH__ = 612834333u;

    public ushort action_type;
    public ushort pulse_id;
    public ushort rlt_code;

    public ReplyPulseAction()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"action_type",(byte)0xc,"pulse_id",(byte)0xc,"rlt_code" };
    public override ushort messageID()
    {
        return 6174;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A list of PulseDef.PulseData structs; like every list field here it is null until assigned.
/// </summary>
public class NotifyPlayerPulseData : Message
{
    public const ushort __MSGID__ = 6175;
    public const uint __VHASH__ = 1721086649u;

    public List<PulseDef.PulseData> pulse_list;

    public NotifyPlayerPulseData()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0x66,"pulse_list",typeof(PulseDef.PulseData) };
    public override ushort messageID()
    {
        return 6175;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Mixes a scalar and a list: map_id is a plain ushort entry, and unmatch_members follows as a 0x6f
/// list entry of TeamDef.UnmatchTeamMember structs.
/// </summary>
public class ReplyEnterTeamInstNormal : Message
{
    public const ushort __MSGID__ = 6176;
    public const uint __VHASH__ = 2286593141u;

    public ushort map_id;
    public List<TeamDef.UnmatchTeamMember> unmatch_members;

    public ReplyEnterTeamInstNormal()
    {
    }

    /// <summary>
    /// Entries sit back to back in one flat array, so one field's tags and name directly follow the
    /// previous field's entry.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0xc,"map_id",(byte)0x6f,(byte)0x66,"unmatch_members",typeof(TeamDef.UnmatchTeamMember) };
    public override ushort messageID()
    {
        return 6176;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Same list-of-struct shape as 6167, with GameLevelDef.TeamInstGLData as the element type.
/// </summary>
public class NotifyTeamInstGLDataList : Message
{
    public const ushort __MSGID__ = 6177;
    public const uint __VHASH__ = 55432277u;

    public List<GameLevelDef.TeamInstGLData> datum;

    public NotifyTeamInstGLDataList()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0x66,"datum",typeof(GameLevelDef.TeamInstGLData) };
    public override ushort messageID()
    {
        return 6177;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Sends one TeamInstGLData; unlike 6168 it has no reason field, so only the struct is listed in
/// __META__.
/// </summary>
public class NotifyTeamInstGLDataChange : Message
{
    public const ushort __MSGID__ = 6178;
    public const uint __VHASH__ = 2325424791u;

    public GameLevelDef.TeamInstGLData data;

    public NotifyTeamInstGLDataChange()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x66,"data",typeof(GameLevelDef.TeamInstGLData) };
    public override ushort messageID()
    {
        return 6178;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Both fields are uint and tagged 0xe, the tag every uint field in this file carries. The class
/// name is spelled as it stands and is not a string in __META__.
/// </summary>
public class NotifySevenLoinData : Message
{
    public const ushort __MSGID__ = 6179;
    public const uint __VHASH__ = 3153298822u;

    public uint last_effect_time;
    public uint seven_login_data;

    public NotifySevenLoinData()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xe,"last_effect_time",(byte)0xe,"seven_login_data" };
    public override ushort messageID()
    {
        return 6179;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Holds a single uint, tagged 0xe.
/// </summary>
public class NotifyAncientGameTime : Message
{
    public const ushort __MSGID__ = 6180;
    public const uint __VHASH__ = 3790081835u;

    public uint ancient_game_time;

    public NotifyAncientGameTime()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xe,"ancient_game_time" };
    public override ushort messageID()
    {
        return 6180;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Three ushort counters, each capped at 65535 by the field type.
/// </summary>
public class NotifyEvilFightData : Message
{
    public const ushort __MSGID__ = 6181;
    public const uint __VHASH__ = 1878470525u;

    public ushort total_rounds;
    public ushort cur_round;
    public ushort left_npc_count;

    public NotifyEvilFightData()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"total_rounds",(byte)0xc,"cur_round",(byte)0xc,"left_npc_count" };
    public override ushort messageID()
    {
        return 6181;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// score is a signed int tagged 0xd, so unlike the ushort counters in 6181 it can hold negative
/// values.
/// </summary>
public class NotifyEvilFightScore : Message
{
    public const ushort __MSGID__ = 6182;
    public const uint __VHASH__ = 4227500503u;

    public int score;

    public NotifyEvilFightScore()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xd,"score" };
    public override ushort messageID()
    {
        return 6182;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Three ushort fields like 6181, but with different names and its own ID and hash.
/// </summary>
public class NotifyBloodFightData : Message
{
    public const ushort __MSGID__ = 6183;
    public const uint __VHASH__ = 596358530u;

    public ushort quest_id;
    public ushort npc_id;
    public ushort kill_npc_count;

    public NotifyBloodFightData()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"quest_id",(byte)0xc,"npc_id",(byte)0xc,"kill_npc_count" };
    public override ushort messageID()
    {
        return 6183;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Same single-int layout as 6182; only the ID and hash tell the two apart.
/// </summary>
public class NotifyBloodFightScore : Message
{
    public const ushort __MSGID__ = 6184;
    public const uint __VHASH__ = 1585587539u;

    public int score;

    public NotifyBloodFightScore()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xd,"score" };
    public override ushort messageID()
    {
        return 6184;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Has no fields and an empty __META__, so the message ID is all that it carries.
/// </summary>
public class NotifyEvilFightCalc : Message
{
    public const ushort __MSGID__ = 6185;
    public const uint __VHASH__ = 1890208106u;

    public NotifyEvilFightCalc()
    {
    }


    /// <summary>
    /// An empty array means metaData() describes no fields at all.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {};
    public override ushort messageID()
    {
        return 6185;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Field-less like 6185; only its ID and hash differ.
/// </summary>
public class NotifyBloodFightCalc : Message
{
    public const ushort __MSGID__ = 6186;
    public const uint __VHASH__ = 564717222u;

    public NotifyBloodFightCalc()
    {
    }


    static public new readonly object[] __META__ = new object[] {};
    public override ushort messageID()
    {
        return 6186;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// reward_multi_type and result_code, both ushort, in that order.
/// </summary>
public class ReplyTakeEvilReward : Message
{
    public const ushort __MSGID__ = 6187;
    public const uint __VHASH__ = 1181632712u;

    public ushort reward_multi_type;
    public ushort result_code;

    public ReplyTakeEvilReward()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"reward_multi_type",(byte)0xc,"result_code" };
    public override ushort messageID()
    {
        return 6187;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Identical field layout to 6187, with its own ID and hash.
/// </summary>
public class ReplyTakeBloodReward : Message
{
    public const ushort __MSGID__ = 6188;
    public const uint __VHASH__ = 2820044388u;

    public ushort reward_multi_type;
    public ushort result_code;

    public ReplyTakeBloodReward()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"reward_multi_type",(byte)0xc,"result_code" };
    public override ushort messageID()
    {
        return 6188;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Pairs a ushort rank (0xc) with a signed int score (0xd), so the rank cannot be negative while
/// the score can.
/// </summary>
public class NotifyPKKingCalc : Message
{
    public const ushort __MSGID__ = 6189;
    public const uint __VHASH__ = 1327108097u;

    public ushort your_rank;
    public int your_score;

    public NotifyPKKingCalc()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"your_rank",(byte)0xd,"your_score" };
    public override ushort messageID()
    {
        return 6189;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A Struct, not a Message: it has a hash and metadata but no messageID(), and is used only as the
/// element type of top_5_roles in 6190 and 6192.
/// </summary>
public class PKKingRankData : Struct
{
    public const uint __VHASH__ = 1508151164u;

    public string name;
    public int score;

    public PKKingRankData()
    {
    }

    /// <summary>
    /// name is a string tagged 0x1f, the tag every string field or string list element in this file
    /// carries.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0x1f,"name",(byte)0xd,"score" };
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Combines the list sent alone by 6192 with the rank sent alone by 6191. Nothing in this class
/// limits top_5_roles to five entries.
/// </summary>
public class ReplyPKKingData : Message
{
    public const ushort __MSGID__ = 6190;
    public const uint __VHASH__ = 162710893u;

    public List<PKKingRankData> top_5_roles;
    public ushort your_rank;

    public ReplyPKKingData()
    {
    }

    /// <summary>
    /// The list entry closes with typeof(PKKingRankData) before the scalar your_rank entry begins.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0x66,"top_5_roles",typeof(PKKingRankData),(byte)0xc,"your_rank" };
    public override ushort messageID()
    {
        return 6190;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Holds only your_rank, a ushort.
/// </summary>
public class ReplyPKKingMyRank : Message
{
    public const ushort __MSGID__ = 6191;
    public const uint __VHASH__ = 461715901u;

    public ushort your_rank;

    public ReplyPKKingMyRank()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"your_rank" };
    public override ushort messageID()
    {
        return 6191;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Holds only top_5_roles, with the same element type as 6190.
/// </summary>
public class ReplyPKKingTopRank : Message
{
    public const ushort __MSGID__ = 6192;
    public const uint __VHASH__ = 2462640324u;

    public List<PKKingRankData> top_5_roles;

    public ReplyPKKingTopRank()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0x66,"top_5_roles",typeof(PKKingRankData) };
    public override ushort messageID()
    {
        return 6192;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A signed int score followed by a ushort combo_kill.
/// </summary>
public class NotifyPKKingPlayerData : Message
{
    public const ushort __MSGID__ = 6193;
    public const uint __VHASH__ = 4281230176u;

    public int score;
    public ushort combo_kill;

    public NotifyPKKingPlayerData()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xd,"score",(byte)0xc,"combo_kill" };
    public override ushort messageID()
    {
        return 6193;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Same two-ushort layout as 6187 and 6188.
/// </summary>
public class ReplyTakePKKingReward : Message
{
    public const ushort __MSGID__ = 6194;
    public const uint __VHASH__ = 2836520009u;

    public ushort reward_multi_type;
    public ushort result_code;

    public ReplyTakePKKingReward()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"reward_multi_type",(byte)0xc,"result_code" };
    public override ushort messageID()
    {
        return 6194;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A list of DailyGoalDef.TargetData structs.
/// </summary>
public class NotifyDailyGoalData : Message
{
    public const ushort __MSGID__ = 6195;
    public const uint __VHASH__ = 3616194851u;

    public List<DailyGoalDef.TargetData> datum;

    public NotifyDailyGoalData()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0x66,"datum",typeof(DailyGoalDef.TargetData) };
    public override ushort messageID()
    {
        return 6195;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Field-less with an empty __META__, like 6185 and 6186.
/// </summary>
public class NotifyResetDailyGoalData : Message
{
    public const ushort __MSGID__ = 6196;
    public const uint __VHASH__ = 3415063286u;

    public NotifyResetDailyGoalData()
    {
    }


    static public new readonly object[] __META__ = new object[] {};
    public override ushort messageID()
    {
        return 6196;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A list of ushort values, so its entry is 0x6f followed by 0xc and the name, with no typeof
/// because the elements are not struct types.
/// </summary>
public class NotifyPayRechargeData : Message
{
    public const ushort __MSGID__ = 6197;
    public const uint __VHASH__ = 625835204u;

    public List<ushort> goods_id_list;

    public NotifyPayRechargeData()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0xc,"goods_id_list" };
    public override ushort messageID()
    {
        return 6197;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Holds a single signed int, tagged 0xd.
/// </summary>
public class NotifyCutScene : Message
{
    public const ushort __MSGID__ = 6198;
    public const uint __VHASH__ = 2716637696u;

    public int cutscene_id;

    public NotifyCutScene()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xd,"cutscene_id" };
    public override ushort messageID()
    {
        return 6198;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A ulong npc_aoi_id followed by an int action_id.
/// </summary>
public class NotifyStartAction : Message
{
    public const ushort __MSGID__ = 6199;
    public const uint __VHASH__ = 3117459199u;

    public ulong npc_aoi_id;
    public int action_id;

    public NotifyStartAction()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x10,"npc_aoi_id",(byte)0xd,"action_id" };
    public override ushort messageID()
    {
        return 6199;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Same field types and order as 6199, but the second field is dialog_id and the ID and hash
/// differ.
/// </summary>
public class NotifyNpcTalkBubble : Message
{
    public const ushort __MSGID__ = 6200;
    public const uint __VHASH__ = 2430411877u;

    public ulong npc_aoi_id;
    public int dialog_id;

    public NotifyNpcTalkBubble()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x10,"npc_aoi_id",(byte)0xd,"dialog_id" };
    public override ushort messageID()
    {
        return 6200;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Holds a single int, tagged 0xd.
/// </summary>
public class NotifyStartSoundEffect : Message
{
    public const ushort __MSGID__ = 6201;
    public const uint __VHASH__ = 1860270000u;

    public int sound_effect_id;

    public NotifyStartSoundEffect()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xd,"sound_effect_id" };
    public override ushort messageID()
    {
        return 6201;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Holds one ulong, tagged 0x10; its bit layout is not defined in this file.
/// </summary>
public class ReplyRolePayRechargeData : Message
{
    public const ushort __MSGID__ = 6202;
    public const uint __VHASH__ = 2091019800u;

    public ulong role_pay_recharge_data;

    public ReplyRolePayRechargeData()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x10,"role_pay_recharge_data" };
    public override ushort messageID()
    {
        return 6202;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// goods_id is a ushort, the same type as the entries of goods_id_list in 6197.
/// </summary>
public class NotifyFirstBuyGoodsID : Message
{
    public const ushort __MSGID__ = 6203;
    public const uint __VHASH__ = 3457485635u;

    public ushort goods_id;

    public NotifyFirstBuyGoodsID()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"goods_id" };
    public override ushort messageID()
    {
        return 6203;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A string name and a ushort ID. The string starts as null, like every reference field here.
/// </summary>
public class NotifyPlayerBeKilledInfo : Message
{
    public const ushort __MSGID__ = 6204;
    public const uint __VHASH__ = 2397872026u;

    public string killer_player_name;
    public ushort killer_npc_id;

    public NotifyPlayerBeKilledInfo()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x1f,"killer_player_name",(byte)0xc,"killer_npc_id" };
    public override ushort messageID()
    {
        return 6204;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Same layout as 6204: a string followed by a ushort.
/// </summary>
public class NotifyPlayerKillInfo : Message
{
    public const ushort __MSGID__ = 6205;
    public const uint __VHASH__ = 3013594306u;

    public string target_player_name;
    public ushort target_npc_id;

    public NotifyPlayerKillInfo()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x1f,"target_player_name",(byte)0xc,"target_npc_id" };
    public override ushort messageID()
    {
        return 6205;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Two ulong fields, both tagged 0x10.
/// </summary>
public class NotifyNpcGuildID : Message
{
    public const ushort __MSGID__ = 6206;
    public const uint __VHASH__ = 343615484u;

    public ulong npc_aoi_id;
    public ulong guild_id;

    public NotifyNpcGuildID()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x10,"npc_aoi_id",(byte)0x10,"guild_id" };
    public override ushort messageID()
    {
        return 6206;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A Struct used as the element type of fin_ach_list in 6207.
/// </summary>
public class FinAchDataClient : Struct
{
    public const uint __VHASH__ = 1231605273u;

    public ushort ach_id;
    public bool is_taken_reward;

    public FinAchDataClient()
    {
    }

    /// <summary>
    /// is_taken_reward is a bool tagged 0x1, the tag both bool fields in this file use.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0xc,"ach_id",(byte)0x1,"is_taken_reward" };
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A Struct that appears both as a list element in 6207 and as a single field in 6208.
/// </summary>
public class ConDataClient : Struct
{
    public const uint __VHASH__ = 903190652u;

    public ushort con_type;
    public uint tp_id;
    public int con_val;

    public ConDataClient()
    {
    }

    /// <summary>
    /// Mixes three widths (ushort 0xc, uint 0xe, int 0xd), which shows that each field's tag
    /// follows its declared type rather than its position.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0xc,"con_type",(byte)0xe,"tp_id",(byte)0xd,"con_val" };
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Two independent struct lists, listed in __META__ as fin_ach_list and then con_list; either may
/// be null until assigned.
/// </summary>
public class ReplyRoleAch : Message
{
    public const ushort __MSGID__ = 6207;
    public const uint __VHASH__ = 2621301109u;

    public List<FinAchDataClient> fin_ach_list;
    public List<ConDataClient> con_list;

    public ReplyRoleAch()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0x66,"fin_ach_list",typeof(FinAchDataClient),(byte)0x6f,(byte)0x66,"con_list",typeof(ConDataClient) };
    public override ushort messageID()
    {
        return 6207;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Sends one ConDataClient on its own, the same type that fills con_list in 6207.
/// </summary>
public class NotifyAchConChange : Message
{
    public const ushort __MSGID__ = 6208;
    public const uint __VHASH__ = 4105521427u;

    public ConDataClient con_data;

    public NotifyAchConChange()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x66,"con_data",typeof(ConDataClient) };
    public override ushort messageID()
    {
        return 6208;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// ach_id and result_code, both ushort.
/// </summary>
public class ReplyTakeAchReward : Message
{
    public const ushort __MSGID__ = 6209;
    public const uint __VHASH__ = 3302939563u;

    public ushort ach_id;
    public ushort result_code;

    public ReplyTakeAchReward()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"ach_id",(byte)0xc,"result_code" };
    public override ushort messageID()
    {
        return 6209;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A list of ushort IDs, written like goods_id_list in 6197 as 0x6f, 0xc and the name.
/// </summary>
public class ReplyAutoTakeAchReward : Message
{
    public const ushort __MSGID__ = 6210;
    public const uint __VHASH__ = 2236966268u;

    public List<ushort> ach_id_list;

    public ReplyAutoTakeAchReward()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0xc,"ach_id_list" };
    public override ushort messageID()
    {
        return 6210;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A struct list followed by a ushort list; the first entry ends with typeof(TitleDef.TitleData),
/// and the second has no typeof.
/// </summary>
public class NotifyRoleTitleList : Message
{
    public const ushort __MSGID__ = 6211;
    public const uint __VHASH__ = 3388204956u;

    public List<TitleDef.TitleData> title_list;
    public List<ushort> using_title_id_list;

    public NotifyRoleTitleList()
    {
    }

    /// <summary>
    /// Both list entries begin with 0x6f; only the following tag shows whether the element is a
    /// struct (0x66) or a ushort (0xc).
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0x6f,(byte)0x66,"title_list",typeof(TitleDef.TitleData),(byte)0x6f,(byte)0xc,"using_title_id_list" };
    public override ushort messageID()
    {
        return 6211;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// One TitleDef.TitleData struct, the same type as the title_list elements in 6211.
/// </summary>
public class NotifyRoleNewTitle : Message
{
    public const ushort __MSGID__ = 6212;
    public const uint __VHASH__ = 1570785169u;

    public TitleDef.TitleData new_title_data;

    public NotifyRoleNewTitle()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x66,"new_title_data",typeof(TitleDef.TitleData) };
    public override ushort messageID()
    {
        return 6212;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Holds only a ushort title_id.
/// </summary>
public class NotifyRoleLoseTitle : Message
{
    public const ushort __MSGID__ = 6213;
    public const uint __VHASH__ = 897670962u;

    public ushort title_id;

    public NotifyRoleLoseTitle()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"title_id" };
    public override ushort messageID()
    {
        return 6213;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// title_id, is_cancel and result_code in that order, with is_cancel as a bool tagged 0x1.
/// </summary>
public class ReplyUseRoleTitle : Message
{
    public const ushort __MSGID__ = 6214;
    public const uint __VHASH__ = 2079884376u;

    public ushort title_id;
    public bool is_cancel;
    public ushort result_code;

    public ReplyUseRoleTitle()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"title_id",(byte)0x1,"is_cancel",(byte)0xc,"result_code" };
    public override ushort messageID()
    {
        return 6214;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A ulong role ID followed by a ushort list with the same name and element type as in 6211.
/// </summary>
public class NotifyUseRoleTitle : Message
{
    public const ushort __MSGID__ = 6215;
    public const uint __VHASH__ = 589220702u;

    public ulong role_aoi_id;
    public List<ushort> using_title_id_list;

    public NotifyUseRoleTitle()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0x10,"role_aoi_id",(byte)0x6f,(byte)0xc,"using_title_id_list" };
    public override ushort messageID()
    {
        return 6215;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Two ushort fields and a ulong host_role_id, tagged 0xc, 0xc and 0x10 in declaration order.
/// </summary>
public class NotifyBuildFamily : Message
{
    public const ushort __MSGID__ = 6216;
    public const uint __VHASH__ = 1365518344u;

    public ushort family_member_type;
    public ushort party_id;
    public ulong host_role_id;

    public NotifyBuildFamily()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"family_member_type",(byte)0xc,"party_id",(byte)0x10,"host_role_id" };
    public override ushort messageID()
    {
        return 6216;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Five fields, the most of any type here, including the only List&lt;string&gt;.
/// </summary>
public class ReplyBuildFamily : Message
{
    public const ushort __MSGID__ = 6217;
    public const uint __VHASH__ = 4107218152u;

    public ushort family_member_type;
    public ushort party_id;
    public ushort result_code;
    public List<string> result_names;
    public uint party_cd_expire_time;

    public ReplyBuildFamily()
    {
    }

    /// <summary>
    /// result_names is written as 0x6f followed by the string tag 0x1f, and the uint
    /// party_cd_expire_time comes last with 0xe.
    /// </summary>
    static public new readonly object[] __META__ = new object[] {(byte)0xc,"family_member_type",(byte)0xc,"party_id",(byte)0xc,"result_code",(byte)0x6f,(byte)0x1f,"result_names",(byte)0xe,"party_cd_expire_time" };
    public override ushort messageID()
    {
        return 6217;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// A ushort, a bool, a ushort and a uint, in the order family_member_type, is_force_quit,
/// result_code, quit_time.
/// </summary>
public class ReplyQuitFamily : Message
{
    public const ushort __MSGID__ = 6218;
    public const uint __VHASH__ = 2957131039u;

    public ushort family_member_type;
    public bool is_force_quit;
    public ushort result_code;
    public uint quit_time;

    public ReplyQuitFamily()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"family_member_type",(byte)0x1,"is_force_quit",(byte)0xc,"result_code",(byte)0xe,"quit_time" };
    public override ushort messageID()
    {
        return 6218;
    }
    public override uint versionHash()
    {
        return __VHASH__;
    }
    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Holds only family_member_type, the same ushort field that leads 6216, 6217 and 6218.
/// </summary>
public class NotifyRoleQuitFamily : Message
{
    public const ushort __MSGID__ = 6219;
    public const uint __VHASH__ = 1958608339u;

    public ushort family_member_type;

    public NotifyRoleQuitFamily()
    {
    }

    static public new readonly object[] __META__ = new object[] {(byte)0xc,"family_member_type" };
    public override ushort messageID()
    {
        return 6219;
    }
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
