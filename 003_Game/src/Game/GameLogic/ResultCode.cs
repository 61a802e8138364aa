namespace Game.GameLogic
{
    /// <summary>
    /// The "errno" codes of the official account server's replies (login, sign-in, phone binding).
    /// </summary>
    public enum ResultCode
    {
        SUCC = 0,
        ERR_OP,
        ERR_PHONE_ENIST,
        ERR_PHONE,
        ERR_PASSWD,
        ERR_VERIFY_CODE,
        ERR_TEL_ALREADY_EXIST,
        ERR_VERFICATION,
    }
}
