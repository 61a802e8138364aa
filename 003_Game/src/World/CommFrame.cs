using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using PKit;

namespace World
{
    /// <summary>
    /// Framing on the socket, shared by CommManager and the game server stand-in: each PKit message
    /// buffer goes out behind its length as a 4-byte little-endian int. Uses nothing but PKit, so
    /// the server compiles this file as it is.
    /// </summary>
    public sealed class CommFrame
    {
        public const int HEADER_SIZE = 4;

        private byte[] _data = new byte[8192];
        private int _count;

        /// <summary>
        /// One message as it goes on the socket: length prefix, then BinaryStreamWriter's bytes.
        /// </summary>
        public static byte[] Frame(Message msg)
        {
            var buf = new MemoryStream();
            buf.Write(new byte[HEADER_SIZE], 0, HEADER_SIZE);
            new BinaryStreamWriter(buf).WriteMessage(msg);
            byte[] bytes = buf.ToArray();
            BinaryPrimitives.WriteInt32LittleEndian(bytes, bytes.Length - HEADER_SIZE);
            return bytes;
        }

        /// <summary>
        /// Takes the next received bytes (any split) and adds each message buffer now complete to
        /// frames, ready for MessageCenter.Instantiate or BinaryStreamReader. A partial message is
        /// kept for the next call. A negative length throws InvalidDataException.
        /// </summary>
        public void ReadFrames(byte[] buffer, int offset, int size, List<MemoryStream> frames)
        {
            if (_count + size > _data.Length) {
                Array.Resize(ref _data, Math.Max(_data.Length * 2, _count + size));
            }
            Buffer.BlockCopy(buffer, offset, _data, _count, size);
            _count += size;

            int pos = 0;
            while (_count - pos >= HEADER_SIZE) {
                int len = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(_data, pos, HEADER_SIZE));
                if (len < 0) {
                    throw new InvalidDataException("[CommFrame] invalid length " + len);
                }
                if (_count - pos - HEADER_SIZE < len) {
                    break;
                }
                var frame = new byte[len];
                Buffer.BlockCopy(_data, pos + HEADER_SIZE, frame, 0, len);
                frames.Add(new MemoryStream(frame));
                pos += HEADER_SIZE + len;
            }

            _count -= pos;
            Buffer.BlockCopy(_data, pos, _data, 0, _count);
        }
    }
}
