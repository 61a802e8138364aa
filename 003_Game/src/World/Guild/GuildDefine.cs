using TELNERIO.Common.MediumGuildDef;

namespace World.Guild
{
    /// <summary>
    /// A member's guild rights: the MediumGuildAuthorityValue bits under the names the guild
    /// managers check.
    /// </summary>
    public enum MGAuthority
    {
        INVITE_MEMBER = MediumGuildAuthorityValue.MGAV_INVITATION_AND_APPLICATION_HANDLE,
        KICK_MEMBER = MediumGuildAuthorityValue.MGAV_KICK_MEMEBER,
        USE_REPOSITORY = MediumGuildAuthorityValue.MGAV_USE_REPOSITORY,
        SET_TENET = MediumGuildAuthorityValue.MGAV_PUBLISH_BULLETIN_AND_TENET,
        GRANT_TITLE = MediumGuildAuthorityValue.MGAV_SET_OFFICER,
        UPGRADE_TECH = MediumGuildAuthorityValue.MGAV_LEVEL_UP_TECH,
        EMPLOY_GUARD = MediumGuildAuthorityValue.MGAV_BUY_MANOR_GUARD,
        GUILD_ACTIVITY = MediumGuildAuthorityValue.MGAV_MANUAL_START_ACTIVITY,
        DECLARED_MANOR = MediumGuildAuthorityValue.MGAV_DECLARE_MANOR_WAR,
        DECLARED_DOMIAN = MediumGuildAuthorityValue.MGAV_DECLARE_DOMAIN_WAR,
        GIVE_UP_DOMIAN = MediumGuildAuthorityValue.MGAV_GIVE_UP_DOMAIN,
    }

    /// <summary>
    /// Guild status bits (mg_status): the MGStatusType values.
    /// </summary>
    public enum MGStatusCode
    {
        MSC_NAME_REPEAT = MGStatusType.NAME_REPEAT,
        MSC_AUTO_APPLY = MGStatusType.AUTO_PASS_JOIN_APPLICATION,
    }

    /// <summary>
    /// Manor and domain war states (mg_manor_war_status, war_status): the MGManorWarStatusType
    /// values. A domain is at peace in the normal phase or before the declare time, and registers
    /// while unoccupied.
    /// </summary>
    public enum EGBManorWarState
    {
        GBMW_DECLARED = MGManorWarStatusType.DECLARED,
        GBMW_OPENED = MGManorWarStatusType.OPENED,
    }

    public enum EGBDomainWarState
    {
        GBDW_PEACE_1 = MGManorWarStatusType.PEACE,
        GBDW_PEACE_2 = MGManorWarStatusType.DECLARE_NOT_TIME,
        GBDW_DECLARED = MGManorWarStatusType.DECLARED,
        GBDW_OPEN_READY = MGManorWarStatusType.READY_WAR,
        GBDW_REGISTER = MGManorWarStatusType.APPLY_UNOCCUPIED,
        GBDW_OPENED = MGManorWarStatusType.OPENED,
    }

    /// <summary>
    /// Guild tech effects: the MediumGuildTechEffectType values.
    /// </summary>
    public enum EGTETYPES
    {
        EGTE_BROTHER_COUNT = MediumGuildTechEffectType.MGTET_ADD_POPULATION_MAX,
    }

    /// <summary>
    /// Manor NPC positions (GuildNpcPos PositionID): the first is the guard beast's.
    /// </summary>
    public enum EGuildNpcPosEnum
    {
        BEAST_POS = 1,
    }
}
