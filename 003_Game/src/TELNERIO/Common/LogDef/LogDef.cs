/*
 * Holds the integer code tables used when writing logs: the kind of object a log line is about,
 * where a mail came from, the player or system action behind an entry, and the daily statistic
 * being counted. Each table is a class of public const int fields, not an enum, so any int is
 * accepted where a code is expected and the compiler does not check that values are unique. The
 * same name can carry different numbers in different tables; for example, AUCTION_CANCEL is 5 in
 * LogMailSrcType but 404 in LogEventActiveType. A code is therefore only meaningful together with
 * the table it came from.
 */
namespace TELNERIO.Common.LogDef
{
	/// <summary> 日志涉及到的数据对象类型定义 </summary>
	public class LogObjectType
	{
		/// <summary>
		/// Codes run from 1 to 6 with no zero entry, so 0 names no object kind in this table.
		/// </summary>
		public const int SMONEY = 1;
		public const int MONEY = 2;
		public const int ITEM = 3;
		public const int PET = 4;
		public const int DYNAMIC_GIFT = 5;
		public const int TEMPLATE_GIFT = 6;
	}

	//邮件日志类型定义
	public class LogMailSrcType
	{
		/// <summary>
		/// 0 is reserved as INVALID, and real sources start at 1 and run without gaps up to 27.
		/// </summary>
		public const int INVALID = 0;
		public const int HACK = 1; //GM工具
		public const int PLAYER = 2;
		public const int PLAYER_BACK = 3;
		public const int SYSTEM_BACK = 4;
		public const int AUCTION_CANCEL = 5;
		public const int AUCTION_FLOW = 6;
		public const int AUCTION_BID = 7;
		public const int AUCTION_DEAL = 8;
		public const int CE_BACK_UNDEAL = 9;
		public const int CE_PROFIT = 10;
		public const int DYNAMIC_RULE_USE = 11;
		public const int BILLBOARD_REWARD = 12;
		public const int DYNAMIC_GIFT_USE = 13;
		public const int TREASURE_HUNT = 14;
		public const int BATTLE_FIELD = 15;
		public const int DYNAMIC_GIVE_ITEM = 16;
		/// <summary>
		/// A single mail source code, while LogEventActiveType has four separate codes,
		/// QQ_TASK_MARKET_STEP_1 to _4, numbered 358 to 361.
		/// </summary>
		public const int QQ_TASK_MARKET_STEP = 17;
        public const int CREATE_ROLE = 18;
        /// <summary>
        /// Ladder mail sources; the ladder-named event codes live in LogEventActiveType at 363 to
        /// 365 and 630.
        /// </summary>
        public const int LADDER_BATTLE = 19;
        public const int LADDER_DAILYREWARD = 20; //竞技场每日战报励

		/// <summary>
		/// REBATE is also defined as 519 in LogEventActiveType, and the two values are not
		/// interchangeable.
		/// </summary>
		public const int REBATE = 21;

        public const int MG_MANOR_WAR = 22;        //庄园战回访福利
        public const int MG_DOMAIN_WAR = 23;       //领地战
        public const int MG_COMBAT_VAL_ENOUGH_TIP = 24;  //战力够
        public const int FAMILY = 25;              //家族
		/// <summary>
		/// Two separate sources for activity billboard rewards, both distinct from the plain
		/// BILLBOARD_REWARD at 12.
		/// </summary>
		public const int BILLBOARD_ACTIVITY_REWARD = 26;//活动排行榜奖励
		public const int BILLBOARD_ACTIVITY_REWARD2 = 27;//活动排行榜奖励2
	}
	

	/// <summary>
	/// Event codes written to logs. Codes are grouped in numbered bands per system, such as 21-29
	/// for trade and shop and 41-54 for skill halls, with gaps left between bands.
	/// </summary>
	public class LogEventActiveType
	{
		/// <summary>
		/// Zero is INVALID here as in LogMailSrcType, so an int field left at its default value
		/// reads as no event.
		/// </summary>
		public const int INVALID = 0;

		//券和充值
		public const int PAY_EXCHANGE = 1;
		public const int REDEEM_CODE = 2;

