/*
 * Holds the game's shared display strings as public static fields: text formats, sprite, effect
 * and icon names, color codes and labels that other code reads directly. One lazily created
 * instance names a CSV file for LoadFileImpl, gives its id-keyed template dictionary to
 * LoadDataSheet, and then Init copies entries into the static fields by numeric id through
 * GetText. Init reads only through GetText, so it has to run after the dictionary holds the sheet;
 * an id that is missing becomes an empty string and, unless logging is turned off, an error log
 * entry. Fields and array slots that Init never writes stay null. A few const formats and static
 * helpers wrap text in bracket color and link tags.
 */
using Module;
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Overrides LoadFile, LoadData and Init from DataSource. Almost all state here is static, so
    /// the values Init writes are shared by all callers no matter which instance ran it; only the
    /// template dictionary belongs to the instance.
    /// </summary>
    public class GlobalStringData : DataSource
    {
        /// <summary>
        /// Indexed by item quality. Init fills only slots 2 to 7, from ids 141 to 146, so a lookup
        /// at 0, 1, 8 or 9 returns null, not an empty string.
        /// </summary>
        public static string[] ITEM_QUALITY_SPRITE = new string[10];

        /// <summary>
        /// Color markup with the color at {0} and the text at {1}, closed by [-]. As a const it is
        /// compiled into callers; for example color ff0000 and text Hi give [ff0000]Hi[-].
        /// </summary>
        public const string COLOR_FORMAT = "[{0}]{1}[-]";

        /// <summary>
        /// Link markup with the link argument at {0} and the visible text at {1}. FormatLinkText
        /// passes them in that order, which is the reverse of the order of its own parameters.
        /// </summary>
        public const string LINK_FORMAT = "[url={0}]{1}[/url]";

        /// <summary>
        /// Same as LINK_FORMAT but with the visible text wrapped in [u] and [/u] inside the link;
        /// FormatLinkText picks it when underLine is true.
        /// </summary>
        public const string LINK_FORMAT_UNDERLINE = "[url={0}][u]{1}[/u][/url]";

        /// <summary>
        /// Wraps its single argument in [s] and [/s]; for example 100 gives [s]100[/s].
        /// </summary>
        public const string CENTER_LINE = "[s]{0}[/s]";

        /// <summary>
        /// Seven slots, of which Init writes 1 to 6 from ids that are not in sequence (1, 70, 69,
        /// 630, 2, 801); slot 0 stays null.
        /// </summary>
        public static string[] ROLE_HEAD_ICONS = new string[7];

        public static string ITEM_OWN_COUNT;

        public static string FX_BLOOD;

        public static string FX_MOVETARGET;

        public static string FX_PICKEDTARGET_HOSTILE;

        public static string FX_PICKEDTARGET_FRIENDLY;

        public static string FX_PICKEDTARGET_NEUTRAL;

        public static string FX_SELF_MARK;

        public static string FX_LOOT;

        public static string FX_NPC_ENTER_COMBAT;

        public static string COMBAT_FX_MISS;

        public static string COMBAT_FX_DODGE;

        public static string COMBAT_FX_IMMUNITY;

        public static string COMBAT_FX_ABSORB;

        public static string COMBAT_FX_REFLECT;

        public static string COMBAT_FX_PENETRATE;

        public static string COMBAT_FX_CURE;

        public static string COMBAT_FX_CRITICAL;

        public static string COMBAT_FX_ADDHP;

        public static string COMBAT_FX_MINUSHP;

        public static string COMBAT_FX_ADDMP;

        public static string COMBAT_FX_MINUSMP;

        public static string COMBAT_DIGIT_NORMAL;

        public static string COMBAT_DIGIT_CRITICAL;

        public static string COMBAT_DIGIT_CURE;

        public static string COMBAT_DIGIT_HP;

        public static string COMBAT_DIGIT_MP;

        public static string FX_FOOT;

        public static string FX_PICKTARGET;

        /// <summary>
        /// Indexed by job 1 to 6 and filled from ids 31 to 36, the same ids ROLE_JOB_NAME reads, so
        /// the two arrays hold equal text after Init; slot 0 stays null.
        /// </summary>
        public static string[] JOB = new string[7];

        public static string FX_STUNE;

        public static string FX_PATH;

        public static string FX_LEVELUP;

        public static string LEVEL_FORMAT;

        public static string MELEE_ATTACK;

        public static string HIT_RATE;

        public static string MELEE_DEFENCE;

        public static string DODGE;

        public static string MAGIC_DEFENCE;

        public static string CRITICAL_RATE;

        public static string MOVE_SPEED;

        public static string CRITICAL_REDUCE;

        public static string MAGIC_ATTACK;

        public static string GUILD_FORMAT;

        public static string GUILD_NO_JOIN;

        public static string TWO_VALUE_FORMAT;

        public static string POWER_REGEN;

        public static string CRIME_VALUE;

        public static string HP_REGEN;

        public static string INJURE_VALUE;

        public static string FACTION_EVIL;

        public static string FACTION_NONE;

        public static string FACTION_JUSTICE;

        public static string FACTION_FORMAT;

        public static string YOU_ARE_DEAD;

        public static string YOU_ARE_KILLED;

        public static string ACTIVITY_ENTER;

        public static string ACTIVITY_FIGHT;

        public static string FACTION_JUSTICE_INTRO;

        public static string FACTION_EVIL_INTRO;

        /// <summary>
        /// Declared without an array, so it is null until Init allocates three slots. Indexing it
        /// before Init throws a NullReferenceException instead of giving a null element.
        /// </summary>
        public static string[] FACTION_BAR;

        public static string FACTION_LEVEL_FORMAT;

        public static string FACTION_NAME_FORMAT;

        public static string NEXT_FACTION_LEVEL_FORMAT;

        public static string NEXT_FACTION_NAME_FORMAT;

        public static string COMBAT_PROPERTY_FORMAT;

        public static string COMBAT_PROPERTY_PERCENT;

        public static string FACTION_BAR_VALUE_FORMAT;

        public static string QUEST_ACCEPT;

        public static string QUEST_SUBMIT;

        public static string MONEY_ICON;

        public static string SMONEY_ICON;

        public static string EXP_ICON;

        public static string DOUBLE_RATE;

        public static string TREBLE_RATE;

        public static string QUEST_CONDITION_FINSIH;

        /// <summary>
        /// All four slots are written by Init from ids 72, 73, 74 and 89, which QUEST_DISPLAY_TYPE
        /// also reuses.
        /// </summary>
        public static string[] QUEST_TYPE = new string[4];

        /// <summary>
        /// Thirty slots. Init fills 1 to 20, several of them from shared ids, and leaves 0 and 21
        /// to 29 null.
        /// </summary>
        public static string[] QUEST_DISPLAY_TYPE = new string[30];

        /// <summary>
        /// Indexed by prize type 1 to 20; the text id is 169 plus the index throughout, including
        /// the five slots Init writes by hand.
        /// </summary>
        public static string[] QUEST_PRIZE_QUALITY = new string[30];

        /// <summary>
        /// Parallel to QUEST_PRIZE_QUALITY with id 146 plus the index, so prize type 1 reads 147
        /// and prize type 20 reads 166.
        /// </summary>
        public static string[] QUEST_PRIZE_ICON = new string[30];

        public static string QUEST_TRACE_TITLE;

        public static string QUEST_TRACE_TARGET;

        public static string QUEST_GO;

        public static string QUEST_FINISHED;

        public static string FACTION_NO_QUEST;

        public static string QUEST_NO_DAILY_QUEST;

        public static string FACTION_QUEST_RULE;

        public static string DAILY_QUEST_RULE;

        public static string LOOP_QUEST_FINISHCOUNT;

        public static string SERVER_INFO;

        public static string SERVER_AREA_INFO;

        public static string SERVER_TEST_SERVER;

        /// <summary>
        /// Ten slots. Init writes only 0 to 5, with slot 4 from id 379 and slot 5 from id 378, so
        /// slots 6 to 9 stay null.
        /// </summary>
        public static string[] HUD_COLOR = new string[10];

        public static string FACTION_RANK;

        /// <summary>
        /// Each of the four slots is filled from 90 plus its index, so 0 reads 90 and 3 reads 93.
        /// </summary>
        public static string[] SERVER_STATUS_IMAGE = new string[4];

        /// <summary>
        /// Init fills 0 to 8 from 822 upward, which leaves slot 9 null.
        /// </summary>
        public static string[] REINCARNATE_TITLE = new string[10];

        public static string FX_QUEST_CAN_ACCEPT;

        public static string FX_QUEST_CAN_SUBMIT;

        public static string FX_PET_LEVELUP;

        public static string FX_MAINPLAYER_FOOT;

        public static string CREATE_ROLE_ANIMATION;

        public static string SELECT_ROLE_ANIMATION;

        public static string PUSH_PAY_VALUE;

        public static string PUSH_FREE_PAY;

        public static string PUSH_LIMIT_COUNT;

        public static string PUSH_ALL_LIMIT_COUNT;

        public static string PUSH_ORIGINAL_PRICE;

        /// <summary>
        /// All 30 slots are read with logging turned off, so an id missing from the sheet leaves a
        /// silent empty string.
        /// </summary>
        public static string[] PUSH_TYPE_TEXT = new string[30];

        /// <summary>
        /// The first two slots read the adjacent ids 970 and 971; the third reads 4056, far from
        /// them.
        /// </summary>
        public static string[] PAY_ICON = new string[3];

        public static string PAY_TEXT;

        public static string EXCHANGE_FREE;

        public static string MONTH_CARD;

        public static string JOIN_FACTION;

        public static string QUICK_PAY_POSTFIX;

        public static string CHAT_VOICE_RECORDING_SPRITE;

        public static string CHAT_VOICE_CANCELING_SPRITE;

        public static string CHAT_VOICE_CANCELING_TEXT;

        public static string COUPLE_RULE;

        public static string BROTHORHOOD_RULE;

        public static string COUPLE_PASS_DAY;

        public static string BROTHERHOOD_PASS_DAY;

        public static string COUPLE_LEVEL;

        public static string BROTHERHOOD_LEVEL;

        public static string QUIT_COUPLE;

        public static string CANCEL_QUIT_COUPLE;

        public static string QUIT_BROTHERHOOD;

        public static string CANCEL_QUIT_BROTHERHOOD;

        public static string LOGIN_TREATY;

        public static string LOGIN_QUICK_INFO;

        public static string PET_STAR_NAME_FORMAT;

        /// <summary>
        /// Indexed by role 1 to 6. Slot 0 of this array and of the four role-creation arrays after
        /// it stays null.
        /// </summary>
        public static string[] ROLECREATE_NORMAL_ROLE = new string[7];

        public static string[] ROLECREATE_SELECT_ROLE = new string[7];

        public static string[] ROLECREATE_PROPERTY = new string[7];

        public static string[] ROLECREATE_NAME_IMG = new string[7];

        public static string[] ROLECREATE_SOUND = new string[7];

        /// <summary>
        /// Five slots, of which Init fills only 1 to 3; RED_PACKET_SPRITE and RED_PACKET_CONTENT
        /// follow the same pattern, so slots 0 and 4 stay null in all three.
        /// </summary>
        public static string[] RED_PACKET_NAME = new string[5];

        public static string[] RED_PACKET_SPRITE = new string[5];

        public static string[] RED_PACKET_CONTENT = new string[5];

        /// <summary>
        /// Filled with the next five arrays in one loop over jobs 1 to 6, so all six share the same
        /// index meaning and have slot 0 null.
        /// </summary>
        public static string[] PLAYER_RAWAVATARS_MALE = new string[7];

        public static string[] PLAYER_RAWAVATARS_FEMALE = new string[7];

        public static string[] ROLE_CREATE_AVATAR_MALE = new string[7];

        public static string[] ROLE_CREATE_AVATAR_FEMALE = new string[7];

        public static string[] ROLE_CREATE_SHOWFX = new string[7];

        public static string[] ROLE_JOB_NAME = new string[7];

        /// <summary>
        /// Init writes slots 1, 2, 4, 5 and 6. Slots 4 and 5 take ids 813 and 812 in that order,
        /// and slot 6 reads id 801, the same as ROLE_HEAD_ICONS[6]; slots 0 and 3 stay null.
        /// </summary>
        public static string[] ROLE_JOB_ICON = new string[7];

        public static string EQUIP_LEVEL;

        public static string ITEM_LEVEL;

        public static string REQUIRE_JOB;

        public static string COMMON;

        public static string EQUIP_ITEM_LEVEL_FORMAT;

        public static string STRENGTHEN_LEVEL;

        public static string SALE_PRICE;

        public static string COMBAT_VALUE_FORMAT;

        public static string NUMBER_LEVEL;

        public static string EQUIP;

        public static string UNEQUIP;

        public static string LOOT_FLY_FX;

        /// <summary>
        /// Quality-indexed like ITEM_QUALITY_SPRITE, with slots 2 to 7 from ids 129 to 134 and the
        /// rest null.
        /// </summary>
        public static string[] LOOT_FX_QUALITY = new string[10];

        public static string LOOT_MODEL_MONEY;

        public static string ITEM_REMAKE_PUT;

        public static string REQUIRE_ITEM_LEVEL;

        public static string REQUIRE_STRENGTHEN_LEVEL;

        public static string ITEM_LEVEL_FORMAT;

        public static string ITEM_CANT_LEVELUP;

        public static string NO_GEM;

        public static string ATTACH_STAR_SUIT_INFO;

        public static string ATTACH_STAR_ONE_INFO;

        public static string REMAKE_MAX_STRENGTHEN;

        public static string REMAKE_MAX_ITEM_LEVEL;

        public static string LOOT_MONEY;

        public static string ROLECREATE_NORMAL;

        public static string ROLECREATE_SELECT;

        public static string ROLECREATE_CREATE;

        public static string STATUS_ONLINE;

        public static string STATUS_OFFLINE;

        public static string EQUIP_PROPERTY_TEXT;

        public static string BAISC_PROPERTY_TEXT;

        public static string COMBAT_VALUE_UP_DIGIT;

        public static string COMBAT_VALUE_DOWN_DIGIT;

        public static string COMBAT_VALUE_UP_ARROW;

        public static string COMBAT_VALUE_DOWN_ARROW;

        public static string ITEMREMAKE_GEM_COMPOSE_DESC;

        public static string ITEMREMAKE_ATTACHSTAR_DESC;

        public static string ITEMREMAKAE_LEGENCY_DESC;

        public static string MAIL_SENDER_FORMAT;

        public static string MAIL_SHORT_TIME;

        public static string MAIL_LONG_TIME;

        public static string MAIL_SYSTEM_SENDER;

        public static string MAIL_GIFT_ATTACHMENT;

        /// <summary>
        /// Thirty slots indexed by gift type. Init fills 1 to 24 from three separate id ranges;
        /// slots 0 and 25 to 29 stay null, and so do the same slots of GIFT_TYPE_ICON.
        /// </summary>
        public static string[] GIFT_TYPE_TEXT = new string[30];

        public static string[] GIFT_TYPE_ICON = new string[30];

        public static string GIFT_CONAIN_DESC;

        public static string GIFT_COUNT;

        public static string SUIT_CONDITION_COUNT;

        public static string GEM_RANDOM;

        public static string FEW_LEVEL;

        public static string FEW_SECOND;

        public static string ROLECREATE_SHIELD_INDEX;

        public static string ROLECREATE_DELETE_ROLE_TIME_FORMAT;

        /// <summary>
        /// Three slots from the consecutive ids 257, 258 and 259.
        /// </summary>
        public static string[] FRIEND_OP_NAME = new string[3];

        /// <summary>
        /// All seven slots are filled, from ids 308 to 314.
        /// </summary>
        public static string[] SKILL_TYPE = new string[7];

        public static string SPELL_HAS_STUDY;

        public static string EMPTY_SKILL_MAIN;

        public static string LOCK_SKILL_MAIN;

        public static string EMPTY_SKILL_CONFIG;

        public static string LOCK_SKILL_CONFIG;

        /// <summary>
        /// Thirty-five slots, but Init fills only 0 to 29 from ids 891 to 920, so 30 to 34 stay
        /// null.
        /// </summary>
        public static string[] SKILL_LEAVES_LABEL = new string[35];

        public static string SKILL_THINKING_INTRODUCE;

        public static string SKILL_JOB_CUR_PROPERTY;

        public static string SKILL_RESEARCH_INTRODUCE;

        public static string NO_COPY_SKILL;

        /// <summary>
        /// Init writes all nine slots, the unused ones as string.Empty, so a lookup by consume type
        /// here never returns null; MALL_CONSUME_TYPE_TEXT is handled the same way.
        /// </summary>
        public static string[] MALL_CONSUME_TYPE_ICON = new string[9];

        public static string[] MALL_CONSUME_TYPE_TEXT = new string[9];

        /// <summary>
        /// Thirteen slots. Init writes 0 to 11, mostly as string.Empty, so only slot 12 stays null.
        /// </summary>
        public static string[] RANDOM_SHOP_CONSUME_TYPE_ICON = new string[13];

        /// <summary>
        /// Thirteen slots. Init fills 1 to 12 and leaves slot 0 null.
        /// </summary>
        public static string[] SHOP_MAIN_CONSUME = new string[13];

        public static string CHAT_INFO_FORMAT;

        public static string CHAT_PLAYER_CHAT;

        public static string CHAT_PRIVATE_TO;

        public static string CHAT_PRIVATE_FROM;

        public static string CHAT_PRIVATE_TARGET;

        /// <summary>
        /// Thirteen slots. Init fills 1 to 9 from ids 330 to 338 plus slot 12 from id 761; slots 0,
        /// 10 and 11 stay null.
        /// </summary>
        public static string[] CHAT_CHANNEL_NAME = new string[13];

        public static string MAIL_AUTO_DEL;

        public static string HUD_FACTION_JUSTICE;

        public static string HUD_FACTION_EVIL;

        public static string QUEST_CANCEL_TRACE;

        public static string QUEST_TRACE;

        public static string MAIL_NO_LIST;

        public static string REMAKE_STRENGTHEN_LEVEL;

        public static string REMAKE_ITEM_LEVEL;

        public static string SKILL_UNLOCK_INFO;

        public static string REMAKE_REQUIRE_LEVEL;

        public static string ITEM_CANT_STRENGTHEN;

        /// <summary>
        /// Index-aligned with BIG_MAP_LAYOUT_TITLE_BG and BIG_MAP_LAYOUT_TITLE_COLOR; all five
        /// slots of each are filled in one loop.
        /// </summary>
        public static string[] BIG_MAP_LAYOUT_TITLE = new string[5];

        public static string[] BIG_MAP_LAYOUT_TITLE_BG = new string[5];

        public static string[] BIG_MAP_LAYOUT_TITLE_COLOR = new string[5];

        /// <summary>
        /// Twenty slots. Init fills 1 to 19 from ids 2501 to 2519 and leaves slot 0 null.
        /// </summary>
        public static string[] ACHIEVEMENT_TYPE = new string[20];

        public static string LOCATION_FORMAT;

        public static string TARGET_LOCATION;

        public static string BILLBOARD_HOURS;

        public static string BILLBOARD_WEEK;

        public static string LOOK_HOURS_BILLBOARD;

        public static string LOOK_WEEK_BILLBOARD;

        public static string BILLBOARD_NO_RANK;

        public static string BILLBOARD_MY_RANK;

        public static string ROLE_REINCARNATE_DESC;

        public static string REINCARNATE_LEVEL_SPRITE;

        public static string REINCARNATE_LEVEL_FORMAT;

        public static string PATH_POINT_SPRITE;

        public static string OPEN_OF_FINISH_QUEST;

        public static string OPEN_CONDITION_OF_LEVEL;

        public static string PASS_PRE_MODE;

        public static string SUGGEST_COMBAT_VALUE;

        public static string SWEEP_REQUIRE;

        public static string MY_RECORD_TIME;

        public static string NO_PASS_GAME_LEVEL;

        public static string REMAIN_COUNT;

        /// <summary>
        /// Three sprites from ids 388 to 390; the two map sprite arrays below take 391 to 394 in
        /// pairs.
        /// </summary>
        public static string[] PVP_RESULT_SPRITE = new string[3];

        public static string[] PVP_SMALLMAP_SPRITE = new string[2];

        public static string[] PVP_BIGMAP_SPRITE = new string[2];

        public static string PVP_SIDE_SCORE;

        public static string PVP_REWARD_RATE;

        public static string PVP_PERSONAL_SCORE;

        public static string BATTLEFIELD_REWARD_FREE;

        public static string BATTLEFIELD_REWARD_MONEY;

        public static string BATTLEFIELD_REWARD_SMONEY;

        public static string FACTION_SHOP;

        public static string RETURN_CAMP_COUNTDOWN;

        public static string RETURN_CAMP;

        public static string ADD_SCORE_FORMAT;

        public static string GUILD_HAS_APPLY;

        public static string GUILD_APPLY_JOIN;

        public static string[] TREASURE_REWARD_ICON = new string[6];

        public static string GUILD_NAME_FORMAT;

        public static string GUILD_FACTION_FORMAT;

        public static string GUILD_SCALE_FORMAT;

        public static string GUILD_LEADER_NAME;

        public static string GUILD_MEMBER_COUNT;

        public static string GUILD_FUND_FORMAT;

        public static string GUILD_MEMBER_COUNT_LIMIT;

        public static string GUILD_SCALE_FUND;

        public static string GUILD_SCALE_SMONEY;

        public static string EXCHANGE_CAN_USE_COUNT;

        public static string[] EXCHANGE_TYPE_ICON = new string[3];

        public static string[] EXCHANGE_TYPE_TITLE = new string[3];

        public static string[] EXCHANGE_CONSUME_ICON = new string[3];

        /// <summary>
        /// Index-aligned with GUILD_PRAY_TYPE_ICON and GUILD_PRAY_CONSUME_ICON; all three slots of
        /// each are filled in one loop.
        /// </summary>
        public static string[] GUILD_PRAY_TYPE = new string[3];

        /// <summary>
        /// Slots 1 to 3 read ids 272, 273 and 281, the same ids as GIFT_TYPE_TEXT[1], [2] and [10];
        /// slot 0 stays null.
        /// </summary>
        public static string[] ACTION_CONSUME_TYPE = new string[4];

        /// <summary>
        /// Fifteen slots. Init fills 0 to 12 and gives slots 9 to 12 all id 442, so those four hold
        /// the same text; slots 13 and 14 stay null.
        /// </summary>
        public static string[] ACTION_GAIN_TYPE = new string[15];

        public static string[] GUILD_PRAY_TYPE_ICON = new string[3];

        public static string[] GUILD_PRAY_CONSUME_ICON = new string[3];

        public static string CONSUME_VALUE;

        public static string CONSUME_TWO_VALUE;

        public static string PRAY_COUNT;

        public static string GUILD_TITLE_FORMAT;

        public static string GUILD_AUTHORITY_FORMAT;

        /// <summary>
        /// All twenty slots are filled, from ids 871 to 890.
        /// </summary>
        public static string[] GUILD_AUTHORITY_TEXT = new string[20];

        public static string DUN_HAO;

        public static string UPDATE_BULLETIN;

        public static string OK;

        public static string BATTLEFIELD_REWARD_BIND_SMONEY;

        public static string WORLD_MAP_TITLE;

        public static string CHAT_LOCATION_FORMAT;

        /// <summary>
        /// All six slots are filled, from ids 481 to 486.
        /// </summary>
        public static string[] WING_STONE_ICON = new string[6];

        /// <summary>
        /// Uses the same indexes as CHAT_CHANNEL_NAME for 1 to 9 (ids 510 to 518). Slot 12 has a
        /// name but no color, so it stays null here.
        /// </summary>
        public static string[] CHAT_CHANNEL_COLOR = new string[13];

        public static string PULSE_PASS_ACUPOINT_TITLE;

        public static string PULSE_PASS_ACUPOINT_REQUIRE;

        public static string PULSE_HAS_PASS_ACUPOINT_REQUIRE;

        public static string PULSE_PASS_ACUPOINT;

        public static string PULSE_HAS_PASS_ACUPOINT;

        public static string PULSE_CONSUME_MONEY;

        public static string PULSE_CONSUME_PUBLIC_SPELL_EXP;

        public static string PULSE_SUCCESS_RATE;

        public static string PULSE_OPEN_PULSE;

        public static string PULSE_CONNECT_URL;

        public static string PULSE_HAS_PASS_PULSE;

        public static string COLON_CONNECT;

        public static string PULSE_ROLE_LEVEL;

        public static string COLOR_GRAY;

        public static string COLOR_GREEN;

        public static string COLOR_WHITE;

        public static string COLOR_EQUIP_BASIC_PROP;

        public static string COLOR_SUIT_FIT;

        public static string COLOR_SUIT_NOFIT;

        public static string COLOR_RED;

        public static string SKILL_NAME_SELECT_COLOR;

        public static string CONSUME_LESS_COLOR;

        public static string CHAT_SELF_SPEAK_COLOR;

        /// <summary>
        /// Ten slots. Init fills 0 to 4 and then 9, so 5 to 8 stay null; PVP_MODE_SPRITE has the
        /// same layout.
        /// </summary>
        public static string[] PVP_MODE = new string[10];

        public static string[] PVP_MODE_SPRITE = new string[10];

        /// <summary>
        /// Slots 2 to 7 from ids 135 to 140; the other slots stay null.
        /// </summary>
        public static string[] ITEM_QUALITY_COLOR = new string[10];

        /// <summary>
        /// Only slots 4 to 7 are filled, from ids 2015 to 2018; lower qualities and 8 and 9 stay
        /// null.
        /// </summary>
        public static string[] ITEM_QUALITY_FX = new string[10];

        public static string TREASURE_HUNT_NORMAL_BG;

        public static string TREASURE_HUNT_SPECIAL_BG;

        public static string TREASURE_HUNT_NORMAL_BOX;

        public static string TREASURE_HUNT_SPECIAL_BOX;

        /// <summary>
        /// Three color entries from ids 570 to 572.
        /// </summary>
        public static string[] PING_COLOR = new string[3];

        public static string FACTION_EVIL_COLOR;

        public static string FACTION_JUSTICE_COLOR;

        public static string HUD_GUILD_FORMAT;

        public static string HUD_FACTION_FORMAT;

        public static string SYSTEM_TIME_FORMAT;

        /// <summary>
        /// Quality-indexed like the item arrays: Init fills 2 to 7 here and in PET_QUALITY_SPRITE
        /// and PET_QUALITY_COLOR.
        /// </summary>
        public static string[] PET_QUALITY_NAME = new string[10];

        public static string[] PET_QUALITY_SPRITE = new string[10];

        public static string[] PET_QUALITY_COLOR = new string[10];

        public static string PET_OWNER_FORMAT;

        public static string PET_CUR_LEVEL;

        public static string PET_NEXT_LEVEL;

        public static string REINCARNATE_STEP;

        public static string PET_MAX_LEVEL;

        public static string AUCTION_COUNT;

        /// <summary>
        /// Six slots. Init fills 0 to 3 from ids 601 to 604, so 4 and 5 stay null.
        /// </summary>
        public static string[] AUCTION_SORT_TYPE = new string[6];

        public static string TREASURE_REMAIN_COUNT;

        public static string TREASURE_REFRESH_CONSUME;

        public static string TREASURE_START_CONSUME;

        public static string MONEY_CONSUME;

        public static string SMONEY_CONSUME;

        public static string FACTION_CREDIT_CONSUME;

        public static string FACTION_CREDIT_TITLE;

        public static string MAX_FACTION_LEVEL;

        public static string ITEM_NOT_BINDING;

        public static string ITEM_BINDING;

        /// <summary>
        /// Five slots. Init fills 0 to 2, and slot 0 reads id 621, the same id as ITEM_NOT_BINDING;
        /// slots 3 and 4 stay null.
        /// </summary>
        public static string[] ITEM_BIND_TYPE = new string[5];

        public static string BILLBOARD_RANK_IMG;

        public static string TEAM_INVITE;

        public static string TEAM_REQUEST_JOIN;

        public static string TEAM_CREATE;

        public static string TEAM_EXIT;

        public static string TEAM_REFRESH;

        public static string SQUARE_FORMAT;

        public static string TEAM_MEMBER_COUNT;

        public static string TEAM_TARGET_MAP;

        public static string WING_SOUL_FORMAT;

        public static string WING_GHOST_FORMAT;

        public static string PERCENT_FORMAT;

        public static string WING_UNEQUIP;

        public static string WING_EQUIP;

        public static string CONSUME_FORMAT;

        public static string CONSUME_FORMAT_BREAKLINE;

        public static string FATE_COMPOSE_RULE;

        public static string REMAKE_STRENGTHEN;

        public static string REMAKE_LEVELUP;

        public static string GUILD_INVITE;

        public static string COLOR_DISABLE;

        public static string WELFARE_SIGN_GIFT_TITLE;

        public static string WELFARE_LOGIN_GIFT_TITLE;

        public static string WELFARE_LEVEL_GIFT_TITLE;

        public static string WELFARE_ONLINE_GIFT_TIME;

        public static string WELFARE_EXCHANGE_CODE_TITLE;

        public static string WELFARE_SIGN;

        public static string WELFARE_HAS_SIGN;

        public static string WELFARE_SIGN_DAY;

        public static string WELFARE_SIGN_COUNT;

        public static string WELFARE_LOGIN;

        public static string WELFARE_LEVEL;

        public static string WELFARE_ONLINE;

        public static string WEBACTIVITY_TIME;

        /// <summary>
        /// Twenty-one slots indexed 1 to 20. This array and the three after it come from four
        /// blocks of twenty ids that meet without overlapping.
        /// </summary>
        public static string[] NOT_DAILY_WEBACITIVITY_INTRODUCE = new string[21];

        public static string[] DAILY_WEBACTIVITY_INTRODUCE = new string[21];

        public static string[] NOT_DAILY_WEBACTIVITY_CONDITION = new string[21];

        public static string[] DAILY_WEBACTIVITY_CONDITION = new string[21];

        public static string TAKE_OUT_ITEM;

        public static string DEPOSIT_ITEM;

        /// <summary>
        /// Slot 0 is set straight to string.Empty and only slot 1 is read from the sheet.
        /// </summary>
        public static string[] RANDOM_SHOP_INTRODUCE = new string[2];

        public static string[] GAMELEVEL_VIP_INTRODUCE = new string[2];

        public static string LADDER_DAY_REWARD;

        public static string LADDER_CHALLENGE_COUNT;

        public static string LADDER_REPORT_TIME;

        public static string LADDER_CHALLENGE_SUCCESS;

        public static string LADDER_CHANLLENGE_FAILURE;

        public static string LADDER_BE_CHALLENGE_SUCCESS;

        public static string LADDER_BE_CHALLENGE_FAILURE;

        public static string LADDER_NOT_RANK;

        public static string LADDER_RANK_FORMAT;

        public static string VIP_GAIN_GIFT;

        public static string VIP_GAIN_GIFT_COMPLETE;

        public static string VIP_LEVEL_PERIVILEGE;

        /// <summary>
        /// Twenty-one slots for levels. Init fills 1 to 20 from two id ranges and leaves slot 0
        /// null, while VIP_LEVEL_ICON and VIP_CURLEVEL_ICON also get slot 0.
        /// </summary>
        public static string[] VIP_LEVEL_IMG = new string[21];

        public static string[] VIP_LEVEL_ICON = new string[21];

        public static string[] VIP_CURLEVEL_ICON = new string[21];

        public static string[] VIP_LEVEL_TITLE = new string[21];

        public static string TEAM_WORLD_AD;

        public static string TEAM_STOP_MATCH;

        public static string TEAM_MATCH;

        public static string TEAM_PLAYER_COUNT;

        public static string TEAM_DEATH_SEAL;

        public static string TEAM_OFFLINE_SEAL;

        public static string LIVENESS_VALUE;

        public static string ITEM_EXPIRED_FORMAT;

        public static string WEEK_GIFT_DAY_CARD_NAME_PREFIX;

        public static string LOOT_BELONG_NONE;

        public static string LOOT_BELONG_BG_ME;

        public static string LOOT_BELONG_OTHER;

        public static string LOOT_BELONG_ME;

        public static string AUTO_TRACE_QUEST;

        public static string ACTIVITY_GAMELEVEL_ENTER_CONSUME;

        public static string ACTIVITY_GAMELEVEL_VIP_CONDITION;

        public static string ACTIVITY_GAMELEVEL_ANCIENT_INTRODUCE;

        public static string ACTIVITY_GAMELEVEL_MOHISTS_TARGET;

        public static string ACTIVITY_GAMELEVEL_MY_SCORE;

        public static string ACTIVITY_GAMELEVEL_WULING_TARGET;

        public static string ACTIVITY_GAMELEVEL_WULING_REMAIN_NPC;

        /// <summary>
        /// Slot 0 stays null. Slots 1 to 3 read 747 to 749, the ids right after
        /// ACTIVITY_GAMELEVEL_OPEN_CD's 746.
        /// </summary>
        public static string[] ACTIVITY_GAMELEVEL_CDs = new string[4];

        public static string ACTIVITY_GAMELEVEL_OPEN_CD;

        public static string ACTIVITY_GAMELEVEL_ANCIENT_END_CD;

        public static string WEBACTIVITY_LAST_TIME;

        public static string ACTIVITY_UNOPENED;

        public static string ACTIVITY_ATTACK;

        public static string ACTIVITY_COMBO_COUNT;

        public static string ACTIIVTY_OPEN_TIME_FORMAT;

        public static string REPEAT_NAME_TITLE;

        public static string MAP_POINT_TEAM;

        public static string MAP_POINT_FRIENDLY_BOSS;

        public static string MAP_POINT_HOSTILE_BOSS;

        public static string JOB_LEVEL;

        public static string JOB_TITLE_FORMAT;

        public static string JOB_NEXT_LEVEL;

        public static string JOB_NEXT_NAME;

        public static string JOB_FAME_FORMAT;

        public static string JOB_CREDIT_FORMAT;

        public static string JOB_QUEST;

        /// <summary>
        /// Created once here; Init writes it by indexer, so running Init again replaces the six
        /// entries instead of throwing on duplicate keys.
        /// </summary>
        public static Dictionary<ushort, string[]> JOB_SKILL_NAME = new Dictionary<ushort, string[]>();

        public static string NEED_REQUIRED_SKILL;

        public static string SKILL_NAME;

        public static string STUDY_TITLE;

        public static string LEVEL_UP_TITLE;

        public static string REQUIRE_PET_LEVEL;

        public static string GAMELEVEL_OPEN_LEVEL;

        public static string GUILD_TECH_LEVEL;

        public static string GUILD_TECH_LOCK_ICON;

        /// <summary>
        /// Index-aligned with GUILD_MANOR_GUARD_ICON and the two sentry icon arrays; all are filled
        /// in one loop over three slots.
        /// </summary>
        public static string[] GUILD_TECH_RESOUCE_ICON = new string[3];

        public static string[] GUILD_MANOR_GUARD_ICON = new string[3];

        public static string[] GUILD_SENTRY_GUARD_CHECK_ICON = new string[3];

        public static string[] GUILD_SENTRY_GUARD_UNCHECK_ICON = new string[3];

        public static string AUXBOT_MAP_NAME;

        public static string QUEST_TRACE_DAILY_GOAL;

        /// <summary>
        /// All six slots are filled, from ids 921 to 926.
        /// </summary>
        public static string[] GAMELEVEL_REWARD_NAME = new string[6];

        public static string SMONEY_COUNT;

        public static string MALL_DAILY_LIMIT;

        public static string MALL_PERIOD_LIMIT;

        public static string MALL_LIMIT_END_TIME;

        public static string YEAR;

        public static string MONTH;

        public static string DAY;

        public static string HOUR;

        public static string MINUTE;

        public static string SECOND;

        public static string TEN_THOUSAND;

        public static string PUBLIC_ACTION_CONSUME_MONEY_FORMAT;

        public static string PUBLIC_ACTION_CONSUME_SMONEY_FORMAT;

        public static string PUBLIC_ACTION_CONSUME_BIND_SMONEY_FORMAT;

        /// <summary>
        /// Index-aligned with PUBLIC_ACTION_CONSUME_VALUE_FORMAT. Slot 0 is an empty icon paired
        /// with a bare {0} format.
        /// </summary>
        public static string[] PUBLIC_ACTION_CONSUME_ICON = new string[4];

        public static string[] PUBLIC_ACTION_CONSUME_VALUE_FORMAT = new string[4];

        /// <summary>
        /// All seven slots are filled, from ids 785 to 791.
        /// </summary>
        public static string[] TIME_SCROLL_PICTURE = new string[7];

        /// <summary>
        /// Eight slots. Init fills 2 to 6 from ids 680 to 684; 0, 1 and 7 stay null.
        /// </summary>
        public static string[] FATE_QUALITY_TEXT = new string[8];

        public static string GUILD_KILL_COUNT_FORMAT;

        public static string GUILD_NO_WAR_TEXT;

        public static string GUILD_DECLARED_WAR_TEXT;

        public static string GUILD_WARING_TEXT;

        public static string GUILD_NO_WAR_BUTTON;

        public static string GUILD_DECLARED_WAR_BUTTON;

        public static string GUILD_WARING_BUTTON;

        public static string GUILD_APPLY_TEXT;

        public static string GUILD_OPERATE_TEXT;

        public static string GUILD_PROTECTED_TEXT;

        public static string GUILD_CAN_DECLARED_TEXT;

        public static string GUILD_ACTIVE_TEXT;

        public static string GUILD_NO_ACTIVE_TEXT;

        public static string GUILD_CAN_GUARD_TEXT;

        public static string GUILD_OPENING_TEXT;

        public static string GUILD_CAN_OPEN_TEXT;

        public static string GUILD_NO_OPEN_TEXT;

        public static string GUILD_FUND_TEXT;

        public static string GUILD_FUND;

        public static string GUILD_DECLARED_PROTECT_CD_FORMAT;

        public static string GUILD_DOMAIN_PEACE;

        public static string GUILD_DOMAIN_WARING;

        public static string GUILD_DOMAIN_FIGHTING;

        public static string GUILD_DOMAIN_DECLAROR;

        public static string GUILD_DOMAIN_ATTACKER;

        public static string GUILD_DOMAIN_READY;

        public static string GUILD_DOMAIN_NAME;

        public static string COMBATVALUE_TWO_FORMAT;

        public static string GUILD_DOMAIN_REGISTER;

        public static string GUILD_DOMAIN_REGISTER_COMBATVALUE;

        public static string GUILD_DOMAIN_ATTACK_COMBATVALUE;

        public static string TITLE_NOT_GAIN;

        public static string TITLE_HAS_GAIN;

        public static string COMMA;

        public static string GIFT_COUNT_SHORT;

        public static string SCENE_NAME_SEQ;

        public static string CHAT_LOCAIONT_FORMAT_LONG;

        /// <summary>
        /// Three sprites from ids 1092 to 1094.
        /// </summary>
        public static string[] TITLE_STATUS_SPRITE = new string[3];

        public static string INTAKE_TEXT;

        public static string CANT_ORANGE_REMAKE;

        public static string WEAK_FACTION_QUEST_RULE;

        public static string FAILED_EXTRA_RATE;

        public static string TOUCH_GROUND_ENTITY;

        /// <summary>
        /// Six slots. Init fills 1 to 4 from ids 839 to 842; 0 and 5 stay null.
        /// </summary>
        public static string[] SCENE_COMBAT_INFO = new string[6];

        public static string QUEST_CAN_ACCEPT;

        public static string SKILL_INTERRUPT;

        public static string CHAT_VOICE_REMAINTIME;

        public static string CHAT_VOICE_START;

        public static string CHAT_VOICE_CANCEL;

        public static string ITEM_COUNT_SMONEY;

        public static string QUEST_TRACEPANEL_DISPLAY1;

        public static string QUEST_TRACEPANEL_DISPLAY2;

        public static string QUEST_TRACE_DISPLAY;

        public static string QUEST_SORT;

        public static string ACHIEVEMENT_GAIN;

        public static string ACHIEVEMENT_NOT_COMPLETE;

        public static string FATE_HUNT_REMAIN_COUNT;

        public static string FATE_CUR_LEVEL;

        public static string FATE_CUR_PROPERTY;

        public static string FATE_NEXT_PROPERTY;

        public static string FATE_MAX_LEVEL;

        public static string FATE_EXP_FORMAT;

        public static string FATE_QUALITY_FORMAT;

        public static string IMPROVE_VALUE_FORMAT;

        public static string IMPROVE_LEVEL_FORMAT;

        public static string IMPROVE_EXP_TWO;

        public static string APPEND_PERCENT_FORMAT;

        public static string APPEND_VALUE_FORMAT;

        /// <summary>
        /// Index-aligned with the four other pet egg arrays; all are filled for slots 0 to 2.
        /// </summary>
        public static string[] PET_EGG_TYPE = new string[3];

        public static string[] PET_EGG_CONSUME_ICON = new string[3];

        public static string[] PET_EGG_AVATAR_URL = new string[3];

        public static string[] PET_EGG_BG = new string[3];

        public static string[] PET_EGG_EXTRACTION_BUTTON = new string[3];

        public static string NO_LIMIT;

        public static string PET_SET_FIGHT;

        public static string PET_CANCEL_FIGHT;

        public static string PET_EGG_CD_FORMAT;

        public static string PET_GROWTH_RATE;

        public static string LOCK;

        public static string UNLOCK;

        public static string PET_REMAKE_REQUIRE_LEVEL;

        public static string PET_ALREADY_FIGHT;

        public static string PET_MAX_STAR;

        public static string GUILD_CREATE_DESC;

        public static string GAME_STATUS_CONNECTTING;

        public static string GAME_STATUS_AUTHORIZE;

        public static string GAME_STATUS_CREATEROLE_SUC;

        public static string GAME_STATUS_CREATING_ROLE;

        public static string GAME_STATUS_ENTERGAME;

        public static string CANCEL;

        public static string ITEM_LEGENCY_PROPERTY;

        public static string GAME_STATUS_SEVERLIST;

        public static string NOT_DAILY_PAY;

        public static string DAILY_PAY;

        public static string NOT_DAILY_CONSUME;

        public static string DAILY_CONSUME;

        public static string CHAT_INPUT;

        public static string CHAT_NO_INPUT;

        public static string CHAT_NO_FACTION;

        public static string CHAT_NO_MEDIUM_GUILD;

        public static string CHAT_NO_TEAM;

        public static string ROLE_PAY_ICON;

        public static string PING_TIME_FORMAT;

        public static string NO_GUILD;

        public static string BROTHERHOOD_QUEST_RULE;

        public static string COUPLE_NPC_POSITION;

        public static string BROTHERHOOD_NPC_POSITION;

        public static string COUPLE_GAMELEVEL_LEVEL;

        public static string COUPLE_RING_POWER_UP;

        public static string RING_IS_MAX_LEVEL;

        /// <summary>
        /// Twenty slots. Init fills only 0 to 9, from ids 4030 to 4039.
        /// </summary>
        public static string[] WELFARE_TYPE = new string[20];

        public static string CHEST_DESC;

        public static string CHEST_SLOGAN;

        public static string CHEST_RECORD;

        public static string CHEST_LIMIT_COUNT;

        public static string SOMEONE_TEAM;

        public static string RANK_FORMAT;

        public static string RIDE_ACTIVATE;

        public static string RIDE_SET_RIDE;

        public static string RIDE_CANCEL_RIDE;

        public static string RIDE_STAR_NAME_FORMAT;

        public static string RIDE_STAR_FORMAT;

        /// <summary>
        /// Three status labels from ids 2805 to 2807.
        /// </summary>
        public static string[] RIDE_STATUS = new string[3];

        public static string RIDE_CANT_STAR;

        /// <summary>
        /// All five slots are filled, from ids 2809 to 2813.
        /// </summary>
        public static string[] RIDE_PROPERTY = new string[5];

        public static string PROPERTY_UP_ARROW;

        public static string PROPERTY_DOWN_ARROW;

        public static string TRAIN_TEXT;

        public static string TRAIN_ACCEPT;

        public static string TRAIN_REFUSE;

        public static string RIDE_IMPROVE_EXP;

        public static string RIDE_IMPROVE_LEVEL;

        public static string RIDE_SPEED_ADD_FORMAT;

        public static string RIDE_STAR_QUALITY;

        /// <summary>
        /// Three entries from ids 2705 to 2707.
        /// </summary>
        public static string[] GOD_WEAPON_EXPLAIN = new string[3];

        public static string GOD_WEAPON_VIM_TIP;

        public static string GDO_WEAPON_SPELL_LEVEL;

        public static string GOD_WEAPON_ACTIVATE_NEED;

        public static string GOD_WEAPON_ACTIVATE_CONDITION;

        public static string GOD_WEAPON_ACTIVATE_ARRIVE;

        public static string CAN_GAIN_GIFT_COUNT;

        public static string LIMIT_COUNT;

        public static string IMMEDIATELY;

        /// <summary>
        /// Five slots. Init fills 1 to 3 from ids 2129 to 2131; 0 and 4 stay null.
        /// </summary>
        public static string[] DAILY_FIRST_PAY_REWARD = new string[5];

        public static string DAILY_FIRST_PAY;

        public static string REPEAT_CONDITION_VALUE;

        public static string PAY_BUTTON_TEXT;

        public static string HAS_COMPLETE;

        /// <summary>
        /// All four slots are filled, from ids 3350 to 3353.
        /// </summary>
        public static string[] GEM_TYPE = new string[4];

        /// <summary>
        /// Five slots. Init fills 1 to 4 from ids 792 to 795 and leaves slot 0 null.
        /// </summary>
        public static string[] GEM_EMPTY_HOLE_DESC = new string[5];

        /// <summary>
        /// Index-aligned with PET_SOUL_NAME; icons come from 2900 upward and names from 3200
        /// upward.
        /// </summary>
        public static string[] PET_SOUL_ICON = new string[5];

        public static string[] PET_SOUL_NAME = new string[5];

        /// <summary>
        /// Twenty-three slots. Init fills 1 to 22 from ids 3001 to 3022 and leaves slot 0 null.
        /// </summary>
        public static string[] SYSTEM_ACTIVITY_TYPE = new string[23];

        /// <summary>
        /// Five slots. Init fills 0 to 2 from ids 3220 to 3222.
        /// </summary>
        public static string[] ACTIVITY_REWARD_NAME = new string[5];

        public static string NO_RANK;

        public static string TREASURE_HUNT_ACTIVITY_TIP;

        public static string LIGHT_MOUNTAIN_APPLY;

        public static string TITLE_FOREVER;

        public static string TREASURE_HUNT_TIME_FORMAT;

        public static string EXCLUSIVE_GOD_WEAPON;

        public static string FACTION_MINI_MAP_MONSTER_ICON;

        public static string FACTION_MINI_MAP_PROVISIONS_CAR_ICON;

        public static string FACTION_MINI_MAP_BE_ATTACK_ICON;

        public static string FACTION_MINI_MAP_MING_ICON;

        public static string FACTION_MINI_MAP_YI_ICON;

        public static string ACTIVITY_TIME_DOWN;

        public static string ACTIVITY_TIME_DOWN_STAR;

        public static string ACTIVITY_TIME_DOWN_CLOSE;

        /// <summary>
        /// The length of this array sets how many ids Init reads from 3369 upward, because the loop
        /// is bounded by FACTION_ROADMAP.Length.
        /// </summary>
        public static string[] FACTION_ROADMAP = new string[14];

        public static string YESTERDAY_AWARD_NO_AWARD;

        public static string TOP_UP_SMONEY;

        public static string EXIT_ACTIVITY;

        public static string PERMANENT;

        public static string PET_MAIN_PROPERTY;

        public static string CALL_TEAM_MEMBER_MAP;

        public static string CALL_TEAM_MEMBER_TEXT;

        public static string MONEY_FORMAT;

        public static string OCCUPY_COUNT;

        public static string OCCUPY_ADD;

        public static string EXAM_COUNT;

        public static string EXAM_START;

        public static string EXAM_CONTINUE;

        public static string EXAM_END;

        public static string FACTION_GIFT_CUR_FACTION;

        public static string MAP_OCCUPY_FACTION;

        public static string MAP_PROTECT_TIME;

        public static string MAP_OCCUPY_ADD;

        public static string ONE_YUAN_REMAIN_COUNT;

        public static string GROWTH_FUND_TITLE;

        public static string INVEST_PLAN_TITLE;

        public static string GROWTH_FUND_CONDITION;

        public static string INVEST_PLAN_CONDITION;

        public static string GROWTH_FUND_GAIN;

        public static string GIFT_REMAIN_TIME;

        public static string GIFT_EVER_GET;

        /// <summary>
        /// Twenty slots from ids 4060 to 4079, read with logging turned off.
        /// </summary>
        public static string[] BILLBOARD_ACTIVITY = new string[20];

        public static string BILLBOARD_ACTIVITY_RULE;

        public static string BILLBOARD_ACTIVITY_NO_RANK;

        public static string COLON_CONNECT2;

        public static string MAP_OCCUPY_ICON_JUSTICE;

        public static string MAP_OCCUPY_ICON_EVIL;

        public static string MAP_OCCUPY_ICON_NEUTRAL;

        public static string PREDICT_REWARD;

        /// <summary>
        /// Templates keyed by id that GetText reads. It is an instance field, so only the object
        /// the sheet was loaded into can resolve ids, even though the results go into static
        /// fields.
        /// </summary>
        private Dictionary<int, GlobalStringTemplate> m_GlobalStrings = new Dictionary<int, GlobalStringTemplate>();

        /// <summary>
        /// Backing field for Instance; null until its first call.
        /// </summary>
        private static GlobalStringData s_Instance;

        /// <summary>
        /// Creates the shared instance on first call and returns that same object afterwards. It
        /// calls none of LoadFile, LoadData or Init, so those still have to be run on the returned
        /// object before the static fields hold text.
        /// </summary>
        public static GlobalStringData Instance()
        {
            if (s_Instance == null)
            {
                s_Instance = new GlobalStringData();
            }
            return s_Instance;
        }

        /// <summary>
        /// Runs the base file handling first and then passes the relative path of the global string
        /// CSV to LoadFileImpl.
        /// </summary>
        public override void LoadFile()
        {
            base.LoadFile();
            LoadFileImpl("media/Data/Public_GlobalString.csv");
        }

        /// <summary>
        /// Passes m_GlobalStrings to LoadDataSheet. GetText, and so Init, can find only ids that
        /// end up in this dictionary.
        /// </summary>
        public override void LoadData()
        {
            LoadDataSheet(m_GlobalStrings);
        }

        /// <summary>
        /// Puts endColor into the color tag and text inside it, so FormatColorText("Hi", "ff0000")
        /// returns [ff0000]Hi[-]. A null argument formats as an empty string, so a null color gives
        /// []Hi[-].
        /// </summary>
        public static string FormatColorText(string text, string endColor)
        {
            return string.Format(COLOR_FORMAT, endColor, text);
        }

        /// <summary>
        /// Same tag as FormatColorText but always colored with COLOR_RED, which Init reads from id
        /// 505. Before Init, COLOR_RED is null and the color part of the tag comes out empty.
        /// </summary>
        public static string GetInvalidText(string orgText)
        {
            return string.Format(COLOR_FORMAT, COLOR_RED, orgText);
        }

        /// <summary>
        /// Builds link markup with arg as the link target and text as what is shown. For example
        /// text Shop and arg 42 give [url=42]Shop[/url], or [url=42][u]Shop[/u][/url] when
        /// underLine is true.
        /// </summary>
        public static string FormatLinkText(string text, string arg, bool underLine = false)
        {
            if (underLine)
            {
                return string.Format(LINK_FORMAT_UNDERLINE, arg, text);
            }
            return string.Format(LINK_FORMAT, arg, text);
        }

        /// <summary>
        /// Copies sheet text into the static fields with one GetText call per field or slot, so the
        /// sheet must already be in m_GlobalStrings; otherwise every lookup misses and logs. Each
        /// assignment stands on its own, so one missing id empties only its own field. Running Init
        /// again reads every id again and overwrites the same fields and slots.
        /// </summary>
        public override void Init()
        {
            base.Init();
            ROLE_HEAD_ICONS[1] = GetText(1);
            ROLE_HEAD_ICONS[2] = GetText(70);
            ROLE_HEAD_ICONS[3] = GetText(69);
            ROLE_HEAD_ICONS[4] = GetText(630);
            ROLE_HEAD_ICONS[5] = GetText(2);
            ROLE_HEAD_ICONS[6] = GetText(801);
            COMBAT_FX_MISS = GetText(3);
            COMBAT_FX_DODGE = GetText(4);
            COMBAT_FX_IMMUNITY = GetText(5);
            COMBAT_FX_ABSORB = GetText(6);
            COMBAT_FX_REFLECT = GetText(7);
            COMBAT_FX_PENETRATE = GetText(8);
            COMBAT_FX_CURE = GetText(9);
            COMBAT_FX_CRITICAL = GetText(10);
            COMBAT_FX_ADDHP = GetText(11);
            COMBAT_FX_MINUSHP = GetText(12);
            COMBAT_FX_ADDMP = GetText(13);
            COMBAT_FX_MINUSMP = GetText(14);
            COMBAT_DIGIT_NORMAL = GetText(15);
            COMBAT_DIGIT_CRITICAL = GetText(16);
            COMBAT_DIGIT_CURE = GetText(17);
            COMBAT_DIGIT_MP = GetText(18);
            COMBAT_DIGIT_HP = GetText(19);
            FX_FOOT = GetText(20);
            // FX_PATH reads the same id as FX_FOOT, so both hold one string.
            FX_PATH = GetText(20);
            LEVEL_FORMAT = GetText(21);
            // i from 1 to 6 reads ids 31 to 36, for example JOB[1] from 31 and JOB[6] from 36.
            for (int i = 1; i <= 6; i++)
            {
                JOB[i] = GetText(30 + i);
            }
            MELEE_ATTACK = GetText(22);
            HIT_RATE = GetText(23);
            MELEE_DEFENCE = GetText(24);
            DODGE = GetText(25);
            MAGIC_DEFENCE = GetText(26);
            CRITICAL_RATE = GetText(27);
            MOVE_SPEED = GetText(28);
            CRITICAL_REDUCE = GetText(29);
            MAGIC_ATTACK = GetText(30);
            GUILD_FORMAT = GetText(37);
            GUILD_NO_JOIN = GetText(38);
            TWO_VALUE_FORMAT = GetText(39);
            POWER_REGEN = GetText(40);
            CRIME_VALUE = GetText(41);
            HP_REGEN = GetText(42);
            INJURE_VALUE = GetText(43);
            FACTION_EVIL = GetText(44);
            FACTION_NONE = GetText(45);
            FACTION_JUSTICE = GetText(46);
            FACTION_FORMAT = GetText(47);
            YOU_ARE_DEAD = GetText(48);
            YOU_ARE_KILLED = GetText(81);
            ACTIVITY_ENTER = GetText(49);
            ACTIVITY_FIGHT = GetText(50);
            FACTION_JUSTICE_INTRO = GetText(51);
            FACTION_EVIL_INTRO = GetText(52);
            // Each Init allocates a new array, so a reference to FACTION_BAR taken before a re-run
            // still points at the old strings.
            FACTION_BAR = new string[3];
            FACTION_BAR[0] = GetText(53);
            FACTION_BAR[1] = GetText(54);
            // Slot 2 comes from id 605, not from 55, which follows 53 and 54 but goes to
            // FACTION_LEVEL_FORMAT.
            FACTION_BAR[2] = GetText(605);
            FACTION_LEVEL_FORMAT = GetText(55);
            FACTION_NAME_FORMAT = GetText(56);
            NEXT_FACTION_LEVEL_FORMAT = GetText(57);
            NEXT_FACTION_NAME_FORMAT = GetText(58);
            COMBAT_PROPERTY_FORMAT = GetText(59);
            COMBAT_PROPERTY_PERCENT = GetText(60);
            FACTION_BAR_VALUE_FORMAT = GetText(61);
            QUEST_ACCEPT = GetText(62);
            QUEST_SUBMIT = GetText(63);
            MONEY_ICON = GetText(64);
            SMONEY_ICON = GetText(65);
            EXP_ICON = GetText(66);
            DOUBLE_RATE = GetText(67);
            TREBLE_RATE = GetText(68);
            QUEST_CONDITION_FINSIH = GetText(71);
            // Slot 3 reads id 89, not the next id 75, which goes to QUEST_TRACE_TITLE.
            QUEST_TYPE[0] = GetText(72);
            QUEST_TYPE[1] = GetText(73);
            QUEST_TYPE[2] = GetText(74);
            QUEST_TYPE[3] = GetText(89);
            // Several display types reuse QUEST_TYPE ids: slots 1, 3 and 15 read 72, 74 and 73,
            // slots 11 and 12 both read 89, and the pairs 16/17 and 19/20 each share one id.
            QUEST_DISPLAY_TYPE[1] = GetText(72);
            QUEST_DISPLAY_TYPE[2] = GetText(691);
            QUEST_DISPLAY_TYPE[3] = GetText(74);
            QUEST_DISPLAY_TYPE[4] = GetText(692);
            QUEST_DISPLAY_TYPE[5] = GetText(693);
            QUEST_DISPLAY_TYPE[6] = GetText(694);
            QUEST_DISPLAY_TYPE[7] = GetText(695);
            QUEST_DISPLAY_TYPE[8] = GetText(696);
            QUEST_DISPLAY_TYPE[9] = GetText(697);
            QUEST_DISPLAY_TYPE[10] = GetText(698);
            QUEST_DISPLAY_TYPE[11] = GetText(89);
            QUEST_DISPLAY_TYPE[12] = GetText(89);
            QUEST_DISPLAY_TYPE[13] = GetText(699);
            QUEST_DISPLAY_TYPE[14] = GetText(700);
            QUEST_DISPLAY_TYPE[15] = GetText(73);
            QUEST_DISPLAY_TYPE[16] = GetText(701);
            QUEST_DISPLAY_TYPE[17] = GetText(701);
            QUEST_DISPLAY_TYPE[18] = GetText(197);
            QUEST_DISPLAY_TYPE[19] = GetText(82);
            QUEST_DISPLAY_TYPE[20] = GetText(82);
            JOB_LEVEL = GetText(773);
            JOB_TITLE_FORMAT = GetText(774);
            JOB_NEXT_LEVEL = GetText(775);
            JOB_NEXT_NAME = GetText(776);
            JOB_FAME_FORMAT = GetText(777);
            JOB_CREDIT_FORMAT = GetText(778);
            JOB_QUEST = GetText(85);
            // j from 1 to 4 reads ids 792 to 795, so slot 1 comes from 792 and slot 4 from 795.
            for (int j = 1; j < 5; j++)
            {
                GEM_EMPTY_HOLE_DESC[j] = GetText(791 + j);
            }
            QUEST_TRACE_TITLE = GetText(75);
            QUEST_TRACE_TARGET = GetText(76);
            QUEST_GO = GetText(77);
            QUEST_FINISHED = GetText(78);
            FACTION_NO_QUEST = GetText(79);
            QUEST_NO_DAILY_QUEST = GetText(80);
            FACTION_QUEST_RULE = GetText(83);
            DAILY_QUEST_RULE = GetText(84);
            LOOP_QUEST_FINISHCOUNT = GetText(86);
            SERVER_INFO = GetText(87);
            SERVER_AREA_INFO = GetText(88);
            SERVER_TEST_SERVER = GetText(94);
            // Slots 0 to 3 read 95 to 98 in order, while slots 4 and 5 read 379 and 378, the later
            // id first.
            HUD_COLOR[0] = GetText(95);
            HUD_COLOR[1] = GetText(96);
            HUD_COLOR[2] = GetText(97);
            HUD_COLOR[3] = GetText(98);
            HUD_COLOR[4] = GetText(379);
            HUD_COLOR[5] = GetText(378);
            FACTION_RANK = GetText(99);
            // k from 0 to 3 gives ids 90 to 93.
            for (int k = 0; k < 4; k++)
            {
                SERVER_STATUS_IMAGE[k] = GetText(90 + k);
            }
            // l from 0 to 8 gives ids 822 to 830; the tenth slot is never read.
            for (int l = 0; l < 9; l++)
            {
                REINCARNATE_TITLE[l] = GetText(822 + l);
            }
            // All three picked-target effects read id 102, so they hold the same text.
            FX_PICKEDTARGET_FRIENDLY = GetText(102);
            FX_PICKEDTARGET_HOSTILE = GetText(102);
            FX_PICKEDTARGET_NEUTRAL = GetText(102);
            FX_LEVELUP = GetText(103);
            LOOT_MODEL_MONEY = GetText(105);
            FX_QUEST_CAN_ACCEPT = GetText(106);
            FX_QUEST_CAN_SUBMIT = GetText(107);
            FX_PET_LEVELUP = GetText(108);
            FX_MAINPLAYER_FOOT = GetText(109);
            PUSH_PAY_VALUE = GetText(931);
            PUSH_FREE_PAY = GetText(932);
            PUSH_LIMIT_COUNT = GetText(933);
            PUSH_ALL_LIMIT_COUNT = GetText(934);
            PUSH_ORIGINAL_PRICE = GetText(935);
            PAY_ICON[0] = GetText(970);
            PAY_ICON[1] = GetText(971);
            // The third pay icon reads id 4056, away from the 970 and 971 of the first two.
            PAY_ICON[2] = GetText(4056);
            PAY_TEXT = GetText(972);
            EXCHANGE_FREE = GetText(973);
            MONTH_CARD = GetText(974);
            JOIN_FACTION = GetText(2702);
            QUICK_PAY_POSTFIX = GetText(975);
            // This is the only field in Init with a fallback. A missing id 975 gives an empty
            // string from GetText, and the check then puts a fixed literal in its place, so this
            // field is never empty after Init.
            if (string.IsNullOrEmpty(QUICK_PAY_POSTFIX))
            {
                QUICK_PAY_POSTFIX = "礼包";
            }
            CHAT_VOICE_RECORDING_SPRITE = GetText(976);
            CHAT_VOICE_CANCELING_SPRITE = GetText(977);
            CHAT_VOICE_CANCELING_TEXT = GetText(978);
            COUPLE_RULE = GetText(981);
            BROTHORHOOD_RULE = GetText(982);
            COUPLE_PASS_DAY = GetText(983);
            BROTHERHOOD_PASS_DAY = GetText(984);
            COUPLE_LEVEL = GetText(985);
            BROTHERHOOD_LEVEL = GetText(986);
            QUIT_COUPLE = GetText(987);
            CANCEL_QUIT_COUPLE = GetText(988);
            QUIT_BROTHERHOOD = GetText(989);
            CANCEL_QUIT_BROTHERHOOD = GetText(990);
            LOGIN_TREATY = GetText(1096);
            LOGIN_QUICK_INFO = GetText(1097);
            PET_STAR_NAME_FORMAT = GetText(1200);
            // m from 1 to 3 reads three blocks of three ids: names 991 to 993, sprites 994 to 996
            // and contents 997 to 999.
            for (int m = 1; m < 4; m++)
            {
                RED_PACKET_NAME[m] = GetText(990 + m);
                RED_PACKET_SPRITE[m] = GetText(993 + m);
                RED_PACKET_CONTENT[m] = GetText(996 + m);
            }
            // n from 1 to 6 gives raw avatars 111 to 116 and 121 to 126, creation avatars 520 to
            // 525 and 526 to 531, show effects 191 to 196, and job names 31 to 36.
            for (int n = 1; n <= 6; n++)
            {
                PLAYER_RAWAVATARS_MALE[n] = GetText(110 + n);
                PLAYER_RAWAVATARS_FEMALE[n] = GetText(120 + n);
                ROLE_CREATE_AVATAR_MALE[n] = GetText(519 + n);
                ROLE_CREATE_AVATAR_FEMALE[n] = GetText(525 + n);
                ROLE_CREATE_SHOWFX[n] = GetText(190 + n);
                ROLE_JOB_NAME[n] = GetText(30 + n);
            }
            // Slot 3 is not assigned here, and the order 813 then 812 puts the higher id in slot
            // 4.
            ROLE_JOB_ICON[1] = GetText(810);
            ROLE_JOB_ICON[2] = GetText(811);
            ROLE_JOB_ICON[4] = GetText(813);
            ROLE_JOB_ICON[5] = GetText(812);
            ROLE_JOB_ICON[6] = GetText(801);
            // The three id ranges lie six apart and back to back: quality 2 reads 129, 135 and
            // 141, and quality 7 reads 134, 140 and 146.
            for (int quality = 2; quality <= 7; quality++)
            {
                LOOT_FX_QUALITY[quality] = GetText(127 + quality);
                ITEM_QUALITY_COLOR[quality] = GetText(133 + quality);
                ITEM_QUALITY_SPRITE[quality] = GetText(139 + quality);
            }
            // l from 0 to 6 reads ids 785 to 791 and fills all seven slots.
            for (int l = 0; l < 7; l++)
            {
                TIME_SCROLL_PICTURE[l] = GetText(785 + l);
            }
            // Only qualities 4 to 7 get a quality effect.
            ITEM_QUALITY_FX[4] = GetText(2015);
            ITEM_QUALITY_FX[5] = GetText(2016);
            ITEM_QUALITY_FX[6] = GetText(2017);
            ITEM_QUALITY_FX[7] = GetText(2018);
            // prize 1 reads quality 170 and icon 147, and prize 15 reads 184 and 161.
            for (int prize = 1; prize <= 15; prize++)
            {
                QUEST_PRIZE_QUALITY[prize] = GetText(169 + prize);
                QUEST_PRIZE_ICON[prize] = GetText(146 + prize);
            }
            // Slots 16 to 20 keep the loop's offsets (169 and 146 plus the index) but are written
            // by hand and out of order, with 16 assigned after 17 to 20.
            QUEST_PRIZE_QUALITY[17] = GetText(186);
            QUEST_PRIZE_ICON[17] = GetText(163);
            QUEST_PRIZE_QUALITY[18] = GetText(187);
            QUEST_PRIZE_QUALITY[19] = GetText(188);
            QUEST_PRIZE_QUALITY[20] = GetText(189);
            QUEST_PRIZE_QUALITY[16] = GetText(185);
            QUEST_PRIZE_ICON[16] = GetText(162);
            QUEST_PRIZE_ICON[18] = GetText(164);
            QUEST_PRIZE_ICON[19] = GetText(165);
            QUEST_PRIZE_ICON[20] = GetText(166);
            CREATE_ROLE_ANIMATION = GetText(127);
            SELECT_ROLE_ANIMATION = GetText(128);
            EQUIP_LEVEL = GetText(200);
            ITEM_LEVEL = GetText(201);
            REQUIRE_JOB = GetText(202);
            COMMON = GetText(203);
            EQUIP_ITEM_LEVEL_FORMAT = GetText(204);
            LOOT_FLY_FX = GetText(104);
            STRENGTHEN_LEVEL = GetText(205);
            SALE_PRICE = GetText(206);
            COMBAT_VALUE_FORMAT = GetText(207);
            NUMBER_LEVEL = GetText(208);
            EQUIP = GetText(209);
            UNEQUIP = GetText(210);
            ITEM_REMAKE_PUT = GetText(211);
            REQUIRE_ITEM_LEVEL = GetText(212);
            REQUIRE_STRENGTHEN_LEVEL = GetText(213);
            ITEM_LEVEL_FORMAT = GetText(214);
            ITEM_CANT_LEVELUP = GetText(215);
            NO_GEM = GetText(216);
            ATTACH_STAR_SUIT_INFO = GetText(217);
            ATTACH_STAR_ONE_INFO = GetText(218);
            REMAKE_MAX_STRENGTHEN = GetText(219);
            REMAKE_MAX_ITEM_LEVEL = GetText(220);
            LOOT_MONEY = GetText(240);
            ROLECREATE_NORMAL = GetText(250);
            ROLECREATE_SELECT = GetText(251);
            ROLECREATE_CREATE = GetText(252);
            STATUS_ONLINE = GetText(255);
            STATUS_OFFLINE = GetText(256);
            FRIEND_OP_NAME[0] = GetText(257);
            FRIEND_OP_NAME[1] = GetText(258);
            FRIEND_OP_NAME[2] = GetText(259);
            COMBAT_VALUE_UP_DIGIT = GetText(260);
            COMBAT_VALUE_DOWN_DIGIT = GetText(261);
            COMBAT_VALUE_UP_ARROW = GetText(262);
            COMBAT_VALUE_DOWN_ARROW = GetText(263);
            ITEMREMAKE_GEM_COMPOSE_DESC = GetText(264);
            ITEMREMAKE_ATTACHSTAR_DESC = GetText(265);
            ITEMREMAKAE_LEGENCY_DESC = GetText(266);
            MAIL_SENDER_FORMAT = GetText(267);
            MAIL_SHORT_TIME = GetText(268);
            MAIL_LONG_TIME = GetText(269);
            MAIL_SYSTEM_SENDER = GetText(270);
            MAIL_GIFT_ATTACHMENT = GetText(271);
            // giftType from 1 to 12 reads text 272 to 283 and icons 284 to 295; the icon block
            // starts right after the text block ends.
            int giftType = 1;
            while (giftType < 13)
            {
                GIFT_TYPE_TEXT[giftType] = GetText(271 + giftType);
                GIFT_TYPE_ICON[giftType] = GetText(283 + giftType);
                giftType++;
            }
            // The offsets 271 and 283 would collide for gift type 13, since 271 + 13 is 284, an
            // icon id already in use. Gift types 13 and 14 instead read the alternating pairs
            // 296/297 and 298/299.
            GIFT_TYPE_TEXT[13] = GetText(296);
            GIFT_TYPE_ICON[13] = GetText(297);
            GIFT_TYPE_TEXT[14] = GetText(298);
            GIFT_TYPE_ICON[14] = GetText(299);
            // o from 0 to 9 fills gift types 15 to 24: text from 937 to 946 and icons from 949 to
            // 958.
            for (int o = 0; o < 10; o++)
            {
                GIFT_TYPE_TEXT[15 + o] = GetText(937 + o);
                GIFT_TYPE_ICON[15 + o] = GetText(949 + o);
            }
            GIFT_CONAIN_DESC = GetText(300);
            GIFT_COUNT = GetText(301);
            SUIT_CONDITION_COUNT = GetText(302);
            GEM_RANDOM = GetText(303);
            FEW_LEVEL = GetText(304);
            FEW_SECOND = GetText(305);
            // l from 0 to 6 reads ids 308 to 314.
            for (int l = 0; l < 7; l++)
            {
                SKILL_TYPE[l] = GetText(308 + l);
            }
            SPELL_HAS_STUDY = GetText(315);
            EMPTY_SKILL_MAIN = GetText(316);
            LOCK_SKILL_MAIN = GetText(317);
            EMPTY_SKILL_CONFIG = GetText(318);
            LOCK_SKILL_CONFIG = GetText(319);
            // activity 1 reads 3601, 3621, 3641 and 3661, and activity 20 reads 3620, 3640, 3660
            // and 3680, so the four blocks meet without overlap; slot 0 stays null.
            for (int activity = 1; activity < 21; activity++)
            {
                DAILY_WEBACTIVITY_INTRODUCE[activity] = GetText(3600 + activity);
                NOT_DAILY_WEBACITIVITY_INTRODUCE[activity] = GetText(3620 + activity);
                DAILY_WEBACTIVITY_CONDITION[activity] = GetText(3640 + activity);
                NOT_DAILY_WEBACTIVITY_CONDITION[activity] = GetText(3660 + activity);
            }
            // Each role takes three consecutive ids from 218 plus three times the role: role 1
            // reads 221, 222 and 223, and role 6 reads 236, 237 and 238. Name images are 241 to
            // 246 and sounds 850 to 855.
            for (int role = 1; role <= 6; role++)
            {
                ROLECREATE_NORMAL_ROLE[role] = GetText(218 + role * 3);
                ROLECREATE_SELECT_ROLE[role] = GetText(219 + role * 3);
                ROLECREATE_PROPERTY[role] = GetText(220 + role * 3);
                ROLECREATE_NAME_IMG[role] = GetText(240 + role);
                ROLECREATE_SOUND[role] = GetText(849 + role);
            }
            EQUIP_PROPERTY_TEXT = GetText(253);
            BAISC_PROPERTY_TEXT = GetText(254);
            ROLECREATE_SHIELD_INDEX = GetText(800);
            ROLECREATE_DELETE_ROLE_TIME_FORMAT = GetText(1040);
            // l from 1 to 9 reads ids 330 to 338.
            for (int l = 1; l < 10; l++)
            {
                CHAT_CHANNEL_NAME[l] = GetText(329 + l);
            }
            // Slot 12 is filled from id 761; slots 10 and 11 are skipped.
            CHAT_CHANNEL_NAME[12] = GetText(761);
            CHAT_INFO_FORMAT = GetText(320);
            CHAT_PLAYER_CHAT = GetText(321);
            CHAT_PRIVATE_TO = GetText(322);
            CHAT_PRIVATE_FROM = GetText(323);
            CHAT_PRIVATE_TARGET = GetText(324);
            MAIL_AUTO_DEL = GetText(340);
            HUD_FACTION_JUSTICE = GetText(341);
            HUD_FACTION_EVIL = GetText(342);
            QUEST_CANCEL_TRACE = GetText(343);
            QUEST_TRACE = GetText(344);
            MAIL_NO_LIST = GetText(345);
            REMAKE_STRENGTHEN_LEVEL = GetText(346);
            REMAKE_ITEM_LEVEL = GetText(347);
            SKILL_UNLOCK_INFO = GetText(348);
            SKILL_THINKING_INTRODUCE = GetText(860);
            SKILL_JOB_CUR_PROPERTY = GetText(864);
            SKILL_RESEARCH_INTRODUCE = GetText(861);
            NO_COPY_SKILL = GetText(862);
            REMAKE_REQUIRE_LEVEL = GetText(349);
            ITEM_CANT_STRENGTHEN = GetText(350);
            // p from 0 to 4 reads titles 351 to 355, backgrounds 356 to 360 and colors 361 to 365.
            for (int p = 0; p < 5; p++)
            {
                BIG_MAP_LAYOUT_TITLE[p] = GetText(351 + p);
                BIG_MAP_LAYOUT_TITLE_BG[p] = GetText(356 + p);
                BIG_MAP_LAYOUT_TITLE_COLOR[p] = GetText(361 + p);
            }
            // achievement from 1 to 19 reads ids 2501 to 2519.
            for (int achievement = 1; achievement < 20; achievement++)
            {
                ACHIEVEMENT_TYPE[achievement] = GetText(2500 + achievement);
            }
            LOCATION_FORMAT = GetText(366);
            TARGET_LOCATION = GetText(367);
            BILLBOARD_HOURS = GetText(368);
            BILLBOARD_WEEK = GetText(369);
            LOOK_HOURS_BILLBOARD = GetText(370);
            LOOK_WEEK_BILLBOARD = GetText(371);
            BILLBOARD_NO_RANK = GetText(372);
            BILLBOARD_MY_RANK = GetText(373);
            ROLE_REINCARNATE_DESC = GetText(374);
            REINCARNATE_LEVEL_SPRITE = GetText(375);
            REINCARNATE_LEVEL_FORMAT = GetText(376);
            PATH_POINT_SPRITE = GetText(395);
            OPEN_OF_FINISH_QUEST = GetText(380);
            OPEN_CONDITION_OF_LEVEL = GetText(381);
            PASS_PRE_MODE = GetText(382);
            SUGGEST_COMBAT_VALUE = GetText(383);
            SWEEP_REQUIRE = GetText(384);
            MY_RECORD_TIME = GetText(385);
            NO_PASS_GAME_LEVEL = GetText(386);
            REMAIN_COUNT = GetText(387);
            // Result sprites take 388 to 390, and the small and big map sprites take the pairs
            // 391/392 and 393/394.
            PVP_RESULT_SPRITE[0] = GetText(388);
            PVP_RESULT_SPRITE[1] = GetText(389);
            PVP_RESULT_SPRITE[2] = GetText(390);
            PVP_SMALLMAP_SPRITE[0] = GetText(391);
            PVP_SMALLMAP_SPRITE[1] = GetText(392);
            PVP_BIGMAP_SPRITE[0] = GetText(393);
            PVP_BIGMAP_SPRITE[1] = GetText(394);
            PVP_SIDE_SCORE = GetText(400);
            PVP_REWARD_RATE = GetText(417);
            PVP_PERSONAL_SCORE = GetText(396);
            BATTLEFIELD_REWARD_FREE = GetText(397);
            BATTLEFIELD_REWARD_MONEY = GetText(398);
            BATTLEFIELD_REWARD_SMONEY = GetText(399);
            FACTION_SHOP = GetText(401);
            RETURN_CAMP_COUNTDOWN = GetText(402);
            RETURN_CAMP = GetText(403);
            ADD_SCORE_FORMAT = GetText(416);
            GUILD_HAS_APPLY = GetText(418);
            GUILD_APPLY_JOIN = GetText(419);
            // i from 0 to 5 reads ids 410 to 415.
            for (int i = 0; i < 6; i++)
            {
                TREASURE_REWARD_ICON[i] = GetText(410 + i);
            }
            GUILD_NAME_FORMAT = GetText(420);
            GUILD_FACTION_FORMAT = GetText(421);
            GUILD_SCALE_FORMAT = GetText(422);
            GUILD_LEADER_NAME = GetText(423);
            GUILD_MEMBER_COUNT = GetText(424);
            GUILD_FUND_FORMAT = GetText(425);
            GUILD_MEMBER_COUNT_LIMIT = GetText(427);
            GUILD_SCALE_FUND = GetText(428);
            GUILD_SCALE_SMONEY = GetText(429);
            EXCHANGE_CAN_USE_COUNT = GetText(474);
            for (int i = 0; i < 3; i++)
            {
                // Icon ids count down while title ids count up. i = 0 reads icon 470, title 471
                // and consume icon 477; i = 2 reads icon 468, title 473 and consume icon 475.
                EXCHANGE_TYPE_ICON[i] = GetText(470 - i);
                EXCHANGE_TYPE_TITLE[i] = GetText(471 + i);
                EXCHANGE_CONSUME_ICON[i] = GetText(477 - i);
            }
            // i from 0 to 2 reads pray types 430 to 432, icons 460 to 462 and consume icons 463 to
            // 465.
            for (int i = 0; i < 3; i++)
            {
                GUILD_PRAY_TYPE[i] = GetText(430 + i);
                GUILD_PRAY_TYPE_ICON[i] = GetText(460 + i);
                GUILD_PRAY_CONSUME_ICON[i] = GetText(463 + i);
            }
            // Slot 0 is not written, so a consume type of 0 looks up null.
            ACTION_CONSUME_TYPE[1] = GetText(272);
            ACTION_CONSUME_TYPE[2] = GetText(273);
            ACTION_CONSUME_TYPE[3] = GetText(281);
            CONSUME_VALUE = GetText(433);
            CONSUME_TWO_VALUE = GetText(434);
            // Slot 0 reads id 273, slot 1 reads 276 and slot 5 reads 283, which are
            // GIFT_TYPE_TEXT[2], [5] and [12].
            ACTION_GAIN_TYPE[0] = GetText(273);
            ACTION_GAIN_TYPE[1] = GetText(276);
            ACTION_GAIN_TYPE[2] = GetText(436);
            ACTION_GAIN_TYPE[3] = GetText(437);
            ACTION_GAIN_TYPE[4] = GetText(438);
            ACTION_GAIN_TYPE[5] = GetText(283);
            ACTION_GAIN_TYPE[6] = GetText(439);
            ACTION_GAIN_TYPE[7] = GetText(440);
            ACTION_GAIN_TYPE[8] = GetText(441);
            ACTION_GAIN_TYPE[9] = GetText(442);
            ACTION_GAIN_TYPE[10] = GetText(442);
            ACTION_GAIN_TYPE[11] = GetText(442);
            ACTION_GAIN_TYPE[12] = GetText(442);
            PRAY_COUNT = GetText(443);
            GUILD_TITLE_FORMAT = GetText(444);
            GUILD_AUTHORITY_FORMAT = GetText(445);
            DUN_HAO = GetText(446);
            UPDATE_BULLETIN = GetText(447);
            OK = GetText(448);
            BATTLEFIELD_REWARD_BIND_SMONEY = GetText(449);
            WORLD_MAP_TITLE = GetText(451);
            CHAT_LOCATION_FORMAT = GetText(467);
            // i from 0 to 5 reads ids 481 to 486.
            for (int i = 0; i < 6; i++)
            {
                WING_STONE_ICON[i] = GetText(481 + i);
            }
            PULSE_PASS_ACUPOINT_TITLE = GetText(487);
            PULSE_PASS_ACUPOINT_REQUIRE = GetText(488);
            PULSE_HAS_PASS_ACUPOINT_REQUIRE = GetText(489);
            PULSE_PASS_ACUPOINT = GetText(490);
            PULSE_HAS_PASS_ACUPOINT = GetText(491);
            PULSE_CONSUME_MONEY = GetText(492);
            PULSE_CONSUME_PUBLIC_SPELL_EXP = GetText(493);
            PULSE_SUCCESS_RATE = GetText(494);
            PULSE_OPEN_PULSE = GetText(495);
            PULSE_CONNECT_URL = GetText(496);
            PULSE_HAS_PASS_PULSE = GetText(497);
            COLON_CONNECT = GetText(498);
            PULSE_ROLE_LEVEL = GetText(499);
            // COLOR_RED, read below from id 505, is the color GetInvalidText uses.
            COLOR_GRAY = GetText(500);
            COLOR_GREEN = GetText(501);
            COLOR_WHITE = GetText(592);
            COLOR_EQUIP_BASIC_PROP = GetText(502);
            COLOR_SUIT_FIT = GetText(503);
            COLOR_SUIT_NOFIT = GetText(504);
            COLOR_RED = GetText(505);
            SKILL_NAME_SELECT_COLOR = GetText(506);
            CONSUME_LESS_COLOR = GetText(507);
            CHAT_SELF_SPEAK_COLOR = GetText(846);
            // l from 1 to 9 reads ids 510 to 518, matching the CHAT_CHANNEL_NAME slots filled
            // above.
            for (int l = 1; l < 10; l++)
            {
                CHAT_CHANNEL_COLOR[l] = GetText(509 + l);
            }
            // i from 0 to 4 reads modes 540 to 544 and sprites 550 to 554.
            for (int i = 0; i < 5; i++)
            {
                PVP_MODE[i] = GetText(540 + i);
                PVP_MODE_SPRITE[i] = GetText(550 + i);
            }
            // Slot 9 keeps the same offsets, since 540 + 9 is 549 and 550 + 9 is 559; slots 5 to 8
            // are skipped.
            PVP_MODE[9] = GetText(549);
            PVP_MODE_SPRITE[9] = GetText(559);
            // i from 0 to 19 reads ids 871 to 890 and fills every slot.
            for (int i = 0; i < 20; i++)
            {
                GUILD_AUTHORITY_TEXT[i] = GetText(871 + i);
            }
            TREASURE_HUNT_NORMAL_BG = GetText(568);
            TREASURE_HUNT_SPECIAL_BG = GetText(569);
            TREASURE_HUNT_NORMAL_BOX = GetText(566);
            TREASURE_HUNT_SPECIAL_BOX = GetText(567);
            // i from 0 to 2 reads ids 570 to 572.
            for (int i = 0; i < 3; i++)
            {
                PING_COLOR[i] = GetText(570 + i);
            }
            FACTION_EVIL_COLOR = GetText(573);
            FACTION_JUSTICE_COLOR = GetText(574);
            HUD_GUILD_FORMAT = GetText(575);
            HUD_FACTION_FORMAT = GetText(576);
            // i = 2 reads name 580, sprite 586 and color 592; i = 7 reads 585, 591 and 597.
            for (int i = 2; i <= 7; i++)
            {
                PET_QUALITY_NAME[i] = GetText(578 + i);
                PET_QUALITY_SPRITE[i] = GetText(584 + i);
                PET_QUALITY_COLOR[i] = GetText(590 + i);
            }
            PET_CUR_LEVEL = GetText(832);
            PET_NEXT_LEVEL = GetText(833);
            REINCARNATE_STEP = GetText(834);
            PET_MAX_LEVEL = GetText(838);
            AUCTION_COUNT = GetText(600);
            // i from 0 to 3 reads ids 601 to 604, leaving slots 4 and 5 null.
            for (int i = 0; i < 4; i++)
            {
                AUCTION_SORT_TYPE[i] = GetText(601 + i);
            }
            TREASURE_REMAIN_COUNT = GetText(606);
            TREASURE_REFRESH_CONSUME = GetText(607);
            TREASURE_START_CONSUME = GetText(608);
            MONEY_CONSUME = GetText(610);
            SMONEY_CONSUME = GetText(611);
            FACTION_CREDIT_CONSUME = GetText(612);
            FACTION_CREDIT_TITLE = GetText(613);
            MAX_FACTION_LEVEL = GetText(620);
            ITEM_NOT_BINDING = GetText(621);
            ITEM_BINDING = GetText(622);
            // Slot 0 reads 621, the same id as ITEM_NOT_BINDING, while slots 1 and 2 read 623 and
            // 624.
            ITEM_BIND_TYPE[0] = GetText(621);
            ITEM_BIND_TYPE[1] = GetText(623);
            ITEM_BIND_TYPE[2] = GetText(624);
            BILLBOARD_RANK_IMG = GetText(640);
            TEAM_INVITE = GetText(641);
            TEAM_REQUEST_JOIN = GetText(642);
            TEAM_CREATE = GetText(643);
            TEAM_EXIT = GetText(644);
            TEAM_REFRESH = GetText(645);
            SQUARE_FORMAT = GetText(646);
            TEAM_MEMBER_COUNT = GetText(647);
            TEAM_TARGET_MAP = GetText(648);
            WING_SOUL_FORMAT = GetText(649);
            WING_GHOST_FORMAT = GetText(650);
            PERCENT_FORMAT = GetText(651);
            WING_UNEQUIP = GetText(652);
            WING_EQUIP = GetText(653);
            SYSTEM_TIME_FORMAT = GetText(654);
            PET_OWNER_FORMAT = GetText(655);
            CONSUME_FORMAT = GetText(657);
            CONSUME_FORMAT_BREAKLINE = GetText(757);
            FATE_COMPOSE_RULE = GetText(658);
            REMAKE_STRENGTHEN = GetText(659);
            REMAKE_LEVELUP = GetText(660);
            GUILD_INVITE = GetText(661);
            COLOR_DISABLE = GetText(685);
            WELFARE_SIGN_GIFT_TITLE = GetText(715);
            WELFARE_LOGIN_GIFT_TITLE = GetText(716);
            WELFARE_LEVEL_GIFT_TITLE = GetText(717);
            WELFARE_ONLINE_GIFT_TIME = GetText(718);
            WELFARE_EXCHANGE_CODE_TITLE = GetText(719);
            WELFARE_SIGN = GetText(723);
            WELFARE_HAS_SIGN = GetText(724);
            WELFARE_SIGN_DAY = GetText(725);
            WELFARE_SIGN_COUNT = GetText(726);
            WELFARE_LOGIN = GetText(727);
            WELFARE_LEVEL = GetText(728);
            WELFARE_ONLINE = GetText(729);
            WEBACTIVITY_TIME = GetText(756);
            TAKE_OUT_ITEM = GetText(765);
            DEPOSIT_ITEM = GetText(766);
            // Slot 0 is set to string.Empty directly rather than read, so it is empty, never null.
            RANDOM_SHOP_INTRODUCE[0] = string.Empty;
            RANDOM_SHOP_INTRODUCE[1] = GetText(760);
            LADDER_DAY_REWARD = GetText(730);
            LADDER_CHALLENGE_COUNT = GetText(598);
            LADDER_REPORT_TIME = GetText(670);
            LADDER_CHALLENGE_SUCCESS = GetText(671);
            LADDER_CHANLLENGE_FAILURE = GetText(672);
            LADDER_BE_CHALLENGE_SUCCESS = GetText(673);
            LADDER_BE_CHALLENGE_FAILURE = GetText(674);
            LADDER_NOT_RANK = GetText(675);
            LADDER_RANK_FORMAT = GetText(678);
            VIP_GAIN_GIFT = GetText(686);
            VIP_GAIN_GIFT_COMPLETE = GetText(687);
            VIP_LEVEL_PERIVILEGE = GetText(2042);
            TEAM_WORLD_AD = GetText(579);
            TEAM_STOP_MATCH = GetText(702);
            TEAM_MATCH = GetText(703);
            TEAM_PLAYER_COUNT = GetText(704);
            TEAM_DEATH_SEAL = GetText(705);
            TEAM_OFFLINE_SEAL = GetText(706);
            LIVENESS_VALUE = GetText(762);
            ITEM_EXPIRED_FORMAT = GetText(763);
            WEEK_GIFT_DAY_CARD_NAME_PREFIX = GetText(764);
            LOOT_BELONG_NONE = GetText(767);
            LOOT_BELONG_BG_ME = GetText(768);
            LOOT_BELONG_OTHER = GetText(769);
            LOOT_BELONG_ME = GetText(770);
            AUTO_TRACE_QUEST = GetText(772);
            // i from 0 to 2 reads egg types 720 to 722, avatars 1020 to 1022, backgrounds 731 to
            // 733 and buttons 734 to 736.
            for (int i = 0; i < 3; i++)
            {
                PET_EGG_TYPE[i] = GetText(720 + i);
                PET_EGG_AVATAR_URL[i] = GetText(1020 + i);
                PET_EGG_BG[i] = GetText(731 + i);
                PET_EGG_EXTRACTION_BUTTON[i] = GetText(734 + i);
            }
            // All three egg slots read id 475, so every egg type shows the same consume icon.
            PET_EGG_CONSUME_ICON[0] = GetText(475);
            PET_EGG_CONSUME_ICON[1] = GetText(475);
            PET_EGG_CONSUME_ICON[2] = GetText(475);
            // Slots 1 to 3 read 477, 475 and 476, the same ids as EXCHANGE_CONSUME_ICON[0], [2]
            // and [1].
            PUBLIC_ACTION_CONSUME_ICON[0] = string.Empty;
            PUBLIC_ACTION_CONSUME_ICON[1] = GetText(477);
            PUBLIC_ACTION_CONSUME_ICON[2] = GetText(475);
            PUBLIC_ACTION_CONSUME_ICON[3] = GetText(476);
            // With the literal {0}, formatting slot 0 gives the bare number: string.Format with 50
            // returns 50.
            PUBLIC_ACTION_CONSUME_VALUE_FORMAT[0] = "{0}";
            PUBLIC_ACTION_CONSUME_VALUE_FORMAT[1] = GetText(631);
            PUBLIC_ACTION_CONSUME_VALUE_FORMAT[2] = GetText(632);
            PUBLIC_ACTION_CONSUME_VALUE_FORMAT[3] = GetText(633);
            // The three named formats read ids 631 to 633, the same ids as array slots 1 to 3, so
            // PUBLIC_ACTION_CONSUME_VALUE_FORMAT[1] equals the smoney format, [2] the money format
            // and [3] the bound smoney format.
            PUBLIC_ACTION_CONSUME_SMONEY_FORMAT = GetText(631);
            PUBLIC_ACTION_CONSUME_MONEY_FORMAT = GetText(632);
            PUBLIC_ACTION_CONSUME_BIND_SMONEY_FORMAT = GetText(633);
            // Slots 2 to 6 read ids 680 to 684.
            FATE_QUALITY_TEXT[2] = GetText(680);
            FATE_QUALITY_TEXT[3] = GetText(681);
            FATE_QUALITY_TEXT[4] = GetText(682);
            FATE_QUALITY_TEXT[5] = GetText(683);
            FATE_QUALITY_TEXT[6] = GetText(684);
            // Most entries reuse ids read elsewhere: 272, 273, 274, 278, 279 and 281 are
            // GIFT_TYPE_TEXT[1], [2], [3], [7], [8] and [10]; 438 and 439 are ACTION_GAIN_TYPE[4]
            // and [6]; and 613 is FACTION_CREDIT_TITLE. Slot 0 is not written.
            SHOP_MAIN_CONSUME[1] = GetText(273);
            SHOP_MAIN_CONSUME[2] = GetText(272);
            SHOP_MAIN_CONSUME[3] = GetText(439);
            SHOP_MAIN_CONSUME[4] = GetText(274);
            SHOP_MAIN_CONSUME[5] = GetText(438);
            SHOP_MAIN_CONSUME[6] = GetText(278);
            SHOP_MAIN_CONSUME[7] = GetText(279);
            SHOP_MAIN_CONSUME[8] = GetText(656);
            SHOP_MAIN_CONSUME[9] = GetText(613);
            SHOP_MAIN_CONSUME[10] = GetText(577);
            SHOP_MAIN_CONSUME[11] = GetText(281);
            SHOP_MAIN_CONSUME[12] = GetText(784);
            ACTIVITY_GAMELEVEL_ENTER_CONSUME = GetText(737);
            ACTIVITY_GAMELEVEL_VIP_CONDITION = GetText(738);
            ACTIVITY_GAMELEVEL_ANCIENT_INTRODUCE = GetText(741);
            ACTIVITY_GAMELEVEL_MOHISTS_TARGET = GetText(742);
            ACTIVITY_GAMELEVEL_MY_SCORE = GetText(743);
            ACTIVITY_GAMELEVEL_WULING_TARGET = GetText(744);
            ACTIVITY_GAMELEVEL_WULING_REMAIN_NPC = GetText(745);
            ACTIVITY_GAMELEVEL_OPEN_CD = GetText(746);
            ACTIVITY_GAMELEVEL_ANCIENT_END_CD = GetText(750);
            ACTIVITY_UNOPENED = GetText(754);
            ACTIVITY_ATTACK = GetText(755);
            ACTIVITY_COMBO_COUNT = GetText(758);
            ACTIIVTY_OPEN_TIME_FORMAT = GetText(771);
            REPEAT_NAME_TITLE = GetText(783);
            MAP_POINT_TEAM = GetText(780);
            MAP_POINT_FRIENDLY_BOSS = GetText(781);
            MAP_POINT_HOSTILE_BOSS = GetText(782);
            // i from 0 to 29 reads ids 891 to 920.
            for (int i = 0; i < 30; i++)
            {
                SKILL_LEAVES_LABEL[i] = GetText(891 + i);
            }
            GUILD_TECH_LEVEL = GetText(820);
            GUILD_TECH_LOCK_ICON = GetText(821);
            // i from 0 to 2 reads tech resource icons 835 to 837 and manor guard icons 843 to 845.
            for (int i = 0; i < 3; i++)
            {
                GUILD_TECH_RESOUCE_ICON[i] = GetText(835 + i);
                GUILD_MANOR_GUARD_ICON[i] = GetText(843 + i);
                // Check and uncheck icons interleave in pairs. i = 0 reads check 1068 and
                // uncheck 1067; i = 1 reads 1070 and 1069; i = 2 reads 1072 and 1071.
                GUILD_SENTRY_GUARD_CHECK_ICON[i] = GetText(1068 + i * 2);
                GUILD_SENTRY_GUARD_UNCHECK_ICON[i] = GetText(1067 + i * 2);
            }
            AUXBOT_MAP_NAME = GetText(863);
            QUEST_TRACE_DAILY_GOAL = GetText(867);
            // i from 0 to 5 reads ids 921 to 926.
            for (int i = 0; i < 6; i++)
            {
                GAMELEVEL_REWARD_NAME[i] = GetText(921 + i);
            }
            SMONEY_COUNT = GetText(936);
            MALL_DAILY_LIMIT = GetText(960);
            MALL_PERIOD_LIMIT = GetText(961);
            MALL_LIMIT_END_TIME = GetText(962);
            YEAR = GetText(963);
            MONTH = GetText(964);
            DAY = GetText(965);
            HOUR = GetText(966);
            MINUTE = GetText(967);
            SECOND = GetText(968);
            TEN_THOUSAND = GetText(969);
            GUILD_KILL_COUNT_FORMAT = GetText(704);
            GUILD_NO_WAR_TEXT = GetText(1050);
            GUILD_DECLARED_WAR_TEXT = GetText(1051);
            GUILD_WARING_TEXT = GetText(1052);
            GUILD_NO_WAR_BUTTON = GetText(1053);
            GUILD_DECLARED_WAR_BUTTON = GetText(1054);
            GUILD_WARING_BUTTON = GetText(1055);
            GUILD_APPLY_TEXT = GetText(1056);
            GUILD_OPERATE_TEXT = GetText(1057);
            GUILD_PROTECTED_TEXT = GetText(1058);
            GUILD_CAN_DECLARED_TEXT = GetText(1059);
            GUILD_ACTIVE_TEXT = GetText(1060);
            GUILD_NO_ACTIVE_TEXT = GetText(1061);
            GUILD_CAN_GUARD_TEXT = GetText(1062);
            GUILD_OPENING_TEXT = GetText(1063);
            GUILD_CAN_OPEN_TEXT = GetText(1064);
            GUILD_NO_OPEN_TEXT = GetText(1065);
            GUILD_FUND_TEXT = GetText(1066);
            GUILD_FUND = GetText(435);
            GUILD_DECLARED_PROTECT_CD_FORMAT = GetText(1073);
            GUILD_DOMAIN_PEACE = GetText(1074);
            GUILD_DOMAIN_WARING = GetText(1075);
            GUILD_DOMAIN_FIGHTING = GetText(1076);
            GUILD_DOMAIN_DECLAROR = GetText(1077);
            GUILD_DOMAIN_ATTACKER = GetText(1078);
            GUILD_DOMAIN_READY = GetText(1079);
            GUILD_DOMAIN_REGISTER = GetText(1082);
            GUILD_DOMAIN_REGISTER_COMBATVALUE = GetText(1083);
            GUILD_DOMAIN_ATTACK_COMBATVALUE = GetText(1084);
            TITLE_NOT_GAIN = GetText(1086);
            TITLE_HAS_GAIN = GetText(1087);
            COMMA = GetText(1088);
            GIFT_COUNT_SHORT = GetText(1089);
            SCENE_NAME_SEQ = GetText(1090);
            CHAT_LOCAIONT_FORMAT_LONG = GetText(1091);
            TITLE_STATUS_SPRITE[0] = GetText(1092);
            TITLE_STATUS_SPRITE[1] = GetText(1093);
            TITLE_STATUS_SPRITE[2] = GetText(1094);
            INTAKE_TEXT = GetText(1095);
            CANT_ORANGE_REMAKE = GetText(1098);
            WEAK_FACTION_QUEST_RULE = GetText(1100);
            FAILED_EXTRA_RATE = GetText(1101);
            TOUCH_GROUND_ENTITY = GetText(1102);
            // i from 1 to 4 reads ids 839 to 842.
            for (int i = 1; i <= 4; i++)
            {
                SCENE_COMBAT_INFO[i] = GetText(838 + i);
            }
            QUEST_CAN_ACCEPT = GetText(847);
            SKILL_INTERRUPT = GetText(848);
            CHAT_VOICE_REMAINTIME = GetText(856);
            CHAT_VOICE_START = GetText(857);
            CHAT_VOICE_CANCEL = GetText(858);
            ITEM_COUNT_SMONEY = GetText(859);
            QUEST_TRACEPANEL_DISPLAY1 = GetText(865);
            QUEST_TRACEPANEL_DISPLAY2 = GetText(866);
            QUEST_TRACE_DISPLAY = GetText(868);
            QUEST_SORT = GetText(869);
            ACHIEVEMENT_GAIN = GetText(979);
            ACHIEVEMENT_NOT_COMPLETE = GetText(980);
            // Slots 1, 2 and 7 read 477, 475 and 476; the other six are empty strings.
            MALL_CONSUME_TYPE_ICON[0] = string.Empty;
            MALL_CONSUME_TYPE_ICON[1] = GetText(477);
            MALL_CONSUME_TYPE_ICON[2] = GetText(475);
            MALL_CONSUME_TYPE_ICON[3] = string.Empty;
            MALL_CONSUME_TYPE_ICON[4] = string.Empty;
            MALL_CONSUME_TYPE_ICON[5] = string.Empty;
            MALL_CONSUME_TYPE_ICON[6] = string.Empty;
            MALL_CONSUME_TYPE_ICON[7] = GetText(476);
            MALL_CONSUME_TYPE_ICON[8] = string.Empty;
            // Slot 4 reads id 276, GIFT_TYPE_TEXT[5], and slot 5 reads id 436,
            // ACTION_GAIN_TYPE[2]; the unfilled slots are empty strings.
            MALL_CONSUME_TYPE_TEXT[0] = string.Empty;
            MALL_CONSUME_TYPE_TEXT[1] = GetText(751);
            MALL_CONSUME_TYPE_TEXT[2] = GetText(752);
            MALL_CONSUME_TYPE_TEXT[3] = string.Empty;
            MALL_CONSUME_TYPE_TEXT[4] = GetText(276);
            MALL_CONSUME_TYPE_TEXT[5] = GetText(436);
            MALL_CONSUME_TYPE_TEXT[6] = string.Empty;
            MALL_CONSUME_TYPE_TEXT[7] = GetText(753);
            MALL_CONSUME_TYPE_TEXT[8] = string.Empty;
            // Slots 1 and 2 read 475 and 477, the reverse of the mall icon order, and slot 11
            // reads 476; slot 12 is not written.
            RANDOM_SHOP_CONSUME_TYPE_ICON[0] = string.Empty;
            RANDOM_SHOP_CONSUME_TYPE_ICON[1] = GetText(475);
            RANDOM_SHOP_CONSUME_TYPE_ICON[2] = GetText(477);
            RANDOM_SHOP_CONSUME_TYPE_ICON[3] = string.Empty;
            RANDOM_SHOP_CONSUME_TYPE_ICON[4] = string.Empty;
            RANDOM_SHOP_CONSUME_TYPE_ICON[5] = string.Empty;
            RANDOM_SHOP_CONSUME_TYPE_ICON[6] = string.Empty;
            RANDOM_SHOP_CONSUME_TYPE_ICON[7] = string.Empty;
            RANDOM_SHOP_CONSUME_TYPE_ICON[8] = string.Empty;
            RANDOM_SHOP_CONSUME_TYPE_ICON[9] = string.Empty;
            RANDOM_SHOP_CONSUME_TYPE_ICON[10] = string.Empty;
            RANDOM_SHOP_CONSUME_TYPE_ICON[11] = GetText(476);
            // i from 0 to 3 reads ids 3350 to 3353.
            for (int i = 0; i < 4; i++)
            {
                GEM_TYPE[i] = GetText(3350 + i);
            }
            CAN_GAIN_GIFT_COUNT = GetText(3355);
            SOMEONE_TEAM = GetText(3230);
            RANK_FORMAT = GetText(3231);
            // i from 1 to 22 reads ids 3001 to 3022.
            for (int i = 1; i <= 22; i++)
            {
                SYSTEM_ACTIVITY_TYPE[i] = GetText(3000 + i);
            }
            // Slots 1 to 3 read 2129 to 2131; slot 3 is written before slot 2, which has no effect
            // on the result.
            DAILY_FIRST_PAY_REWARD[1] = GetText(2129);
            DAILY_FIRST_PAY_REWARD[3] = GetText(2131);
            DAILY_FIRST_PAY_REWARD[2] = GetText(2130);
            LIMIT_COUNT = GetText(2132);
            IMMEDIATELY = GetText(2133);
            DAILY_FIRST_PAY = GetText(2134);
            REPEAT_CONDITION_VALUE = GetText(2135);
            PAY_BUTTON_TEXT = GetText(2136);
            HAS_COMPLETE = GetText(2137);
            // i = 0 and 1 read ids 739 and 740.
            for (int i = 0; i < 2; i++)
            {
                GAMELEVEL_VIP_INTRODUCE[i] = GetText(739 + i);
            }
            // i from 1 to 3 reads ids 747 to 749.
            for (int i = 1; i < 4; i++)
            {
                ACTIVITY_GAMELEVEL_CDs[i] = GetText(746 + i);
            }
            FATE_HUNT_REMAIN_COUNT = GetText(1000);
            FATE_CUR_LEVEL = GetText(1001);
            FATE_CUR_PROPERTY = GetText(1002);
            FATE_NEXT_PROPERTY = GetText(1003);
            FATE_MAX_LEVEL = GetText(1004);
            FATE_EXP_FORMAT = GetText(1005);
            FATE_QUALITY_FORMAT = GetText(1006);
            IMPROVE_VALUE_FORMAT = GetText(1007);
            IMPROVE_LEVEL_FORMAT = GetText(1008);
            IMPROVE_EXP_TWO = GetText(1009);
            APPEND_PERCENT_FORMAT = GetText(1010);
            APPEND_VALUE_FORMAT = GetText(1011);
            NO_LIMIT = GetText(1012);
            PET_SET_FIGHT = GetText(1013);
            PET_CANCEL_FIGHT = GetText(1014);
            PET_EGG_CD_FORMAT = GetText(1015);
            PET_REMAKE_REQUIRE_LEVEL = GetText(1019);
            PET_GROWTH_RATE = GetText(1016);
            LOCK = GetText(1017);
            UNLOCK = GetText(1018);
            PET_ALREADY_FIGHT = GetText(1030);
            PET_MAX_STAR = GetText(1031);
            GUILD_CREATE_DESC = GetText(1032);
            GAME_STATUS_CONNECTTING = GetText(1033);
            GAME_STATUS_AUTHORIZE = GetText(1034);
            GAME_STATUS_CREATEROLE_SUC = GetText(1035);
            GAME_STATUS_CREATING_ROLE = GetText(1036);
            GAME_STATUS_ENTERGAME = GetText(1037);
            GAME_STATUS_SEVERLIST = GetText(1041);
            CANCEL = GetText(1038);
            ITEM_LEGENCY_PROPERTY = GetText(1039);
            GUILD_DOMAIN_NAME = GetText(1080);
            COMBATVALUE_TWO_FORMAT = GetText(1081);
            NOT_DAILY_PAY = GetText(2100);
            DAILY_PAY = GetText(2101);
            NOT_DAILY_CONSUME = GetText(2102);
            DAILY_CONSUME = GetText(2103);
            CHAT_INPUT = GetText(2400);
            CHAT_NO_INPUT = GetText(2401);
            CHAT_NO_FACTION = GetText(2402);
            CHAT_NO_MEDIUM_GUILD = GetText(2403);
            CHAT_NO_TEAM = GetText(2404);
            ROLE_PAY_ICON = GetText(2190);
            // bLog false makes every miss in this range a silent empty string.
            for (int i = 0; i < 30; i++)
            {
                PUSH_TYPE_TEXT[i] = GetText(2200 + i, bLog: false);
            }
            // i from 1 to 10 reads ids 2000 to 2009, without logging.
            for (int i = 1; i < 11; i++)
            {
                VIP_LEVEL_IMG[i] = GetText(1999 + i, bLog: false);
            }
            // i from 1 to 10 reads ids 2019 to 2028, without logging.
            for (int i = 1; i < 11; i++)
            {
                VIP_LEVEL_ICON[i] = GetText(2019 + (i - 1), bLog: false);
            }
            // Slot 0 of the icons comes from id 2034 and is read with logging on, unlike the rest
            // of the VIP table.
            VIP_LEVEL_ICON[0] = GetText(2034);
            // i from 0 to 10 reads ids 2050 to 2060 and so covers slot 0 as well.
            for (int i = 0; i < 11; i++)
            {
                VIP_CURLEVEL_ICON[i] = GetText(2050 + i, bLog: false);
            }
            // Levels 11 to 20 come from four blocks of ten: images 2150 to 2159, icons 2160 to
            // 2169, titles 2170 to 2179 and current-level icons 2180 to 2189.
            for (int i = 11; i < 21; i++)
            {
                VIP_LEVEL_IMG[i] = GetText(2150 + (i - 11), bLog: false);
                VIP_LEVEL_ICON[i] = GetText(2160 + (i - 11), bLog: false);
                VIP_LEVEL_TITLE[i] = GetText(2170 + (i - 11), bLog: false);
                VIP_CURLEVEL_ICON[i] = GetText(2180 + (i - 11), bLog: false);
            }
            // i from 0 to 9 reads ids 4030 to 4039; slots 10 to 19 stay null.
            for (int i = 0; i < 10; i++)
            {
                WELFARE_TYPE[i] = GetText(4030 + i);
            }
            // Titles for levels 1 to 10 are read here, after the other VIP loops, from ids 2061 to
            // 2070, which start right after the 2060 of VIP_CURLEVEL_ICON[10].
            for (int i = 1; i < 11; i++)
            {
                VIP_LEVEL_TITLE[i] = GetText(2060 + i, bLog: false);
            }
            PING_TIME_FORMAT = GetText(2300);
            NO_GUILD = GetText(2602);
            BROTHERHOOD_QUEST_RULE = GetText(2603);
            COUPLE_NPC_POSITION = GetText(2607);
            BROTHERHOOD_NPC_POSITION = GetText(2608);
            COUPLE_GAMELEVEL_LEVEL = GetText(2610);
            COUPLE_RING_POWER_UP = GetText(2611);
            WEBACTIVITY_LAST_TIME = GetText(2714);
            CHEST_DESC = GetText(3300);
            CHEST_SLOGAN = GetText(3301);
            CHEST_RECORD = GetText(3302);
            CHEST_LIMIT_COUNT = GetText(2138);
            RIDE_ACTIVATE = GetText(2800);
            RIDE_SET_RIDE = GetText(2801);
            RIDE_CANCEL_RIDE = GetText(2802);
            RIDE_STAR_NAME_FORMAT = GetText(2803);
            RIDE_STAR_FORMAT = GetText(2804);
            RIDE_STATUS[0] = GetText(2805);
            RIDE_STATUS[1] = GetText(2806);
            RIDE_STATUS[2] = GetText(2807);
            RIDE_CANT_STAR = GetText(2808);
            // i from 0 to 4 reads ids 2809 to 2813.
            for (int i = 0; i < 5; i++)
            {
                RIDE_PROPERTY[i] = GetText(2809 + i);
            }
            PROPERTY_UP_ARROW = GetText(2814);
            PROPERTY_DOWN_ARROW = GetText(2815);
            TRAIN_TEXT = GetText(2816);
            TRAIN_ACCEPT = GetText(2817);
            TRAIN_REFUSE = GetText(2818);
            RIDE_IMPROVE_EXP = GetText(2819);
            RIDE_IMPROVE_LEVEL = GetText(2820);
            RIDE_SPEED_ADD_FORMAT = GetText(2821);
            RIDE_STAR_QUALITY = GetText(2822);
            // i from 0 to 2 reads ids 2705 to 2707.
            for (int i = 0; i < 3; i++)
            {
                GOD_WEAPON_EXPLAIN[i] = GetText(2705 + i);
            }
            GOD_WEAPON_VIM_TIP = GetText(2708);
            GDO_WEAPON_SPELL_LEVEL = GetText(2709);
            GOD_WEAPON_ACTIVATE_NEED = GetText(2710);
            GOD_WEAPON_ACTIVATE_CONDITION = GetText(2711);
            GOD_WEAPON_ACTIVATE_ARRIVE = GetText(2712);
            NEED_REQUIRED_SKILL = GetText(3151);
            SKILL_NAME = GetText(3152);
            STUDY_TITLE = GetText(312);
            LEVEL_UP_TITLE = GetText(313);
            RING_IS_MAX_LEVEL = GetText(2612);
            // Key is i + 1, so the job keys run 1..6. Each key holds two names from consecutive
            // ids: key 1 takes 3250 and 3251, key 2 takes 3252 and 3253, and key 6 takes 3260 and
            // 3261.
            for (int i = 0; i < 6; i++)
            {
                // The array is stored in the dictionary before its slots are filled; the entry and
                // value are the same array object, so the two writes below land in the stored
                // entry.
                string[] value = new string[2];
                JOB_SKILL_NAME[(ushort)(i + 1)] = value;
                value[0] = GetText(3250 + i * 2);
                value[1] = GetText(3250 + i * 2 + 1);
            }
            // i from 0 to 4 reads icons 2900 to 2904 and names 3200 to 3204.
            for (int i = 0; i < 5; i++)
            {
                PET_SOUL_ICON[i] = GetText(2900 + i);
                PET_SOUL_NAME[i] = GetText(3200 + i);
            }
            REQUIRE_PET_LEVEL = GetText(3206);
            GAMELEVEL_OPEN_LEVEL = GetText(3210);
            // Only slots 0 to 2 are written; 3 and 4 stay null.
            ACTIVITY_REWARD_NAME[0] = GetText(3220);
            ACTIVITY_REWARD_NAME[1] = GetText(3221);
            ACTIVITY_REWARD_NAME[2] = GetText(3222);
            NO_RANK = GetText(3223);
            TREASURE_HUNT_ACTIVITY_TIP = GetText(3356);
            LIGHT_MOUNTAIN_APPLY = GetText(3357);
            TITLE_FOREVER = GetText(3358);
            TREASURE_HUNT_TIME_FORMAT = GetText(3359);
            EXCLUSIVE_GOD_WEAPON = GetText(3360);
            FACTION_MINI_MAP_MONSTER_ICON = GetText(3361);
            FACTION_MINI_MAP_PROVISIONS_CAR_ICON = GetText(3362);
            FACTION_MINI_MAP_BE_ATTACK_ICON = GetText(3363);
            FACTION_MINI_MAP_MING_ICON = GetText(3364);
            FACTION_MINI_MAP_YI_ICON = GetText(3365);
            ACTIVITY_TIME_DOWN = GetText(3366);
            ACTIVITY_TIME_DOWN_STAR = GetText(3367);
            ACTIVITY_TIME_DOWN_CLOSE = GetText(3368);
            // The bound comes from the array length: 14 slots read ids 3369 to 3382, and
            // YESTERDAY_AWARD_NO_AWARD reads 3383 next. A longer array would also read 3383 and
            // the ids after it.
            for (int i = 0; i < FACTION_ROADMAP.Length; i++)
            {
                FACTION_ROADMAP[i] = GetText(3369 + i);
            }
            YESTERDAY_AWARD_NO_AWARD = GetText(3383);
            TOP_UP_SMONEY = GetText(3384);
            EXIT_ACTIVITY = GetText(3385);
            PERMANENT = GetText(3387);
            PET_MAIN_PROPERTY = GetText(3430);
            CALL_TEAM_MEMBER_MAP = GetText(3433);
            CALL_TEAM_MEMBER_TEXT = GetText(3434);
            MONEY_FORMAT = GetText(3436);
            OCCUPY_COUNT = GetText(4001);
            OCCUPY_ADD = GetText(4002);
            EXAM_COUNT = GetText(4003);
            EXAM_START = GetText(4004);
            EXAM_CONTINUE = GetText(4005);
            EXAM_END = GetText(4006);
            FACTION_GIFT_CUR_FACTION = GetText(4008);
            MAP_OCCUPY_FACTION = GetText(4009);
            MAP_PROTECT_TIME = GetText(4010);
            MAP_OCCUPY_ADD = GetText(4011);
            ONE_YUAN_REMAIN_COUNT = GetText(4020);
            GROWTH_FUND_TITLE = GetText(4051);
            INVEST_PLAN_TITLE = GetText(4052);
            GROWTH_FUND_CONDITION = GetText(4053);
            INVEST_PLAN_CONDITION = GetText(4054);
            GROWTH_FUND_GAIN = GetText(4055);
            GIFT_REMAIN_TIME = GetText(4057);
            GIFT_EVER_GET = GetText(4058);
            // i from 0 to 19 reads ids 4060 to 4079 without logging.
            for (int i = 0; i < 20; i++)
            {
                BILLBOARD_ACTIVITY[i] = GetText(4060 + i, bLog: false);
            }
            BILLBOARD_ACTIVITY_RULE = GetText(4081);
            BILLBOARD_ACTIVITY_NO_RANK = GetText(4082);
            COLON_CONNECT2 = GetText(4083);
            MAP_OCCUPY_ICON_JUSTICE = GetText(4090);
            MAP_OCCUPY_ICON_EVIL = GetText(4091);
            MAP_OCCUPY_ICON_NEUTRAL = GetText(4092);
            PREDICT_REWARD = GetText(4100);
        }

        /// <summary>
        /// Looks up one id in m_GlobalStrings and returns that template's Text. A missing id gives
        /// string.Empty, never null from this path, and writes an error log unless bLog is false;
        /// Init turns logging off only for its push-type, VIP and billboard-activity ranges.
        /// </summary>
        public string GetText(int id, bool bLog = true)
        {
            if (m_GlobalStrings.TryGetValue(id, out var value))
            {
                return value.Text;
            }
            // The log message names the missing id, so a gap in the sheet shows which id Init
            // asked for.
            if (bLog)
            {
                Log.Error("GlobalStringData.GetText can't find the text:" + id);
            }
            // The empty string on a miss lets callers format or show the result without a null
            // check, but only a log entry shows that the text is missing.
            return string.Empty;
        }
    }
}
