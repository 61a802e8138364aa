/*
 * Wraps GameAnalytics behind AnalyticsInterface, and init must run before any other method because
 * ga is only set there. Session, error and logEvent calls go straight to ga on any platform. The
 * gameplay event methods build string dictionaries with fixed keys and pass them through
 * callFuncWithParam, which drops the call when not on mobile. The remaining classes group integer
 * IDs for money actions, level types, failure reasons, tutorial kinds, activity levels, consume
 * types and event kinds.
 */
using System;
using System.Collections.Generic;

using game;
using Game.GameLogic;
using World.AoI;

namespace Game.External
{
    class AnalyticsCommon : AnalyticsInterface
    {
        private GameAnalytics ga;

        public AnalyticsCommon() { }

        // implement AnalyticsInterface

        public void init()
        {
            ga = GameAnalytics.getInstance();
        }

        public void startSession()
        {
            ga.startSession();
        }

        public void stopSession()
        {
            ga.stopSession();
        }

        public void setSessionContinueMillis(int millis)
        {
            // Widens the int milliseconds to long for the underlying call.
            ga.setSessionContinueMillis((long)millis);
        }

        public void setCaptureUncaughtException(bool enable)
        {
            ga.setCaptureUncaughtException(enable);
        }

        public void logError(string message, string errorLog)
        {
            ga.logError(message, errorLog);
        }

        public void logEvent(string eventID, Dictionary<string, string> eventInfo = null)
        {
            ga.logEvent(eventID, eventInfo);
        }

        /// <summary>
        /// Wraps a single string under the key Data, so callers without a dictionary can still log
        /// one value.
        /// </summary>
        public void logEvent(string eventID, string eventData)
        {
            Dictionary<string, string> eventInfo = new Dictionary<string, string>();
            eventInfo["Data"] = eventData;
            ga.logEvent(eventID, eventInfo);
        }

        /// <summary>
        /// Sends a setAccount call with a combined id, e.g. user u1 on channel 7 gives Account_Id
        /// and Account_Name both u1@7.
        /// </summary>
        public void onLogin(string userName, string channelId, string serverId)
        {
            const int AccountOperate_Login = 0;

            var accountInfo = new Dictionary<string, string>();
            accountInfo["Account_Id"] = userName + "@" + channelId;
            accountInfo["Server_Id"] = serverId;
            // Account type is always 0 and the operation is always 0, which stands for login.
            accountInfo["Account_Type"] = Convert.ToString(0);
            accountInfo["Account_Name"] = userName + "@" + channelId;
            accountInfo["Account_Operate"] = Convert.ToString(AccountOperate_Login);

            callFuncWithParam("setAccount", accountInfo);
        }

        public void onPurchase(string itemId, string itemType, int itemCount, int cost, string costType)
        {
            var itemInfo = new Dictionary<string, string>();
            itemInfo["Item_Id"] = itemId;
            itemInfo["Item_Type"] = itemType;
            itemInfo["Item_Count"] = itemCount.ToString();
            // The cost is reported as Virtual_Currency, with costType as Currency_Type.
            itemInfo["Virtual_Currency"] = cost.ToString();
            itemInfo["Currency_Type"] = costType;

            callFuncWithParam("onPurchase", itemInfo);
        }

        public void onUse(string itemId, string itemType, int useCount, string useReason)
        {
            var useInfo = new Dictionary<string, string>();
            useInfo["Item_Id"] = itemId;
            useInfo["Item_Type"] = itemType;
            useInfo["Item_Count"] = useCount.ToString();
            useInfo["Use_Reason"] = useReason;

            callFuncWithParam("onUse", useInfo);
        }

        public void onReward(string itemId, string itemType, int itemCount, string rewardReason)
        {
            var rewardInfo = new Dictionary<string, string>();
            rewardInfo["Item_Id"] = itemId;
            rewardInfo["Item_Type"] = itemType;
            rewardInfo["Item_Count"] = itemCount.ToString();
            // Reward reasons use the same Use_Reason key as onUse.
            rewardInfo["Use_Reason"] = rewardReason;

            callFuncWithParam("onReward", rewardInfo);
        }