		//通宝与银两/真气/共领术/经验/其它通宝的兑换
		public const int EXCHANGE_MONEY = 3;
		public const int EXCHANGE_EF = 4;
		public const int EXCHANGE_PUBLIC_SPELL = 5;
		public const int EXCHANGE_PET_EXP = 6;
        /// <summary>
        /// EXCHANGE_1 to EXCHANGE_3 fill 7 to 9, and 10 to 20 are unused before the trade group
        /// starts at 21.
        /// </summary>
        public const int EXCHANGE_1 = 7;
        public const int EXCHANGE_2 = 8;
        public const int EXCHANGE_3 = 9;

		//交易和商店
		public const int TRADE = 21;
		/// <summary>
		/// Shop and trade codes take every value from 21 to 29, so this group has no free slot left
		/// inside it.
		/// </summary>
		public const int OPEN_RANDOM_SHOP = 22;
		public const int SHOP_BUY = 23;
		public const int SHOP_SELL = 24;
		public const int SHOP_REPURCHASE = 25;
		public const int SMALL_BUY = 26;
		public const int SHOP_BUY_FAIL = 27;
		public const int SHOP_RANDOM = 28;             //装备商店随机商店物品 
		public const int SHOP_RANDOM_REFRESH = 29;     //手动刷新 
		//武学所
		public const int PRODUCT = 41;
		public const int SPELL_COPY = 42;
		public const int THINK = 43;
		public const int SPELL_LEVELUP = 44;
		//生活所
		public const int CRAFT_MFG = 45;
		public const int CRAFT_PLANT = 46;
		public const int CRAFT_PRODUCT = 47;
		//技能所
		public const int SKILL_COPY = 48;
		public const int LEARN_SPELL = 49;
		public const int SKILL_UNDERSTAND = 50;
		public const int CLEAR_MARTIALART_CD = 51;

        /// <summary>
        /// Self-created skill codes extend the run from 52 to 54, directly after
        /// CLEAR_MARTIALART_CD at 51.
        /// </summary>
        public const int SELF_CREATE_SKILL_THINK = 52; //自创技能 参悟
        public const int SELF_CREATE_SKILL_RESEARCH = 53;//自创技能 研究

        public const int BUY_SELF_CREATE_SKILL_RESEARCH_COUNT = 54;//自创技能 购买研究次数

		//物品相关的
		public const int ITEM_SLOT_EXPAND = 71;
		/// <summary>
		/// Item operations take the consecutive run from 71 to 86.
		/// </summary>
		public const int ITEM_OP_SPLIT = 72;
		public const int ITEM_OP_DROP = 73;
		public const int ITEM_OP_DRAG = 74;
		public const int ITEM_OP_AUTODRAG = 75;
		public const int ITEM_OP_USE = 76;
		public const int ITEM_PUNCH = 77;
		public const int ITEM_MOUNT = 78;
		public const int ITEM_PICK = 79;
		public const int ITEM_IDENTIFY = 80;
		public const int ITEM_ATTACH_STAR = 81;
		public const int COMPOSE = 82;                //工坊打造
		public const int ITEM_IMPROVE = 83;           //装备升级
		public const int ITEM_COMPOSE = 84;           //装备打孔 合成
		public const int REFORM = 85;                 //装备重铸
        public const int ITEM_ORANGE_REMAKE = 86;     //装备橙装重铸

		//宠物
		public const int PET_TRAIN = 101;
		/// <summary>
		/// Pet codes in this group run from 101 to 113, while later pet entries such as PET_CAPTURE
		/// (347), REINCARNATION_CONSUME (506) and PET_RAISE_SOUL (556) sit outside it.
		/// </summary>
		public const int PET_REINCARNATE = 102;
		public const int PET_REBULD = 103;
		public const int PET_EXPAND_HOUSE = 104;
		public const int PET_SKILL_LEARN = 105;
		public const int PET_FREE = 106;
		public const int PET_DRAW = 107;
		public const int PET_DIVIDE = 108;
		public const int PET_EXPAND_SKILL_SLOTS = 109;
		public const int PET_STAR = 110;
		public const int PET_DRAW_EGG1 = 111;
		public const int PET_DRAW_EGG5 = 112;
		public const int PET_DRAW_EGG10 = 113;

		//公会
		public const int GUILD_BUILD = 121;
		public const int GUILD_LEVEL_UP_SCALE = 122;
		public const int GUILD_DONATION_FUND = 123;
		public const int GUILD_DONATION_TECH = 124;

