/*
 * Names integer codes for the game's system messages, most of them annotated with the text they
 * stand for, so other code can pass or compare a message by name instead of by a bare number.
 * Nothing here runs: every member is a public const int on SystemInfoID, so there is no shared
 * state, no call order and no instance to create. Values are grouped by feature into numeric
 * bands: the 200s for login and session, the 1000s for general client messages, the 2000s for
 * activities and instance maps, the 6000s to 9000s for items, guilds, teams, friends, pets and
 * social features, and the 13000s for seals, phone accounts, artifacts and the music quiz. Within
 * a band the numbering has gaps and does not always follow file order.
 */
namespace Game.GameLogic
{

    /// <summary>
    /// Holds only constants. A const is implicitly static, so each one is read as SystemInfoID.NAME
    /// and creating an instance adds nothing. As compile-time constants they can serve as switch
    /// case labels. A caller compiled against them keeps the literal number, so a changed value
    /// reaches another assembly only after that assembly is rebuilt. The first run, 1 to 52, opens
    /// with the MARTIALART_ skill-use refusals at 1 to 17 and continues with feature, currency and
    /// skill-research codes; it skips 19, 23, 29, 33, 34, 40, 42, 44 and 45.
    /// </summary>
    public class SystemInfoID
    {
        /// <summary>
        /// 武技男繁忙（正在使用其他武技）
        /// </summary>
        public const int MARTIALART_BUSYNOW = 1;
        /// <summary>
        /// 当前不能使用武技
        /// </summary>
        public const int MARTIALART_CANTUSESKILL = 2;
        /// <summary>
        /// 正在移动中
        /// </summary>
        public const int MARTIALART_MOVING = 3;
        /// <summary>
        /// 怒气不足
        /// </summary>
        public const int MARTIALART_NOTENOUGH_EF = 4;
        /// <summary>
        /// 法力值不足
        /// </summary>
        public const int MARTIALART_NOTENOUGH_POWER = 5;
        /// <summary>
        /// 体力值不足
        /// </summary>
        public const int MARTIALART_NOTENOUGH_HP = 6;
        /// <summary>
        /// 没有该武技（武艺格子上）
        /// </summary>
        public const int MARTIALART_NOSKILL = 7;
        /// <summary>
        /// 安全区不能使用
        /// </summary>
        public const int MARTIALART_SAFEAREA = 8;
        /// <summary>
        /// 武技正在CD
        /// </summary>
        public const int MARTIALART_CD = 9;
        /// <summary>
        /// 不满足释放条件
        /// </summary>
        public const int MARTIALART_CONDITIONFAILED = 10;
        /// <summary>
        /// 没找到目标
        /// </summary>
        public const int MARTIALART_NOTARGET = 11;
        /// <summary>
        /// 无效目标
        /// </summary>
        public const int MARTIALART_INVALIDTARGET = 12;
        /// <summary>
        /// 超出攻击范围
        /// </summary>
        public const int MARTIALART_CANTREACH = 13;
        /// <summary>
        /// 技能吟唱被打断
        /// </summary>
        public const int MARTIALART_SKILL_INTERRUPT = 14;
        /// <summary>
        /// 目标无效
        /// </summary>
        public const int MARTIALART_NOT_CONNECTIVE = 15;
        /// <summary>
        /// 超出攻击范围
        /// </summary>
        public const int MARTIALART_LONG_DISTANCE = 16;
        /// <summary>
        /// 只能攻击队友
        /// </summary>
        public const int MARTIALART_ONLY_TEAMMER = 17;
        /// <summary>
        /// 功能未开放
        /// </summary>
        public const int FUNCTION_NOT_OPEN = 18;
        /// <summary>
        /// 购买积分共享次数
        /// </summary>
        public const int BUY_SPELL_PUBLIC_EXP = 20;
        /// <summary>
        /// 没有足够的购买次数
        /// </summary>
        public const int NO_ENOUGH_BUY_COUNT = 21;
        /// <summary>
        /// 此技能没有配置战斗效果表
        /// </summary>
        public const int NO_CONFIG_SKILL_OF_COMBAT = 22;
        /// <summary>
        /// 仙石消耗
        /// </summary>
        public const int SMONEY_MINUS = 24;
        /// <summary>
        /// 仙石增加
        /// </summary>
        public const int SMONEY_ADD = 25;
        /// <summary>
        /// 充值仙石测试
        /// </summary>
        public const int RECHARGE_SMONEY_TEST = 26;
        /// <summary>
        /// 仙石不足提示去充值
        /// </summary>
        public const int NO_SMONEY_GO_PAY = 27;
        /// <summary>
        /// 消耗绑定仙石
        /// </summary>
        public const int BIND_SMONEY_MINUS = 28;
        /// <summary>
        /// 物品不可出售
        /// </summary>
        public const int ITEM_CANT_SALE = 30;
        /// <summary>
        /// 系统暂未开放
        /// </summary>
        public const int NO_OPEN = 31;
        /// <summary>
        /// 规元不足
        /// </summary>
        public const int SPELL_NO_ENOUGH_PAPER = 32;
        /// <summary>
        /// 技能等级不足
        /// </summary>
        public const int SKILL_NO_ENOUGH_LEVEL = 35;
        /// <summary>
        /// 战斗值不足
        /// </summary>
        public const int SKILL_NO_ENOUGH_CONBAT = 36;
        /// <summary>
        /// 没有钻研的技能
        /// </summary>
        public const int SKILL_EMPTY_THINK_SKILL = 37;
        /// <summary>
        /// 钻研成功
        /// </summary>
        public const int SKILL_THINKING_SUCCESS = 38;
        /// <summary>
        /// 钻研所需规元不足
        /// </summary>
        public const int SKILL_RESEARCH_NO_ENOUGH = 39;
        /// <summary>
        /// 没有学习过技能
        /// </summary>
        public const int SKILL_NO_LEARNED = 41;
        /// <summary>
        /// 技能复制等级不足
        /// </summary>
        public const int SKILL_COPY_NO_ENOUGH_LEVEL = 43;
        /// <summary>
        /// 改变攻击模式需要等级
        /// </summary>
        public const int CHANGE_PVPMOVE_LEVEL = 46;
        /// <summary>
        /// 技能来源激活
        /// </summary>
        public const int SKILL_CREATOR_ACTIVE = 47;
        /// <summary>
        /// 武技书提升消耗不足
        /// </summary>
        public const int SKILL_UPLEVEL_NO_ENOUGH = 48;
        /// <summary>
        /// 购买钻研
        /// </summary>
        public const int BUY_RESEARCH = 49;
        /// <summary>
        /// 放弃钻研
        /// </summary>
        public const int GIVE_UP_THINKING = 50;
        /// <summary>
        /// 帮派升级
        /// </summary>
        public const int GUILD_LEVEL_UP = 51;
         /// <summary>
        /// 还不能升级
        /// </summary>
        public const int CANT_LEVEL_UP_SKILL_ITEM = 52;

        /// <summary>
        /// Account and session codes rise from 205 to 229 and skip 207, 208, 211, 213, 215 and 218.
        /// The LOGIN_ names report connection and check results, and the LOGOUT_ names give reasons
        /// a session is ended or refused.
        /// </summary>
        public const int SYSTEM_EXIT = 205;                 // 切换账户
        public const int LOGIN_GET_ROLE = 206;              // 取得角色信息成功
        public const int LOGIN_SERVER_DISCONNECT = 209;     // 服务器连接断开
        public const int LOGIN_VERSION_ERROR = 210;         // 版本错误
        public const int LOGIN_ACCOUNT_REPEAT = 212;        // 帐户重复
        public const int LOGIN_INFO_OTHERPLACE = 214;       // 另一处登陆
        public const int LOGOUT_COMBAT_NO_LOGOUT = 216;     // 战斗中，不能退出
        public const int LOGIN_INFO_QUEUE = 217;            // 排队信息
        /// <summary>
        /// The ban codes 219, 220 and 224 are not adjacent: 221 to 223 between them are check and
        /// shutdown results. A handler that treats a numeric range as bans would therefore also
        /// catch those, so comparing against the named constants keeps the cases apart.
        /// </summary>
        public const int LOGOUT_BAN_ACCOUNT = 219;          // 封停账户
        public const int LOGOUT_BAN_IP = 220;               // 封停IP
        public const int LOGIN_CHECK_FAIL = 221;            // 验证失败
        public const int LOGIN_CHECK_TIME_OUT = 222;        // 验证超时
        public const int LOGIN_SERVER_CLOSE = 223;          // 服务器已停止服务
        public const int LOGOUT_BAN_ROLE = 224;             // 封停角色
        public const int SYSTEMT_EXCHANGE_ROLE = 225;       // 切换角色
        public const int LOGOUT_GM_KICKING = 226;           // 你已被管理员客户端踢下线
		public const int LOGIN_COMMON_TIPS = 227;           // 通用的登陆断线提示
        /// <summary>
        /// Carries no message note, so only its name and its place in the login run describe it.
        /// </summary>
        public const int LOGIN_SERVER_NOT_START_YET = 228;
        public const int LOGIN_MAX_ONLINE_LIMIT = 229;      // 目前在线人数较多，请您稍候登录。
        /// <summary>
        /// Codes 301 to 305 form one unbroken REDEEMCODE_ run, and 304 is its only success outcome.
        /// Other redeem results live at 6903 and at 8701 to 8702, so a handler for redeem results
        /// has to cover all three places.
        /// </summary>
        public const int REDEEMCODE_INVALID = 301;				//兑换码无效
        public const int REDEEMCODE_USED = 302;					//兑换码被使用
        public const int REDEEMCODE_LOCK = 303;					//兑换码被封
        public const int REDEEMCODE_SUCCESS = 304;				//兑换码成功
        public const int REDEEMCODE_REPEAT_TYPE = 305;			//你已兑换过该类型的激活码
        /// <summary>
        /// PAYMENT_NOT_OPEN directly follows the redeem run at 306 but concerns payment, and the
        /// next declared value after it is 478.
        /// </summary>
        public const int PAYMENT_NOT_OPEN = 306;                // 支付还没有开启

        /// <summary>
        /// These two sit out of numeric order, with 479 listed before 478, and apart from every
        /// other band in the class. NO_QQ has no message note.
        /// </summary>
        public const int NO_WEIXIN = 479;                //If player accesses to a Weixin game, you still can't use WeChat checkout. then deliver this info 未安装微信，不能使用微信支付方式
        public const int NO_QQ = 478;

