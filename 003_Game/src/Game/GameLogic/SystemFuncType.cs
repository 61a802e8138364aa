namespace Game.GameLogic
{
    /// <summary>
    /// Codes of system functions: the message of a button with no function of its own, and the
    /// analytics action before the first pet egg draw (draw type 1 is PET_EGG_1).
    /// </summary>
    public enum SystemFuncType
    {
        PI_DEFAULT_FUNC = SystemInfoID.NO_OPEN,
        PetDraw = Game.External.SMoneyActionID.PET_EGG_1 - 1,
    }
}