        public void startLevel(string levelId)
        {
            var levelInfo = new Dictionary<string, string>();
            levelInfo["Level_Id"] = levelId;
            // Seq_Num is always 1 for every level start.
            levelInfo["Seq_Num"] = "1";

            callFuncWithParam("startLevel", levelInfo);
        }

        /// <summary>
        /// finishLevel passes the caller's JSON string through unchanged as a single parameter.
        /// </summary>
        public void finishLevel(string jsonData)
        {
            callFuncWithParam("finishLevel", jsonData);
        }

        public void failLevel(string levelId, string failReason)
        {
            var levelInfo = new Dictionary<string, string>();
            levelInfo["Level_Id"] = levelId;
            levelInfo["Fail_Reason"] = failReason;

            callFuncWithParam("failLevel", levelInfo);
        }

        public void startTask(string taskId, string taskType)
        {
            var taskInfo = new Dictionary<string, string>();
            taskInfo["Task_Id"] = taskId;
            taskInfo["Task_Type"] = taskType;

            callFuncWithParam("startTask", taskInfo);
        }

        /// <summary>
        /// finishTask passes its one string through unchanged instead of building a dictionary.
        /// </summary>
        public void finishTask(string levelId)
        {
            callFuncWithParam("finishTask", levelId);
        }

        public void failTask(string taskId, string failReason)
        {
            var taskInfo = new Dictionary<string, string>();
            taskInfo["Task_Id"] = taskId;
            taskInfo["Fail_Reason"] = failReason;

            callFuncWithParam("failTask", taskInfo);
        }

        // Private Interface

        private void callFuncWithParam(string funcName, string param)
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            ga.callFuncWithParam(funcName, new GameParam(param));
        }

