/*
 * Defines achievement limits and the condition and reward kinds as int constant groups. It also
 * defines AchievementTemplate, a PKit.Struct record for one achievement with a condition target, a
 * count, two item reward slots and two typed reward slots. Like the other records, it reports its
 * __VHASH__ through versionHash() and its field list through metaData().
 */
using PKit;
using System;
namespace TELNERIO.Common.AchievementDef
{
	public class _
	{
		/// <summary>
		/// Both caps are 512. A ushort id could go much higher, so the field type alone does not
		/// enforce either cap.
		/// </summary>
		public const ushort ACHIEVEMENT_COUNT_MAX = 512;
		public const ushort ACHIEVEMENT_CONDITION_COUNT_MAX = 512;
		
	}

	/// <summary>
	/// Kinds run from 1 to 45 without gaps. MAX is 46, one past the last kind and equal to the
	/// number of values including INVALID (0 through 45), so it can size an array indexed by kind.
	/// </summary>
	public class AchievementConditionType
	{
		public const int INVALID = 0;
		public const int RT_LEVEL = 1;
		public const int JOIN_MAP_INST_CALC = 2;
		public const int FINISH_MAP_INST = 3;
		public const int COMBAT_POWER = 4;
		public const int MONEY = 5;
		public const int FACTION_LV = 6;
		public const int FINISH_MAIN_QUEST = 7;
		public const int FINISH_JOB_QUEST = 8;
		public const int FINISH_FACTION_QUEST = 9;
		public const int LEARN_SKILL = 10;
		public const int KILL_NPC = 11;
		public const int WIN_LADDER = 12;
		public const int JOB_MARTIALART = 13;
		public const int LEARN_SELF_CREATE_SKILL = 14;
		public const int EQUIP_STRENGTHEN_LV_SUM = 15;
		public const int EQUIP_LV = 16;
		public const int GEM_LV_SUM = 17;
		public const int EQUIP_IMPROVE_LV_SUM = 18;
		public const int JOIN_MG = 19;
		public const int JOIN_MG_ACTIVITY = 20;
		public const int JOIN_MG_PRAY = 21;
		public const int MG_DOMAIN = 22;
		public const int ADD_FRIEND = 23;
		public const int WING_STRENGTH_LV = 24;
		public const int WING_STONE_SUM = 25;
		public const int WING_SOUL_LV = 26;
		public const int WING_GHOST_LV = 27;
		public const int GET_PET_QUALITY = 28;
		public const int PET_LV = 29;
		public const int PET_STAR = 30;
		public const int PET_SKILL_COUNT = 31;
		public const int RAISE_PULSE_POINT = 32;
		public const int FINISH_PULSE = 33;
		public const int EQUIP_FATE_QUALITY = 34;
		public const int EQUIP_FATE_LV_SUM = 35;
		public const int KILL_OTHER_FACTION_PLAYER = 36;
		public const int FINISH_KILL_QUEST = 37;
		public const int JOIN_MG_DOMAIN_WAR = 38;
		public const int FINISH_DOMAIN_QUEST = 39;
		public const int JOIN_MG_MANOR_WAR = 40;
		public const int RELEASE_PET = 41;
		public const int WIN_INVASION = 42;
		public const int JOB_CREDIT = 43;
		public const int ROLE_TITLE = 44;
		public const int ENTER_MAP_INST = 45;
		public const int MAX = 46;
		
	}

	/// <summary>
	/// MAX is 6, one past TITLE at 5, which gives six values from INVALID through TITLE.
	/// </summary>
	public class AchievementRewardType
	{
		public const int INVALID = 0;
		public const int MONEY = 1;
		public const int BIND_SMONEY = 2;
		public const int PUBLIC_SPELL_EXP = 3;
		public const int EXP = 4;
		public const int TITLE = 5;
		public const int MAX = 6;
		
	}

	/// <summary>
	/// Reward item ids are uint while their counts are ushort, so one slot can grant at most 65535
	/// items. ConditionTargetCount and both RewardCount fields are signed int.
	/// </summary>
	public class AchievementTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 1741495611u;
		public ushort AchievementID;
		public string AchievementName;
		public ushort Type;
		public ushort ConditionType;
		public uint ConditionTargetID;
		public int ConditionTargetCount;
		public string ConditionDesc;
		public uint RewardItemID1;
		public ushort RewardItemCount1;
		public uint RewardItemID2;
		public ushort RewardItemCount2;
		public ushort RewardType1;
		public int RewardCount1;
		public ushort RewardType2;
		public int RewardCount2;
		public ushort WorldSystemInfoID;
		/// <summary>
		/// Strings take their own tag, distinct from the numeric ones, and the entries follow the
		/// declarations above exactly.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "AchievementID", (byte)31, "AchievementName", (byte)12, "Type", (byte)12, "ConditionType", (byte)14, "ConditionTargetID", (byte)13, "ConditionTargetCount", (byte)31, "ConditionDesc", (byte)14, "RewardItemID1", (byte)12, "RewardItemCount1", (byte)14, "RewardItemID2", (byte)12, "RewardItemCount2", (byte)12, "RewardType1", (byte)13, "RewardCount1", (byte)12, "RewardType2", (byte)13, "RewardCount2", (byte)12, "WorldSystemInfoID" };
		public override uint versionHash() { return AchievementTemplate.__VHASH__; }
		public override object[] metaData() { return AchievementTemplate.__META__; }
	}


}
