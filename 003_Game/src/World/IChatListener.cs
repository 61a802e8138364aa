/*
 * Chat entries are added as ChatInst and removed by entry ID and channel type.
 */
using Net;

namespace World
{
    public interface IChatListener
    {
        void OnChatInstAdd(ChatInst chatInst);

        void OnChatInstRemove(uint chatInstID, ushort channelType);
    }
}
