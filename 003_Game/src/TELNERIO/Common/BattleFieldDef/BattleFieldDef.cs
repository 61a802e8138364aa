/*
 * Declares battlefield constants and the two PKit.Struct records that describe a battlefield and
 * its end rule. The int constant groups cover battlefield types, end rules, property bit flags,
 * challenge rounds, teams, results and property kinds. BattleFieldTemplate gathers the map, level
 * limits, team size, red and blue positions, three scheduled windows, and reward and display
 * fields into one row. BattleFieldRuleTemplate pairs an end type with an end value under a rule
 * id.
 */
using PKit;
namespace TELNERIO.Common.BattleFieldDef
{
	public class _
	{
		public const uint BATTLE_FIELD_CHALLENGE_SEASON_RACE_DATA_COUNT = 64u;
		public const uint BATTLE_FIELD_CHALLENGE_SEASON_RANK_DATA_COUNT = 33u;
		public const uint BATTLE_FIELD_CHALLENGE_INTERVAL = 1209600u;
		
	}

	/// <summary>
	/// Values 4 to 6 are unassigned, and SongJin is 7.
	/// </summary>
	public class BattleFieldType
	{
		public const int INVALID = 0;
		public const int ARENA_3VS3 = 1;
		public const int ARENA_6VS6 = 2;
		public const int CHALLENGE = 3;
		public const int SongJin = 7;
		
	}

	public class EndRule
	{
		public const int INVALID = 0;
		public const int TIME_COUNT = 1;
		public const int ALL_BEKILLED_ONCE = 2;
		
	}

	/// <summary>
	/// Values are powers of two, so they combine as bit flags. For example, SINGLE_REGISTER |
	/// PUNISH_LIMITE_REGISTER gives 5, and a test takes the form (value &amp;
	/// PUNISH_LIMITE_REGISTER) != 0. INVALID at 0 is the empty set.
	/// </summary>
	public class PropertyMask
	{
		public const int INVALID = 0;
		public const int SINGLE_REGISTER = 1;
		public const int MULTI_REGISTER = 2;
		public const int PUNISH_LIMITE_REGISTER = 4;
		public const int IS_PUNISH_TIME_EFFECT = 8;
		
	}

	/// <summary>
	/// Rounds are numbered in order, from 1 for the 32-to-16 round up to 5 for the final.
	/// </summary>
	public class ChallengeRound
	{
		public const int INVALID = 0;
		public const int ROUND_32TO16 = 1;
		public const int ROUND_16TO8 = 2;
		public const int ROUND_8TO4 = 3;
		public const int ROUND_4TO2 = 4;
		public const int ROUND_FINAL = 5;
		
	}

	public class TeamType
	{
		public const int INVALID = 0;
		public const int RED = 1;
		public const int BLUE = 2;
		
	}

	/// <summary>
	/// INVALID at 0 keeps an unset result apart from DRAW at 1.
	/// </summary>
	public class BattleFieldResult
	{
		public const int INVALID = 0;
		public const int DRAW = 1;
		public const int RED_WIN = 2;
		public const int BLUE_WIN = 3;
		
	}

	public class PropertyType
	{
		public const int INVALID = 0;
		public const int JOB = 1;
		public const int ROLE_NAME = 2;
		public const int GUILD_NAME = 3;
		public const int LEVEL = 4;
		public const int KILL = 5;
		public const int CREDIT = 6;
		public const int REWARD_ID = 7;
		public const int OFFLINE_TIME = 8;
		public const int INVITE_RANK = 9;
		public const int ARENA_POINT = 10;
		/// <summary>
		/// MAX is 11, one past ARENA_POINT at 10.
		/// </summary>
		public const int MAX = 11;
		
	}

	/// <summary>
	/// One battlefield row. Register, Match and Open each use the same three fields, a ushort time
	/// type followed by uint start and end values, so the three windows share one layout.
	/// </summary>
	public class BattleFieldTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 4073672230u;
		public ushort BattlefieldID;
		public ushort MapID;
		public ushort BattlefieldType;
		public uint BattlefieldProperty;
		public ushort EnterLevelMin;
		public ushort EnterLevelMax;
		public ushort TeamPlayerMax;
		public uint RedTeamEnterPos;
		public uint BlueTeamEnterPos;
		public uint RedTeamStartPos;
		public uint BlueTeamStartPos;
		public ushort RegisterTimeType;
		public uint RegisterStartTime;
		public uint RegisterEndTime;
		public ushort MatchTimeType;
		public uint MatchStartTime;
		public uint MatchEndTime;
		public ushort OpenTimeType;
		public uint OpenStartTime;
		public uint OpenEndTime;
		public uint EnterTime;
		public uint PrepareTime;
		public ushort EndRuleID;
		public ushort VictoryReward;
		public ushort DrawReward;
		public ushort FailReward;
		public ushort EscapeID;
		public ushort BattlefieldSort;
		public ushort BattlefieldSubSort;
		public string BattlefieldName;
		public string BattlefieldDesc;
		public string BattlefieldPic;
		public string BattlefieldRule;
		/// <summary>
		/// Tags follow declaration order through all 33 fields, with the four strings last, for 66
		/// array entries in total.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "BattlefieldID", (byte)12, "MapID", (byte)12, "BattlefieldType", (byte)14, "BattlefieldProperty", (byte)12, "EnterLevelMin", (byte)12, "EnterLevelMax", (byte)12, "TeamPlayerMax", (byte)14, "RedTeamEnterPos", (byte)14, "BlueTeamEnterPos", (byte)14, "RedTeamStartPos", (byte)14, "BlueTeamStartPos", (byte)12, "RegisterTimeType", (byte)14, "RegisterStartTime", (byte)14, "RegisterEndTime", (byte)12, "MatchTimeType", (byte)14, "MatchStartTime", (byte)14, "MatchEndTime", (byte)12, "OpenTimeType", (byte)14, "OpenStartTime", (byte)14, "OpenEndTime", (byte)14, "EnterTime", (byte)14, "PrepareTime", (byte)12, "EndRuleID", (byte)12, "VictoryReward", (byte)12, "DrawReward", (byte)12, "FailReward", (byte)12, "EscapeID", (byte)12, "BattlefieldSort", (byte)12, "BattlefieldSubSort", (byte)31, "BattlefieldName", (byte)31, "BattlefieldDesc", (byte)31, "BattlefieldPic", (byte)31, "BattlefieldRule" };
		public override uint versionHash() { return BattleFieldTemplate.__VHASH__; }
		public override object[] metaData() { return BattleFieldTemplate.__META__; }
	}

	/// <summary>
	/// End rule row, keyed by RuleID, that pairs a ushort EndType with a uint EndValue.
	/// </summary>
	public class BattleFieldRuleTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 504089937u;
		public ushort RuleID;
		public ushort EndType;
		public uint EndValue;
		public static readonly object[] __META__ = new object[] { (byte)12, "RuleID", (byte)12, "EndType", (byte)14, "EndValue" };
		public override uint versionHash() { return BattleFieldRuleTemplate.__VHASH__; }
		public override object[] metaData() { return BattleFieldRuleTemplate.__META__; }
	}


}
