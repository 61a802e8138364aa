/*
 * Routes messages by ID through a single shared instance. Register links a message type's static
 * ID to a typed channel that wraps one handler. Instantiate peeks the ID in a received buffer and
 * lets that channel create and decode the message. Dispatch passes a decoded message to its
 * channel's handler. Unregistered IDs give null from Instantiate and are ignored by Dispatch.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

namespace PKit
{
    public sealed class MessageCenter
    {
        private MessageCenter () {}

        [Obfuscation(Exclude = true)]
        public void Register<T>(MessageHandler<T> handler) where T: Message
        {
            Type t = typeof(T);
            // The generic constraint already demands Message; this check rejects T being Message
            // itself, because IsSubclassOf is false for the same type.
            if (!t.IsSubclassOf(typeof(Message))) {
                throw new Exception("[PKit] cannot register non-Messsage " + t.FullName);
            }

            // The ID comes from the type's static __MSGID__ field, and 0 is rejected as invalid.
            uint mid = ReflectionHelper.GetMessageID(t);
            if (mid == 0) {
                throw new Exception("[PKit] invalid msgID");
            }

            // Each ID can have only one handler, and registering it a second time throws.
            if (_channels.ContainsKey(mid)) {
                throw new Exception("[PKit] conflict handler of Message " + mid);
            }

            _channels.Add(mid, new MessageChannel<T>(handler));
        }

        public Message Instantiate(MemoryStream buf)
        {
            if (buf == null) {
                return null;
            }

            var reader = new BinaryStreamReader(buf);

            uint mid = reader.InspectMessageID();
            IMessageChannel ch = null;
            if (!_channels.TryGetValue(mid, out ch)) {
                return null;
            }

            // InspectMessageID left the reader at position 0, so the channel reads the header
            // again from the start.
            return ch.Instantiate(reader);
        }

        public void Dispatch(Message msg)
        {
            if (msg == null) {
                return;
            }

            // Dispatch keys on the instance method while Register keys on the static field, so the
            // two must agree for a message to reach its handler.
            uint mid = msg.messageID();
            IMessageChannel ch = null;
            if (!_channels.TryGetValue(mid, out ch)) {
                return;
            }

            ch.Notify(msg);
        }

        private Dictionary<uint, IMessageChannel> _channels = new Dictionary<uint, IMessageChannel>();

        private static MessageCenter _instance = new MessageCenter();
        public static MessageCenter Instance()
        {
            return _instance;
        }
    }

    [Obfuscation(Exclude = true)]
    internal class MessageChannel<T>: IMessageChannel where T: Message
    {
        public MessageChannel(MessageHandler<T> handler)
        {
            _handler = handler;
        }

        public Message Instantiate(BinaryStreamReader reader)
        {
            T msg = ReflectionHelper.CreateInstance<T>();
            reader.ReadMessage(msg);
            return msg;
        }

        public void Notify(Message msg)
        {
            // If msg is not a T, the handler receives null.
            _handler(msg as T);
        }

        private MessageHandler<T> _handler;
    }
}
