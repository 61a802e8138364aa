/*
 * Const aliases copy protocol constants from TeamDef, RoleDef and TreasureHuntDef under client
 * names. Because they are const, their values are copied into the using code at compile time, so a
 * changed protocol value takes effect only after that code is rebuilt.
 */
using TELNERIO.Common.RoleDef;
using TELNERIO.Common.TeamDef;
using TELNERIO.Common.TreasureHuntDef;

namespace World
{
    /// <summary>
    /// The protocol's constants under the names the client uses.
    /// </summary>
    public class GameDefine_Globe
    {
        // 队员数据变更类型
        public const int TEAM_MEMBER_PLAYER_LEVEL = TeamMemberDataChangeType.TMDC_LEVEL;
        public const int TEAM_MEMBER_PLAYER_HP = TeamMemberDataChangeType.TMDC_HP;
        public const int TEAM_MEMBER_PLAYER_MAX_HP = TeamMemberDataChangeType.TMDC_HP_MAX;
        public const int TEAM_MEMBER_PLAYER_POWER = TeamMemberDataChangeType.TMDC_POWER;
        public const int TEAM_MEMBER_PLAYER_MAX_POWER = TeamMemberDataChangeType.TMDC_POWER_MAX;
        public const int TEAM_MEMBER_ONLINE = TeamMemberDataChangeType.TMDC_IS_ONLINE;
        public const int TEAM_MEMBER_MAPID = TeamMemberDataChangeType.TMDC_MAP_ID;
        public const int TEAM_MEMBER_POS_X = TeamMemberDataChangeType.TMDC_POS_X;
        /// <summary>
        /// The client name POS_Z is bound to the protocol's TMDC_POS_Y value.
        /// </summary>
        public const int TEAM_MEMBER_POS_Z = TeamMemberDataChangeType.TMDC_POS_Y;
        /// <summary>
        /// TEAM_MEMBER_GUID carries the TMDC_MG_ID change type.
        /// </summary>
        public const int TEAM_MEMBER_GUID = TeamMemberDataChangeType.TMDC_MG_ID;
        public const int TEAM_MEMBER_FACTION_LEVEL = TeamMemberDataChangeType.TMDC_FACTION_LEVEL;
        public const int TEAM_MEMBER_PVP_MODE = TeamMemberDataChangeType.TMDC_PVP_MODE;

        // 寻宝
        public const int RoleLimit_Treasure_Count = LimitPropertyType.TREASUREHUNT;
        /// <summary>
        /// The gold-bought treasure count uses the SPECIAL_TREASURE_COUNT limit property.
        /// </summary>
        public const int RoleLimit_Treasure_Count_ByGold = LimitPropertyType.SPECIAL_TREASURE_COUNT;
        /// <summary>
        /// The value comes from the TreasureStatusMask type, not from LimitPropertyType like the
        /// two constants above.
        /// </summary>
        public const int TreasureHuntStatus_Was_Dig = TreasureStatusMask.HUNTED;
    }
}
