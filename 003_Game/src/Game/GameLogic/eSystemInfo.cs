namespace Game.GameLogic
{
    /// <summary>
    /// Messages of the skill tree raise checks, by their SystemInfoID codes.
    /// </summary>
    public enum eSystemInfo
    {
        eSysInfo_AutoIdentifyNeedVIP = SystemInfoID.VIP_AUTO_LEARN_SKILL,
        eSysInfo_BindGold = SystemInfoID.NOT_ENOUGH_BIND_SMONEY,
        eSysInfo_HighMoney = SystemInfoID.NOT_ENOUGH_MONEY,
        eSysInfo_Gold = SystemInfoID.NOT_ENOUGH_SMONEY,
        eSysInfo_ExpNotEnough = SystemInfoID.SKILL_UPLEVEL_NO_ENOUGH,
        chengJiuRemakeItemNotEnough = SystemInfoID.NO_MATERIAL,
        eSysInfo_LevelNoEnough = SystemInfoID.SKILL_NO_ENOUGH_LEVEL,
        eSysInfo_PublicExpNotEnough = SystemInfoID.SPELL_NO_ENOUGH_PAPER,
    }
}