		//押镖
		public const int BUY_SECURICAR_COUNT = 141;
		public const int REFRESH_SECURICAR = 142;
		public const int ROB_SECURICAR = 143;
		public const int FINISH_SECURICAR = 144;

		//主线任务
		public const int QUEST_ACCEPT = 161;
		/// <summary>
		/// Quest codes use 161 to 165.
		/// </summary>
		public const int QUEST_COMMIT = 162;
		public const int QUEST_DROP = 163;
		public const int RESET_LOOP_QUEST = 164;
		public const int DIRECT_SUBMIT_QUEST = 165;

		//武道殿
		public const int BUY_WTECH_DONATE_COUNT = 181;
		public const int ACTIVE_WTECH = 182;
		public const int DEVELOP_WTECH = 183;

		//藏宝洞
		public const int TREASURE_START = 201;
		public const int REFRESH_TREASURE_HUNT = 202;

		//副本
		public const int ENTER_NORMAL_SECRET = 221;
		/// <summary>
		/// Dungeon entries use 221 to 224, and the transfer group below continues straight on from
		/// 225 instead of opening a new band, so every code from 221 to 232 is taken.
		/// </summary>
		public const int ENTER_NORMAL_CHALLENGE = 222;
		public const int ENTER_VIP_SECRET = 223;
		public const int ENTER_VIP_CHALLENGE = 224;

		//传送
		public const int STATION_TRAVEL = 225;         //旅行
		public const int QUEST_TRANSFER = 226;         //任务自动寻路
		public const int TRANSFER = 227;			   //点地图随机NPC的自动寻路
		public const int UI_ACTIVITY_TRANSFER = 228;   //大地图活动传送
		public const int SECURICAR_TRANSFER = 229;     //押镖传送
		public const int ENTER_VIP_FIGHT = 230;        //世界奖励赛
		public const int ENTER_EVIL_FIGHT = 231;       //恶人谷
		public const int ENTER_BLOOD_FIGHT = 232;      //血雨夺旗
		//打宝
		public const int LOOT_TREASURE_HUNT = 241;
		/// <summary>
		/// Loot sources use 241 to 248.
		/// </summary>
		public const int LOOT_NPC = 242;
		public const int LOOT_GIFT = 243;
		public const int LOOT_QUEST = 244;
		public const int LOOT_COLLECT = 245;
		public const int LOOT_MFG = 246;
		public const int LOOT_SCRIPT = 247;
		public const int LOOT_SWEEP_DRAMA = 248;

		//脚本
		public const int SCRIPT = 261;

		//通宝兑换
		public const int CURR_EXCHANGE = 281;

		//礼包
		public const int GIFT = 301;

		//邮件
		public const int MAIL = 321;

		//GM
		public const int HACK_COMMAND = 341;
		/// <summary>
		/// GM codes continue from 341 to 346, and the entries after them run on without gaps up to
		/// 368 under several unrelated headings, so none of those groups has a free code next to
		/// it.
		/// </summary>
		public const int RELIVE_ORIGINAL = 342;
		public const int FAST_EXEC = 343;
		public const int MULTI_EXEC = 344;
		public const int SHOUT = 345;
		public const int ROLE_CREATE_INIT = 346;
		//宠物
		public const int PET_CAPTURE = 347;
		public const int BUY_SECRET_ENTER_COUNT = 348;
		public const int BUY_CHALLENGE_ENTER_COUNT = 349;

		//帮派
		public const int JOIN_FACTION = 350;
		public const int KILL_PLAYER = 351;
		//签到
		public const int SIGNIN = 352;

		//五点任务重置
		public const int DAILY_RESET = 353;
		public const int WEEKLY_RESET = 354;
		//系统日志
		public const int SYSTEM = 355;

		//榜单周结算
		public const int BILLBOARD_WEEK_MAKE = 356;
		//被玩家击杀日志
		public const int BE_KILLED_BY_PLAYER = 357;
		//新手集市充值日志
		public const int QQ_TASK_MARKET_STEP_1 = 358;
		public const int QQ_TASK_MARKET_STEP_2 = 359;
		public const int QQ_TASK_MARKET_STEP_3 = 360;
		public const int QQ_TASK_MARKET_STEP_4 = 361;

