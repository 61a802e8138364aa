namespace Game.GameLogic
{
    /// <summary>
    /// Bits of the skill raise check masks: the consume bits of CraftProductHelper and the bits of
    /// MartialArtRemakeHelper.
    /// </summary>
    public enum eFailFlag : uint
    {
        itemNotEnough = CraftProductHelper.CANT_NO_ITEM,
        moneyNotEnough = CraftProductHelper.CANT_NO_MONEY,
        goldNotEnough = CraftProductHelper.CANT_NO_SMONEY,
        levelNotEnough = CraftProductHelper.CANT_LOW_LEVEL,
        noData = 32u, // 模板不存在
        curSpellExpNotEnough = World.MartialArtRemakeHelper.CAN_NOT_REMAKE_SPELL_EXP,
        noSpell = World.MartialArtRemakeHelper.CAN_NOT_REMAKE_NO_SPELL,
        // no check sets these two yet
        bindMoneyNotEnough = 0x4000,
        jiangHuExpNotEnough = 0x8000,
    }
}
