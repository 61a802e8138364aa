/*
 * Loads a table of global numeric parameters from a CSV file and publishes them as static fields
 * that the rest of the game reads directly. The three overrides split the work: LoadFile names the
 * file, LoadData fills an id-keyed dictionary of templates, and Init copies chosen ids into the
 * statics, rescaling or narrowing many of them, then empties the dictionary. GetValue is the only
 * lookup path; a missing id yields the caller's default (zero if none given) and, unless told
 * otherwise, an error log. Because Init clears the table, it needs LoadData to have run first, and
 * any GetValue call after Init sees only defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using Module;

namespace Data
{
	public class GlobalValueData : DataSource
	{
		/// <summary>
		/// Backing field for Instance(); stays null until the first call creates the object.
		/// </summary>
		static GlobalValueData instance;

		/// <summary>
		/// 24 * 3600 = 86400, and the week constant below builds on it: 7 * 86400 = 604800.
		/// </summary>
		public const int TIME_DAY_SECOND = 24 * 3600;
		public const int TIME_WEEK_SECOND = 7 * TIME_DAY_SECOND;
		/// <summary>
		/// The world activities of the Wuling (evil) and Mohists (blood) battle fields.
		/// </summary>
		public const int ACTIVITY_WULING = TELNERIO.Common.WorldActivityDef.WorldActivityType.EVIL_FIGHT;
		public const int ACTIVITY_MOHISTS = TELNERIO.Common.WorldActivityDef.WorldActivityType.BLOOD_FIGHT;

		/// <summary>
		/// The static fields from here down are written by Init. Any initializer below is only a
		/// starting value: Init assigns every field that has one, so once it runs the table value
		/// wins. If the id is missing, the field gets the fallback passed to GetValue, which is
		/// zero unless that call supplies one.
		/// </summary>
		public static float RESOUCE_TIME = 120f;
		public static int RMB_SMONEY_RATE = 10;
		public static float PET_MIN_FOLLOW_DISTANCE;
		public static float PET_MAX_FOLLOW_DISTANCE;
		public static float PET_FOLLOW_STOP_DISTANCE;
		public static int LOOP_START_NUM;
		public static ushort FACTION_LEVEL_COUNT;
		public static uint PRISON_BUFF;
		public static uint CAN_ATTACK_LEVEL;
		public static float WALK_SPEED_THRESHOLD;
		public static float SPRINT_CONSUME_THEW;
		public static ushort CONSUMEID_RELIVE;
		public static float BUFF_FX_SCALE_MAX;
		public static int SECRETLAND_MAX_BUYCOUNT;
		public static int CHALLENGE_MAX_BUYCOUNT;
		public static ushort TREASURE_HUNT_MIN_LEVEL;
		public static int QUEST_AUTO_TRACE_ID;
		public static float PET_ATTACK_MOVESPEED;
		public static float PET_ATTACK_INTERVAL;
		public static int QUEST_ACCEPT_DISTANCE;
		public static float SKILL_PICK_DEGREE;
		public static float SKILL_PICK_DISTANCE;
		public static int MIN_JOIN_FACTION_LEVEL;
		public static float PICK_INTERVAL;
		public static float LOOT_SHOW_TIME;
		public static float LOOT_FLY_SPEED;
		public static int ROLE_NAME_MIN_LENGTH;
		public static int ROLE_NAME_MAX_LENGTH;
		public static uint ITEM_GEM_STARTID;
		public static uint ITEMID_SECURE_AMULET;
		public static uint TREASUREHUNT_DEFAULT_MAP;
		public static int LEGENCY_ITEM_LEVEL;
		public static float SCENE_COLOR_DRAK_FADE_TIME;
		public static float SCENE_COLOR_DRAK_LAST_TIME;
		public static float SCENE_COLOR_BRIGHTEN_TIME;
		public static float SCENE_COLOR_MINEST;
		public static int MAX_STRENGTHEN_LEVEL;
		public static int MAX_SHOW_STRENGTHEN_LEVEL;
		public static float MAX_PICK_DIST;
		public static float LOOT_ACCELERATE;
		public static float LOOT_INIT_SPEED;
		public static float LOOT_DIST;
		public static int HIT_SOUND_COUNT;
		public static int ROLE_REINCARNATE_LEVEL;
		public static int COMBAT_PERCENT_START;
		public static int SPELL_PUBLIC_SPELL_EXP_TIPSID;
		public static int SKILL_CREATE_SKILL_TIPSID;
		public static int LIVENESS_MAX_VALUE;
		public static int AUCTION_MINEST_SMONEY;
		public static float EXP_MOVE_SPEED;
		public static int SERVER_START_TIME;
		public static bool PAYMENT_IS_OPEN;
		public static int TIME_SCROLL_IS_OPEN;
		public static int GEM_NORMAL_CLASS;
		public static float QUEST_AUXBOT_TIME;
		public static float QUEST_AUXBOT_SUBMIT_TIME;
		public static int ITEMID_GUILD_CONTRIBUTION;
		public static int ITEMID_GUILD_FUND;
		public static int ITEMID_GUILD_WOOD;
		public static int ITEMID_GUILD_STONE;
		public static int ITEMID_GUILD_JADE;
		public static float DEFAULT_MUSIC_VOLUME;
		public static float DEFAULT_SOUND_VOLUME;
		public static int BATTLEFIELD_LEAVE_TIME;
		public static int MAX_TEAM_MEMBER_COUNT;
		public static float RESET_MOVE_DIR_TIME;
		public static int WING_LEVELUP_LEVEL;
		public static int WING_MAX_SOUL;
		public static int WING_MAX_GHOST;
		public static int FATE_CALL_NPC_INDEX;
		public static int FATE_CALL_CONSUME;
		public static int FATE_MAX_BAG;
		public static ushort FATE_SELL_QUALITY;
		public static int LADDER_REPORT_COUNT;
		public static int FATE_HUNT_MIN_LEVEL;
		public static ushort BUFFID_NO_SWITCH_FACTION;
		public static int PET_NPC_TEMPLATEID;
		public static uint PET_ATTACK_FACTOR;
		public static int MARTIAL_SWITCH_CD;
		public static int PUSH_PAY_CD;
		public static ushort MARTIAL_SWITCH_OPEN_LEVEL;
		public static ushort SKILL_THINKING_MIN_LEVEL;
		public static uint SKILL_MIN_COMBAT_VALUE;
		public static ushort SKILL_MIN_COPY_LEVEL;
		public static int GUILD_MANOR_MAP_ID;
		public static int GUILD_MANOR_WAR_CONSUME_FUND;
		public static int GUILD_DOMAIN_WAR_CONSUME_FUND;
		public static int GUILD_DOMAIN_DECLARE_ADDITION;
		public static int GUILD_WIN_PROTECT_CD;
		public static int GUILD_FAIL_PROTECT_CD;
		public static ushort MALL_TOKEN_ITEM_ID;
		public static int IS_SHOW_VIP_GIFT;
		public static ushort GEM_SOURCE_ITEM;
		public static ushort ACTIVITY_GAMELEVEL_ACTIVITY_TIME;
		public static ushort ACTIVITY_GAMELEVEL_WULING_TOTAL_ROUND;
		public static ushort ACTIVITY_GAMELEVEL_MOHISTS_INIT_QUEST;
		public static ushort WULING_ENTER_TIME;
		public static ushort MOHISTS_ENTER_TIME;
		public static ushort ACTIVITY_GAMELEVEL_PREVIEW_TIME;
		public static ushort ACTIVITY_GAMELEVEL_WULING_REQITEM;
		public static ushort ACTIVITY_GAMELEVEL_MOHISTS_REQITEM;
		public static ushort GAMELEVEL_TEAM_MIN_MEMBER;
		public static ushort ACTIVITY_SHOW_CD_MIN_LEVEL;
		public static float PET_PROPERTY_FACTOR1;
		public static float PET_PROPERTY_FACTOR2;
		public static int LADDER_MATCH_CD;
		public static int LADDER_MINI_LEVEL;
		public static int LADDER_REFRESH_TIME;
		public static ushort SHOP_LADDER_SCORE_ID;
		public static int PET_EGG_AVATAR_SHOW_TIME;
		public static int PET_EGG_INTERVAL_TIME;
		public static ushort PK_KILL_PLAYER_SCORE_FORMULA_ID;
		public static ushort PK_END_SKILL_SCORE_FORMULA_ID;
		public static int MAX_FX_COUNT;
		public static int TRACEPANEL_SHOWCOUNT1;
		public static int TRACEPANEL_SHOWCOUNT2;
		public static float LOD_UPDATE_TIME;
		public static float LOD_DIST_RATE;
		public static float LOD_COUNT_RATE;
		public static float LOD_CELL_SIZE;
		public static float FUNCTION_OPEN_AUTOFLY;
		public static ushort AUTO_BUY_MIN_LEVEL;
		public static int COMBAT_VALUE_HUGE;
		public static int AUTO_PLAY_VOICE_FLAG;
		public static ushort PET_OVER_LEVEL;
		public static short SCREEN_DARK_VALUE;
		public static float SMALLMAP_UI_SCALE;
		public static int AUTO_HUNT_FREE_LEVEL;
		public static int QUEST_TRANSFER_ITEM;
		public static float AUXBOT_PAUSE_TIME;
		public static int QUEST_TRANSFER_SMONEY;
		public static int SEAL_LEVEL_MULTIPLE;
		public static int SEAL_ACTIVE_LEVEL;
		public static int SEAL_ACTIVE_CREDIT;
		public static short SEAL_ACTIVE_JUSTICE_LEVEL;
		public static short SEAL_ACTIVE_EVIL_LEVEL;
		public static ushort ORANGE_MIN_LEVEL;
		public static ushort ORANGE_LOSE_LEVEL;
		public static ushort MAX_RIDE_STRENGTHEN_LEVEL;
		public static ushort MAX_RIDE_STAR_LEVEL;
		public static ushort MAX_RIDE_IMPROVE_LEVEL;
		public static ushort MIN_RIDE_STAR_QUALITY;
		public static ushort RIDE_IMPROVE_HIGH_QUALITY;
		public static ushort WEAK_FACTION_GIFT;
		public static int AUTO_REMAKE_MIN_SPEED;
		public static int AUTO_REMAKE_MAX_SPEED;
		public static float AUTO_REMAKE_SPEEDUP_TIME;
		public static int AUCTION_MIN_LEVEL;
		public static int AUCTION_INIT_CONSIGNMENT_COUNT;
		public static int CHAT_MAX_BYTES;
		public static ushort CHAT_WORLD_CHANNEL_LEVEL;
		public static ushort CHAT_SELF_SPEAK_COLOR_SWITCH;
		public static int RECHARGE_AMOUNT_TEST;
		public static int CHAT_CHANNEL_HISTORY_COUNT;
		public static int CHAT_TOTOAL_HISTORY_COUNT;
		public static int MAX_USE_TITLE_COUNT;
		public static ushort SOCIAL_START_LEVEL;
		public static ushort COUPLE_NPC;
		public static ushort COUPLE_RING;
		public static ushort BROTHERHOOD_NPC;
		public static ushort BROTHERHOOD_WINE;
		public static int RED_PACKET_MIN;
		public static ushort SAME_SEX_PARTY_CONSUME;
		public static float RING_ROTATE_ANGLE;
		public static int GAIN_AUTH_CODE_CD;
		public static int BLACK_MARKET_DISCOUNT;
		public static float SEAT_LEAVING_TIME;
		public static int SEAT_LEAVING_FRAME;
		public static float CAMERA_WALK_DISTANCE;
		public static float CAMERA_PINCH_SPEED;
		public static float BUFF_COMBAT_READY2;
		public static int PET_MAX_LEVEL;
		public static int GOV_REVIEW;
		public static int CHEST_VOUCHER;
		public static int CHEST_QUALITY;
		public static int GOD_WEAPN_STAR_MAX_LEVEL;
		public static int GOD_WEAPON_SPELL_MAX_LEVEL;
		public static int GOD_WEAPON_FOUR_UNLOCK;
		public static int GOD_WEAPON_SEVEN_UNLOCK;
		public static int CALL_CONSUME_SMONEY;
		public static int BLOOD_CONSUME_SMONEY;
		public static int EVIL_CONSUME_SMONEY;
		public static ushort YUAN_HAY_CAR;
		public static ushort MING_HAY_CAR;
		public static ushort GOD_BEAST_ID;
		public static ushort YUAN_BOSS;
		public static ushort MING_BOSS;
		public static ushort LIGHT_MOUNTAIN_MAP_ID;
		public static float AUTO_DISCONNECT_TIME;
		public static ushort LIGHT_MOUTAIN_RELIVE_ITEM;
		public static int LEAVE_FACTION_TIME;
		public static ushort OCCUPY_BASE;
		public static ushort OCCUPY_ADD;
		public static ushort JOIN_EXAM_LEVEL;
		public static ushort EXAM_BUFF_ID;
		public static float EXAM_ANSWER_TIME;
		public static ushort EXAM_MAX_COUNT;
		public static ushort EXAM_RANK_COUNT;
		public static ushort BOSS_SHOW_DELTA_LEVEL;
		public static ushort ONE_YUAN_GIFT;
		public static ushort BILLBOARD_ACTIVITY_SHOW_COUNT;
		public static float PAY_CD;
		public static ushort FACTION_TOKEN_ID;
		public static int INVEST_PLAN_CONSUME;

		/// <summary>
		/// Parameter rows keyed by their integer id. LoadData fills it, GetValue reads it, and Init
		/// empties it as its last step.
		/// </summary>
		Dictionary<int, GlobalValueTemplate> _dic = new Dictionary<int, GlobalValueTemplate>();

		public GlobalValueData()
		{
		}

		/// <summary>
		/// Fixed-size arrays that Init fills at hard-coded indices, so each length must cover the
		/// highest index written. For example, the chat arrays hold 15 slots and Init writes
		/// channel indices up to 10. Any slot Init never writes keeps the array's default of zero.
		/// </summary>
		public static int[] VIP_ENTER_SCENE_COEFFICIENT_1 = new int[3];
		public static int[] VIP_ENTER_SCENE_COEFFICIENT_2 = new int[3];
		public static float[] ATTACK_FORBIT_MOVE_TIME = new float[7];
		public static ushort[] TREASUREHUNT_TREASURE_COUNT = new ushort[5];
		public static ushort[] TREASUREHUNT_DIG_COUNT = new ushort[5];
		public static int[] PULSE_TIPS_ID = new int[8];
		public static ushort[] LADDER_PLAYER_AVATAR = new ushort[7];
		public static float[] COMBAT_VALUE_FACTOR = new float[10];
		public static ushort[] CHAT_CHANNEL_CD = new ushort[15];
		public static ushort[] CHAT_CHANNEL_CALTIME = new ushort[15];
		public static ushort[] CHAT_CHANNEL_COUNT = new ushort[15];
		public static ushort[] CHAT_CHANNEL_BANTIME = new ushort[15];
		public static ushort[] CONFIG_SKILL_UNLOCK_LEVEL = new ushort[4];
		public static uint[] ROLE_SCENE_ID = new uint[7];
		public static uint[] REWARD_ITEMID = new uint[20];
		/// <summary>
		/// Init replaces all of these initial values. MAX_SPEAK_TIME below, and RMB_SMONEY_RATE
		/// above, pass the same number as GetValue's fallback, so they keep it when their id is
		/// missing. The others drop to zero.
		/// </summary>
		public static int PING_GREEN_VALUE = 200;
		public static int PING_YELLOW_VALUE = 1000;
		public static int SYSTEM_SETTING_LEVE = 3;
		public static int SYSTEM_SETTING_PLAYER_MAX = 35;
		public static int FIRST_PAY_GIFT = 83;
		public static ushort MAX_PET_STAR = 6;
		public static int[] GAMELEVEL_VIP_ENTER_CONSUME = new int[2];
		public static ushort ACTIVITY_HALFHOUR_PREVIEW_TIME = 1800;
		public static int[] PET_COMBAT_PROPERTY_RATE = new int[40];
		public static ushort[] EVIL_GAMELEVEL_RATE = new ushort[3];
		public static ushort[] BLOOD_GAMELEVEL_RATE = new ushort[3];
		public static ushort[] PK_GAMELEVEL_RATE = new ushort[3];
		public static float MAX_SPEAK_TIME = 8f;
		public static float AUTO_REMAKE_INTERVAL = 0.2f;
		public static ushort[] PK_COMBO_KILL_COUNT = new ushort[7];
		public static int[] AUCTION_STORECHARGE_MONEY = new int[4];
		public static int[] AUCTION_STORECHARGE_SMONEY = new int[4];
		public static ushort[] FACTION_BATTLEFIELD_RATE = new ushort[3];
		public static int[] PK_PUNISH_BUFFID = new int[5];
		public static int[] PET_EGG_CD = new int[3];
		public static int MALL_MAX_BUY_COUNT = 999;
		public static int[] ANTIADDICTION_PHASE_TIME = new int[10];
		public static int[] FRATE_RATE = new int[3];
		public static int[] CHEST_TYPE_COUNT = new int[4];
		public static int[] SYSTEM_ACTIVITY_TYPE = new int[23];
		public static ushort[] FACTION_FLAG_ID = new ushort[14];
		public static ushort[] FACTION_SHOP_ID = new ushort[7];

		/// <summary>
		/// Lazily creates the single shared instance on first call and returns that same object
		/// afterwards.
		/// </summary>
		public static GlobalValueData Instance()
		{
			if (instance == null)
			{
				instance = new GlobalValueData();
			}
			return instance;
		}

		/// <summary>
		/// Hands the parameter CSV path to the base class loader. The rows only become available to
		/// GetValue once LoadData has run.
		/// </summary>
		public override void LoadFile()
		{
			LoadFileImpl("media/Data/Public_GlobalParameter.csv");
		}

		public override void LoadData()
		{
			// Fills _dic with one template per row, keyed by id. This must happen before Init,
			// which reads every value through _dic.
			LoadDataSheet(_dic);
		}

		/// <summary>
		/// Copies parameters from _dic into the statics in one pass, then clears _dic, so it is
		/// meant to run once per load. The loops build ids from a base plus the loop index. Most
		/// /1000f, /100f, /10000f and *0.01f factors turn stored integers into fractions, e.g. 1500
		/// * 0.001 = 1.5. Narrowing casts such as (ushort) and (short) keep only the low bits in
		/// C#'s default unchecked context.
		/// </summary>
		public override void Init()
		{
			// These two are fixed in code rather than read from the table.
			CONSUMEID_RELIVE = 1;
			LOOP_START_NUM = 1;
			RESOUCE_TIME = GetValue(1);
			// Stored in hundredths: a value of 150 gives 1.5.
			WALK_SPEED_THRESHOLD = GetValue(11) * 0.01f;
			SPRINT_CONSUME_THEW = GetValue(14);
			PET_MIN_FOLLOW_DISTANCE = GetValue(16);
			PET_MAX_FOLLOW_DISTANCE = GetValue(17);
			PET_FOLLOW_STOP_DISTANCE = GetValue(19);
			PET_MAX_LEVEL = GetValue(454);
			QUEST_TRANSFER_SMONEY = GetValue(30);
			// Index 0 of TREASUREHUNT_TREASURE_COUNT is never written and stays 0. The treasure
			// and dig counts come from paired ids (62/63, 64/65, 66/67, 240/241), one pair per
			// index.
			TREASUREHUNT_TREASURE_COUNT[1] = (ushort)GetValue(62);
			TREASUREHUNT_TREASURE_COUNT[2] = (ushort)GetValue(64);
			TREASUREHUNT_TREASURE_COUNT[3] = (ushort)GetValue(66);
			TREASUREHUNT_TREASURE_COUNT[4] = (ushort)GetValue(240);
			// The dig count at index 0 is set to zero explicitly, which matches the array default.
			TREASUREHUNT_DIG_COUNT[0] = 0;
			TREASUREHUNT_DIG_COUNT[1] = (ushort)GetValue(63);
			TREASUREHUNT_DIG_COUNT[2] = (ushort)GetValue(65);
			TREASUREHUNT_DIG_COUNT[3] = (ushort)GetValue(67);
			TREASUREHUNT_DIG_COUNT[4] = (ushort)GetValue(241);
			// The two coefficient arrays take alternating ids: i = 0 reads 73 and 74, i = 1 reads
			// 75 and 76, and i = 2 reads 77 and 78.
			for (int i = 0; i < 3; i++)
			{
				VIP_ENTER_SCENE_COEFFICIENT_1[i] = GetValue(73 + i * 2);
				VIP_ENTER_SCENE_COEFFICIENT_2[i] = GetValue(74 + i * 2);
			}
			// Starts at 1, so index 0 of both auction arrays stays 0. Money reads ids 89 to 91 and
			// SMONEY reads ids 92 to 94. The money value is divided by 100 and truncated toward
			// zero by the int cast, so 250 becomes 2.
			for (int i = 1; i < 4; i++)
			{
				AUCTION_STORECHARGE_MONEY[i] = (int)(GetValue(88 + i) / 100f);
				AUCTION_STORECHARGE_SMONEY[i] = GetValue(91 + i);
			}
			TREASURE_HUNT_MIN_LEVEL = (ushort)GetValue(80);
			PRISON_BUFF = (uint)GetValue(84);
			AUCTION_MIN_LEVEL = GetValue(87);
			// Id 88 sits just below the money ids read in the loop above. It is read here on its
			// own, not by that loop.
			AUCTION_INIT_CONSIGNMENT_COUNT = GetValue(88);
			CAN_ATTACK_LEVEL = (uint)GetValue(82);
			QUEST_AUTO_TRACE_ID = GetValue(96);
			PET_ATTACK_MOVESPEED = GetValue(103);
			PET_ATTACK_INTERVAL = GetValue(108) / 1000f;
			MIN_JOIN_FACTION_LEVEL = GetValue(118);
			FACTION_LEVEL_COUNT = (ushort)GetValue(119);
			// Fixed at 2 in code, not read from the table.
			BUFF_FX_SCALE_MAX = 2f;
			SECRETLAND_MAX_BUYCOUNT = GetValue(125);
			CHALLENGE_MAX_BUYCOUNT = GetValue(126);
			QUEST_ACCEPT_DISTANCE = GetValue(145);
			// Falls back to 10 when id 184 is missing, the same as the field's initializer.
			RMB_SMONEY_RATE = GetValue(184, 10);
			TREASUREHUNT_DEFAULT_MAP = (uint)GetValue(198);
			SKILL_THINKING_MIN_LEVEL = (ushort)GetValue(386);
			SKILL_MIN_COMBAT_VALUE = (uint)GetValue(387);
			SKILL_MIN_COPY_LEVEL = (ushort)GetValue(388);
			SKILL_PICK_DEGREE = GetValue(202);
			SKILL_PICK_DISTANCE = GetValue(203);
			SKILL_CREATE_SKILL_TIPSID = GetValue(389);
			// Fills indices 1 through 6 from ids 400 to 405 and leaves index 0 at 0. Each value is
			// scaled by 1/1000, so 250 becomes 0.25.
			for (int i = 1; i <= 6; i++)
			{
				ATTACK_FORBIT_MOVE_TIME[i] = GetValue(399 + i) / 1000f;
			}
			PICK_INTERVAL = GetValue(205);
			LOOT_SHOW_TIME = GetValue(206);
			LOOT_FLY_SPEED = GetValue(207);
			ROLE_NAME_MIN_LENGTH = GetValue(208);
			ROLE_NAME_MAX_LENGTH = GetValue(209);
			// Both ids are stored in the table as signed ints. A negative entry would wrap to a
			// large uint.
			ITEM_GEM_STARTID = (uint)GetValue(106);
			ITEMID_SECURE_AMULET = (uint)GetValue(134);
			IS_SHOW_VIP_GIFT = GetValue(266);
			GEM_SOURCE_ITEM = (ushort)GetValue(268);
			LEGENCY_ITEM_LEVEL = GetValue(210);
			for (int i = 0; i < 10; i++)
			{
				// Ids 211 to 220 fill all ten slots, each scaled by 1/10000, so 2500 becomes 0.25.
				COMBAT_VALUE_FACTOR[i] = GetValue(211 + i) / 10000f;
			}
			for (int i = 0; i < 4; i++)
			{
				CONFIG_SKILL_UNLOCK_LEVEL[i] = (ushort)GetValue(226 + i);
			}
			for (int i = 0; i < 3; i++)
			{
				// Ids 9518 to 9520 fill FRATE_RATE[0..2].
				FRATE_RATE[i] = GetValue(9518 + i);
			}
			// These four scene-colour values are all stored in thousandths of the value used.
			SCENE_COLOR_DRAK_FADE_TIME = GetValue(222) / 1000f;
			SCENE_COLOR_DRAK_LAST_TIME = GetValue(223) / 1000f;
			SCENE_COLOR_BRIGHTEN_TIME = GetValue(224) / 1000f;
			SCENE_COLOR_MINEST = GetValue(225) / 1000f;
			MAX_STRENGTHEN_LEVEL = GetValue(230);
			MAX_PICK_DIST = GetValue(231);
			LOOT_ACCELERATE = GetValue(232) / 1000f;
			LOOT_INIT_SPEED = GetValue(233) / 1000f;
			LOOT_DIST = GetValue(234);
			HIT_SOUND_COUNT = GetValue(235);
			ROLE_REINCARNATE_LEVEL = GetValue(236);
			COMBAT_PERCENT_START = GetValue(237);
			SPELL_PUBLIC_SPELL_EXP_TIPSID = GetValue(246);
			// Fills indices 1 to 22 from ids 4101 to 4122. Index 0 stays 0.
			for (int i = 1; i < 23; i++)
			{
				SYSTEM_ACTIVITY_TYPE[i] = GetValue(4100 + i);
			}
			// Indices 5, 18 and 19 of REWARD_ITEMID are never written and stay 0. Ids 269 to 273,
			// read into indices 4 and 9 to 12, are read again further down for the ITEMID_GUILD
			// fields, so those pairs end up holding the same values.
			REWARD_ITEMID[0] = (uint)GetValue(247);
			REWARD_ITEMID[1] = (uint)GetValue(248);
			REWARD_ITEMID[2] = (uint)GetValue(249);
			REWARD_ITEMID[3] = (uint)GetValue(250);
			REWARD_ITEMID[4] = (uint)GetValue(269);
			REWARD_ITEMID[6] = (uint)GetValue(253);
			REWARD_ITEMID[7] = (uint)GetValue(254);
			REWARD_ITEMID[8] = (uint)GetValue(255);
			REWARD_ITEMID[9] = (uint)GetValue(270);
			REWARD_ITEMID[10] = (uint)GetValue(271);
			REWARD_ITEMID[11] = (uint)GetValue(272);
			REWARD_ITEMID[12] = (uint)GetValue(273);
			REWARD_ITEMID[13] = (uint)GetValue(274);
			REWARD_ITEMID[14] = (uint)GetValue(275);
			REWARD_ITEMID[15] = (uint)GetValue(276);
			REWARD_ITEMID[16] = (uint)GetValue(277);
			REWARD_ITEMID[17] = (uint)GetValue(278);
			SERVER_START_TIME = GetValue(257);
			// Any non-zero value means open, and a missing id, which reads as 0, means closed.
			PAYMENT_IS_OPEN = GetValue(259) != 0;
			// The int result, or its fallback of 5, widens to float without scaling.
			SEAT_LEAVING_TIME = GetValue(260, 5);
			SEAT_LEAVING_FRAME = GetValue(261, 10);
			// Both camera values are stored in thousandths, with fallbacks of 1500 and 1000 before
			// scaling. A missing id 262 therefore gives 1.5, and a missing id 263 gives 1.0.
			CAMERA_WALK_DISTANCE = GetValue(262, 1500) * 0.001f;
			CAMERA_PINCH_SPEED = GetValue(263, 1000) * 0.001f;
			AUCTION_MINEST_SMONEY = GetValue(251);
			// Stored in hundredths: a value of 350 gives 3.5.
			EXP_MOVE_SPEED = GetValue(252) / 100f;
			DEFAULT_MUSIC_VOLUME = GetValue(308) / 1000f;
			DEFAULT_SOUND_VOLUME = GetValue(309) / 1000f;
			BATTLEFIELD_LEAVE_TIME = GetValue(310);
			MAX_TEAM_MEMBER_COUNT = GetValue(311);
			RESET_MOVE_DIR_TIME = GetValue(312) / 1000f;
			WING_LEVELUP_LEVEL = GetValue(314);
			WING_MAX_SOUL = GetValue(315);
			WING_MAX_GHOST = GetValue(316);
			PING_GREEN_VALUE = GetValue(317);
			PING_YELLOW_VALUE = GetValue(318);
			// Id 83 is out of sequence with the ids around it but is read here all the same.
			FIRST_PAY_GIFT = GetValue(83);
			LADDER_MATCH_CD = GetValue(319);
			LADDER_MINI_LEVEL = GetValue(320);
			LADDER_REFRESH_TIME = GetValue(321);
			SYSTEM_SETTING_PLAYER_MAX = GetValue(323);
			SYSTEM_SETTING_LEVE = GetValue(322);
			SHOP_LADDER_SCORE_ID = (ushort)GetValue(325);
			PUSH_PAY_CD = GetValue(462);
			// The value is narrowed to ushort before being stored in an int field, so only its low
			// 16 bits survive.
			FATE_CALL_NPC_INDEX = (ushort)GetValue(326);
			FATE_CALL_CONSUME = GetValue(327);
			FATE_MAX_BAG = GetValue(328);
			// Ids 329 to 336 fill PULSE_TIPS_ID[0..7].
			for (int i = 0; i < 8; i++)
			{
				PULSE_TIPS_ID[i] = GetValue(329 + i);
			}
			// Fills indices 1 to 6 from ids 339 to 344. Index 0 stays 0.
			for (int i = 1; i < 7; i++)
			{
				LADDER_PLAYER_AVATAR[i] = (ushort)GetValue(338 + i);
			}
			FATE_SELL_QUALITY = (ushort)GetValue(349);
			LADDER_REPORT_COUNT = GetValue(350);
			FATE_HUNT_MIN_LEVEL = GetValue(351);
			LIVENESS_MAX_VALUE = GetValue(379);
			TIME_SCROLL_IS_OPEN = GetValue(265);
			GEM_NORMAL_CLASS = (ushort)GetValue(267);
			QUEST_AUXBOT_TIME = GetValue(281);
			QUEST_AUXBOT_SUBMIT_TIME = GetValue(282);
			AUTO_BUY_MIN_LEVEL = (ushort)GetValue(472);
			// These calls pass explicit fallbacks, so a missing id still logs an error but yields
			// the given number, e.g. 100000 for COMBAT_VALUE_HUGE.
			COMBAT_VALUE_HUGE = GetValue(476, 100000);
			AUTO_PLAY_VOICE_FLAG = GetValue(477, 64);
			PET_OVER_LEVEL = (ushort)GetValue(479);
			SCREEN_DARK_VALUE = (short)GetValue(480, 32);
			// Stored in thousandths with a fallback of 2500, so a missing id gives 2.5.
			SMALLMAP_UI_SCALE = GetValue(481, 2500) / 1000f;
			AUTO_HUNT_FREE_LEVEL = GetValue(483);
			QUEST_TRANSFER_ITEM = GetValue(491);
			AUXBOT_PAUSE_TIME = GetValue(492) * 0.001f;
			// Ids 269 to 273 were also read above into REWARD_ITEMID[4] and [9..12], so the two
			// sets stay equal.
			ITEMID_GUILD_CONTRIBUTION = GetValue(269);
			ITEMID_GUILD_FUND = GetValue(270);
			ITEMID_GUILD_WOOD = GetValue(271);
			ITEMID_GUILD_STONE = GetValue(272);
			ITEMID_GUILD_JADE = GetValue(273);
			MAX_SHOW_STRENGTHEN_LEVEL = GetValue(280);
			PET_ATTACK_FACTOR = (uint)GetValue(423);
			MAX_PET_STAR = (ushort)GetValue(424);
			MARTIAL_SWITCH_CD = GetValue(430);
			MARTIAL_SWITCH_OPEN_LEVEL = (ushort)GetValue(432);
			MALL_TOKEN_ITEM_ID = (ushort)GetValue(431);
			BUFF_COMBAT_READY2 = GetValue(452);
			ORANGE_MIN_LEVEL = (ushort)GetValue(486);
			ORANGE_LOSE_LEVEL = (ushort)GetValue(493);
			SEAL_LEVEL_MULTIPLE = GetValue(1001);
			SEAL_ACTIVE_LEVEL = GetValue(1002);
			SEAL_ACTIVE_CREDIT = GetValue(1004);
			SEAL_ACTIVE_JUSTICE_LEVEL = (short)GetValue(1005);
			SEAL_ACTIVE_EVIL_LEVEL = (short)GetValue(1006);
			GUILD_MANOR_MAP_ID = GetValue(122);
			GUILD_MANOR_WAR_CONSUME_FUND = GetValue(8120);
			GUILD_DOMAIN_WAR_CONSUME_FUND = GetValue(8121);
			GUILD_WIN_PROTECT_CD = GetValue(8122);
			GUILD_FAIL_PROTECT_CD = GetValue(8123);
			GUILD_DOMAIN_DECLARE_ADDITION = GetValue(8135);
			// Three interleaved ranges are read per step: evil from 365 to 367, blood from 368 to
			// 370, and PK from 373 to 375. Ids 371 and 372 are not part of these ranges.
			for (int i = 0; i < 3; i++)
			{
				EVIL_GAMELEVEL_RATE[i] = (ushort)GetValue(365 + i);
				BLOOD_GAMELEVEL_RATE[i] = (ushort)GetValue(368 + i);
				PK_GAMELEVEL_RATE[i] = (ushort)GetValue(373 + i);
			}
			PK_KILL_PLAYER_SCORE_FORMULA_ID = (ushort)GetValue(376);
			PK_END_SKILL_SCORE_FORMULA_ID = (ushort)GetValue(377);
			// Ids 3200 to 3206 fill all seven combo slots.
			for (int i = 0; i < 7; i++)
			{
				PK_COMBO_KILL_COUNT[i] = (ushort)GetValue(3200 + i);
			}
			PET_EGG_AVATAR_SHOW_TIME = GetValue(353);
			PET_EGG_INTERVAL_TIME = GetValue(354);
			ACTIVITY_GAMELEVEL_ACTIVITY_TIME = (ushort)GetValue(355);
			ACTIVITY_GAMELEVEL_WULING_TOTAL_ROUND = (ushort)GetValue(356);
			ACTIVITY_GAMELEVEL_MOHISTS_INIT_QUEST = (ushort)GetValue(357);
			WULING_ENTER_TIME = (ushort)GetValue(358);
			MOHISTS_ENTER_TIME = (ushort)GetValue(359);
			ACTIVITY_GAMELEVEL_PREVIEW_TIME = (ushort)GetValue(362);
			ACTIVITY_GAMELEVEL_WULING_REQITEM = (ushort)GetValue(363);
			ACTIVITY_GAMELEVEL_MOHISTS_REQITEM = (ushort)GetValue(364);
			GAMELEVEL_TEAM_MIN_MEMBER = (ushort)GetValue(378);
			ACTIVITY_SHOW_CD_MIN_LEVEL = (ushort)GetValue(433);
			ACTIVITY_HALFHOUR_PREVIEW_TIME = (ushort)GetValue(9521);
			// Both pet factors are stored in ten-thousandths: 12000 gives 1.2.
			PET_PROPERTY_FACTOR1 = GetValue(9522) / 10000f;
			PET_PROPERTY_FACTOR2 = GetValue(9523) / 10000f;
			// Ids 360 and 361 fill both slots. Id 362 is the preview time read above.
			for (int i = 0; i < 2; i++)
			{
				GAMELEVEL_VIP_ENTER_CONSUME[i] = GetValue(360 + i);
			}
			// Narrowed to ushort before being stored in the int field, like FATE_CALL_NPC_INDEX.
			PET_NPC_TEMPLATEID = (ushort)GetValue(371);
			// Channel indices are assigned in the fixed order 4, 2, 1, 6, 5, 7, 9, 3, 8 from ids
			// 146 to 154, then channel 10 from id 3027. Indices 0 and 11 to 14 stay 0.
			CHAT_CHANNEL_CD[4] = (ushort)GetValue(146);
			CHAT_CHANNEL_CD[2] = (ushort)GetValue(147);
			CHAT_CHANNEL_CD[1] = (ushort)GetValue(148);
			CHAT_CHANNEL_CD[6] = (ushort)GetValue(149);
			CHAT_CHANNEL_CD[5] = (ushort)GetValue(150);
			CHAT_CHANNEL_CD[7] = (ushort)GetValue(151);
			CHAT_CHANNEL_CD[9] = (ushort)GetValue(152);
			CHAT_CHANNEL_CD[3] = (ushort)GetValue(153);
			CHAT_CHANNEL_CD[8] = (ushort)GetValue(154);
			CHAT_CHANNEL_CD[10] = (ushort)GetValue(3027);
			CHAT_WORLD_CHANNEL_LEVEL = (ushort)GetValue(450);
			CHAT_SELF_SPEAK_COLOR_SWITCH = (ushort)GetValue(455);
			// Only 13 of the 40 slots are filled, from ids 410 to 422 in order. Every other
			// property index keeps a rate of 0.
			PET_COMBAT_PROPERTY_RATE[6] = GetValue(410);
			PET_COMBAT_PROPERTY_RATE[10] = GetValue(411);
			PET_COMBAT_PROPERTY_RATE[11] = GetValue(412);
			PET_COMBAT_PROPERTY_RATE[13] = GetValue(413);
			PET_COMBAT_PROPERTY_RATE[14] = GetValue(414);
			PET_COMBAT_PROPERTY_RATE[17] = GetValue(415);
			PET_COMBAT_PROPERTY_RATE[18] = GetValue(416);
			PET_COMBAT_PROPERTY_RATE[19] = GetValue(417);
			PET_COMBAT_PROPERTY_RATE[20] = GetValue(418);
			PET_COMBAT_PROPERTY_RATE[21] = GetValue(419);
			PET_COMBAT_PROPERTY_RATE[22] = GetValue(420);
			PET_COMBAT_PROPERTY_RATE[23] = GetValue(421);
			PET_COMBAT_PROPERTY_RATE[24] = GetValue(422);
			MAX_FX_COUNT = GetValue(451);
			TRACEPANEL_SHOWCOUNT1 = GetValue(459);
			TRACEPANEL_SHOWCOUNT2 = GetValue(460);
			// These five values are stored in thousandths, each with its own fallback. For
			// example, a missing id 468 yields 500, which becomes 0.5.
			LOD_UPDATE_TIME = GetValue(467, 1000) / 1000f;
			LOD_DIST_RATE = GetValue(468, 500) / 1000f;
			LOD_COUNT_RATE = GetValue(469, 200) / 1000f;
			LOD_CELL_SIZE = GetValue(470, 2000) / 1000f;
			FUNCTION_OPEN_AUTOFLY = GetValue(471, 5000) / 1000f;
			// Ids 301 to 306 fill indices 1 to 6. Index 0 stays 0.
			for (int i = 1; i <= 6; i++)
			{
				ROLE_SCENE_ID[i] = (uint)GetValue(300 + i);
			}
			// Passes 8 as the fallback, so a missing id keeps the same value as the field
			// initializer.
			MAX_SPEAK_TIME = GetValue(1073, 8);
			MAX_RIDE_STRENGTHEN_LEVEL = (ushort)GetValue(1011);
			MAX_RIDE_STAR_LEVEL = (ushort)GetValue(1012);
			MAX_RIDE_IMPROVE_LEVEL = (ushort)GetValue(1013);
			MIN_RIDE_STAR_QUALITY = (ushort)GetValue(1014);
			RIDE_IMPROVE_HIGH_QUALITY = (ushort)GetValue(1015);
			// Each channel takes three consecutive ids (calc time, count, ban time), starting at
			// 3000. Channels follow the same order as the cooldown block: 4, 2, 1, 6, 5, 7, 9, 3,
			// 8. Channel 10 starts at 3028, because id 3027 is its cooldown.
			CHAT_CHANNEL_CALTIME[4] = (ushort)GetValue(3000);
			CHAT_CHANNEL_COUNT[4] = (ushort)GetValue(3001);
			CHAT_CHANNEL_BANTIME[4] = (ushort)GetValue(3002);
			CHAT_CHANNEL_CALTIME[2] = (ushort)GetValue(3003);
			CHAT_CHANNEL_COUNT[2] = (ushort)GetValue(3004);
			CHAT_CHANNEL_BANTIME[2] = (ushort)GetValue(3005);
			CHAT_CHANNEL_CALTIME[1] = (ushort)GetValue(3006);
			CHAT_CHANNEL_COUNT[1] = (ushort)GetValue(3007);
			CHAT_CHANNEL_BANTIME[1] = (ushort)GetValue(3008);
			CHAT_CHANNEL_CALTIME[6] = (ushort)GetValue(3009);
			CHAT_CHANNEL_COUNT[6] = (ushort)GetValue(3010);
			CHAT_CHANNEL_BANTIME[6] = (ushort)GetValue(3011);
			CHAT_CHANNEL_CALTIME[5] = (ushort)GetValue(3012);
			CHAT_CHANNEL_COUNT[5] = (ushort)GetValue(3013);
			CHAT_CHANNEL_BANTIME[5] = (ushort)GetValue(3014);
			CHAT_CHANNEL_CALTIME[7] = (ushort)GetValue(3015);
			CHAT_CHANNEL_COUNT[7] = (ushort)GetValue(3016);
			CHAT_CHANNEL_BANTIME[7] = (ushort)GetValue(3017);
			CHAT_CHANNEL_CALTIME[9] = (ushort)GetValue(3018);
			CHAT_CHANNEL_COUNT[9] = (ushort)GetValue(3019);
			CHAT_CHANNEL_BANTIME[9] = (ushort)GetValue(3020);
			CHAT_CHANNEL_CALTIME[3] = (ushort)GetValue(3021);
			CHAT_CHANNEL_COUNT[3] = (ushort)GetValue(3022);
			CHAT_CHANNEL_BANTIME[3] = (ushort)GetValue(3023);
			CHAT_CHANNEL_CALTIME[8] = (ushort)GetValue(3024);
			CHAT_CHANNEL_COUNT[8] = (ushort)GetValue(3025);
			CHAT_CHANNEL_BANTIME[8] = (ushort)GetValue(3026);
			CHAT_CHANNEL_CALTIME[10] = (ushort)GetValue(3028);
			CHAT_CHANNEL_COUNT[10] = (ushort)GetValue(3029);
			CHAT_CHANNEL_BANTIME[10] = (ushort)GetValue(3030);
			CHAT_MAX_BYTES = GetValue(3031);
			// Both history limits fall back to 50 when their ids are missing.
			CHAT_CHANNEL_HISTORY_COUNT = GetValue(3032, 50);
			CHAT_TOTOAL_HISTORY_COUNT = GetValue(3033, 50);
			WEAK_FACTION_GIFT = (ushort)GetValue(4204);
			// Only indices 0 to 2 are written, from ids 8105 to 8107, so indices 3 and 4 stay 0.
			// Each value is narrowed to ushort before being stored in the int array.
			PK_PUNISH_BUFFID[0] = (ushort)GetValue(8105);
			PK_PUNISH_BUFFID[1] = (ushort)GetValue(8106);
			PK_PUNISH_BUFFID[2] = (ushort)GetValue(8107);
			MAX_USE_TITLE_COUNT = GetValue(8143, 4);
			// Falls back to 201 when id 8200 is missing.
			SOCIAL_START_LEVEL = (ushort)GetValue(8200, 201);
			COUPLE_NPC = (ushort)GetValue(8201);
			COUPLE_RING = (ushort)GetValue(8202);
			BROTHERHOOD_NPC = (ushort)GetValue(8207);
			BROTHERHOOD_WINE = (ushort)GetValue(8208);
			RED_PACKET_MIN = GetValue(8210);
			SAME_SEX_PARTY_CONSUME = (ushort)GetValue(8212, 1);
			GAIN_AUTH_CODE_CD = GetValue(8300);
			AUTO_REMAKE_MIN_SPEED = GetValue(8400);
			AUTO_REMAKE_MAX_SPEED = GetValue(8401);
			// Overwrites the 0.2f initializer. It is stored in thousandths with no fallback, so a
			// missing id 8402 gives 0.
			AUTO_REMAKE_INTERVAL = GetValue(8402) / 1000f;
			AUTO_REMAKE_SPEEDUP_TIME = GetValue(8403) / 1000f;
			BUFFID_NO_SWITCH_FACTION = (ushort)GetValue(9510);
			// Ids 9511 to 9513 fill all three battlefield rates.
			for (int i = 0; i < 3; i++)
			{
				FACTION_BATTLEFIELD_RATE[i] = (ushort)GetValue(9511 + i);
			}
			RECHARGE_AMOUNT_TEST = GetValue(9515);
			// Ids 9094 to 9096 fill PET_EGG_CD[0..2].
			for (int i = 0; i < 3; i++)
			{
				PET_EGG_CD[i] = GetValue(9094 + i);
			}
			// Overwrites the 999 initializer. With no fallback, a missing id 9260 gives 0.
			MALL_MAX_BUY_COUNT = GetValue(9260);
			BLACK_MARKET_DISCOUNT = GetValue(9516);
			GOV_REVIEW = GetValue(9261);
			// Fills indices 1 to 3 from ids 9525 to 9527. A missing id silently yields 3600
			// because logging is turned off. Indices 0 and 4 to 9 stay 0.
			for (int i = 1; i <= 3; i++)
			{
				ANTIADDICTION_PHASE_TIME[i] = GetValue(9524 + i, 3600, false);
			}
			GOD_WEAPN_STAR_MAX_LEVEL = GetValue(1021);
			GOD_WEAPON_SPELL_MAX_LEVEL = GetValue(1022);
			GOD_WEAPON_FOUR_UNLOCK = GetValue(1023);
			GOD_WEAPON_SEVEN_UNLOCK = GetValue(1024);
			CHEST_VOUCHER = GetValue(485);
			CHEST_QUALITY = GetValue(484);
			// Ids 487 to 490 fill all four chest type counts.
			for (int i = 0; i < 4; i++)
			{
				CHEST_TYPE_COUNT[i] = GetValue(487 + i);
			}
			RING_ROTATE_ANGLE = GetValue(8216);
			CALL_CONSUME_SMONEY = GetValue(9538);
			LEAVE_FACTION_TIME = GetValue(9571);
			BLOOD_CONSUME_SMONEY = GetValue(9565);
			EVIL_CONSUME_SMONEY = GetValue(9566);
			YUAN_HAY_CAR = (ushort)GetValue(9545);
			MING_HAY_CAR = (ushort)GetValue(9546);
			GOD_BEAST_ID = (ushort)GetValue(9547);
			// Runs to FACTION_FLAG_ID.Length - 2 = 12, so indices 0 to 11 come from ids 9548 to
			// 9559. Ids 9560 and 9561 are the boss ids read below, so the last two flags, indices
			// 12 and 13, take ids 9562 and 9563 instead.
			for (int i = 0; i < FACTION_FLAG_ID.Length - 2; i++)
			{
				FACTION_FLAG_ID[i] = (ushort)GetValue(9548 + i);
			}
			FACTION_FLAG_ID[12] = (ushort)GetValue(9562);
			FACTION_FLAG_ID[13] = (ushort)GetValue(9563);
			YUAN_BOSS = (ushort)GetValue(9560);
			MING_BOSS = (ushort)GetValue(9561);
			LIGHT_MOUNTAIN_MAP_ID = (ushort)GetValue(9544);
			AUTO_DISCONNECT_TIME = GetValue(9567);
			LIGHT_MOUTAIN_RELIVE_ITEM = (ushort)GetValue(9568);
			// Ids 9581 to 9587 fill all seven faction shop slots.
			for (int i = 0; i < 7; i++)
			{
				FACTION_SHOP_ID[i] = (ushort)GetValue(9581 + i);
			}
			OCCUPY_BASE = (ushort)GetValue(9598);
			OCCUPY_ADD = (ushort)GetValue(9599);
			JOIN_EXAM_LEVEL = (ushort)GetValue(9609);
			EXAM_BUFF_ID = (ushort)GetValue(9612);
			EXAM_ANSWER_TIME = GetValue(9613);
			EXAM_MAX_COUNT = (ushort)GetValue(9614);
			EXAM_RANK_COUNT = (ushort)GetValue(9615);
			BOSS_SHOW_DELTA_LEVEL = (ushort)GetValue(9630);
			ONE_YUAN_GIFT = (ushort)GetValue(9640);
			BILLBOARD_ACTIVITY_SHOW_COUNT = (ushort)GetValue(9641);
			PAY_CD = GetValue(9642);
			FACTION_TOKEN_ID = (ushort)GetValue(9643);
			INVEST_PLAN_CONSUME = GetValue(9651);
			// Empties the table once every value is copied. From here on, GetValue finds no id and
			// returns its fallback, logging an error when logMissing is true.
			_dic.Clear();
		}

		/// <summary>
		/// Looks up id in _dic and returns the row's Parameter. When the id is absent, it logs the
		/// id (unless logMissing is false) and returns defaultValue. A missing row is never treated
		/// as fatal, so callers that pass no fallback get 0.
		/// </summary>
		public int GetValue(int id, int defaultValue = 0, bool logMissing = true)
		{
			GlobalValueTemplate template;
			if (_dic.TryGetValue(id, out template))
			{
				return template.Parameter;
			}
			if (logMissing)
			{
				Log.Error("GlobalValueData.GetValue can't find the id:" + id);
			}
			return defaultValue;
		}
	}
}
