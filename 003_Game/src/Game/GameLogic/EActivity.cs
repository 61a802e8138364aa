namespace Game.GameLogic
{
    /// <summary>
    /// Activity list entries that follow a world activity, keyed by that world activity's type.
    /// </summary>
    public enum EActivity
    {
        Grasslands = EWorldActivity.Grasslands,
        GuildInvade = EWorldActivity.GuildInvade,
    }
}
