/*
 * Requests arrive as RequestData and are removed by type, subtype, sender ID and name.
 */
namespace World
{
    public interface IRequestListener
    {
        void OnRequestAdd(RequestData requestData);

        void OnRequestRemove(ushort requestType, ushort subType, ulong senderID, string senderName);
    }
}