        /// <summary>
        /// From 1001 to 1032 the codes are contiguous with no gaps. They mix client-side failures
        /// such as connection and pathing with currency shortfalls, confirmations and revival
        /// rules, and 1033 is not taken anywhere in this class.
        /// </summary>
        public const int LOGIN_DISCONNECT = 1001;
        public const int PATH_CANNOT_FIND = 1002;           // 不能生成路径
        public const int LOGIN_CONNECT_FAILED = 1003;       // 连接服务器失败
        /// <summary>
        /// Premium-currency shortfall has several separate values: 1004 here, 1014 for the bound
        /// variant, 27 in the first run for the prompt to pay, and 13018 under seals. A comparison
        /// against one of them does not match the others.
        /// </summary>
        public const int NOT_ENOUGH_SMONEY = 1004;          // 元宝不够
        public const int NOT_ENOUGH_MONEY = 1005;           // 银币不够
        public const int FAILURE_ROLE_NAME = 1006;          // 角色名错误
        public const int ROLE_HAS_CREATE = 1007;            // 角色名已存在
        public const int DELETE_ROLE = 1008;                // 删除角色
        public const int NO_MATERIAL = 1009;                // 材料不足
        public const int NOT_CHANGE_ROLE_INCOMBAT = 1010;   // 战斗中不能切换
        public const int CONFIRM_EXITGAME = 1011;           // 确认退出游戏
        public const int DEAD_CANT_DO = 1012;				// 在死亡状态下不能操作
        public const int CONFIRM_RELIVE_ORIGINAL = 1013;    // 确认原地回城提示
        public const int NOT_ENOUGH_BIND_SMONEY = 1014;		// 没有足够的绑定仙石
        public const int NOT_ENOUGH_CAN_USE_COUNT = 1015;	// 没有足够的可使用数量
        /// <summary>
        /// Revival codes are spread over 1013, 1016, 1019 and 1020 in this run and over 5038 to
        /// 5040 later, so logic that reacts to revival messages needs both groups.
        /// </summary>
        public const int RELIVE_CD = 1016;					// 复活CD中
        public const int MALL_BUY_ITEM = 1017;				// 商城购买物品
        public const int ITEM_SALE = 1018;					// 物品出售
        public const int REVIEW_NO_COUNT = 1019;			// 出生点回城复活，没有免费次数
        public const int MAP_CANT_ORIGIN_RELIVE = 1020;		// 地图中只能出生点回城复活
        /// <summary>
        /// The auto-buy codes 1021 to 1026 pair up by resource. The odd value (1021, 1023, 1025)
        /// reports a completed purchase or exchange, and the even value after it reports the
        /// failure of the same kind: item, silver, then experience.
        /// </summary>
        public const int AUTO_BUY_ITEM = 1021;				// 自动购买使用了多少个物品X花费了多少仙石
        public const int AUTO_BUY_ITEM_NO_SALE = 1022;		// 单价XX的默认物品XX种子因为无法购买，无法自动购买成功，需结合富文本框
        public const int AUTO_BUY_MONEY = 1023;				// 自动兑换了X个 银币，消耗了X个规元
        public const int AUTO_BUY_MONEY_NO_COUNT = 1024;	// 兑换银币失败，没有足够的规元次数
        public const int AUTO_BUY_SPELLEXP = 1025;			// 自动兑换了X个 历练，消耗了X个规元
        public const int AUTO_BUY_SPELLEXP_NO_COUNT = 1026; // 兑换历练失败，没有足够的规元次数
        /// <summary>
        /// 1027 and 1029 both concern offline experience, the second in its VIP form. They are
        /// split by the unrelated auto-buy limit at 1028.
        /// </summary>
        public const int GET_OFFLINE_EXP = 1027;			// 你可得到X个经验，X个武艺
        public const int AUTO_BUY_COUNT_LIMIT = 1028;		// 自动购买物品数超出数量限制
        public const int GET_OFFLINE_EXP_VIP = 1029;		// VIPX玩家每小时可得到X个XX
        /// <summary>
        /// 1030 to 1032 close the general run with server-side and account-protection conditions,
        /// not player actions.
        /// </summary>
        public const int FATAL_ERROR = 1030;				// 服务器内部错误
        public const int ANTI_ADDICTION = 1031;				// 防沉迷提示
        public const int AUTO_DISCONNECT = 1032;			// 操作过于频繁，请稍候操作或已经多人登录该账号
        /// <summary>
        /// The 2000 band covers activity entry, instance maps and team matching, and its file order
        /// is not numeric. 2067 sits between 2014 and 2015, and 2068 appears much later beside the
        /// reincarnation codes. 2012, 2013, 2041 to 2050 and 2064 are not declared, so searching by
        /// value before picking a new number here avoids a clash.
        /// </summary>
        public const int ACTIVITY_CANT_BUY = 2001;			// 活动信息,不可以购买活动次数
        public const int ACTIVITY_NO_COUNT = 2002;			// 没有充足的挑战/进入次数
        public const int MAP_INCD = 2003;					// 等级限制，无法挑战
        /// <summary>
        /// 2004 to 2007 form one run of map-entry refusals, with 2006 and 2007 as the lower and
        /// upper level bounds.
        /// </summary>
        public const int MAP_ENTER_FAILED_PK = 2004;		// 地图进入失败，PK状态
        public const int MAP_NOT_OPEN = 2005;				// 地图进入失败，地图未开放
        public const int MAP_ENTER_MIN_LEVEL = 2006;		// 地图进入失败，地图最低等级
        public const int MAP_ENTER_MAX_LEVEL = 2007;		// 地图进入失败，地图最大等级
        public const int MAP_LEAVE_SCENE = 2008;			// 请先离开当前所在的活动场景
        public const int MAP_PATH_NOIMPLEMENT = 2009;		// 该地图还未开放
        /// <summary>
        /// 2010 and 2011 report what a purchase added, the count marked X in the message, and 2014
        /// continues the same kind of notice after the skipped 2012 and 2013.
        /// </summary>
        public const int BUY_ACTIVITY_COUNT = 2010;			// 买参加次数增加X次
        public const int CLEAR_QUEUE_CD = 2011;				// 消除排队CD增加X分钟
        public const int TIMES_TO_ENTER_ACTIVITY = 2014;	// 增加X次到举办进入活动
        /// <summary>
        /// Listed among the activity-entry codes, but its value of 2067 follows 2066 far below and
        /// sits one below CONSUME_TO_GET_MATERIAL at 2068.
        /// </summary>
        public const int CLEAR_CD_ENTER_ACTIVITY = 2067;	// 清除CD时间，进入活动时使用后会自动使用规元进行购买	需结合富文本框
		/// <summary>
		/// 2015 to 2018 cover instance levels and sweeping, including the harder mode at 2017.
		/// </summary>
		public const int NO_REACH_SWEEP_REQUIRE = 2015;		// 不满足扫荡条件
		public const int NO_OPEN_GAME_LEVEL = 2016;			// 副本关卡未开启
		public const int NO_OPEN_MODE_GAME_LEVEL = 2017;	// 更高难度副本关卡未开启
		public const int NO_SWEEP_LACK_COUNT = 2018;		// 没有足够的扫荡次数
		public const int MAP_FAIL_NO_TRANSFER = 2019;		// 脚本违反位置传送条件
		/// <summary>
		/// A confirmation prompt rather than a refusal: the message asks the player to accept a
		/// cost before transferring, and 2019 just above is the refusal for the same transfer.
		/// </summary>
		public const int MAP_TRANSFER_CONSUME_CONFIRM = 2020;		// 传送消费薪石X，确定传送 -ScriptFailNoTransfer
		/// <summary>
		/// From 2021 the band turns to team instances, using three parallel triples of refusal
		/// reasons: unfinished quest, level too low, too few attempts. These are the TEAM_PLAYER_
		/// triple at 2022 to 2024, the TEAM_NO_MATCH_ triple at 2029 to 2031 and the
		/// TEAM_PLAYER_NO_MATCH_ triple at 2033 to 2035. 2026 and 2027 repeat the first two reasons
		/// without the PLAYER_ part.
		/// </summary>
		public const int TEAM_LEADER_OPEN = 2021;			// 队长开启了副本-args
		public const int TEAM_PLAYER_NO_FINISH_QUEST = 2022;// 玩家未完成任务
		public const int TEAM_PLAYER_NO_REACH_LEVEL = 2023;	// 玩家等级不足
		public const int TEAM_PLAYER_NO_ENOUGH_COUNT = 2024;// 玩家次数不足
        public const int TEAM_GAMELEVEL_OPEN = 2025;		// 玩家开启了副本-args
        public const int TEAM_NO_FINISH_QUEST = 2026;		// 没有完成前置任务
        public const int TEAM_NO_REACH_LEVEL = 2027;		// 没达到副本等级限制
        public const int TEAM_GAMELEVEL_HAS_OPEN = 2028;	// 副本已经开启
        public const int TEAM_NO_MATCH_NO_FINISH_QUEST = 2029;	 // 任务没完成不能报名
        public const int TEAM_NO_MATCH_NO_REACH_LEVEL = 2030;	 // 等级不足不能报名
        public const int TEAM_NO_MATCH_NO_ENOUGH_COUNT = 2031;	 // 次数不足不能报名
        public const int TEAM_ONLY_LEADER_CAN_MATCH = 2032;	     // 只能队长才能报名
        public const int TEAM_PLAYER_NO_MATCH_NO_FINISH_QUEST = 2033;	//队员xxx任务没完成不能报名
        public const int TEAM_PLAYER_NO_MATCH_NO_REACH_LEVEL = 2034;	//队员xxx等级不足不能报名
        public const int TEAM_PLAYER_NO_MATCH_NO_ENOUGH_COUNT = 2035;   //队员xxx次数不足不能报名
        /// <summary>
        /// 2036 and 2037 report the end of matching, started or cancelled. 2038 is the leader's
        /// version of the cancel notice.
        /// </summary>
        public const int TEAM_FULL_CAN_ENTER = 2036;                    //队伍满员可以开始
        public const int TEAM_CANCEL_MATCH = 2037;                      //取消了挑战副本的报名
        public const int TEAM_LEADER_CANCEL_MATCH = 2038;					//队长取消了挑战副本报名-ScriptTeamWorldAd-ScriptTeamWorldAd0
        /// <summary>
        /// 2039 and 2040 refuse applying and inviting while a match is running, and numbering then
        /// jumps to 2051.
        /// </summary>
        public const int TEAM_MATCHING_NO_APPLICATION = 2039;			//匹配中不允许申请
        public const int TEAM_MATCHING_NO_INVITATION = 2040;            //匹配中不允许邀请
        /// <summary>
        /// 2051 to 2057 continue team matching after the gap from 2041 to 2050. 2058 to 2063 then
        /// return to activity and instance entry.
        /// </summary>
        public const int TEAM_ONLY_LEADER_CANCEL_MATCH = 2051;  // 只有队长才能取消报名
        public const int TEAM_WORLD_AD_CD = 2052;            //没到广播时间不能广播
        public const int TEAM_NO_SEND_WORLD_AD_FULL_TEAM = 2053;		//没在广播间不能发广播
        /// <summary>
        /// 2054 and 2055 share one message shape: the first refuses during sign-up and the second
        /// during entry, so a caller picks by the stage at which a member failed.
        /// </summary>
        public const int TEAM_NO_MATCH_MEMBER_LACK_CONDITION = 2054;	//报名队员不满足条件，无法进入房间 -ScriptTeamEnterCondition
        public const int TEAM_NO_ENTER_MEMBER_LACK_CONDITION = 2055;	//进入队员不满足条件，无法进入房间 -ScriptTeamEnterCondition
        public const int TEAM_NO_MATCH_TEAM_FULL = 2056;	//队伍已满员，开始挑战
        public const int TEAM_LEADER_START_MATCH = 2057;	//队长发起了挑战匹配申请
        /// <summary>
        /// ACTIVITY_NOT_ENOUGH_ITEM has the same message as NO_MATERIAL at 1009 but a separate
        /// value.
        /// </summary>
        public const int ACTIVITY_NOT_ENOUGH_ITEM = 2058;  //  材料不足
        public const int ACTIVITY_NOT_ENOUGH_COUNT = 2059;  //  挑战次数不足
        public const int ACTIVITY_ENTER_TIME_END = 2060;  //  您成功加入该活动,活动结束后将传送到相应位置
        public const int GAMELEVEL_NOT_ENOUGH_VIP_LEVEL = 2061;  //  VIPX及以上才可挑战更高难度
        public const int GAMELEVEL_NOT_TIME = 2062;     //当前时间不允许进入该副本
        public const int GAMELEVEL_NO_ENTER_TEAM_SIZE_LIMIT = 2063;     //队伍已满员，无法开始挑战
        /// <summary>
        /// 2065 and 2066 follow 2063 with 2064 skipped, and both refuse a map transfer.
        /// </summary>
        public const int GAMELEVEL_BAN_REPEAT_TRANSFER = 2065;     //已禁止向该地图传送
        public const int MAP_TRANSFER_INST_TO_INST = 2066;         // 活动场景不能传送到活动
        /// <summary>
        /// Seal codes run from 13001 to 13022 with 13015 absent. They are listed here, ahead of the
        /// 3000 to 9000 bands, not in numeric order. 13001 to 13003 gate opening a seal hole by
        /// seal level, guild level, then credit.
        /// </summary>
        public const int SEAL_LEVEL_NO_ENOUGH = 13001;				//灵印等级不足，无法开启灵印孔
        public const int SEAL_FACTION_LEVEL_NO_ENOUGH = 13002;		//帮派等级不足，无法开启灵印孔
        public const int SEAL_CREDIT_NO_ENOUGH = 13003;				//积分不足，无法开启灵印孔
        /// <summary>
        /// 13004 to 13010 cover learning and strengthening. 13008 and 13009 are the failure and
        /// success pair, and 13007 is the cap.
        /// </summary>
        public const int SEAL_LEVEL_NO_ENOUGH_STRENGTHEN = 13004;	//灵印等级不足，无法学习灵印
        public const int SEAL_MATERIAL_NO_ENOUGH = 13005;			//材料不足，无法学习
        public const int SEAL_CREDIT_NO_ENOUGH_LEVEL_UP = 13006;	//积分不足，无法提升技能
        public const int SEAL_MAX_LEVEL = 13007;					//灵印技能已满级
        public const int SEAL_STRENGTHEN_FAIL = 13008;				//灵印强化失败
        public const int SEAL_STRENGTHEN_SUCCEE = 13009;			//灵印强化升级成功
        public const int SEAL_NO_LEVEL_UP = 13010;					//没有赋灵孔可以提升

