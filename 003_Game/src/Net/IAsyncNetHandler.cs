/*
 * Async socket callbacks; received data is size bytes starting at offset in buffer, not the whole
 * array.
 */
namespace Net
{
    public interface IAsyncNetHandler
    {
        void OnAsyncConnected();

        void OnAsyncConnectFailed();

        void OnAsyncDisconnect();

        void OnAsyncReceive(byte[] buffer, int offset, int size);
    }
}
