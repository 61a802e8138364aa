namespace Game.GameLogic
{
    /// <summary>
    /// Activity template tags (ActivityTemplate.TagID) of the boss groups the boss dialog lists;
    /// apart from the activity dialog's tab tags.
    /// </summary>
    public enum ACTIVITY_BUFF_TAG
    {
        NOBLE_BOSS = 11,
        WORLD_BOSS = 12,
    }
}