        /// <summary>
        /// 13011 to 13014 repeat the gate order of 13001 to 13003 (seal level, guild level, then
        /// credit) with a material check placed before credit.
        /// </summary>
        public const int SEAL_LEVEL_NO_EMOUGH_LEVEL_UP = 13011;	//灵印等级不足，无法赋灵
        public const int SEAL_NO_LEVEL_UP_FACTION = 13012;		//帮派等级不足，无法赋灵
        public const int SEAL_NO_LEVEL_UP_MATERIAL = 13013;		//材料不足，无法赋灵
        public const int SEAL_NO_LEVEL_UP_CREDIT = 13014;		//积分不足，无法赋灵
        /// <summary>
        /// 13016 and 13017 are the failure and success pair for this second upgrade path, matching
        /// 13008 and 13009 for the first.
        /// </summary>
        public const int SEAL_LEVEL_FAIL = 13016;				//强化失败
        public const int SEAL_LEVEL_UP_SUCCEE = 13017;			//灵印强化成功
        /// <summary>
        /// 13018 to 13020 cover renewal: two shortfalls, premium currency then credit, followed by
        /// success.
        /// </summary>
        public const int SEAL_SMONEY_NO_ENOUGH = 13018;			//元宝不足，无法续件
        public const int SEAL_CREDIT_NO_ENOUGH_RENEW = 13019;	//积分不足，无法续件
        public const int SEAL_RENEW_SUCCEE = 13020;				//灵印技能续件成功
        public const int SEAL_MAX_LEVEL_SHOW = 13021;			//灵印技能已配置最高级

        /// <summary>
        /// The last seal value, 13022, stands alone after 13021 and reports activation.
        /// </summary>
        public const int SEAL_ACIVITY_SUCCEE = 13022;			//灵印技能已激活成功


        //帮派
        public const int FACTION_LOW_LEVEL = 3001;			// 帮派等级低了
        /// <summary>
        /// The block opened by 3001 just above runs to 3019 with 3013 to 3015 absent. These
        /// FACTION_ names are separate values from the GUILD_ names at 51, 6013 to 6017, 6601 to
        /// 6638 and 8201 to 8286.
        /// </summary>
        public const int FACTION_EXIT_TIPS = 3002;			// 退出帮派减少帮派官值操作提示 - Tips
        public const int FACTION_ADD = 3003;				// 宗派等级增加了A，领取
        public const int FACTION_ADD_LIMIT = 3004;			// 宗派官职等级到达上限，不能领取
        public const int FACTION_ADD_KILL_LIMIT = 3005;		// 天生杀气到达上限，不能领取
        public const int FACTION_PROMOTE = 3006;			// 恭喜您升为XX
        public const int FACTION_NEUTRAL = 3007;			// 阵营改变为中立
        /// <summary>
        /// 3008 and 3009 are battlefield refusals, and 3018 further down is the battlefield-closed
        /// notice of the same block.
        /// </summary>
        public const int FACTION_IN_BATTLEFIELD = 3008;		// 你正在战场中不能退出
        public const int FACTION_BATTLE_NO_FACTION = 3009;	// 你进入战场的阵营和你现在的阵营不符
        public const int FACTION_NO_ENOUGH_CREMIT = 3010;	// 没有足够的帮派勋章去兑换礼包
        /// <summary>
        /// An ITEM_ name inside the faction run. ITEM_BAG_FULL at 7003 and FATE_BAG_FULL at 8602
        /// are different values.
        /// </summary>
        public const int ITEM_COUNT_LIMIT = 3011;			// 物品个数超出上限，进入战场失败
        public const int FACTION_NO_JOIN_TIPS = 3012;		// stxt:XX，功能未开放
        public const int CANT_JOIN_WEAK_FACTION = 3016;		// 帮派阵营过于弱小，不能加入
        public const int CANT_LEAVE_FACTION = 3017;			// 帮派阵营过于弱小，才能加入
        public const int FACTION_BATTLEFIELD_NOTOPEN = 3018; // 战场活动未开启
        public const int FACTION_GIFT_HAS_GOT = 3019;		// 已领取

        /// <summary>
        /// Quest codes 4001 to 4007 are contiguous. 4005 and 4006 both announce a cost that needs
        /// confirming, with the amount marked X in the message.
        /// </summary>
        public const int QUEST_FULL = 4001;					// 任务已满
        public const int QUEST_TRACE_FULL = 4002;			// 任务追踪已满
        public const int QUEST_NO_NEED_PAY = 4003;			// 前置任务已完成，无需额外支付
        public const int QUEST_DIRECT_SUBMIT = 4004;		// 成功直接交付
        public const int QUEST_REFRESH_CONSUME = 4005;		// 任务刷新耗用次数,此操作将消耗XX个规元
        public const int QUEST_TRANSFER_CONSUME = 4006;		// 任务一键传送耗用次数,此操作将消耗X个规元
        public const int QUEST_MAX_FINISH_COUNT = 4007;		// 已经达到最大完成次数，无法再领取

        /// <summary>
        /// The 5000 band holds only 5033 to 5040, without 5035, and mixes purchase prompts, entry
        /// refusals and revival choices.
        /// </summary>
        public const int WHETHER_BUY_NUMBER = 5033;            // 是否多买次数
        public const int CAN_NOT_JOIN_ACTIVITY = 5034;         // 不能进入活动

        public const int LIGHT_MOUNT_APPLY_SUCCESS = 5036;     // 您申请成功,需设定结婚日期后被批准,方可开启

        public const int JUST_LEADER_CAN_APPLY = 5037;         // 只有队伍队长可以申请准入
        /// <summary>
        /// 5038 and 5039 are paired revival confirmations, one paid with an item and one with
        /// premium currency. 5040 after them carries no message note.
        /// </summary>
        public const int CONSUME_ITEM_TO_RELIVE = 5038;        // 是否消耗道具复活
        public const int CONSUME_SMONEY_TO_RELIVE = 5039;      // 是否消耗元宝复活
        public const int CAN_NOT_RELIVE_AND_OUT = 5040;

        // 物品
        public const int EXP_ADD = 6001;					// 增加经验
        /// <summary>
        /// After 6001 the resource notices jump to 6007 and then run to 6025 without 6010. Gains
        /// mostly take the _ADD suffix, and the last three, 6023 to 6025, report losses.
        /// </summary>
        public const int GET_PUBLIC_SPELL_EXP = 6007;		// 获得积分共享，结合富文本框至X积分共享
        public const int MONEY_ADD = 6008;					// 增加银币
        public const int ITEM_ADD = 6009;					// 增加物品
        /// <summary>
        /// The bound premium currency gains at 6011. Its spend notice is 28, and the unbound gain
        /// and spend are 25 and 24 in the first run.
        /// </summary>
        public const int BIND_SMONEY_ADD = 6011;			// 增加绑定仙石
        public const int LADDER_SCORE_ADD = 6012;			// 增加武勋
        /// <summary>
        /// 6013 to 6017 report additions to guild resources, and 6019 to 6021 report additions to
        /// faction standing.
        /// </summary>
        public const int GUILD_CONTRIBUTION_ADD = 6013;		// 增加帮贡
        public const int GUILD_FUND_ADD = 6014;				// 增加帮派资金
        public const int GUILD_WOOD_ADD = 6015;				// 增加帮派灵木
        public const int GUILD_MINE_ADD = 6016;				// 增加帮派灵矿
        public const int GUILD_JADE_ADD = 6017;				// 帮派玄玉
        public const int PET_EXP_ADD = 6018;				// 宠物经验
        public const int FACTION_VALUE_ADD = 6019;			// 增加帮派官职
        public const int FACTION_CONTRIBUTION_ADD = 6020;	// 帮派勋章
        public const int FACTION_CREDIT_ADD = 6021;			// 增加积分
        public const int ACHIEVEMENT_GET = 6022;			// 探险成就
        public const int ITEM_LOST = 6023;					// 丢失物品
        public const int MONEY_MINUS = 6024;				// 银币消耗
        public const int EXP_MINUS = 6025;					// 经验消耗

        /// <summary>
        /// Character-slot and creation failures, 6101 to 6103. A duplicate name is 1007 and a bad
        /// name is 1006, both in the 1000 band.
        /// </summary>
        public const int ROLE_FULL = 6101;					// 账号拥有角色已满
        public const int ROLE_CREATE_FAILED = 6102;			// 创建角色失败
        public const int ROLE_CREATE_EMPTY_NAME = 6103;		// 创建角色，名称为空

        /// <summary>
        /// Mail codes 6201 to 6203: one extraction result, one confirmation before extracting and
        /// deleting, and one full-mailbox notice.
        /// </summary>
        public const int MAIL_EXTRACT_SUCCESS = 6201;		// 邮件附件提取成功
        public const int EXTRACT_ITEM_BEFORE_DELETE_MAIL = 6202;// 是否全部提取并删除
        public const int MAIL_FULL = 6203;                  // 无关战斗的装备许愿神兵超过限制时通知：装备背包已满，新邮件将被系统删除！

        /// <summary>
        /// PK mode codes run from 6301. 6301 to 6303 are three reasons a mode switch is refused (no
        /// team, no sect, no camp), and 6304 is the success. 6307 is not declared.
        /// </summary>
        public const int NO_CHANGE_MODE_NO_TEAM = 6301;		// 不是混乱模式,你还没有队伍
        public const int NO_CHNAGE_MODE_NO_MEDIUM_GUILD = 6302;//不是混乱模式,你还未加入门派
        public const int NO_CHANGE_MODE_NO_FACTION = 6303;	// 不是混乱模式,你未选择阵营
        public const int CHANGE_MODE_SUCCESS = 6304;		// 切换PK模式成功
        public const int NO_CHANGE_MODE_CURRENT_SCENE = 6305;//当前场景不能切换混乱模式
        public const int MAP_NOT_LEAVE_PRISON = 6306;		//需要等待xxxs后才可离开监狱
        /// <summary>
        /// The punishment tiers 6308 to 6310 carry the tier number in the name suffix, 1 to 3, and
        /// rise by one per tier.
        /// </summary>
        public const int PK_PUNISH_1 = 6308;				// 1级惩罚
        public const int PK_PUNISH_2 = 6309;				// 2级惩罚
        public const int PK_PUNISH_3 = 6310;				// 3级惩罚
        /// <summary>
        /// 6313 and 6314 are attack refusals named SKILL_ but kept in the PK band, apart from the
        /// skill codes of the first run. 6311 and 6312 are skipped before them.
        /// </summary>
        public const int SKILL_CANT_ATTACK_LOW_LEVEL = 6313;// 近10分钟此人已被杀害不能攻击
        public const int SKILL_CANT_ATTACK_OTHER_LOW_LEVEL = 6314;// 不能攻击不能攻击10级以下的下玩家

