/*
 * Re-exports reward type codes from four protocol definitions under client names. Defines joins
 * quest prize types and loot types, TalkValueDefine covers achievement rewards, and StoreDefine
 * covers gift types. A shared name does not mean a shared source: REWARD_TYPE_COIN in Defines
 * comes from QuestPrizeType, while in TalkValueDefine it comes from AchievementRewardType. All are
 * const, so using code is updated only when it is rebuilt.
 */
using TELNERIO.Common.AchievementDef;
using TELNERIO.Common.ItemGiftDef;
using TELNERIO.Common.LootDef;
using TELNERIO.Common.QuestDef;

namespace World.Item
{
    /// <summary>
    /// Quest prize types (QuestPrizeType) and loot item types (LootType) under the names
    /// RewardItemHelper maps to reward icons.
    /// </summary>
    public static class Defines
    {
        public const int REWARD_TYPE_SPELLEXP = QuestPrizeType.PUBLIC_SPELL_EXP;
        public const int REWARD_TYPE_FAME = QuestPrizeType.FAME;
        /// <summary>
        /// SROLE_EXP is the quest EXP prize, and REPUTE below comes from JUSTICE.
        /// </summary>
        public const int REWARD_TYPE_SROLE_EXP = QuestPrizeType.EXP;
        public const int REWARD_TYPE_COIN = QuestPrizeType.MONEY;
        public const int REWARD_TYPE_REPUTE = QuestPrizeType.JUSTICE;
        public const int REWARD_TYPE_ADDCONTRIBUTION = QuestPrizeType.CONTRIBUTION;
        public const int REWARD_TYPE_CREDIT = QuestPrizeType.CREDIT;
        public const int REWARD_TYPE_GUILD_FUND = QuestPrizeType.GUILD_FUND;
        /// <summary>
        /// HONOR comes from FACTION_CREDIT, while CREDIT above has its own CREDIT source.
        /// </summary>
        public const int REWARD_TYPE_HONOR = QuestPrizeType.FACTION_CREDIT;
        /// <summary>
        /// The wood, stone and jade names map to the guild resources GUILD_WOOD, GUILD_MINE and
        /// GUILD_JADE.
        /// </summary>
        public const int REWARD_TYPE_WOOD = QuestPrizeType.GUILD_WOOD;
        public const int REWARD_TYPE_STONE = QuestPrizeType.GUILD_MINE;
        public const int REWARD_TYPE_JADE = QuestPrizeType.GUILD_JADE;
        public const int REWARD_TYPE_TITLE = QuestPrizeType.TITLE;
        /// <summary>
        /// SCOIN here is the bound currency BIND_SMONEY, whereas LOOT_ITEM_TYPE_SCOIN below comes
        /// from LOOT_TYPE_SMONEY.
        /// </summary>
        public const int REWARD_TYPE_SCOIN = QuestPrizeType.BIND_SMONEY;
        public const int REWARD_TYPE_COUPLE_EXP = QuestPrizeType.COUPLE_EXP;
        public const int REWARD_TYPE_BROTHERHOOD_EXP = QuestPrizeType.BROTHER_EXP;

        public const int LOOT_ITEM_TYPE_MONEY = LootType.LOOT_TYPE_MONEY;
        public const int LOOT_ITEM_TYPE_SCOIN = LootType.LOOT_TYPE_SMONEY;
        public const int LOOT_ITEM_TYPE_EXPERIENCE = LootType.LOOT_TYPE_EXP;
        public const int LOOT_ITEM_TYPE_SPELL_EXPERIENCE = LootType.LOOT_TYPE_PUBLIC_SPELL_EXP;
        public const int LOOT_ITEM_TYPE_FAME = LootType.LOOT_TYPE_FAME;
        /// <summary>
        /// The loot CREDIT comes from LOOT_TYPE_MG_CREDIT.
        /// </summary>
        public const int LOOT_ITEM_TYPE_CREDIT = LootType.LOOT_TYPE_MG_CREDIT;
    }

    /// <summary>
    /// Achievement reward types (AchievementRewardType).
    /// </summary>
    public static class TalkValueDefine
    {
        public const int REWARD_TYPE_COIN = AchievementRewardType.MONEY;
        public const int REWARD_TYPE_SCOIN = AchievementRewardType.BIND_SMONEY;
        public const int REWARD_TYPE_SPELLEXP = AchievementRewardType.PUBLIC_SPELL_EXP;
        public const int REWARD_TYPE_EXPEREINCE = AchievementRewardType.EXP;
        /// <summary>
        /// REWARD_TYPE_ITEM carries AchievementRewardType.TITLE's value.
        /// </summary>
        public const int REWARD_TYPE_ITEM = AchievementRewardType.TITLE;
    }

    /// <summary>
    /// Gift types (GiftType).
    /// </summary>
    public static class StoreDefine
    {
        public const int STORE_TYPE_MONEY = GiftType.MONEY;
        public const int STORE_TYPE_SCOIN = GiftType.BIND_SMONEY;
        public const int STORE_TYPE_ROLE_EXP = GiftType.EXP;
        /// <summary>
        /// MEASURE comes from GiftType.FACTION_CREDIT, the gift-side match of
        /// Defines.REWARD_TYPE_HONOR.
        /// </summary>
        public const int STORE_TYPE_MEASURE = GiftType.FACTION_CREDIT;
        public const int STORE_TYPE_TITLE = GiftType.TITLE;
    }
}