		//祈福
		public const int MG_PRAY = 362;
        //竞技场购买挑战次数
        public const int BUY_LADDER_BATTLE_COUNT = 363;
        /// <summary>
        /// The ladder snapshot daily reward and the success reward follow the challenge-count
        /// purchase at 363, while the challenge itself is logged separately as CHALLENGE_LADDER
        /// (630).
        /// </summary>
        public const int LADDER_SNAPSHOT_DAILY_REWARD = 364;
        public const int LADDER_SUCCESSS_REWARD = 365;
        //增加签到次数
        public const int ADD_SIGNIN_COUNT = 366;
        //每日首次支付返还
        public const int DAILY_FIRST_PAY_RETURN = 367;
        //首次加入弱帮会
        public const int FIRST_JOIN_WEAK_FACTION = 368;

		//拍卖行
		public const int AUCTION_GIVE = 400;
		/// <summary>
		/// Auction codes use 400 to 408, and the mail source table has its own AUCTION_* codes, 5
		/// to 8, with different values.
		/// </summary>
		public const int AUCTION_GIVE_ITEM = 401;
		public const int AUCTION_GIVE_PET = 402;
		public const int AUCTION_BID = 403;
		public const int AUCTION_CANCEL = 404;
		public const int AUCTION_FLOW = 405;
		public const int AUCTION_BID_DEAL = 406;
		public const int AUCTION_FIX_DEAL = 407;
		public const int AUCTION_GIVE_DETAIL = 408;
        /// <summary>
        /// The VIP gift codes 426 and 427 come after the auction run, leaving 409 to 425 unused.
        /// </summary>
        public const int VIP_GET_ONCE_GIFT = 426; //领取vip一次性礼包
        public const int VIP_GET_EVERYDAY_GIFT = 427;

		//大武道翅膀
		public const int WING_LEVEL_UP = 450;         //大武道翅膀升级
		/// <summary>
		/// The wing codes here are 450 and 451, and WING_RAISE_LV further down takes 509.
		/// </summary>
		public const int WING_STRENGTHEN = 451;       //大武道翅膀强化

		//大武道血石强化
		public const int STONE_STRENGTHEN_1 = 452;    //技能加成强化血石
		/// <summary>
		/// The stone codes are numbered 1 to 6 in the same order, so STONE_STRENGTHEN_n equals 451
		/// + n; for example, STONE_STRENGTHEN_3 is 454.
		/// </summary>
		public const int STONE_STRENGTHEN_2 = 453;    //攻击力加成强化血石
		public const int STONE_STRENGTHEN_3 = 454;    //血量加成强化血石
		public const int STONE_STRENGTHEN_4 = 455;    //护甲加成强化血石
		public const int STONE_STRENGTHEN_5 = 456;    //命中率加成强化血石
		public const int STONE_STRENGTHEN_6 = 457;    //会心率加成强化血石

		//大武道元神魂魄
		public const int ADD_SOUL = 458;              //添加元神
		public const int ADD_GHOST = 459;             //添加魂魄

		//大武道双修
		public const int BATTLEFIELD_COMBAT_RESULT = 500;//大武道战斗结果评价
		public const int BATTLEFIELD_ESCAPE = 501;       //大武道决斗离开
		public const int ASSIST_FLY = 502;               //神凌云渡
		public const int CLEAR_CD = 505;
		public const int REINCARNATION_CONSUME = 506;//宠物转生
        public const int SONG_JIN_REWARD_COST = 507;

		public const int WORLD_TRANSFER = 508;  //通宝传送
		//大武道翅膀
		public const int WING_RAISE_LV = 509;         //提升翅膀等级

		//元神突破
		public const int PULSE = 510;           //元神突破

        /// <summary>
        /// Fate codes run from 511 to 515, with COMPOSE_FATE at 520 and FATE_COMPOSE at 621 as
        /// separate values.
        /// </summary>
        public const int SELL_FATE = 511; //天命系统 出售
        public const int ACTIVATE_FATE_NPC = 512;//天命 召唤
        public const int VISIT_FATE_NPC = 513;//天命 访问
        public const int LOOT_HUNT_FATE = 514;//天命 猎取
        public const int FATE_BAG_EXTEND = 515;
        public const int EVIL_TAKE_REWARD = 516;    //领取恶人谷目标奖励 
        public const int BLOOD_TAKE_REWARD = 517;   //领取血雨夺旗目标奖励
        public const int PK_KING_TAKE_REWARD = 518;   //领取武圣争霸目标奖励
        public const int REBATE = 519;    //返利
        public const int COMPOSE_FATE = 520; //天命合成 

