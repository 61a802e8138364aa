using TELNERIO.Common.RequestDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Request kinds of the request list, as the protocol's RequestType numbers them.
    /// </summary>
    public enum EnumRequestType
    {
        eTeam_Request = RequestType.REQUEST_TEAM_JOIN,
        eGuild_Invite = RequestType.REQUEST_MG_JOIN,
        eSocial_Call = RequestType.REQUEST_CLIENT_SOCIAL_CALL,
    }
}
