namespace Game.GameLogic
{
    /// <summary>
    /// Level types of the pet resolve table for the star and upgrade returns; the soul returns use
    /// the EPetSkillType values that follow them.
    /// </summary>
    public enum PetResolveRepairEnum
    {
        PRRE_Star = 1,
        PRRE_Upgrade = 2,
    }
}
