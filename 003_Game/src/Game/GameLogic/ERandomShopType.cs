namespace Game.GameLogic
{
    /// <summary>
    /// Random shop IDs; the black market is shop 1, open while world activity 18 (random shop) runs.
    /// </summary>
    public enum ERandomShopType : ushort
    {
        BlackMarket = 1,
    }
}
