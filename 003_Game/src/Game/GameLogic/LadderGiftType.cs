using TELNERIO.Common.ItemGiftDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Gift entry kinds the ladder reward reads, as the protocol numbers them.
    /// </summary>
    public enum gift_type
    {
        gt_exp = GiftType.EXP,
        gt_ladder_score = GiftType.LADDER_CREDIT,
    }
}
