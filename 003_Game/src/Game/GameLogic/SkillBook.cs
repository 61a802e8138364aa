using TELNERIO.Common.ItemDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Book sub-classes of the spell (心法) and skill books.
    /// </summary>
    public enum SkillBook
    {
        SpellBookSkillBook = ItemSubClass.SPELLBOOK,
        SkillBoosSkillBook = ItemSubClass.SKILLBOOK,
    }
}