        public const int PAY_EXCHANGE_REWARD = 521;            //充值时的系统公告


        /// <summary>
        /// BUY_ENTER_MATERIAL_COUNT_n equals 521 + n for n from 1 to 5, so _4 is 525, a different
        /// code from BUY_LADDER_BATTLE_COUNT at 363.
        /// </summary>
        public const int BUY_ENTER_MATERIAL_COUNT_1 = 522;           //购买次数------>大雁
        public const int BUY_ENTER_MATERIAL_COUNT_2 = 523;           //购买次数------>天降宝箱
        public const int BUY_ENTER_MATERIAL_COUNT_3 = 524;           //购买次数------>财宝猎取
        public const int BUY_ENTER_MATERIAL_COUNT_4 = 525;           //购买次数------>竞技场
        public const int BUY_ENTER_MATERIAL_COUNT_5 = 526;           //购买次数------>转盘
       
        /// <summary>
        /// Codes 527 to 529 are unused between the material purchase run and this entry.
        /// </summary>
        public const int ACCURATE_PUSH_RULE = 530;                  //精准投放奖励
        public const int ENTER_MATERIAL = 531;                   //进入资源副本

        public const int ACHIEVEMENT_REWARD = 532;                // 成就积分
        public const int RED_PACK = 533;					// 红包 
        public const int BUILD_FAMILY = 534;				// 创建家族
        public const int JOIN_FAMILY = 535;                      // 加入家族         
        public const int SEAL_ACTIVATE = 536;                       // 功法封印激活
        public const int SEAL_RAISE = 537;							// 功法封印提升
        public const int RIDE_ACTIVATE = 538;                       // 坐骑激活
        public const int RIDE_STRENGTHEN = 539;                     // 坐骑强化
        public const int RIDE_IMPROVE = 540;                        // 坐骑进阶
        public const int RIDE_STAR = 541;                           // 坐骑升星
        public const int RIDE_TRAIN = 542;                          // 坐骑幻化

        /// <summary>
        /// The three chest draws take 546 to 548, and 549 is unused before the god weapon codes at
        /// 550.
        /// </summary>
        public const int LOW_CHEST = 546;                           // 抽取小宝箱
        public const int NORMAL_CHEST = 547;                          // 抽取中宝箱
        public const int HIGH_CHEST = 548;                           // 抽取大宝箱
        public const int GOD_WEAPON_ACTIVE = 550;                  //激活神器
        public const int GOD_WEAPON_ACTIVE_SPELL = 551;           //神器激活帮助
        public const int GOD_WEAPON_UPGRADE_SPELL = 552;       //神器升级帮助
        public const int GOD_WEAPON_UPGRADE_STAR = 553;   //神器升星
                                                          
        public const int PET_RAISE_SOUL = 556; //点将培养
        //以下一段连续的金boss日志，不要插入日志
        public const int GOLD_BOSS_FINAL_REWARD = 557;             //金BOSS 战斗排名奖励　
        /// <summary>
        /// Starting from GOLD_BOSS_FINAL_REWARD at 557, this block spans 557 to 560, and the next
        /// code used, 565, leaves 561 to 564 free.
        /// </summary>
        public const int GOLD_BOSS_SCORE_REWARD = 558;             //金BOSS 战斗积分排名奖励　
        public const int GOLD_BOSS_RANK_REWARD = 559;              //金BOSS　伤害排名奖励　
        public const int GOLD_BOSS_KILL_BOSS_REWARD = 560;         //金BOSS　击杀Boss奖励　
        
        public const int RAISE_RING_QUALITY = 565;  //宝戒升品
        public const int RAISE_RING_LEVEL = 566; // 宝戒升级
        public const int RAISE_RING_STAR = 567; // 宝戒升星
        public const	int QUIT_FAMILY	=	570 ; //离开家族

        public const int TAKE_AWARD_MATERIAL_LEFT = 571; //领取剩余的锦囊材料 
        public const int LIGHT_MOUNTAIN_RELIVE = 572; //免费原地复活

