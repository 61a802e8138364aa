namespace Game.GameLogic
{
    /// <summary>
    /// A cause bit of ItemTemplate.CantUseItem beside Data.ItemDefine's: the item is not shown
    /// as a quest reward.
    /// </summary>
    public enum EItemRestrictCantUse
    {
        ITEM_SHOW_QUEST = 16,
    }
}
