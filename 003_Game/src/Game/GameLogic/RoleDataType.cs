using TELNERIO.Common.RoleDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Role data ids read through the role limits.
    /// </summary>
    public enum RoleDataType
    {
        ROLE_DATA_LIVENESS_VALUE = LimitPropertyType.ROLE_LIVENESS_VAL,
    }
}
