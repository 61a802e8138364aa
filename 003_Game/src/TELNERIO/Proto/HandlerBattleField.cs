/*
 * Declares the server messages of the battle-field, arena, challenge season, champion and
 * gold-boss features under S2C_BattleField. Each is a PKit.Message with an ID from 7706 to 7746,
 * one apart in declaration order. Four PKit.Struct classes appear here only as nested fields or
 * list elements. Every class keeps its data in public fields and lists them in a static __META__
 * array of tags, field names and, for class-typed data, a typeof, in declaration order. The three
 * overrides expose the ID, hash and array through the base type.
 */
namespace TELNERIO.Proto
{
	namespace S2C_BattleField
	{
		/// <summary>
		/// Its two list element types are named without a namespace and there are no using
		/// directives, so they resolve through TELNERIO.Proto.S2C_BattleField or an enclosing
		/// namespace.
		/// </summary>
		public class ReplyBattleFieldData : PKit.Message
		{
			/// <summary>
			/// Returned by messageID(). Reusing a value here or in any other class would give two
			/// classes the same messageID() result.
			/// </summary>
			public const ushort __MSGID__ = 7706;
			/// <summary>
			/// A literal that nothing in this file computes or checks; it only reaches other code
			/// through versionHash().
			/// </summary>
			public const uint __VHASH__ = 1031530118;

			/// <summary>
			/// The empty constructor leaves every field at its default: zero for numbers, false for
			/// bools, and null for strings, lists and nested objects.
			/// </summary>
			public ReplyBattleFieldData()
			{
			}

			/// <summary>
			/// Stays null until assigned, so code that fills or reads this message has to create or
			/// null-check both lists.
			/// </summary>
			public System.Collections.Generic.List<RegisterData> registers;
			public System.Collections.Generic.List<CanEnterBattleField> can_enter_battle_fields;