        /// <summary>
        /// Reincarnation has only 6401 and 6402, a level gate followed by a material gate.
        /// </summary>
        public const int NO_REACH_REINCARNATE_LEVEL = 6401;  // 不满足转生等级
        public const int NO_ENOUGH_REINCARNATE_MATERIAL = 6402; // 没有足够的转生材料
        /// <summary>
        /// Listed with reincarnation, but its value of 2068 belongs to the activity band, directly
        /// after CLEAR_CD_ENTER_ACTIVITY at 2067.
        /// </summary>
        public const int CONSUME_TO_GET_MATERIAL = 2068;        // 消耗元宝获取材料
        /// <summary>
        /// Treasure hunt runs contiguously from 6501 to 6508: progress and cost prompts at 6502 to
        /// 6504, chest vouchers at 6505 to 6507, and the closed state last.
        /// </summary>
        public const int TREASURE_HUNT_LOW_LEVEL = 6501; // 精力不足仙人扫荡每月最低赠送20个体力

        public const int TREASURE_HUNT_NOT_END = 6502; // 上次寻宝还未结束
        public const int TREASURE_HUNT_STAR_CONSUME = 6503; // 提前结束寻宝需要支付X
        public const int TREASURE_HUNT_REFRESH_CONSUME = 6504; // 刷新寻宝需要支付X
        public const int USE_VOUCHER_TO_CHEST = 6505;    //使用宝箱券获取宝箱
        /// <summary>
        /// 6505 and 6506 are the two ways of getting a chest: 6505 with a voucher, and 6506 asking
        /// to spend premium currency when no voucher is held.
        /// </summary>
        public const int NO_VOUCHER_USE_SMONEY_CHEST = 6506;    //没有宝箱券是否消耗元宝获取宝箱
        public const int NO_CHEST_TIME = 6507;                 // 免费次数已使用完毕
        public const int TREASURE_HUNT_CLOSE = 6508;            // 寻宝未开放

        /// <summary>
        /// Guild joining and territory codes run from 6601 to 6638, with gaps at 6609 to 6616,
        /// 6629, 6632, 6633 and 6637. 6604 to 6606 are territory-entry refusals.
        /// </summary>
        public const int REQUEST_JOIN_GUILD = 6601;     // 已达到加入帮派帮贡限制，帮贡值不足，20000帮贡仙石加入当前帮派
        public const int GUILD_DOMAIN_NOT_GIVEUP_TIME = 6602;	//没到放弃领地的时间
        public const int GUILD_DOMAIN_GIVEUP_SUCCESS = 6603;	//成功放弃了领地
        public const int GUILD_DOMAIN_ENTER_IN_COMBAT = 6604;	//战斗中不能进入领地
        public const int GUILD_DOMAIN_ENTER_DEAD = 6605;		//死亡状态下不能进入领地
        public const int GUILD_DOMAIN_ENTER_NOT_OWNER = 6606;	//不是领地所属帮派成员，无法进入领地
        /// <summary>
        /// 6607 and 6608 both announce a starting territory battle. 6607 asks about transferring
        /// and 6608 is addressed to members, so the same event has two values.
        /// </summary>
        public const int GUILD_DOMAIN_BATTLE_START = 6607;		//领地战开始啦，是否传送至战场？
        public const int GUILD_DOMAIN_BATTLE_START_TOMEMBER = 6608;	//领地战开始啦，快来参加！
        public const int GUILD_DOMAIN_OWN_MAX = 6617;			//帮派已拥有领地，无法抢占其他领地
        public const int GUILD_DOMAIN_NO_COMBATVALUE = 6618;	//成员战力不满足抢占条件，无法抢占领地！
        public const int GUILD_DOMAIN_BATTLE_CONSUME = 6619;	//是否支付XX仙石传送至战场
        /// <summary>
        /// 6620 to 6628 follow the bidding cycle from the declaration window to a successful bid.
        /// The window refusal also exists in the guild band as GUILD_NO_DECLARED_TIME at 8263, with
        /// a different number.
        /// </summary>
        public const int GUILD_DOMAIN_DECLARE_NOT_TIME = 6620;	//不在领地战申报时间内
        public const int GUILD_DOMAIN_ALREADY_OWN = 6621;		//帮派已拥有该领地
        public const int GUILD_DOMAIN_REGISTE_END = 6622;		//领地战报名已截至
        public const int GUILD_DOMAIN_IN_PROTECT = 6623;		//该帮派处在保护期
        public const int GUILD_DOMAIN_ALREADY_DECLARE = 6624;	//已申请过
        public const int GUILD_DOMAIN_DECLARE_MAX = 6625;		//该領地申请已满
        public const int GUILD_DOMAIN_DECLARE_CONSUME = 6626;	//领地加价消耗
        public const int GUILD_DOMAIN_DECLARE_MINEST_BID = 6627;	//低于最低竞价
        public const int GUILD_DOMAIN_DECLARE_SUCCESS = 6628;	//竞价成功
        public const int GUILD_DOMAIN_DECLARE_READY = 6630;		//已申报过此区域
        /// <summary>
        /// 6631 refuses disbanding during a battle, and 6634 to 6636 cover registering for a
        /// territory: success, already taken, then confirmation.
        /// </summary>
        public const int GUILD_BATTLE_CANT_DISMISS = 6631;		//领地战进行中不能解散帮派
        public const int GUILD_DOMAIN_REGISTER_SUCCESS = 6634;	//报名成功，领地战即将开始
        public const int GUILD_DOMAIN_REGISTER_FULL = 6635;		//该领地已报名，请抢占其他领地！
        public const int GUILD_DOMAIN_REGISTER_CONFIRM = 6636;	//确定抢占该领地吗？
        public const int GUILD_DOMAIN_NO_PRELEVEL = 6638;       //需要该领地的前置领地才能抢占
        //拍卖行 AUCTION_
        public const int AUCTION_MINEST_LEVEL = 6701;		//物品等级不满足拍卖条件
        /// <summary>
        /// Auction codes run from 6701 to 6711 with no gaps. 6707 and 6711 ask for confirmation
        /// before a bid and a withdrawal, 6706 is the bid failure and 6710 the withdrawal success.
        /// </summary>
        public const int AUCTION_MAX_CONSIGNMENT = 6702;	//同时出售物品达到上限
        public const int AUCTION_MINEST_PRICE = 6703;		//寄售的价格不能大于XX
        public const int AUCTION_CONSIGNMENT_SUCCESS = 6704;//寄售成功，物品即将到账
        /// <summary>
        /// 6705 refuses buying one's own listing. 6702 and 6703 above cap the number of listings
        /// and the price.
        /// </summary>
        public const int AUCTION_CANT_BUY_SELF = 6705;		//不能购买自己寄售的商品
        public const int AUCTION_BID_FAILED = 6706;			//竞价失败
        public const int AUCTION_BID_CONFIRM = 6707;		//竞价后如果60分钟没有其他竞价者，则商品将自动转移到你的名下。是否确认提交竞价？
        public const int AUCTION_BUY_SUCCESS = 6708;		//购买成功，自动转移有你的名下

        public const int AUCTION_CANT_FIND = 6709;			//该物品无法交易，无法提取
        public const int AUCTION_DOWN_SUCCESS = 6710;		//自动转移物品到你的名下
        public const int AUCTION_DOWN_CONFIRM = 6711;		//你将以XX仙石提取该物品，是否确认？
        //VIP VIP_
        public const int VIP_LEVEL_NO_ENOUGH = 6801;		//身份等级不足
        /// <summary>
        /// VIP codes 6801 to 6807 are contiguous. 6803 to 6807 share one shape, naming the VIP
        /// level marked X from which an automatic feature unlocks.
        /// </summary>
        public const int VIP_NO_ENOUGH = 6802;				//您的VIP等级不是最高
        public const int VIP_AUTO_COMPOSE = 6803;			//从VIPX起，装备自动合成
        public const int VIP_AUTO_IMPROVE = 6804;			//从VIPX起，装备自动培养
        public const int VIP_AUTO_WING_REMAKE = 6805;		//从VIPX起，淬火符文石
        public const int VIP_AUTO_STRENGTHEN = 6806;		//从VIPX起，锻造大师
        public const int VIP_AUTO_LEARN_SKILL = 6807;		//从VIPX起，领悟

        /// <summary>
        /// Gift and sign-in codes are 6901 to 6903 and 6906, skipping 6904 and 6905. 6903 is the
        /// empty-code case of the redeem flow.
        /// </summary>
        public const int NOT_GAIN_GIFT = 6901;		//不可获得该礼包
        public const int SIGNIN_CONSUME = 6902;		//领取奖励将消耗规元
        public const int EXCHANGE_CODE_NULL = 6903;	//兑换码为空
        public const int RETROACTIVE_NO_ENOUGH = 6906;	//没有可补签的次数

        // 装备
        public const int ITEM_REMAKE_LOW_ROLE_LEVEL = 7001;		//人物等级不足，无法开启装备精炼。
        /// <summary>
        /// Equipment and bag codes span 7001 to 7046, with 7026, 7028, 7029, 7033 to 7038 and 7041
        /// absent and 7045 listed ahead of 7042. The groups inside are refinement, strengthening,
        /// gems, star-up and body stone. The bag-extension cost prompt here has a repository
        /// counterpart at 7032.
        /// </summary>
        public const int ITEM_EXTEND_CONSUME = 7002;            //扩充需消耗元宝
        public const int ITEM_BAG_FULL = 7003;					//背包已满
        public const int ITEM_USE_LOW_LEVEL = 7004;				//等级不够
        public const int ITEM_USE_JOB_LIMIT = 7005;				//职业不匹配
        public const int ITEM_REMAKE_LOW_ITEMLEVEL = 7006;		//物品等级不足，无法开启装备精炼。
        /// <summary>
        /// Refinement and strengthening cover 7006 to 7012: a cap, the success and failure pair
        /// 7008 and 7009, a tier shortfall, the level cap, then advancement.
        /// </summary>
        public const int ITEM_REMAKE_MAX_STRENGTHEN = 7007;		//无法强化，强化进度已达到X阶XX
        public const int ITEM_STRENGTHEN_SUCCESS = 7008;		//强化成功
        public const int ITEM_STRENGTHEN_FAILED = 7009;			//强化失败
        public const int ITEM_REMAKE_LOW_STRENGTHEN = 7010;		//阶数不足无法升级
        public const int ITEM_REMAKE_MAX_LEVEL = 7011;			//已达到最高等级  - Tips
        public const int ITEM_REMAKE_LEVELUP_SUCCESS = 7012;	//进阶成功
        /// <summary>
        /// Gem codes are 7013 to 7019 here, with more at 7039, 7040, 7044 and 7046 further down.
        /// </summary>
        public const int ITEM_GEM_WRONG_POS = 7013;				//部位不符
        public const int ITEM_GEM_FULL = 7014;					//已达到开孔上限
        public const int ITEM_GEM_WRONG_LEVEL = 7015;			//宝石等级不符
        public const int ITEM_GEM_MAX_LEVEL = 7016;				//已达最高等级XX
        public const int ITEM_GEM_COMPOSE_SUCCESS = 7017;		//宝石合成成功
        public const int ITEM_GEM_COMPOSE_LOSE = 7018;			//宝石合成失败
        /// <summary>
        /// 7018 and 7019 are both failed compositions that differ in whether compensation is given,
        /// so the caller picks by outcome, not by failure alone.
        /// </summary>
        public const int ITEM_GEM_COMPOSE_NO_LOSE = 7019;		//宝石合成失败【补偿宝石余烬】
        public const int ITEM_STAR_CANT = 7020;					//该部位不能升星
        public const int ITEM_STAR_SUCCESS = 7021;				//升星成功
        /// <summary>
        /// Body-stone codes are 7022 to 7025 and 7027, with 7026 skipped between them.
        /// </summary>
        public const int ITEM_LEGENCY_START_LEVEL = 7022;		//请先开启炼身石系统
        public const int ITEM_LEGENCY_MAX_LEVEL = 7023;			//当前升级等级的星数已经满级
        public const int ITEM_LEGENCY_SUCCESS = 7024;			//炼身石强化成功
        public const int ITEM_LEGENCY_FAILED = 7025;			//强化失败，经验值降低，再接再厉
        public const int ITEM_LEGENCY_LOW_LEVEL = 7027;			//等级不足，无法拥有

