/*
 * Voice-chat callbacks for a newly added entry and for its playback.
 */
namespace World
{
    public interface IChatVoiceListener
    {
        void OnChatVoiceAdd(ChatVoiceInst inst);

        void OnChatVoicePlay(ChatVoiceInst inst);
    }
}
