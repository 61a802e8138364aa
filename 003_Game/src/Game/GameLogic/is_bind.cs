namespace Game.GameLogic
{
    /// <summary>
    /// The account server's "bind" flag on a login reply, as AccountSaveHelper keeps it.
    /// </summary>
    public enum is_bind
    {
        UNBIND = 0,
        BIND = 1,
    }
}
