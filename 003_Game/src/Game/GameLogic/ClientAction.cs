namespace Game.GameLogic
{
    /// <summary>
    /// Analytics action ids of client-side spending that CommercialLogic.LogActionEvent reports.
    /// </summary>
    public static class ClientAction
    {
        public const int COMMERCIAL_SHOP_USE_SMONEY = 65031;
    }
}
