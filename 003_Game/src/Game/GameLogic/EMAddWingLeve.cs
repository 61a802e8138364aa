using TELNERIO.Common.WingDef;

namespace Game.GameLogic
{
    /// <summary>
    /// result_code of ReplyAddWingLevel (WingResultType).
    /// </summary>
    public enum EMAddWingLeve
    {
        ADDLEVEL_TYPE_NO_FILL = WingResultType.FAIL_LIMIT_ITEM, // 升级道具不足
    }
}
