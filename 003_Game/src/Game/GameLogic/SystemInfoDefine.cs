/*
 * Gives the names used by role exchange, map transfer and team summon code to SystemInfoID codes.
 * Several names share one code, so they show the same message.
 */
namespace Game.GameLogic
{
    /// <summary>
    /// Messages of the role exchange, the map transfer checks and the team summon, by their SystemInfoID codes.
    /// </summary>
    public static class SystemInfoDefine
    {
        public const int EXCHANGE_ROLE = SystemInfoID.SYSTEMT_EXCHANGE_ROLE;
        /// <summary>
        /// The new-task transfer block reuses the leave-scene message.
        /// </summary>
        public const int TEXT_CANNOT_NEWTASK_TRANSER = SystemInfoID.MAP_LEAVE_SCENE;
        public const int TEXT_CANNOT_DEAD_TRANSFER = SystemInfoID.DEAD_CANT_DO;
        public const int TEXT_CANNOT_PK_TRANSFER = SystemInfoID.MAP_ENTER_FAILED_PK;
        public const int SYS_TEAM_ENTER_PRISON_NO_CAN_FUNC = SystemInfoID.MAP_NOT_LEAVE_PRISON;
        public const int MSG_ID_MAP_TRANSFER_NOT_ENOUGH_LEVEL_MIN = SystemInfoID.MAP_ENTER_MIN_LEVEL;
        public const int MSG_ID_MAP_TRANSFER_NOT_ENOUGH_LEVEL_MAX = SystemInfoID.MAP_ENTER_MAX_LEVEL;
        public const int MSG_ID_MAP_TRANSFER = SystemInfoID.MAP_TRANSFER_CONSUME_CONFIRM;
        public const int MSG_ID_MAP_TRANSFER_MAP_TYPE_LIMIT = SystemInfoID.MAP_TRANSFER_INST_TO_INST;
        public const int CALL_TEAM_MEMBER_REFUSE = SystemInfoID.CALL_TEAM_MEMBER_REFUSE;
        /// <summary>
        /// Same code as CALL_TEAM_MEMBER_REFUSE, so both show one message.
        /// </summary>
        public const int CALL_TEAM_MEMBER_REFUSE_EX = SystemInfoID.CALL_TEAM_MEMBER_REFUSE;
        public const int CALL_TEAM_MEMBER_NOT_FIND = SystemInfoID.CALL_TEAM_MEMBER_OVER_TIME;
        /// <summary>
        /// Shares CALL_FAIL_DIE with CALL_TEAM_MEMBER_HOST_IS_DEAD, so a dead member and a dead
        /// host read alike.
        /// </summary>
        public const int CALL_TEAM_MEMBER_CANNOT_TELEPORT_DIE = SystemInfoID.CALL_FAIL_DIE;
        public const int CALL_TEAM_MEMBER_CANNOT_TELEPORT = SystemInfoID.CALL_FAIL_CANT_TRANSFER;
        public const int CALL_TEAM_MEMBER_HOST_IS_DEAD = SystemInfoID.CALL_FAIL_DIE;
        public const int CALL_TEAM_MEMBER_IS_WATCHING = SystemInfoID.CALL_FAIL_IN_FIGHT;
    }
}