		/// <summary>
		/// From 600 on, codes are assigned with irregular gaps, leaving 602, 603, 611 to 620 and
		/// others unused.
		/// </summary>
		public const int WIN_TITLE = 600;	//获得战队称号
		public const int LEVEL_UP_SKILL = 601;  //升级技能	
		public const int EQUIP_STRENGTHEN = 604;//装备强化
		public const int EQUIP_IDENTIFY = 605;//装备鉴定
		public const int EQUIP_IMPROVE = 606;//装备升品
		public const int ITEM_COMPOSE_MATERIAL = 607;//装备合成材料
		public const int ITEM_COMPOSE_MARTIALART = 608;//装备合成武功
		public const int KILL_DRAGON = 609;//屠龙
		public const int OVER_SKY = 610;//凌霄
		public const int FATE_COMPOSE = 621;  //天命合成 
		public const int RAISE_MG_TECH = 623;       //庄园科技提升
		public const int MG_BUY_GUARD = 624;       //雇佣守卫
		public const int ENTER_MG_WAR = 626;          //进入庄园战场
		public const int DECLARE_DOMAIN_WAR = 627;    //宣战
		public const int TAKE_DOMAIN_AWARD = 629;    //领取领地俸禄
		public const int CHALLENGE_LADDER = 630;  //挑战天梯（开启战斗前，Log裡的type diff带挑战前的对象排名）
		public const int TAKE_DAILY_GOAL_GIFT = 638;    //领取每日目标奖励
		public const int TAKE_LEVEL_GIFT = 640;         //领取升級礼包
		public const int TAKE_ONLINE_GIFT = 641;     //领取在线时间礼包
		public const int USE_REDEEM = 642;    //使用兑换序列号
		public const int ENTER_ANCIENT = 643;    //进入上古遗迹
		public const int ENTER_INVASION = 644;    //进入妖邪
		public const int ENTER_PICK_UP_MONEY = 645;    //进入激情山海
		public const int ENTER_GOLD_BOSS = 646;    //进入金BOSS
		public const int ENTER_LIGHT_MOUNTAIN = 647;    //进入点灯山洞
		public const int ENTER_FACTION_FIGHT = 648;    //进入帮派资源争夺战
		public const int ENTER_DOMAIN = 649;    //进入领地争霸
		public const int ENTER_PK_KING = 650;    //进入武圣争霸
		public const int ENTER_DRAMA = 651;    //进入秘境
		public const int ENTER_TEAM_INST = 652;
        public const int ENTER_VIP_INST = 653; //进入VIP副本
        public const int ENTER_DAILY = 655;    //进入星宿巫妖
		public const int CLEAR_MATERIAL_CD = 660;    //清空资源副本CD
		public const int CALL_TEAM_MEMBER = 670;    //召集队员
		public const int MONTHLY_RESET = 671;//月末重置
		public const int EXAM = 680;    //考挑战
		public const int INVEST_PLAN = 681;    //投资计划

        /// <summary> 自动化测试待办事项专用. </summary>
        public const int TODO = 10001;
    }

	/// <summary>
	/// Daily statistic codes, where INVALD, MIN and MAX serve as markers rather than as statistics
	/// of their own.
	/// </summary>
	public class DailyStatsType
	{
		public const int INVALD = 0;
		/// <summary>
		/// MIN has the same value as ITEM_IN, the first real code.
		/// </summary>
		public const int MIN = 1;

		public const int ITEM_IN = 1;
		public const int ITEM_OUT = 2;
		public const int SYS_USE = 3;

		/// <summary>
		/// Money statistics come in in/out pairs, plain at 4 and 5 and bound at 6 and 7.
		/// </summary>
		public const int SYS_SMONEY_IN = 4;
		public const int SYS_SMONEY_OUT = 5;
		public const int SYS_BIND_SMONEY_IN = 6;
		public const int SYS_BIND_SMONEY_OUT = 7;

		/// <summary>
		/// MAX equals SYS_BIND_SMONEY_OUT, so MIN to MAX inclusive covers exactly the seven codes,
		/// and a code added as 8 would fall outside that range unless MAX changed with it.
		/// </summary>
		public const int MAX = 7;
	}
}
