namespace Game.GameLogic
{
    /// <summary>
    /// Shop currencies (ShopDef.ConsumeType) under the names ShopLogic uses for them; ShopLogic
    /// names this class ConsumeType.
    /// </summary>
    public static class ShopConsumeType
    {
        public const int CONSUME_TYPE_MONEY = ShopDef.ConsumeType.MONEY;
        public const int CONSUME_TYPE_SMONEY = ShopDef.ConsumeType.SMONEY;
        public const int CONSUME_TYPE_ITEM = ShopDef.ConsumeType.ITEM;
        public const int CONSUME_TYPE_GUILD_CONTRIBUTION = ShopDef.ConsumeType.GROUPCONTRIBUTION;
        public const int CONSUME_TYPE_FACTION_CREDIT = ShopDef.ConsumeType.FACTION_CREDIT_VALUE;
        public const int CONSUME_TYPE_LADDER_CREDIT = ShopDef.ConsumeType.LADDER_CREDIT;
        public const int CONSUME_TYPE_BINDING_SMONEY = ShopDef.ConsumeType.BIND_SMONEY;
        public const int CONSUME_TYPE_JOB_CREDIT = ShopDef.ConsumeType.JOB_CONTRIBUTION;
    }
}
