namespace Game.GameLogic
{
    /// <summary>
    /// Pet soul kinds in soul slot order; the resolve table keys their returns by these values.
    /// </summary>
    public enum EPetSkillType
    {
        PST_Base = (int)PetResolveRepairEnum.PRRE_Upgrade + 1,
        PST_Talent,
        PST_Special,
        PST_Help,
        PST_HideWeapon,
    }
}
