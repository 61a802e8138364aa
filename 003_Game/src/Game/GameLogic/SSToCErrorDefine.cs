using TELNERIO.Proto.SS2C_Common;

namespace Game.GameLogic
{
    /// <summary>
    /// Error codes of the world transfer reply.
    /// </summary>
    public enum SSToCErrorDefine
    {
        CANNT_TRANSFER_MAP_BECAUSE_CURRETN_MAP_TYPE = ReplyWorldTransferErrType.FAIL_MAP,
        ERR_TRANSFER_MAP_NOT_EXIST = 3,
    }
}