        /// <summary>
        /// 7030 and 7031 reject an item as expired or as invalid data, separately from the level
        /// and job checks at 7004 and 7005.
        /// </summary>
        public const int ITEM_EXPIRED = 7030;					//物品已过期
        public const int ITEM_ILLEGAL = 7031;					//不合法的物品数据
        public const int REPOSITORY_EXTEND_CONSUME = 7032;      //扩充包裹需花费X元宝
        public const int ITEM_GEM_COMPOSE_SAME = 7039;          //不能镶嵌相同宝石
        public const int ITEM_GEM_SPECIAL_FULL = 7040;			//此类型孔位已满

        /// <summary>
        /// The three ORANGE_REMAKE codes are 7042, 7043 and 7045. Success is listed first though it
        /// is the largest, and 7044 between them belongs to gem sale.
        /// </summary>
        public const int ITEM_ORANGE_REMAKE_SUCCESS = 7045;     //该精炼已成功

        public const int ITEM_ORANGE_REMAKE_ALREADY = 7042;     //已精炼过
        public const int ITEM_ORANGE_REMAKE_LOWLEVEL = 7043;    //前置精炼等级不足

        public const int ITEM_SALE_HAS_GEM = 7044;     //该装备有宝石不可出售
        /// <summary>
        /// 7044 and 7046 refuse selling and unequipping gear that still holds gems.
        /// </summary>
        public const int ITEM_UNEQUIP_HAS_GEM = 7046;     //有宝石时不可脱落


        /// <summary>
        /// Shop codes 7101 to 7104 belong to the random shop, and 7105 is not declared before the
        /// mall limits.
        /// </summary>
        public const int RANDOM_SHOP_LACK_BUY_COUNT = 7101;		//购买次数不足
        public const int RANDOM_SHOP_CLOSE = 7102;              //商店未开放
        public const int RANDOM_SHOP_REFRESH_CONSUME = 7103;	//刷新消耗
        public const int RANDOM_SHOP_NOT_JION_FACTION_NOT_OPEN = 7104; //未加入

        public const int MALL_DIALY_LIMIT = 7106;               //每日购买次数限制
        public const int MALL_PERIOD_LIMIT = 7107;              //本周期购买次数限制

        //聊天 CHAT_
        public const int NOT_USE_FACTION_CHANNEL = 8001;        //没有阵营不可聊天
        /// <summary>
        /// Chat codes 8001 to 8007 run without gaps. 8001 to 8003 refuse a channel because the
        /// player lacks the group it belongs to, and frequency, level, offline target and length
        /// follow.
        /// </summary>
        public const int NOT_USE_MEDIUM_GUILD_CHANNEL = 8002;   //帮派信息未开启不可发送量聊天
        public const int NOT_USE_TEAM_CHANNEL = 8003;           //没有队伍不可聊天
        public const int SPEAK_TOO_OFTEN = 8004;                //说话太频繁
        public const int CHANNEL_LEVEL_LIMIT = 8005;            //阵营等级未达到5级不能使用阵营频道
        public const int NO_ONLINE_PRIVATRE_PLAYER = 8006;      //  玩家未上线不能发送文字消息
        public const int CHAT_TOO_LONG = 8007;                  //聊天超过字数限制

        //队伍 TEAM_
        public const int TEAM_ALREADY_HAS = 8101;				//当前已经在一个队伍
        /// <summary>
        /// Team codes run from 8101 to 8135 with 8122 and 8124 absent. 8101 to 8125 cover forming,
        /// joining, kicking and leadership, and 8126 to 8135 (named CALL_) cover summoning members.
        /// </summary>
        public const int TEAM_CREATE_SUCCESS = 8102;			//成功创建队伍
        public const int TEAM_NOT_LEADER = 8103;				//只有队长才能操作
        public const int TEAM_TARGET_NOT_ONLINE = 8104;			//目标不在线
        public const int TEAM_TARGET_HAS_TREAM = 8105;			//目标已有组队
        public const int TEAM_TARGET_TEAM_FULL = 8106;			//目标队伍已满
        public const int TEAM_ACCEPT_ALREADY_HAS = 8107;		//已有队伍自动离开再加入队伍
        /// <summary>
        /// 8108 and 8110 report a join, once to the player who joined and once to the team with the
        /// name marked XX.
        /// </summary>
        public const int TEAM_JOIN_SUCCESS = 8108;				//成功加入队伍
        public const int TEAM_ACCEPT_NOT_LEADER = 8109;			//只有队长才能邀请你
        public const int TEAM_MEMBER_JOIN = 8110;				//XX加入了队伍
        public const int TEAM_MEMBER_FULL = 8111;				//队伍成员已满
        public const int TEAM_NOT_IN_TEAM = 8112;               //未加入过队伍
        public const int TEAM_MEMBER_LOOT_ROLL = 8113;			//XX开启了物品分配ROLL点分配，当前只有XX此机会了
        public const int TEAM_MEMBER_KICK_CONFIRM = 8114;		//是否确认将XX踢出队伍
        /// <summary>
        /// Kick outcomes come in two forms: 8115 tells the team which member was removed and 8116
        /// tells the removed player. Leaving has the same pair at 8117 and 8118.
        /// </summary>
        public const int TEAM_MEMBER_KICKED = 8115;				//队长将XX踢出队伍
        public const int TEAM_YOU_ARE_KICKED = 8116;			//你被队长T出队伍
        public const int TEAM_MEMBER_LEAVE = 8117;				//XX离开了队伍
        public const int TEAM_YOU_LEAVE = 8118;					//你离开了队伍
        public const int TEAM_LEAVE_CONFIRM = 8119;				//离开队伍为队长时会随机选择一个成员为队长，是否确认离开？
        public const int TEAM_TARGET_NOT_TEAM = 8120;			//目标不在组队中
        /// <summary>
        /// Leadership transfer is a confirmation at 8121 followed by the announcement at 8123, with
        /// 8122 skipped between them.
        /// </summary>
        public const int TEAM_SET_LEADER_CONFIRM = 8121;		//确定将队长交给XX
        public const int TEAM_NEW_LEADER = 8123;				//XX成为新队长
        public const int TEAM_NOT_KICKED = 8125;				//你不能踢自己
        public const int CALL_TEAM_MEMBER_OVER_TIME = 8126;		//队长组队感应超时！
        public const int CALL_TEAM_MEMBER_REFUSE = 8127;		//队长组队感应被XX拒绝！
        public const int CALL_TEAM_CONSUME_SMONEY = 8128;		//队伍组队感应成员！
        /// <summary>
        /// 8129 to 8132 each name the member who blocked the summon, while 8133 to 8135 are
        /// refusals with no member named.
        /// </summary>
        public const int CALL_FAIL_IN_FIGHT = 8129;				//成员XX处在战斗状态，组队感应失败！
        public const int CALL_FAIL_DIE = 8130;					//成员XX处在死亡状态，组队感应失败！
        public const int CALL_FAIL_CANT_TRANSFER = 8131;		//成员XX当前处在不可组队感应地图，组队感应失败！
        public const int CALL_FAIL_ROLE_LEVEL = 8132;			//成员XX等级不满足组队感应需求，组队感应失败！
        public const int CALL_FAIL_NO_TEAM = 8133;				//你没有组建队伍，无法进行组队感应！
        public const int CALL_FAIL_NO_TEAM_MEMBER = 8134;		//你当前没有携带任何队员,无法进行组队感应！
        public const int CALL_FAIL_CANT_TRANSFER_TO = 8135;		  //该地图无法被组队感应

        // 推送 PUSH_
        public const int PUSH_LIMIT_DAILY = 8801;               // 今日推送次数用尽，请明日继续向末尾添加推送
        /// <summary>
        /// The push codes are listed before the guild codes though their values, 8801 and 8802, are
        /// higher: a daily limit followed by a lifetime limit.
        /// </summary>
        public const int PUSH_LIMIT = 8802;                     // 超过了历史推送次数

