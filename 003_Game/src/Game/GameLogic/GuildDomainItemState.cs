using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// War states of a domain item, as DomainItem shows them.
    /// </summary>
    public enum GuildDomainItemState : ushort
    {
        NONE = DomainItem.WAR_STATUS_PEACE,
        DECLARE_WAR = DomainItem.WAR_STATUS_DECLARED,
        READY = DomainItem.WAR_STATUS_READY,
        FIGHTING = DomainItem.WAR_STATUS_WARING,
    }
}