			/// <summary>
			/// Each field appears as tag bytes, its name and, for a class element type, a typeof.
			/// Here a list field starts with 111, then the element tag 102, the name and
			/// typeof(RegisterData), and the second field repeats that shape. The new modifier
			/// hides the base class's static __META__, so a PKit.Message reference reaches this
			/// array only through metaData().
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)111, (byte)102, "registers", typeof(RegisterData), (byte)111, (byte)102, "can_enter_battle_fields", typeof(CanEnterBattleField)};
			/// <summary>
			/// Static members are not virtual, so these overrides are the only way a base-typed
			/// reference can read this class's constants and metadata.
			/// </summary>
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class RequestEnterBattleFieldInvite : PKit.Message
		{
			public const ushort __MSGID__ = 7707;
			public const uint __VHASH__ = 2243204658;

			public RequestEnterBattleFieldInvite()
			{
			}

			/// <summary>
			/// Held as a ushort here and in NotifyEnterResult and NotifyBattleFieldInitData, so it
			/// cannot exceed 65535, while battle_field_inst_id is a uint.
			/// </summary>
			public ushort battle_field_id;
			public uint battle_field_inst_id;
			public uint expire_time;

			/// <summary>
			/// The entries follow declaration order: 12 precedes the ushort and 14 each uint. Every
			/// ushort and uint field in this file is tagged the same way, as are int with 13, ulong
			/// with 16, string with 31 and bool with 1.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)12, "battle_field_id", (byte)14, "battle_field_inst_id", (byte)14, "expire_time"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyEnterResult : PKit.Message
		{
			public const ushort __MSGID__ = 7708;
			public const uint __VHASH__ = 2495649286;

			public NotifyEnterResult()
			{
			}

			public ushort battle_field_id;
			public ushort result;

			public static readonly new object[] __META__ = new object[]{(byte)12, "battle_field_id", (byte)12, "result"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyBattleFieldStatus : PKit.Message
		{
			public const ushort __MSGID__ = 7709;
			public const uint __VHASH__ = 3090031034;

			public NotifyBattleFieldStatus()
			{
			}

			public ushort status;
			/// <summary>
			/// A signed int (tag 13), unlike the uint expire_time above, so a negative value can be
			/// carried.
			/// </summary>
			public int remain_time;

			public static readonly new object[] __META__ = new object[]{(byte)12, "status", (byte)13, "remain_time"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Holds the same status and remain_time pair as NotifyBattleFieldStatus, plus the
		/// battle-field ID and both team rosters, in one message.
		/// </summary>
		public class NotifyBattleFieldInitData : PKit.Message
		{
			public const ushort __MSGID__ = 7710;
			public const uint __VHASH__ = 3354060439;

			public NotifyBattleFieldInitData()
			{
			}

			public ushort battle_field_id;
			public ushort status;
			public int remain_time;
			public System.Collections.Generic.List<TELNERIO.Common.BattleFieldDef.BattleFieldMemberInfo> team_red;
			public System.Collections.Generic.List<TELNERIO.Common.BattleFieldDef.BattleFieldMemberInfo> team_blue;

			/// <summary>
			/// Five entries in field order. The two team lists use the list shape 111, 102, name
			/// and typeof, with BattleFieldMemberInfo from TELNERIO.Common.BattleFieldDef as the
			/// element type.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)12, "battle_field_id", (byte)12, "status", (byte)13, "remain_time", (byte)111, (byte)102, "team_red", typeof(TELNERIO.Common.BattleFieldDef.BattleFieldMemberInfo), (byte)111, (byte)102, "team_blue", typeof(TELNERIO.Common.BattleFieldDef.BattleFieldMemberInfo)};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Sends one BattleFieldMemberInfo with a team_type. It is the single-member counterpart of
		/// the team lists in NotifyBattleFieldInitData.
		/// </summary>
		public class NotifyPlayerEnter : PKit.Message
		{
			public const ushort __MSGID__ = 7711;
			public const uint __VHASH__ = 1275222366;

			public NotifyPlayerEnter()
			{
			}

			public ushort team_type;
			public TELNERIO.Common.BattleFieldDef.BattleFieldMemberInfo info;

			/// <summary>
			/// A single nested object is written as 102, name and typeof with no leading 111. The
			/// missing 111 is what sets it apart from the list fields.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)12, "team_type", (byte)102, "info", typeof(TELNERIO.Common.BattleFieldDef.BattleFieldMemberInfo)};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Has the same layout as NotifyPlayerOffline, a single role_id, so only the message ID and
		/// hash tell the two apart.
		/// </summary>
		public class NotifyPlayerLeave : PKit.Message
		{
			public const ushort __MSGID__ = 7712;
			public const uint __VHASH__ = 3455097697;

			public NotifyPlayerLeave()
			{
			}

			/// <summary>
			/// A ulong (tag 16), the type of every role ID field in this file, including the
			/// elements of continue_unwin_role_ids.
			/// </summary>
			public ulong role_id;

			public static readonly new object[] __META__ = new object[]{(byte)16, "role_id"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyPlayerOffline : PKit.Message
		{
			public const ushort __MSGID__ = 7713;
			public const uint __VHASH__ = 3812242688;

			public NotifyPlayerOffline()
			{
			}

			public ulong role_id;

			public static readonly new object[] __META__ = new object[]{(byte)16, "role_id"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyPropertyChange : PKit.Message
		{
			public const ushort __MSGID__ = 7714;
			public const uint __VHASH__ = 4140294679;

			public NotifyPropertyChange()
			{
			}

			public ulong role_id;
			public TELNERIO.Common.BattleFieldDef.PropertyInfo pro_info;

			/// <summary>
			/// pro_info is one nested PropertyInfo, while ResultNode carries a list of the same
			/// type for each role.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)16, "role_id", (byte)102, "pro_info", typeof(TELNERIO.Common.BattleFieldDef.PropertyInfo)};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// String counterpart of NotifyPropertyChange: the value arrives as a pro_type code and the
		/// text in pro_str instead of a PropertyInfo object.
		/// </summary>
		public class NotifyStrPropertyChange : PKit.Message
		{
			public const ushort __MSGID__ = 7715;
			public const uint __VHASH__ = 3028955760;

			public NotifyStrPropertyChange()
			{
			}

			public ulong role_id;
			public ushort pro_type;
			public string pro_str;

			public static readonly new object[] __META__ = new object[]{(byte)16, "role_id", (byte)12, "pro_type", (byte)31, "pro_str"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyPlayerEvent : PKit.Message
		{
			public const ushort __MSGID__ = 7716;
			public const uint __VHASH__ = 3391796785;

			public NotifyPlayerEvent()
			{
			}

			public ulong src_role_id;
			public ulong dst_role_id;
			public ushort event0;

			/// <summary>
			/// Two ulong role IDs followed by the ushort event0, each tagged the same way as in the
			/// other classes.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)16, "src_role_id", (byte)16, "dst_role_id", (byte)12, "event0"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Derives from PKit.Struct, so it has a version hash and metadata but no message ID or
		/// messageID() override. In this file it appears only as the element type of
		/// NotifyCombatResult's two team lists.
		/// </summary>
		public class ResultNode : PKit.Struct
		{
			public const uint __VHASH__ = 562985341;

			public ResultNode()
			{
			}

			public ulong role_id;
			public System.Collections.Generic.List<TELNERIO.Common.BattleFieldDef.PropertyInfo> property_infos;

			public static readonly new object[] __META__ = new object[]{(byte)16, "role_id", (byte)111, (byte)102, "property_infos", typeof(TELNERIO.Common.BattleFieldDef.PropertyInfo)};
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyCombatResult : PKit.Message
		{
			public const ushort __MSGID__ = 7717;
			public const uint __VHASH__ = 1338828291;

			public NotifyCombatResult()
			{
			}

			public ushort battle_field_result;
			public int combat_elapse_time;
			public System.Collections.Generic.List<ResultNode> red_team;
			public System.Collections.Generic.List<ResultNode> blue_team;
			/// <summary>
			/// A list of plain ulong values rather than objects, so its elements need no typeof.
			/// </summary>
			public System.Collections.Generic.List<ulong> continue_unwin_role_ids;

			/// <summary>
			/// Three list shapes share this array. red_team and blue_team use 111, 102, name and
			/// typeof(ResultNode), while continue_unwin_role_ids is written 111, 16 and the name,
			/// with no typeof, because its elements are ulong.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)12, "battle_field_result", (byte)13, "combat_elapse_time", (byte)111, (byte)102, "red_team", typeof(ResultNode), (byte)111, (byte)102, "blue_team", typeof(ResultNode), (byte)111, (byte)16, "continue_unwin_role_ids"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyArenaData : PKit.Message
		{
			public const ushort __MSGID__ = 7718;
			public const uint __VHASH__ = 1328799224;

			public ReplyArenaData()
			{
			}

			public int season_3vs3_win_count;
			public int season_6vs6_win_count;
			public int weekly_3vs3_race_count;
			public int weekly_6vs6_race_count;
			public int weekly_gain_point;

			/// <summary>
			/// Five int fields, each tagged 13, in the order they are declared.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)13, "season_3vs3_win_count", (byte)13, "season_6vs6_win_count", (byte)13, "weekly_3vs3_race_count", (byte)13, "weekly_6vs6_race_count", (byte)13, "weekly_gain_point"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyPunishRegister : PKit.Message
		{
			public const ushort __MSGID__ = 7719;
			public const uint __VHASH__ = 1298261778;

			public NotifyPunishRegister()
			{
			}

			public uint punish_time;

			public static readonly new object[] __META__ = new object[]{(byte)14, "punish_time"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyCurrentArenaProperty : PKit.Message
		{
			public const ushort __MSGID__ = 7720;
			public const uint __VHASH__ = 1643518179;

			public NotifyCurrentArenaProperty()
			{
			}

			public int cur_arena_3vs3_credit;
			public int cur_arena_6vs6_credit;
			public int cur_arena_point;

			public static readonly new object[] __META__ = new object[]{(byte)13, "cur_arena_3vs3_credit", (byte)13, "cur_arena_6vs6_credit", (byte)13, "cur_arena_point"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyChallengeRegister : PKit.Message
		{
			public const ushort __MSGID__ = 7721;
			public const uint __VHASH__ = 961081433;

			public ReplyChallengeRegister()
			{
			}

			public ushort result;

			public static readonly new object[] __META__ = new object[]{(byte)12, "result"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyChallengeInviteCount : PKit.Message
		{
			public const ushort __MSGID__ = 7722;
			public const uint __VHASH__ = 3017176769;

			public NotifyChallengeInviteCount()
			{
			}

			public int cur_invite_count;

			public static readonly new object[] __META__ = new object[]{(byte)13, "cur_invite_count"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Pairs a ulong role_id with role_name. In this file it is used only as the element type
		/// of SeasonRaceData.roles.
		/// </summary>
		public class RaceRoleInfo : PKit.Struct
		{
			public const uint __VHASH__ = 3142778792;

			public RaceRoleInfo()
			{
			}

			public ulong role_id;
			public string role_name;

			public static readonly new object[] __META__ = new object[]{(byte)16, "role_id", (byte)31, "role_name"};
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Shared by ReplyChallengeCurSeason and ReplyChallengeLastSeason, so a change to its
		/// fields or __META__ changes what both messages contain.
		/// </summary>
		public class SeasonRaceData : PKit.Struct
		{
			public const uint __VHASH__ = 1140519258;

			public SeasonRaceData()
			{
			}

			public uint season_race_time;
			/// <summary>
			/// Two separate ulong fields with the same names as in ReplyChallengeRaceProgress,
			/// which sends only this pair.
			/// </summary>
			public ulong hi_array_status;
			public ulong low_array_status;
			public uint seacon_race_status;
			public System.Collections.Generic.List<RaceRoleInfo> roles;

			public static readonly new object[] __META__ = new object[]{(byte)14, "season_race_time", (byte)16, "hi_array_status", (byte)16, "low_array_status", (byte)14, "seacon_race_status", (byte)111, (byte)102, "roles", typeof(RaceRoleInfo)};
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyChallengeCurSeason : PKit.Message
		{
			public const ushort __MSGID__ = 7723;
			public const uint __VHASH__ = 3231678679;

			public ReplyChallengeCurSeason()
			{
			}

			public ushort round;
			public bool round_in_progress;
			public System.Collections.Generic.List<TELNERIO.Common.BattleFieldInstDef.ChampionInfo> champions;
			/// <summary>
			/// SeasonRaceData is a class, so this holds a reference that stays null until assigned.
			/// </summary>
			public SeasonRaceData race_data;

			/// <summary>
			/// Mixes a bool (tag 1), a list of ChampionInfo from
			/// TELNERIO.Common.BattleFieldInstDef, and a single nested SeasonRaceData written as
			/// 102, name and typeof.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)12, "round", (byte)1, "round_in_progress", (byte)111, (byte)102, "champions", typeof(TELNERIO.Common.BattleFieldInstDef.ChampionInfo), (byte)102, "race_data", typeof(SeasonRaceData)};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Holds only race_data, without the round and champion data of ReplyChallengeCurSeason.
		/// </summary>
		public class ReplyChallengeLastSeason : PKit.Message
		{
			public const ushort __MSGID__ = 7724;
			public const uint __VHASH__ = 1742261082;

			public ReplyChallengeLastSeason()
			{
			}

			public SeasonRaceData race_data;

			public static readonly new object[] __META__ = new object[]{(byte)102, "race_data", typeof(SeasonRaceData)};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyChallengeRaceProgress : PKit.Message
		{
			public const ushort __MSGID__ = 7725;
			public const uint __VHASH__ = 2929734648;

			public ReplyChallengeRaceProgress()
			{
			}

			public ulong hi_array_status;
			public ulong low_array_status;

			public static readonly new object[] __META__ = new object[]{(byte)16, "hi_array_status", (byte)16, "low_array_status"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyChallengeInviteStatus : PKit.Message
		{
			public const ushort __MSGID__ = 7726;
			public const uint __VHASH__ = 3218254701;

			public NotifyChallengeInviteStatus()
			{
			}

			public ulong aoi_id;
			public bool has_invite;

			public static readonly new object[] __META__ = new object[]{(byte)16, "aoi_id", (byte)1, "has_invite"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyChallengeRight : PKit.Message
		{
			public const ushort __MSGID__ = 7727;
			public const uint __VHASH__ = 156896765;

			public NotifyChallengeRight()
			{
			}

			public bool is_registered;

			public static readonly new object[] __META__ = new object[]{(byte)1, "is_registered"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Sends the same round and flag pair as ReplyChallengeCurSeason, where the flag is named
		/// round_in_progress.
		/// </summary>
		public class NotifyCurRound : PKit.Message
		{
			public const ushort __MSGID__ = 7728;
			public const uint __VHASH__ = 1752902142;

			public NotifyCurRound()
			{
			}

			public ushort round;
			public bool in_progress;

			public static readonly new object[] __META__ = new object[]{(byte)12, "round", (byte)1, "in_progress"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyNewChampion : PKit.Message
		{
			public const ushort __MSGID__ = 7729;
			public const uint __VHASH__ = 149610075;

			public NotifyNewChampion()
			{
			}

			public string appointer;
			public TELNERIO.Common.BattleFieldInstDef.ChampionInfo champion;
			public ulong mg_id;
			public string mg_name;
			public ushort job;
			public ushort level;

			/// <summary>
			/// Six entries in declaration order: a string (31), a nested ChampionInfo (102 with
			/// typeof), a ulong, a second string and two ushorts.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)31, "appointer", (byte)102, "champion", typeof(TELNERIO.Common.BattleFieldInstDef.ChampionInfo), (byte)16, "mg_id", (byte)31, "mg_name", (byte)12, "job", (byte)12, "level"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyAppointViceChampion : PKit.Message
		{
			public const ushort __MSGID__ = 7730;
			public const uint __VHASH__ = 2191919413;

			public ReplyAppointViceChampion()
			{
			}

			public ushort result;
			public string tar_role_name;

			public static readonly new object[] __META__ = new object[]{(byte)12, "result", (byte)31, "tar_role_name"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyBanSpeakRoles : PKit.Message
		{
			public const ushort __MSGID__ = 7731;
			public const uint __VHASH__ = 4281311033;

			public ReplyBanSpeakRoles()
			{
			}

			public uint version;
			/// <summary>
			/// A list of ChampionBanSpeakRole objects, sent alongside the uint version field.
			/// </summary>
			public System.Collections.Generic.List<TELNERIO.Common.BattleFieldInstDef.ChampionBanSpeakRole> ban_roles;

			public static readonly new object[] __META__ = new object[]{(byte)14, "version", (byte)111, (byte)102, "ban_roles", typeof(TELNERIO.Common.BattleFieldInstDef.ChampionBanSpeakRole)};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyBanSpeak : PKit.Message
		{
			public const ushort __MSGID__ = 7732;
			public const uint __VHASH__ = 630720195;

			public ReplyBanSpeak()
			{
			}

			public ushort result;
			public int ban_speak_count;
			public ulong tar_role_id;
			public string tar_role_name;

			public static readonly new object[] __META__ = new object[]{(byte)12, "result", (byte)13, "ban_speak_count", (byte)16, "tar_role_id", (byte)31, "tar_role_name"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyUnBanSpeak : PKit.Message
		{
			public const ushort __MSGID__ = 7733;
			public const uint __VHASH__ = 3445534732;

			public ReplyUnBanSpeak()
			{
			}

			public ushort result;
			public ulong tar_role_id;

			public static readonly new object[] __META__ = new object[]{(byte)12, "result", (byte)16, "tar_role_id"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Carries only ban_speak_count, the same int field that ReplyBanSpeak sends along with its
		/// result and target.
		/// </summary>
		public class NotifyUpdateBanSpeakCount : PKit.Message
		{
			public const ushort __MSGID__ = 7734;
			public const uint __VHASH__ = 2070165861;

			public NotifyUpdateBanSpeakCount()
			{
			}

			public int ban_speak_count;

			public static readonly new object[] __META__ = new object[]{(byte)13, "ban_speak_count"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyChampionEnterScene : PKit.Message
		{
			public const ushort __MSGID__ = 7735;
			public const uint __VHASH__ = 2264380763;

			public NotifyChampionEnterScene()
			{
			}

			/// <summary>
			/// A plain string here and in the ban-speak notifications, unlike the ChampionInfo
			/// objects in NotifyNewChampion and NotifyChampionDataOnEnterScene.
			/// </summary>
			public string champion;

			public static readonly new object[] __META__ = new object[]{(byte)31, "champion"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyChampionExpire : PKit.Message
		{
			public const ushort __MSGID__ = 7736;
			public const uint __VHASH__ = 1121206489;

			public NotifyChampionExpire()
			{
			}


			/// <summary>
			/// Empty because the class declares no fields, so the message carries nothing beyond
			/// its ID and hash, as with AutoTransferEnd.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyChampionBanSpeak : PKit.Message
		{
			public const ushort __MSGID__ = 7737;
			public const uint __VHASH__ = 243103255;

			public NotifyChampionBanSpeak()
			{
			}

			public string champion;
			public uint champion_status;
			public int ban_left_time;

			public static readonly new object[] __META__ = new object[]{(byte)31, "champion", (byte)14, "champion_status", (byte)13, "ban_left_time"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Same layout as NotifyChampionBanSpeak without ban_left_time.
		/// </summary>
		public class NotifyChampionUnBanSpeak : PKit.Message
		{
			public const ushort __MSGID__ = 7738;
			public const uint __VHASH__ = 1775493845;

			public NotifyChampionUnBanSpeak()
			{
			}

			public string champion;
			public uint champion_status;

			public static readonly new object[] __META__ = new object[]{(byte)31, "champion", (byte)14, "champion_status"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Sends a whole ChampionInfo object, while NotifyChampionEnterScene sends only a string.
		/// </summary>
		public class NotifyChampionDataOnEnterScene : PKit.Message
		{
			public const ushort __MSGID__ = 7739;
			public const uint __VHASH__ = 1832401215;

			public NotifyChampionDataOnEnterScene()
			{
			}

			public TELNERIO.Common.BattleFieldInstDef.ChampionInfo champion;

			public static readonly new object[] __META__ = new object[]{(byte)102, "champion", typeof(TELNERIO.Common.BattleFieldInstDef.ChampionInfo)};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyChallengeBeginTime : PKit.Message
		{
			public const ushort __MSGID__ = 7740;
			public const uint __VHASH__ = 3883748147;

			public ReplyChallengeBeginTime()
			{
			}

			public uint cur_challenge_begin_time;
			public uint next_challenge_begin_time;

			public static readonly new object[] __META__ = new object[]{(byte)14, "cur_challenge_begin_time", (byte)14, "next_challenge_begin_time"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyGoldBossCalc : PKit.Message
		{
			public const ushort __MSGID__ = 7741;
			public const uint __VHASH__ = 1076568676;

			public NotifyGoldBossCalc()
			{
			}

			public System.Collections.Generic.List<ushort> kill_boss_list;
			public int your_rank;
			public int your_score;

			/// <summary>
			/// kill_boss_list is a list of ushort, written as 111, 12 and the name with no typeof.
			/// your_rank is an int here (tag 13).
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)111, (byte)12, "kill_boss_list", (byte)13, "your_rank", (byte)13, "your_score"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Used only as the element type of ReplyGoldBossRank.top_roles. It holds a name and score
		/// but no role ID.
		/// </summary>
		public class GoldBossRankData : PKit.Struct
		{
			public const uint __VHASH__ = 2513417879;

			public GoldBossRankData()
			{
			}

			public string name;
			public int score;

			public static readonly new object[] __META__ = new object[]{(byte)31, "name", (byte)13, "score"};
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyGoldBossRank : PKit.Message
		{
			public const ushort __MSGID__ = 7742;
			public const uint __VHASH__ = 3053890;

			public ReplyGoldBossRank()
			{
			}

			public System.Collections.Generic.List<GoldBossRankData> top_roles;
			/// <summary>
			/// A ushort here (tag 12), while NotifyGoldBossCalc sends your_rank as an int, so a
			/// rank carried by both must lie between 0 and 65535.
			/// </summary>
			public ushort your_rank;
			public int your_score;

			public static readonly new object[] __META__ = new object[]{(byte)111, (byte)102, "top_roles", typeof(GoldBossRankData), (byte)12, "your_rank", (byte)13, "your_score"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyTakeGoldBossReward : PKit.Message
		{
			public const ushort __MSGID__ = 7743;
			public const uint __VHASH__ = 3046073750;

			public ReplyTakeGoldBossReward()
			{
			}

			public ushort result_code;

			public static readonly new object[] __META__ = new object[]{(byte)12, "result_code"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Sends names only, as a list of strings (111, 31), without the scores that
		/// ReplyGoldBossRank includes.
		/// </summary>
		public class NotifyGoldBossRank : PKit.Message
		{
			public const ushort __MSGID__ = 7744;
			public const uint __VHASH__ = 744245131;

			public NotifyGoldBossRank()
			{
			}

			public System.Collections.Generic.List<string> top_names;

			public static readonly new object[] __META__ = new object[]{(byte)111, (byte)31, "top_names"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyYourRank : PKit.Message
		{
			public const ushort __MSGID__ = 7745;
			public const uint __VHASH__ = 707074054;

			public NotifyYourRank()
			{
			}

			public ushort your_rank;

			public static readonly new object[] __META__ = new object[]{(byte)12, "your_rank"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Highest ID in this range and has no fields. AutoTransferStart, also fieldless, is
		/// declared in S2C_Common with ID 30100.
		/// </summary>
		public class AutoTransferEnd : PKit.Message
		{
			public const ushort __MSGID__ = 7746;
			public const uint __VHASH__ = 2296468483;

			public AutoTransferEnd()
			{
			}


			public static readonly new object[] __META__ = new object[]{};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

	}
}