        // 帮派GUILD_
        public const int GUILD_CREATE_NO_FACTION = 8201;	//不是混乱模式,你还未选择阵营
        /// <summary>
        /// Guild codes rise from 8201 to 8286 in file order, with gaps such as 8203, 8211, 8248 to
        /// 8256 and 8269 to 8272, so the neighbours of a value are easy to check by position.
        /// </summary>
        public const int GUILD_CREATE_INVALID_FACTION = 8202;	//阵营不合法
        public const int GUILD_CREATE_REPEAT_NAME = 8204;	//名称已经存在
        public const int GUILD_CREATE_INVALID_NAME = 8205;	//名称不合法
        public const int GUILD_CREATE_SUCCESS = 8206;		//建立门派成功
        public const int GUILD_NOT_ENOUGHT_FUND = 8207;		//资金不够
        public const int GUILD_NO_AUTHORITY = 8208;			//权限不够
        public const int GUILD_SCALE_LEVELUP = 8209;		//规模提升
        public const int GUILD_SCALE_LEVELUP_WHO = 8210;	//XXX帮派规模提升了
        public const int GUILD_FULL_MEMBER = 8212;			//帮派人数满
        /// <summary>
        /// Invitation outcomes 8213 to 8216: two refusals about the target, then sent and expired.
        /// </summary>
        public const int GUILD_INVITE_TARGET_OWN = 8213;	//邀请目标自己已拥有帮派
        public const int GUILD_INVITE_TARGET_FACTION = 8214;//邀请目标不是当前阵营
        public const int GUILD_INVITE_SUCCESS = 8215;		//邀请已成功发送
        public const int GUILD_INVITE_EXPIRED = 8216;		//玩家XX的帮派邀请请求已失效
        /// <summary>
        /// Application outcomes are 8218 and 8222 to 8224, with the faction mismatch at 8226. 8219
        /// and 8220 report a join to the player and to the guild.
        /// </summary>
        public const int GUILD_APPLY_INVALID_GUILD = 8218;	//查找不到该帮派
        public const int GUILD_JOIN_SUCCESS = 8219;			//入帮成功
        public const int GUILD_MEMBER_JOIN = 8220;			//XX加入帮派
        public const int GUILD_JOIN_INVALID_GUILD = 8222;	//申请入帮失败，帮派已不存在
        public const int GUILD_APPLY_FULL_MEMBER = 8223;	//发起申请失败，帮派人数已达上限
        public const int GUILD_APPLY_SUCCESS = 8224;		//发起申请成功
        public const int GUILD_APPLYJOIN_INVALID_FACTION = 8226;//与帮派的阵营选择不符
        /// <summary>
        /// Leaving and kicking use 8227 to 8231, confirmation before success, and the kicked member
        /// has their own value at 8231.
        /// </summary>
        public const int GUILD_EXIT_CONFIRM = 8227;			//确定退出帮派
        public const int GUILD_EXIT_SUCCESS = 8228;			//退出帮派成功
        public const int GUILD_KICK = 8230;					//踢出成员
        public const int GUILD_KICK_ME = 8231;				//你被请出帮派
        public const int GUILD_UPDATE_TENET_SUCCESS = 8232;	//设置宗旨成功
        /// <summary>
        /// Title appointment outcomes run from 8234 to 8238: two capacity refusals, success, the
        /// lowest-title floor, and a demotion.
        /// </summary>
        public const int GUILD_TITLE_GRANT_LIMIT = 8234;	//不能超过当前职务上限人数，请更换更高职务任命他人
        public const int GUILD_TITLE_GRANT_FULL = 8235;		//当前职位已满，请确保有具有该职位的成员退位后再任命
        public const int GUILD_TITLE_GRANT_SUCCESS = 8236;	//任命成功
        public const int GUILD_TITLE_GRANT_MINEST = 8237;	//任命职务失败，已到最低职务
        public const int GUILD_TITLE_GRANT_DOWN = 8238;		//任命成员调职
        public const int GUILD_SET_LEADER_CONFIRM = 8239;	//确定将帮主交给原来的第二顺位继承人
        public const int GUILD_SET_LEADER_SUCCESS = 8240;	//更换帮主成功
        public const int GUILD_PRAY_NO_COUNT = 8241;		//没有足够祈福次数
        public const int GUILD_EXIT_HAS_MEMBER = 8242;	    //你是帮主，退出后将会曝出至少一个人继续担任帮主一职
        /// <summary>
        /// Guild tech codes are 8244 to 8247, and the channel announcement of a tech gain is
        /// separate at 8280.
        /// </summary>
        public const int GUILD_TECH_MAX_LEVEL = 8244;		//已达到最大等级
        public const int GUILD_PRE_TECH_LEVEL_NO_ENOUGH = 8245;//前置建筑未达到要求，不能升级
        public const int GUILD_RESOURCE_NO_ENOUGH = 8246;	//下次升级需要X灵木Y灵矿和X帮派资金，当前帮派资源不足
        public const int GUILD_TECH_UP_LEVEL_SUCCESS = 8247;//升级提升成功
        /// <summary>
        /// Sentry and guard codes 8257 to 8261 end with a confirmation before using the summon
        /// order.
        /// </summary>
        public const int GUILD_NO_SELECT_SENTRY = 8257;		//帮派未选中守卫
        public const int GUILD_HAS_GUARD_SENTRY = 8258;		//有守卫选择无需传送
        public const int GUILD_IN_CD_SENTRY = 8259;			//帮派召集令未冷却
        public const int GUILD_CHANNEL_EMPLOY_GUARD = 8260;	//xxx正在召唤领地守卫，请耐心等待
        public const int GUILD_EMPLOY_GUARD_CONFIRM = 8261;	//确认使用帮派召集今
        /// <summary>
        /// Territory-declaration codes 8263 to 8268 parallel the bidding codes at 6620 to 6628 but
        /// are separate values.
        /// </summary>
        public const int GUILD_NO_DECLARED_TIME = 8263;		//不在领地战申报时间内
        public const int GUILD_NO_DECLARED_OWN = 8264;		//帮派未拥有领地
        public const int GUILD_HAS_DECLARED_WAR = 8265;		//该帮派已申请过领地战
        public const int GUILD_HAS_DECLARED_OTHER_GUILD = 8266;//已申请过其他帮派的领地荣誉保护
        public const int GUILD_DECLARED_PROTECT_OTHER_GUILD = 8267;//该帮派已申请为其他帮派的领地荣誉保护
        public const int GUILD_REMOVE_DECLARED_PROTECT_CONFIRM = 8268;//确认撤销当前帮派领地荣誉保护
        /// <summary>
        /// Guild activity codes run from 8273 to 8283 without 8278, from the opening announcement
        /// through time, condition and count refusals.
        /// </summary>
        public const int GUILD_CHANNEL_ACTIVITY_OPEN = 8273;        //帮派威仪&XX&即将开启，请大家做好准备
        public const int GUILD_ACTIVITY_NO_IN_OPEN_TIME = 8274;     //不在活动开启时间内
        public const int GUILD_ACTIVITY_NO_FILL_CONDITION = 8275;   //不满足活动条件
        public const int GUILD_ACTIVITY_HAS_OPEN = 8276;            //宗旨任务已开启，开启次数将会减少，是否继续？
        public const int GUILD_ACTIVITY_NO_ENOUGH_COUNT = 8277;     //今日开启次数已用完
        public const int GUILD_WAR_OPEN_PROMPT_TIME = 8279;         //领地战即将开始，请及时加入！
        public const int GUILD_CHANNEL_TECH_UP_LEVEL_SUCCESS = 8280;    //X操作提升了帮派X科技，帮派已获得X科技值
        public const int GUILD_ACTIVITY_NOT_OPEN = 8281;        //宗旨任务未开启
        public const int GUILD_ACTIVITY_NO_WEEK_COUNT = 8282;   //宗旨任务开启次数不足
        public const int GUILD_ACTIVITY_ONLY_ONE = 8283;        //帮派每周只能进入一次
        public const int GUILD_JION_CD = 8286;                  //该帮派成员已满

        //惊世神装
        public const int DEAD_CANT_RMAKE = 8301;                //死亡状态不能操作

        //翅膀
        public const int WING_LEVEL_UP_SUCCESS = 8302;      //X成功提升到最大等级
        /// <summary>
        /// Wing codes continue from 8301 to 8314 with no gaps. Stone, soul and ghost upgrades each
        /// have a MAX, SUCCESS and FAIL trio: 8305 to 8307, 8308 to 8310 and 8311 to 8313.
        /// </summary>
        public const int WING_LEVEL_UP_FAIL = 8303;         //第X1次提升X翅膀失败
        public const int WING_LOW_LEVEL = 8304;      //当前翅膀等级较低
        public const int WING_STONE_LEVEL_MAX = 8305;  //铸魂石升级到最大等级
        public const int WING_STONE_STRENGTHEN_SUCCESS = 8306;   //铸魂石强化成功
        public const int WING_STONE_STRENGTHEN_FAIL = 8307;   //铸魂石第X次强化失败
        public const int WING_SOUL_MAX = 8308;   //祝福符文石已满
        public const int WING_SOUL_SUCCESS = 8309;   //符文石X升级到X
        public const int WING_SOUL_FAIL = 8310;   //祝福符文石升级失败
        public const int WING_GHOST_MAX = 8311;   //翅膀繁幻已满
        public const int WING_GHOST_SUCCESS = 8312;   //翅膀繁幻成功
        public const int WING_GHOST_FAIL = 8313;   //翅膀繁幻失败
        public const int WING_STRENGTHEN_FAIL = 8314;   //XX第XX次强化失败
        //技能辅助 SKILL_／PULSE_

        public const int PULSE_NOTENOUGH_PUNCH_LEVEL = 8401;    //无法开启该部位，所需奇经八脉等级X/攻击总力值不足！
        /// <summary>
        /// 8402 and 8403 are skill-cost shortfalls placed inside the PULSE_ run. They are separate
        /// values from MARTIALART_NOTENOUGH_EF and _POWER at 4 and 5.
        /// </summary>
        public const int SKILL_NO_ENOUGH_EF = 8402;				//技能消耗怒气不足
        public const int SKILL_NO_ENOUGH_MONEY = 8403;			//技能消耗灵力不足
        public const int PULSE_PUNCH_FAIL = 8404;      //用X1穿透任脉第X2穴因目标未有穴位开启不能穿透！
        public const int PULSE_PUNCH_SUCCESS = 8405;   //用X1穿透任脉天池穴因目标未开启去X花费【补差价】，成功穿透当前最高穴位
        /// <summary>
        /// Meridian passing runs from 8406 to 8410: already passed, prerequisite acupoints, level
        /// gate, then failure and success.
        /// </summary>
        public const int PULSE_HAS_PASS = 8406; //XX部位已打通
        public const int PULSE_NEDD_PUNCH_ALL_ACUPOINT = 8407;  //打通该部位经脉需要本身已打通该部位所有穴位！
        public const int PULSE_NOTENOUGH_PASS_LEVEL = 8408;     //无法打通XX部位经脉，所需奇经八脉等级X/攻击总力值不足！
        public const int PULSE_PASS_FAIL = 8409;    //打通X经脉第X1次未果,累加概率重试，本次花费【表内取】
        public const int PULSE_PASS_SUCCESS = 8410; //打通X经脉成功

        //天梯
        public const int LADDER_NOW_FIGHTING = 8501;        //战斗状态
        /// <summary>
        /// Ladder codes are 8501 to 8505 and 8507 to 8508, with 8506 absent. 8504 is the purchase
        /// prompt that follows the shortfall at 8503.
        /// </summary>
        public const int LADDER_BATTLEFIELD = 8502;         //神殿战场
        public const int LADDER_NOTENOUGH_CHALLENGE = 8503; //挑战次数不足，购买挑战次数
        public const int LADDER_BUY_COUNT = 8504;           //是否支付X真气值追加X次挑战次数
        public const int LADDER_TARGET_BATTLEING = 8505;    // 挑战对象正在战斗中不能挑战
        public const int LADDER_CHALLENGE_SUCCESS = 8507;    // 排名上升XX位，将有系统邮件发送有您的邮箱
        public const int LADDER_CHALLENGE_FAIL = 8508;      // 挑战失败无任何变化

        //仙缘 FATE_
        public const int FATE_EQUIP_SAME = 8601;            //  新装备与旧装备不一样
        /// <summary>
        /// Fate codes 8601 to 8613 are contiguous. 8601 to 8607 cover equipping and composing, and
        /// 8608 to 8613 cover the hunt feature.
        /// </summary>
        public const int FATE_BAG_FULL = 8602;              //  背包已满
        public const int FATE_EQUIP_FULL = 8603;            //  最多只能使用五件装备
        public const int FATE_AUTO_SALE = 8604;             //  完全不符合自动出售品质位置
        public const int FATE_COMPOSE_NO_SEL = 8605;        //  并没有选中需要合成的装备
        public const int FATE_COMPOSE_MAX_LEVEL = 8606;     //  已达最高等级
        public const int FATE_COMPOSE_CONFIRM = 8607;       //  进入合成界面将自动出售不符合合成条件的装备，确定？
        public const int FATE_HUNT_NO_VIP = 8608;           //  身份不足
        public const int FATE_HUNT_ALREADY_ACTIVE = 8609;   //  已经更换“仙缘猎取”的仙人
        public const int FATE_HUNT_ALREADY_HIGH = 8610;     //  已经有更高级“仙缘猎取”状态
        public const int FATE_HUNT_CALL_CONSUME = 8611;     //  是否愿意消耗XXX吞云蛊唤醒“YYY仙人”
        public const int FATE_HUNT_CALL_SUCCESS = 8612;     //  您成功唤醒”XXX仙人“,请尽快更换”仙缘猎取“的仙人。（唤醒仙人后,21:00后才产生出获得仙缘的信息！)
        public const int FATE_HUNT_AUTO_HUNT = 8613;        //  开启了仙缘猎取之后在指定的时间内可能在关卡外被其他玩家抢先获得,建议用更高品质的变异仙缘猎取该仙缘,防止被抢。如果您愿意,本操作将优先前往仙缘猎取的地图！

