namespace Game.GameLogic
{
    /// <summary>
    /// Welfare button states (WelfareBaseCore.STATUS_NONE and STATUS_RECOMMAND).
    /// </summary>
    public enum BUTTON_STATUS : ushort
    {
        CHARGE = 0,
        GAIN = 3,
    }
}
