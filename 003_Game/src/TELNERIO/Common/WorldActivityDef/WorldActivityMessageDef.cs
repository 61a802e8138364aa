/*
 * Defines integer codes for world activity kinds and reward tiers, and five PKit.Struct records
 * that describe web and world activities. Each record has public fields and a static __META__
 * table that lists those fields in declaration order, each name preceded by a one-byte tag.
 * metaData() returns that table and versionHash() returns the record's own constant. In this file
 * the tag follows the field's C# type: 12 for ushort, 13 for int and 14 for uint.
 * WorldActivityTemplate has every field of WorldActivityData plus a weekly start and end window.
 */
using PKit;


namespace TELNERIO.Common.WorldActivityDef
{   
    /// <summary>
    /// Values 6 and 7 have no name here, so a code in that gap matches no constant; MAX is 34, one
    /// above FEAST.
    /// </summary>
    public class WorldActivityType
	{
		public const int NONE = 0;
		public const int CALL_NPC = 1;
		public const int PLAYER_EXERCISE_MULTI = 2;
		public const int PLAYER_SECURICAR_MULTI = 3;
		public const int BATTLEFIELD = 4;
		public const int MG_MANOR_BEAST = 5;
		public const int CALL_NPC_FORCE = 8;
		public const int BATTLE_FIELD_OPEN = 9;
		public const int MG_ACTIVITY = 10;
		public const int SCRIPT = 11;
		public const int SONG_JIN_FIGHT = 12;
		public const int SONG_JIN_FACTION_FIGHT = 13;
		public const int EVIL_FIGHT = 14;
		public const int BLOOD_FIGHT = 15;
		public const int INVASION = 16;
		public const int PK_KING = 17;
		public const int RANDOM_SHOP = 18;
		public const int DECLARE_GUILD_FIGHT = 19;
		public const int OPEN_GUILD_FIGHT = 20;
		public const int GIVE_UP_DOMAIN = 21;
		public const int DECLARE_DOMAIN_FIGHT = 22;
		public const int OPEN_DOMAIN_FIGHT = 23;
		public const int MG_DOMAIN_BEAST = 24;
		public const int PICK_UP_MONEY = 25;
		public const int GOLD_BOSS = 26;
		public const int LIGHT_MOUNTAIN_ENROLL = 27;
		public const int LIGHT_MOUNTAIN_FIGHT = 28;
		public const int INST_VIP3 = 29;
		public const int INST_VIP6 = 30;
		public const int MAP_FACTION_BATTLE = 31;
		public const int EXAM = 32;
		public const int FEAST = 33;
		public const int MAX = 34;
	}

	/// <summary>
	/// INVALID is 0 and sits apart from the three tiers LOW=1, MID=2 and HIGH=3, so a field left at
	/// its default value of zero equals INVALID rather than any tier.
	/// </summary>
	public class RewardMultiType
	{
		public const int INVALID = 0;
		public const int LOW = 1;
		public const int MID = 2;
		public const int HIGH = 3;
	}

	public class WebActivityData : PKit.Struct
	{
		public const uint __VHASH__ = 0x907102E6;

		public ushort web_activity_type;
		/// <summary>
		/// val is signed (tag 13) and expire_time is unsigned (tag 14); if either field's type
		/// changes, its tag in __META__ must change with it.
		/// </summary>
		public int val;
		public uint expire_time;
		
		public static readonly object[] __META__ = new object[] {
			(byte)12, "web_activity_type",
			(byte)13, "val",
			(byte)14, "expire_time"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	public class WorldActivityTime : PKit.Struct
	{
		public const uint __VHASH__ = 0xDC329D5D;

		public ushort world_activity_type;
		public ushort sub_type;
		public uint begin_time;
		public uint end_time;
		
		public static readonly object[] __META__ = new object[] {
			(byte)12, "world_activity_type",
			(byte)12, "sub_type",
			(byte)14, "begin_time",
			(byte)14, "end_time"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries only EffectType and EffectValue, the two effect fields of WorldActivityData, under
	/// its own version hash.
	/// </summary>
	public class WorldActivityDataForC : PKit.Struct
	{
		public const uint __VHASH__ = 0xE882D376;

		public ushort EffectType;
		public uint EffectValue;
		
		public static readonly object[] __META__ = new object[] {
			(byte)12, "EffectType",
			(byte)14, "EffectValue"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	public class WorldActivityData : PKit.Struct
	{
		public const uint __VHASH__ = 0x61A15D6E;

		public uint SerialID;
		public ushort GroupID;
		public ushort EffectType;
		public uint EffectValue;
		public ushort EffectMapID;
		public uint MapInstanceID;
		public uint SystemNoticeID;
		
		public static readonly object[] __META__ = new object[] {
			(byte)14, "SerialID",
			(byte)12, "GroupID",
			(byte)12, "EffectType",
			(byte)14, "EffectValue",
			(byte)12, "EffectMapID",
			(byte)14, "MapInstanceID",
			(byte)14, "SystemNoticeID"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// The fields match WorldActivityData, with StartDayOfWeek/StartTime and EndDayOfWeek/EndTime
	/// inserted after GroupID; __META__ lists them at the same position, so the field order and the
	/// table order stay aligned.
	/// </summary>
	public class WorldActivityTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0x1971039D;

		public uint SerialID;
		public ushort GroupID;
		public ushort StartDayOfWeek;
		/// <summary>
		/// StartTime and EndTime are signed int (tag 13), while the day-of-week fields are ushort
		/// (tag 12).
		/// </summary>
		public int StartTime;
		public ushort EndDayOfWeek;
		public int EndTime;
		public ushort EffectType;
		public uint EffectValue;
		public ushort EffectMapID;
		public uint MapInstanceID;
		public uint SystemNoticeID;
		
		public static readonly object[] __META__ = new object[] {
			(byte)14, "SerialID",
			(byte)12, "GroupID",
			(byte)12, "StartDayOfWeek",
			(byte)13, "StartTime",
			(byte)12, "EndDayOfWeek",
			(byte)13, "EndTime",
			(byte)12, "EffectType",
			(byte)14, "EffectValue",
			(byte)12, "EffectMapID",
			(byte)14, "MapInstanceID",
			(byte)14, "SystemNoticeID"
		};
		
		public override uint versionHash() { return __VHASH__;}
		public override object[] metaData() { return __META__; }
	}
} // namespace TELNERIO.Common.WorldActivityDef {