        //兑换码 EXCHANGE_
        public const int EXCHANGE_1 = 8701; //兑换成功！
        /// <summary>
        /// EXCHANGE_1 and EXCHANGE_2 carry only a number in their names. The 8702 message covers
        /// both an expired and an already-used code, while the REDEEMCODE_ values at 301 to 303
        /// keep those cases apart.
        /// </summary>
        public const int EXCHANGE_2 = 8702; //兑换码失效，请查看使用期限！兑换码已被使用，不能重复使用！

        //称号 TITLE_
        public const int TITLE_GET = 8902;                  //获得新称号
        /// <summary>
        /// Title codes are 8902 to 8904 and 8906 to 8907, without 8901 and 8905.
        /// </summary>
        public const int TITLE_USE = 8903;                  //装配称号
        public const int TITLE_UNUSE = 8904;                //卸下称号
        public const int TITLE_MAX_COUNT = 8906;            //可使用称号达到最大数量，无法继续添加
        public const int TITLE_LOST = 8907;                 //称号不存在

        //好友
        public const int FRIEND_NO_ADD_MYSELF = 9001;       //你不能添加自己为好友
        /// <summary>
        /// Friend codes run from 9001 to 9021 without gaps, in three parallel lists: friends at
        /// 9001 to 9007 and 9011 to 9012, enemies at 9008 to 9010 and 9013 to 9016, and the chat
        /// block list at 9017 to 9021. Each list has its own refusal for targeting oneself.
        /// </summary>
        public const int FRIEND_TARGET_HAS_FRIEND = 9002;   //XX已在你的好友列表中
        public const int FRIEND_MAX_FAIL = 9003;            //好友已达上限，加入好友失败
        public const int FRIEND_PLAYER_NO_EXIST = 9004;     //查询的玩家不存在
        public const int FRIEND_JOIN_FRIEND_SUCCESS = 9005; //XX成为你的好友了
        public const int FRIEND_DELETE_FRIEND_TIPS = 9006;  //确认将XX从好友列表中删除
        public const int FRIEND_DELETE_FRIEND_SUCCESS = 9007;//已将XX从好友列表中删除    
        public const int FRIEND_ENEMY_NO_ADD_MYSELF = 9008; //你不能添加自己为仇人
        public const int FRIEND_HAS_ENEMY_LIST = 9009;      //XX已在你的仇人列表中
        public const int FRIEND_ADD_ENEMY_FAIL = 9010;      //你没有击杀XX，不能标记为仇人
        public const int FRIEND_ONLINE = 9011;              //你的XX好友上线了
        public const int FRIEND_OFFLINE = 9012;             //你的XX好友下线了
        public const int FRIEND_JOIN_ENEMY_SUCCESS = 9013;  //XX成为你的仇人了
        public const int FRIEND_DELETE_ENEMY_SUCCESS = 9014;//已将XX从仇人列表中删除
        public const int FRIEND_ENEMY_ONLINE = 9015;        //你的XX仇人上线了
        public const int FRIEND_ENEMY_OFFLINE = 9016;       //你的XX仇人下线了
        public const int FRIEND_SHIELD_NO_ADD_MYSELF = 9017;//你不能屏蔽自己
        public const int FRIEND_PLAYER_HAS_SHIELD_LIST = 9018;//XX已在你的聊天屏蔽列表中
        public const int FRIEND_ADD_SHIELD_FAIL = 9019;     //屏蔽失败，可能玩家已经离线或者屏蔽人数超过上限
        public const int FRIEND_JOIN_SHIELD_LIST_SUCCESS = 9020;//XX加入了你的聊天屏蔽列表
        public const int FRIEND_DELETE_SHIELD_SUCCESS = 9021;//已将XX从聊天屏蔽列表中删除

        //  宠物
        public const int PET_SLOT_FULL = 9101;          //  宠物笼已满
        /// <summary>
        /// Pet codes 9101 to 9128 run without gaps. Reincarnation is 9106 to 9110 plus 9124,
        /// star-up is 9111 to 9113, skills are 9114 to 9122, and draws, experience items, soul and
        /// riding follow.
        /// </summary>
        public const int PET_ADD_PET = 9102;            //  获得宠物
        public const int PET_FIGHT_LOW_LEVEL = 9103;    //  战力不足
        public const int PET_RESOLVE_CONFIRM = 9104;    //  确定分解宠物？此宠物将会从宠物笼中永久消失！
        public const int PET_LEVEL_SAME_MAINPLAYER = 9105;  //  不能突破宠物等级，使用等级应小于玩家等级
        public const int PET_CAN_REINCARNATE = 9106;    //  该宠物达成某种转生条件开启
        public const int PET_REINCARNATE_MAX_LEVEL = 9107;  //  宠物等级达到上限
        public const int PET_REINCARNATE_LOW_LEVEL = 9108;  //  宠物等级低于试练洞府可挑战的等级
        /// <summary>
        /// 9108 and 9109 share the level condition, and only the 9109 message also reports the
        /// failed reincarnation.
        /// </summary>
        public const int PET_REINCARNATE_LOW_LEVEL2 = 9109; //  宠物等级低于试炼洞府可挑战的等级，转生失败
        public const int PET_REINCARNATE_SUCCESS = 9110;    //  XX突破XX转生到XX等级，获得突破点XX，每次突破获得镇星的化简召唤券
        public const int PET_STAR_MAX = 9111;            //宠物镇星等级达到上限
        public const int PET_STAR_LOW_LEVEL = 9112;     //    转生等级不同无法镇星
        public const int PET_STAR_SUCCESS = 9113;       //    宠物成功进入下一阶！
        public const int PET_SKILL_ONLY_FIGHT = 9114;   //  需要该宠物为出战状态
        public const int PET_SKILL_REQUIRE_PRE = 9115;  //  需要前置技能为X的宠物
        public const int PET_SKILL_ALREADY_LEARN = 9116;    //  该宠物已学习该技能
        /// <summary>
        /// 9117 to 9122 follow a skill through locking, overwrite confirmation, success, level-up,
        /// failure and slot extension.
        /// </summary>
        public const int PET_SKILL_LOCK_MAX = 9117;     //   打开锁定技能格子数量达到上限，无法锁定技能
        public const int PET_SKILL_REPLACE = 9118;      //  学习将覆盖技能X，所有该技能的加成将消失，是否确认覆盖
        public const int PET_SKILL_SUCCESS_NEW = 9119;  //  学习X技能成功
        public const int PET_SKILL_LEVEL_UP = 9120;     //  只需“武艺”等级达到要求，即自动学习，学习更高等级的武艺
        public const int PET_SKILL_FAILED = 9121;       //  不满足武艺的学习试练！
        public const int PET_SKILL_EXTEND = 9122;       //  开启武艺扩展则额外获得一个空格，供学习使用【花费由XX宠物技能配置表取】
        public const int PET_EGG_DRAW_PROMPT = 9123;    //  稀有品质宠物X被X玩家成功随机到
        public const int PET_REINCARNATE_LOW_JOBLEVEL = 9124;   //  奇经等级不足
        public const int PET_EXP_ITEM_NO_FIGHT = 9125;  //  使用的宠物不可处于出战状态！
        public const int PET_SOUL_MAX_LEVEL = 9126;     //  战魂最高等级
        public const int PET_SOUL_LOW_PET_LEVEL = 9127; //  需要对应宠物等级
        public const int PET_RIDE_IMPROVE_CONFIRM = 9128; //宠物提升将自动吃掉多余的背包道具，是否确认进行提升操作？

