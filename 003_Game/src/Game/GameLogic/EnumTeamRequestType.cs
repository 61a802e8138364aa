using TELNERIO.Common.RequestDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Team request sub kinds: asking to join or inviting in, as the protocol's RequestSubType.
    /// </summary>
    public enum EnumTeamRequestType
    {
        eJoin = RequestSubType.REQUEST_SUB_APPLICATION,
        eInvite = RequestSubType.REQUEST_SUB_INVITATION,
    }
}
