namespace Game.GameLogic
{
    /// <summary>
    /// Non-zero results of ReplyCreateRole (0 is success).
    /// </summary>
    public enum ECreateRoleResult
    {
        CREATEROLE_RESULT_NAME_EXIST = 1,
        CREATEROLE_RESULT_NAME_INVALID = 2,
        CREATEROLE_RESULT_NAME_IS_BAN = 3,
        CREATEROLE_RESULT_JOB_CANNOT_USE = 4,
    }
}