        //  社交 SOCIAL_
        public const int SOCIAL_COUPLE_INVITE = 9201;   //  您要和XX或缔结成夫妻关系吗？
        /// <summary>
        /// Social codes span 9201 to 9272, without 9227, 9228, 9245 to 9250 and 9254 to 9256. They
        /// cover marriage, sworn brotherhood, wishing transfers, power transfer, red packets and
        /// the couple ring.
        /// </summary>
        public const int SOCIAL_BROTHERHOOD_INVITE = 9202;   //  您要和XX缔结成义结金兰的关系吗？
        public const int SOCIAL_TRANSFER = 9203;   //  是否支付XX元宝成为队长
        public const int SOCIAL_APPLY_CD = 9204;   //  玩家处在CD时间
        public const int SOCIAL_NO_TEAM = 9205;   //  你没有队伍
        public const int SOCIAL_NOT_TEAM_LEADER = 9206;   //  你不是队长
        public const int SOCIAL_COUPLE_2PEOPLE = 9207;   //  请队长缔结组队中只有两人该功能才可用
        public const int SOCIAL_COUPLE_IS_BROTHERHOOD = 9208;   //  您和队友为异性结拜情结
        public const int SOCIAL_LOW_LEVEL = 9209;   //  等级太低
        /// <summary>
        /// Marriage refusals 9205 to 9211 check the team, leadership, size, relation, level and sex
        /// in turn, and 9260 adds the partner-already-married case much later.
        /// </summary>
        public const int SOCIAL_COUPLE_ALREADY = 9210;   //  已经成为夫妻，不可重复求婚
        public const int SOCIAL_INVALID_SEX = 9211;  //  只有同性才可缔结义结金
        public const int SOCIAL_NOT_IN_AOI = 9212;  //  对方已经不在附近
        public const int SOCIAL_NO_RING = 9213;  //  你没有了此结婚戒指，视为你已经取消结婚戒指！
        public const int SOCIAL_QUIT_CONSUME = 9214;  //  解除结婚戒指将消耗你的元宝（8000是测试值）
        public const int SOCIAL_EXPIRE = 9215;  //  请求已经失效！
        public const int SOCIAL_COUPLE_SUCCESS = 9216;  //  恭喜XX和XX成为夫妻！
        public const int SOCIAL_TARGET_REFUSE = 9217;  //  XX拒绝了你的缔结请求
        public const int SOCIAL_TARGET_NORESP = 9218;  //  您的请求XX尚未回应
        public const int SOCIAL_TARGET_EXIT = 9219;  //  。有玩家退出！
        public const int SOCIAL_TARGET_OFFLINE = 9220;  //  玩家离线
        /// <summary>
        /// The wishing transfer has refusals at 9221 to 9224 and confirmations at 9251 and 9252 for
        /// couples and sworn siblings.
        /// </summary>
        public const int SOCIAL_TRANSFER_NO_COUNT = 9221;  //  今日许愿次数已使用完毕
        public const int SOCIAL_TRANSFER_COMBAT = 9222;  //  战斗中无法许愿
        public const int SOCIAL_TRANSFER_DEAD = 9223;  //  死亡状态无法许愿
        public const int SOCIAL_TRANSFER_INVALID_MAP = 9224;    //  该地图无法许愿
        public const int SOCIAL_GAMELEVEL_ONLY_COUPLE = 9225;   //  仅夫妻队伍可挑战
        public const int SOCIAL_GAMELEVEL_ONLY_COUPLE2 = 9226;  //  还有其他玩家未能加入，仅夫妻队伍可挑战
        public const int SOCIAL_INTAKE_LOW_LEVEL = 9229;    //  传功条件：达到该阵营传功下限且阵营等级达到X级*顺序头衔+该阵营传功上限
        /// <summary>
        /// Brotherhood codes 9230 to 9236 mirror the marriage checks: count, conflicting relation,
        /// already bound, proximity, the required wine, then success.
        /// </summary>
        public const int SOCIAL_BROTHERHOOD_INVALID_COUNT = 9230;   //  义结金兰数量达到上限
        public const int SOCIAL_BROTHERHOOD_IS_COUPLE = 9231;   //  你已经和XX结为夫妻
        public const int SOCIAL_BROTHERHOOD_ALREADY = 9232;   //  对方已经和结义兄弟/姐妹缔结
        public const int SOCIAL_BROTHERHOOD_NOT_AOI = 9233;   //  对方已经不在附近
        public const int SOCIAL_NO_WINE = 9234;   //  没有酒
        public const int SOCIAL_BROTHERHOOD_SUCCESS = 9235;   //  XX和XX成功缔结义结金兰的关系
        public const int SOCIAL_NOT_BROTHERHOOD = 9236;   //  你没有结义的兄弟或者姐妹
        public const int SOCIAL_INTAKE_FULL = 9237;       //  传功成员已慢，无法再接受传功
        public const int SOCIAL_INTAKE_SUCCESS = 9238;   //  传功成功
        public const int SOCIAL_NOT_COUPLE = 9239;        //  没有配偶无法传功
        /// <summary>
        /// Red-packet codes are 9240 to 9244, with the count refusal at 9253 and the cost
        /// confirmation at 9258.
        /// </summary>
        public const int RED_PACKET_MIN = 9240;   //  至少发XXXX元宝
        public const int RED_PACKET_EXPIRED = 9241;   //  红包已过期
        public const int RED_PACKET_NO_COUNT = 9242;   //  红包已经被领完
        public const int RED_PACKET_GET_SMONEY = 9243;   //  系统从你的红包里面给你丢了XX元宝
        public const int RED_PACKET_GET_ITEM = 9244;   //  系统从你的红包里面给你丢了XX
        public const int SOCIAL_COUPLE_TRANSFER = 9251;   //  许愿情侣（只有结婚情侣才能双人许愿，可结合右侧结婚之旅）确定许愿？
        public const int SOCIAL_BROTHERHOOD_TRANSFER = 9252;   //  许愿兄弟（必须已义结金兰的兄弟／姐妹）确定许愿？
        public const int SOCIAL_NO_REWARD_COUNT = 9253;   //  没有发红包次数
        public const int SOCIAL_INVITE_SEND = 9257; //  请求已经发出，请等待对方的回应
        public const int RED_PACKET_CONSUME = 9258; // 发红包需要消费，确认发送
        public const int SOCIAL_INTAKE_OFFLINE = 9259;   //  玩家离线
        public const int SOCIAL_HAS_COUPLE2 = 9260;   //  对方已经有配偶，无法结婚
        /// <summary>
        /// From 9272 the list leaves numeric order: 9272, 9261, 9271, 9268 to 9270 and then 9262 to
        /// 9267, with each number from 9261 to 9272 present once.
        /// </summary>
        public const int SOCIAL_SAME_SEX_CONSUME = 9272;//  消耗该符文升星可激活同性可结婚组队
        public const int LOW_LEVEL = 9261;          //  等级不足
        public const int LOW_COUPLE_LEVEL = 9271;   //  情侣结晶等级不足
        /// <summary>
        /// The three caps 9268 to 9270 line up with the three ring upgrades below: refinement
        /// level, star and quality.
        /// </summary>
        public const int MAX_REMAKE_LEVEL = 9268;   //  精炼等级已满
        public const int MAX_STAR_LEVEL = 9269;     //  符文已满星
        public const int MAX_QUALITY = 9270;        //  符文已满品质
        /// <summary>
        /// 9262 to 9267 are success and failure pairs for three ring upgrades in turn (remake,
        /// star, strengthen), and in each pair the even number is the success.
        /// </summary>
        public const int RING_REMAKE_SUCCESS = 9262;    //  情侣结晶符文提升成功
        public const int RING_REMAKE_FAILED = 9263;     //   情侣结晶符文提升失败
        public const int RING_START_SUCCESS = 9264;     //   情侣结晶符文升星成功
        public const int RING_START_FAILED = 9265;      //   情侣结晶符文升星失败
        public const int RING_STRENGTHEN_SUCCESS = 9266;//   情侣结晶符文强化成功
        public const int RING_STRENGTHEN_FAILED = 9267; //   情侣结晶符文强化失败

        // 坐骑SOCIAL
        public const int RIDE_ACTIVATE_SUCESS = 9302;    //  完成XX组队任务，激活XX坐骑！
        /// <summary>
        /// Mount codes start at 9302 and skip 9305 and 9312 to 9314. Strengthening at 9306 to 9308
        /// and star-up at 9309 to 9311 each follow the order cap, success, failure.
        /// </summary>
        public const int RIDE_NOT_ACTIVATE = 9303;     //   需要激活对应坐骑
        public const int RIDE_MAX_IMPROVE = 9304;    //   提升物品不符合条件
        public const int RIDE_MAX_STRENGTHEN = 9306;    //   马印强化已满级
        public const int RIDE_STRENGTHEN_SUCCESS = 9307; //   马印强化成功
        public const int RIDE_STRENGTHEN_FAILED = 9308; //   马印强化失败
        public const int RIDE_MAX_STAR = 9309;              //   坐骑已满星
        public const int RIDE_STAR_SUCCESS = 9310;          //   坐骑升星成功
        public const int RIDE_STAR_FAILED = 9311;           //   坐骑升星失败
        /// <summary>
        /// 9315 to 9318 cover dismounting and the three mount refusals (combat, death, map), and
        /// 9319 is a confirmation before a lower-quality strengthen.
        /// </summary>
        public const int RIDE_NO_RIDE = 9315; 	            //   已下坐骑
        public const int RIDE_FORBID_COMBAT = 9316; 	    //   战斗状态下禁止上坐骑
        public const int RIDE_FORBID_DEAD = 9317; 	        //   死亡状态下禁止上坐骑
        public const int RIDE_FORBID_MAP = 9318; 	        //   当前地图下禁止上坐骑
        public const int RIDE_STAR_LOW_QUALITY = 9319;      //   是否确定将XX强化到X低品质？
        //福利
        public const int WELFARE_ONE_YUAN_NO_COUNT = 9701;      //购买1元礼包的次数已达上限
        /// <summary>
        /// Welfare codes 9701 to 9703 are contiguous and end with a cooldown on paid actions.
        /// </summary>
        public const int WELFARE_INVEST_PLAN_CONSUME = 9702;    //从剩余的XX次中减少XX次伯乐计划的次数消耗XXX仙石
        public const int PAY_CD = 9703;    //付费操作冷却中

        /* 13001--13100用于安全中心的提示消息 */
        public const int LOGIN_PHONE_ERROR = 13001;         // 非法的手机号码
        /// <summary>
        /// Phone-account codes fill 13001 to 13014 without gaps, starting with the number check
        /// just above. Registration, binding, sign-in and password reset each have their own
        /// success and failure values.
        /// </summary>
        public const int LOGIN_HAS_SIGNIN = 13002;          // 手机号码已注册
        public const int LOGIN_AUTH_CODE_ERROE = 13003;     // 验证码错误
        public const int LOGIN_PASSWORD_ERROR = 13004;      // 密码格式错误
        public const int LOGIN_NOT_AGREE_TREATY = 13005;    // 当前没有同意用户协议
        public const int LOGIN_PINLESS_SUCCEE = 13006;      // 绑定手机成功
        public const int LOGIN_SIGNIN_SUCCEE = 13007;       // 玩家注册成功（废弃）
        public const int LOGIN_PHONE_OR_PASSWORD_ERROR = 13008;// 手机号码或者密码错误
        public const int LOGIN_PHONE_NOT_SIGNIN = 13009;    // 该手机号没有注册（没有起作用）
        public const int LOGIN_RESET_PASSWORD_ERROR = 13010;// 与以前的密码一样
        public const int LOGIN_RESET_PASSWORD_SUCCEE = 13011 ;      // 找回手机密码成功
        /// <summary>
        /// 13003, 13012 and 13013 are the three verification-code failures: wrong, never requested
        /// and expired.
        /// </summary>
        public const int LOGIN_AUTH_NOT_SEND = 13012;       // 您需要申请验证码
        public const int LOGIN_AUTH_EXPIRE = 13013;         // 您申请的验证码已过期
        public const int LOGIN_SIGNIN_FAILED = 13014;       // 该手机号已经被绑定


        // 法宝神兵
        public const int GOD_WEAPON_TIP = 13300;    // X的下一阶法宝神兵培养提售价
        /// <summary>
        /// Artifact codes run from 13300 to 13317 without gaps. Star-up ends with max, failure and
        /// success at 13306 to 13308. Spell-seal gates fill 13309 to 13314, with max and failure at
        /// 13315 and 13316, and 13317 concerns switching.
        /// </summary>
        public const int GOD_WEAPON_CANT_ACTIVATE = 13301;   // 不足以开启XX品质
        public const int GOD_WEAPON_CANT_LEVEL_UP = 13302;      // X当前品质培养已满，可以前往下阶继续培养
        public const int GOD_WEAPON_NOACTIVATE = 13303;     //  该神兵还没有激活
        public const int NO_STONE_LEVEL_UP_STAR = 13304;        //  没有星级提升券
        public const int NO_MONEY_LEVEL_UP_STAR = 13305;    //  星级提升到X需请消耗NNN银币的XX品质星级碎片
        public const int STAR_LEVEL_MAX = 13306;            //  已达当前品质最高品阶
        public const int STAR_LEVEL_UP_FAIL = 13307;        //  系统自动消耗银币和食物到达符文升星AAA进度，X再接再厉！
        public const int STAR_LEVEL_UP_SUCCESS = 13308;     //  星级提升成功
        public const int NO_LEVEL_ACTIVATE_SPELL = 13309;   //  需要XXX品质符文达到X星才可激活XXXX法宝封印位置
        /// <summary>
        /// 13310 and 13313 are both energy shortfalls, for activating and for levelling a seal,
        /// kept as separate values like the level gates at 13309 and 13312.
        /// </summary>
        public const int VIM_NO_ENOUGH_ACTIVATE = 13310;    //  真气值不足活力需要XX点
        public const int NO_SPELL_BOOK = 13311;             //  没有法宝封印书
        public const int NO_LEVEL_LEVEL_UP_SPELL = 13312;   //   需要XX品质符文达到X星才可提升XXXX法宝封印的等级
        public const int VIM_NO_ENOUGH_LEVEL_UP = 13313;    //   真气值不足
        public const int NO_MONEY_LEVEL_UP_SPELL = 13314;   //   银币不足，
        public const int SPELL_LEVEL_MAX = 13315;           //   当前法宝封印已经满级
        public const int SPELL_LEVEL_UP_FAIL = 13316;       //   法宝封印升星失败，距成功仅XXXX
        public const int CANT_SWITCH_GOD_WEAPON = 13317;    //   法宝神兵的自动切换没有开启

        //音乐答题
        public const int EXAM_NOT_IN_TIME = 13401;      //  当前不在音乐答题时间段
        /// <summary>
        /// Quiz codes 13401 to 13406 are contiguous and close the class. The entry refusals for
        /// time, death, combat and level sit at 13401 to 13403 and 13405, with the answer-closed
        /// notice at 13404 between them.
        /// </summary>
        public const int EXAM_DEAD = 13402;        //  只有在活动开始时处于存活状态的玩家才能进入音乐答题
        public const int EXAM_COMBAT = 13403;       //  战斗状态下无法进入音乐答题
        public const int EXAM_ANSWER_END = 13404;     //  当前题目已经结束请等待下一道题目开始
        public const int EXAM_LOW_LEVEL = 13405;      //  活动开始时等级低于3级无法进入音乐答题
        public const int EXAM_QUIT = 13406;      //  玩家中途退出了音乐答题
    }
}
