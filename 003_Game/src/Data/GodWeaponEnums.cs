using ActivateType = TELNERIO.Common.GodWeaponDef.ActivateType;

namespace Data
{
    /// <summary>
    /// Activation ways of a god weapon (GodWeaponTemplate.ActivateType1/2).
    /// </summary>
    public enum E_GOD_WEAPON_ACTIVATE_TYPE
    {
        E_ACTIVATE_ONLINE_TIME = ActivateType.ONLINE_TIME,
        E_ACTIVATE_LOGIN_DAYS = ActivateType.LOGIN_DAY_COUNT,
        E_ACTIVATE_ROLE_LEVEL = ActivateType.ROLE_LEVEL,
    }

    /// <summary>
    /// Indexes of GlobalStringData.GOD_WEAPON_EXPLAIN.
    /// </summary>
    public enum E_GOD_WEAPON_EXPLAIN_INDEX
    {
        E_GOD_EXPLAIN_REMAKE = 0,
        E_GOD_EXPLAIN_FOUR_SKILL = 1,
        E_GOD_EXPLAIN_SEVEN_SKILL = 2,
    }

    /// <summary>
    /// Bits of the masks the god weapon checks return (World.GodWeaponRemakeHelper): a missing
    /// template or way is bit 5, as NotCraftCantReason.TemplateNotExist; the VIP level bit 8, as
    /// CAN_NOT_REMAKE_VIPLEVEL. Bits 6 and 7 are the job and general terms, which no client check
    /// sets.
    /// </summary>
    public enum E_PRODUCE_PROBLEM : uint
    {
        NOT_FIT_GODWEAPON_ACTIVATE_GODWEAPON = 1u << 5,
        NOT_MATCH_ROLE_JOB = 1u << 6,
        NOT_FIT_GODWEAPON_ACTIVATE_GENERAL = 1u << 7,
        NOT_ENOUGH_VIP_LEVEL = 1u << 8,
    }
}
