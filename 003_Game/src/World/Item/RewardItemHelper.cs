/*
 * Turns reward codes from quests, loot drops, store gifts and achievements into the item ID that
 * shows that reward, by mapping each code to an index into GlobalValueData.REWARD_ITEMID. Each
 * GetRewardTypeBy method returns such an index or REWARD_UNKNOWN. The matching ItemID method turns
 * that into the table entry, or 0 when the code is unknown.
 */
using Data;

namespace World.Item
{
    public class RewardItemHelper
    {
        // 索引对应GlobalValueData.REWARD_ITEMID[19]
        #region
        public const int REWARD_MONEY = 0;
        public const int REWARD_SMONEY = 1;
        public const int REWARD_EXP = 2;
        public const int REWARD_SPELL_EXP = 3;
        public const int REWARD_GUILD_CONTRIBUTION = 4;
        public const int REWARD_GUILD_CREDIT = 5;
        public const int REWARD_FACTION_VALUE = 6;
        public const int REWARD_FACTION_CREDIT = 7;
        public const int REWARD_BIND_SMONEY = 8;
        public const int REWARD_GUILD_FUND = 9;
        public const int REWARD_GUILD_WOOD = 10;
        public const int REWARD_GUILD_STONE = 11;
        public const int REWARD_GUILD_JADE = 12;
        public const int REWARD_JOB_FAME = 13;
        public const int REWARD_JOB_CREDIT = 14;

        public const int REWARD_TITLE = 15;
        public const int REWARD_COUPLE_EXP = 16;
        public const int REWARD_BROTHERHOOD_EXP = 17;
        /// <summary>
        /// One past the highest index used, REWARD_BROTHERHOOD_EXP at 17.
        /// </summary>
        public const int REWARD_COUNT = 18;

        /// <summary>
        /// Sentinel outside the index range; the ItemID methods here check for it before indexing
        /// the table.
        /// </summary>
        public const int REWARD_UNKNOWN = 99;
        #endregion

        /// <summary>
        /// Unknown prize types give item ID 0; logError only controls whether the unknown type is
        /// logged.
        /// </summary>
        public static uint GetQuestPrizeItemID(int prizeType, bool logError = true)
        {
            int reward = GetRewardTypeByQuestPrizeType(prizeType, logError);
            if (REWARD_UNKNOWN == reward)
            {
                return 0;
            }
            return GlobalValueData.REWARD_ITEMID[reward];
        }

        /// <summary>
        /// Probes without logging, so any prize type can be tested; true for every type the switch
        /// below maps.
        /// </summary>
        public static bool HasItemByQuestPrize(int prizeType)
        {
            return !(REWARD_UNKNOWN == GetRewardTypeByQuestPrizeType(prizeType, false));
        }

        /// <summary>
        /// Maps by table index rather than by matching names. For example, REWARD_TYPE_FAME goes to
        /// REWARD_JOB_CREDIT (14) and REWARD_TYPE_CREDIT goes to REWARD_JOB_FAME (13). Changes must
        /// keep each code pointing at the intended row of REWARD_ITEMID.
        /// </summary>
        public static int GetRewardTypeByQuestPrizeType(int prizeType, bool logError = true)
        {
            int reward = REWARD_UNKNOWN;
            switch (prizeType)
            {
                case Defines.REWARD_TYPE_REPUTE:// 声望
                    reward = REWARD_FACTION_VALUE;
                    break;
                case Defines.REWARD_TYPE_COIN:// 金币-bind
                    reward = REWARD_MONEY;
                    break;
                case Defines.REWARD_TYPE_SPELLEXP:// 佛法
                    reward = REWARD_SPELL_EXP;
                    break;
                case Defines.REWARD_TYPE_HONOR:// 英雄
                    reward = REWARD_FACTION_CREDIT;
                    break;
                case Defines.REWARD_TYPE_SCOIN:// 金币
                    reward = REWARD_BIND_SMONEY;
                    break;
                case Defines.REWARD_TYPE_SROLE_EXP:// 经验
                    reward = REWARD_EXP;
                    break;
                case Defines.REWARD_TYPE_TITLE:
                    reward = REWARD_TITLE;
                    break;
                case Defines.REWARD_TYPE_WOOD:
                    reward = REWARD_GUILD_WOOD;
                    break;
                case Defines.REWARD_TYPE_STONE:
                    reward = REWARD_GUILD_STONE;
                    break;
                case Defines.REWARD_TYPE_JADE:
                    reward = REWARD_GUILD_JADE;
                    break;
                case Defines.REWARD_TYPE_ADDCONTRIBUTION:// 玩法-帮贡
                    reward = REWARD_GUILD_CONTRIBUTION;
                    break;
                case Defines.REWARD_TYPE_GUILD_FUND:
                    reward = REWARD_GUILD_FUND;
                    break;
                case Defines.REWARD_TYPE_FAME:
                    reward = REWARD_JOB_CREDIT;
                    break;
                case Defines.REWARD_TYPE_CREDIT:
                    reward = REWARD_JOB_FAME;
                    break;
				case Defines.REWARD_TYPE_COUPLE_EXP:
					reward = REWARD_COUPLE_EXP;
					break;
                case Defines.REWARD_TYPE_BROTHERHOOD_EXP:
                    reward = REWARD_BROTHERHOOD_EXP;
                    break;
                default:
                    if (logError)
                    {
                        Module.Log.Error("RewardItemHelper.GetRewardTypeByQuestPrizeType unknown type:" + prizeType);
                    }
                    break;
            }
            return reward;
        }