        private void callFuncWithParam(string funcName, Dictionary<string, string> mapParam)
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            ga.callFuncWithParam(funcName, new GameParam(mapParam));
        }
    }

    /// <summary>
    /// Fifty money-action IDs, numbered one by one from 65001 to 65050.
    /// </summary>
    public class SMoneyActionID
    {
        public const int ORIGINAL_RELIVE = 65001;
        public const int EXCHANGE1 = 65002;
        public const int EXCHANGE2 = 65003;
        public const int BUY_SPELL_PUBLIC_EXP = 65004;
        public const int QUEST_REFRESH_JOB_DAILY = 65005;
        public const int QUEST_SUBMIT_JOB_DAILY = 65006;
        public const int QUEST_REFRESH_FACTION = 65007;
        public const int QUEST_SUBMIT_FACTION = 65008;
        public const int GUILD_PRAY2 = 65009;
        public const int GUILD_PRAY3 = 65010;
        public const int GUILD_SCALE_UP = 65011;
        public const int TREASUREHUNT_START = 65012;
        public const int TREASUREHUNT_REFRESH = 65013;
        public const int TREASUREHUNT_SPECIAL_START = 65014;
        public const int TREASUREHUNT_SPECIAL_REFRESH = 65015;
        public const int GAMELEVEL_VIP3 = 65016;
        public const int GAMELEVEL_VIP6 = 65017;
        public const int BAG_EXTEND = 65018;
        public const int SECRETLAND_MULTY = 65019;
        public const int SECRETLAND_BUY = 65020;
        public const int SECRETLAND_CLEARCD = 65021;
        public const int CHALLENGE_MULTY = 65022;
        public const int CHALLENGE_BUY = 65023;
        public const int CHALLENGE_CLEARCD = 65024;
        public const int LADDER_BUY = 65025;
        public const int PET_EGG_1 = 65026;
        public const int PET_EGG_2 = 65027;
        public const int PET_EGG_3 = 65028;
        public const int PET_SKILL_EXTEND = 65029;
        public const int PET_SKILL_LOCK = 65030;
        public const int FATEHUNT_CALL_NPC = 65031;
        public const int FATEHUNT_EXTEND = 65032;
        public const int RESIGNIN = 65033;
        public const int AUCTION_BID = 65034;
        public const int BATTLEFIELD_FACTION_REWARD2 = 65035;
        public const int BATTLEFIELD_FACTION_REWARD3 = 65036;
        public const int PK_REWARD2 = 65037;
        public const int PK_REWARD3 = 65038;
        public const int WULING_REWARD2 = 65039;
        public const int WULING_REWARD3 = 65040;
        public const int MOJIA_REWARD2 = 65041;
        public const int MOJIA_REWARD3 = 65042;
        public const int EXIT_FACTION = 65043;
        public const int RANDOMSHOP_REFRESH = 65044;
        public const int ADD_RESEARCH_SKILL = 65045;
        public const int BUY_MATERIAL_GAMELEVEL_1 = 65046;
        public const int BUY_MATERIAL_GAMELEVEL_2 = 65047;
        public const int BUY_MATERIAL_GAMELEVEL_3 = 65048;
        public const int BUY_MATERIAL_GAMELEVEL_4 = 65049;
        public const int BUY_MATERIAL_GAMELEVEL_5 = 65050;
    }

    /// <summary>
    /// Level type codes; the values 4, 7 and 8 are not defined.
    /// </summary>
    public class LevelType
    {
        public const ushort STORY = 0;
        public const ushort TEAM = 1;
        public const ushort ANCIENT = 2;
        public const ushort VIP = 3;
        public const ushort MATERIAL = 5;
        public const ushort DAILY = 6;
        public const ushort ACTIVITY = 9;
        public const ushort LADDER = 10;
    }

    /// <summary>
    /// Reasons a level attempt ended, starting with 0 for unknown.
    /// </summary>
    public class LevelFail
    {
        public const int UNKNOWN = 0;
        public const int TIMEOUT = 1;
        public const int QUIT = 2;
        public const int BATTLE_FAIL = 3;

        public LevelFail() { }
    }

    /// <summary>
    /// Tutorial kind codes, with 0 as invalid and the real kinds from 1001 to 1004.
    /// </summary>
    public class AnalyticsTutorialType
    {
        public const int INVAILD = 0;
        public const int TRIGGER = 1001;
        public const int TIPS = 1002;
        public const int CUTSCENE = 1003;
        public const int SCENARIO = 1004;
    }

    /// <summary>
    /// Activity level IDs with gaps in the numbering and 0 as invalid.
    /// </summary>
    public class ActivityLevelID
    {
        public const int INVAILD = 0;
        public const int SECRET_LAND = 1;
        public const int CHALLENGE = 2;
        public const int EVIL = 4;
        public const int BLOOD = 5;
        public const int PK_KING = 9;
        public const int FACTION_BATTLEFIELD = 10;
        public const int PICKUP_MONEY = 11;
        public const int GOLD_BOSS = 12;
        public const int FEAST = 14;
    }

    /// <summary>
    /// Kinds of resource a consume event can spend, from 0 (invalid) to 15.
    /// </summary>
    public class AnalyticsConsumeType
    {
        ///无效
        public const int INVALID = 0;
        ///铜钱
        public const int MONEY = 1;
        ///SMoney
        public const int SMONEY = 2;
        ///绑定SMoney
        public const int BIND_SMONEY = 3;
        ///道具
        public const int ITEM = 4;
        ///帮会贡献度
        public const int GROUPCONTRIBUTION = 5;
        ///活跃度
        public const int ACTIVE_DEGREE = 6;
        ///竞技点
        public const int ARENA_POINT = 7;
        ///战场积分
        public const int SONG_JIN_SCORE = 8;
        ///阵营贡献度
        public const int FACTION_CREDIT_VALUE = 9;
        ///天梯积分
        public const int LADDER_CREDIT = 10;
        ///声望
        public const int FAME = 11;
        ///公共经验
        public const int PUBLIC_SPELL = 12;
        ///妖魔值
        public const int EF = 13;
        ///魔国基金
        public const int MG_FUND = 14;
        ///内部令牌制
        public const int ITEM_TOKEN = 15;
    }

    /// <summary>
    /// Event kind codes from 0 (invalid) to 6.
    /// </summary>
    public class AnalyticsEventID
    {
        public const int INVALID = 0;
        public const int KILL_BOSS = 1;    //击杀BOSS
        public const int KILL_PLAYER = 2;   //击杀玩家
        public const int KILLED_BY_PLAYER = 3;	//被玩家击杀
        public const int AUTOBUY_MALL = 4;	//自动购买元宝
        public const int AUTOBUY_MONEY = 5;//自动购买铜钱
        public const int AUTOBUY_SPELLEXP = 6;//自动购买公共经验
    }
}
