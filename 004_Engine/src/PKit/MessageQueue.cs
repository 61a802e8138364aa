/*
 * A fixed ring buffer of messages. One slot always stays empty so that full and empty can be told
 * apart, which limits it to 1023 messages. Push fails on null or when full, and Pop returns null
 * when empty.
 */
namespace PKit
{
    public class MessageQueue
    {
        private const int CAPACITY = 1024;

        public MessageQueue()
        {

        }

        public bool Push(Message msg)
        {
            if (msg == null) {
                return false;
            }

            int wp = (_wp + 1) % CAPACITY;

            // For example, with _rp 0 and _wp 1023 the next write index wraps to 0, so the queue
            // counts as full.
            if (wp == _rp) {
                return false;
            }

            _container[_wp] = msg;
            _wp = wp;

            return true;
        }

        public Message Pop()
        {
            if (_rp == _wp) {
                return null;
            }

            var msg = _container[_rp];
            // The slot is cleared so the queue stops referencing a message once it has been
            // popped.
            _container[_rp] = null;
            _rp = (_rp + 1) % CAPACITY;

            return msg;
        }

        private int _rp;
        private int _wp;
        private Message[] _container = new Message[CAPACITY];
    }
}