        /// <summary>
        /// Indexes the table with literal numbers, which equal REWARD_MONEY, REWARD_SMONEY,
        /// REWARD_EXP, REWARD_SPELL_EXP and REWARD_TITLE (0, 1, 2, 3, 15). An unknown award type is
        /// always logged and returns 0 without touching the table.
        /// </summary>
        public static uint GetAchievementItemID(ushort award_type)
        {
            uint item_id = 0;
            switch (award_type)
            {
                case TalkValueDefine.REWARD_TYPE_COIN:
                    item_id = 0;
                    break;

                case TalkValueDefine.REWARD_TYPE_SCOIN:
                    item_id = 1;
                    break;

                case TalkValueDefine.REWARD_TYPE_EXPEREINCE:
                    item_id = 2;
                    break;

                case TalkValueDefine.REWARD_TYPE_SPELLEXP:
                    item_id = 3;
                    break;

                case TalkValueDefine.REWARD_TYPE_ITEM:
                    item_id = 15;
                    break;

                default:
                    Module.Log.Error("RewardItemHelper.GetAchievementItemID unknown type:" + award_type);
                    return 0;
            }
            return  GlobalValueData.REWARD_ITEMID[item_id];
        }

        public static uint GetLootItemID(int lootType)
        {
            int reward = GetRewardTypeByLootType(lootType);
            if (REWARD_UNKNOWN == reward)
            {
                return 0;
            }
            return  GlobalValueData.REWARD_ITEMID[reward];
        }

        /// <summary>
        /// Only six loot codes are mapped. Any other code is always logged, with no flag to silence
        /// it, and yields REWARD_UNKNOWN.
        /// </summary>
        public static int GetRewardTypeByLootType(int lootType)
        {
            int reward = REWARD_UNKNOWN;
            switch (lootType)
            {
                case Defines.LOOT_ITEM_TYPE_MONEY:// 金钱-bind
                    reward = REWARD_MONEY;
                    break;

                case Defines.LOOT_ITEM_TYPE_SCOIN:// 金钱
                    reward = REWARD_SMONEY;
                    break;

                case Defines.LOOT_ITEM_TYPE_EXPERIENCE:// 经验
                    reward = REWARD_EXP;
                    break;

                case Defines.LOOT_ITEM_TYPE_SPELL_EXPERIENCE: // 佛法
                    reward = REWARD_SPELL_EXP;
                    break;

                case Defines.LOOT_ITEM_TYPE_FAME:
                    reward = REWARD_GUILD_CONTRIBUTION;
                    break;
                    
                case Defines.LOOT_ITEM_TYPE_CREDIT:
                    reward = REWARD_GUILD_CREDIT;
                    break;

                default:
                    Module.Log.Error("TreasureHuntLogic.GetTrewardRewardByLootType unknown lootType:" + lootType);
                    break;
            }
            return reward;
        }

        /// <summary>
        /// Returns 0 for gift types that GetRewardTypeByGiftType cannot map.
        /// </summary>
        public static uint GetGiftItemID(int giftType)
        {
            int reward = GetRewardTypeByGiftType(giftType);
            if (REWARD_UNKNOWN == reward)
            {
                return 0;
            }
            return GlobalValueData.REWARD_ITEMID[reward];
        }

        /// <summary>
        /// Store types map through StoreDefine constants plus the raw codes 5 and 1. C# rejects
        /// duplicate case labels, so none of those StoreDefine constants can equal 1 or 5. Unknown
        /// types are logged and yield REWARD_UNKNOWN.
        /// </summary>
        public static int GetRewardTypeByGiftType(int giftType)
        {
            int reward = REWARD_UNKNOWN;
            switch (giftType)
            {
                case StoreDefine.STORE_TYPE_MONEY:// 金钱-bind
                    reward = REWARD_MONEY;
                    break;

                case StoreDefine.STORE_TYPE_SCOIN:// 金币
                    reward = REWARD_BIND_SMONEY;
                    break;

                case StoreDefine.STORE_TYPE_ROLE_EXP:// 经验
                    reward = REWARD_EXP;
                    break;

                case 5:
                    reward = REWARD_SPELL_EXP;
                    break;

                case 1:
                    reward = REWARD_SMONEY;
                    break;

                case StoreDefine.STORE_TYPE_MEASURE:// 器识
                    reward = REWARD_FACTION_CREDIT;
                    break;

                case StoreDefine.STORE_TYPE_TITLE:
                    reward = REWARD_TITLE;
                    break;

                default:
                    Module.Log.Error("ItemDetailLogic.GetGiftRewardByGiftType can not find type:" + giftType);
                    break;
            }

            return reward;
        }
    }
}
