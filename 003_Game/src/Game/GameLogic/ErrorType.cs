namespace Game.GameLogic
{
    /// <summary>
    /// Cause bit for a remake already at its highest level, beside CraftProductHelper's CANT_ bits.
    /// </summary>
    public enum ErrorType : uint
    {
        ERROR_HIGHEST_LEVEL = 0x0080,
    }
}
