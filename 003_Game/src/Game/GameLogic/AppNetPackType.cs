using TELNERIO.Common.ItemDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Item classes the skill book lists are collected from.
    /// </summary>
    public enum AppNetPackType
    {
        RBT_SKILL_BOOK = ItemClass.BOOK,
    }
}
