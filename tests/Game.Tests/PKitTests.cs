/*
 * Checks the PKit writer, reader and message center with hand-written message types. A route
 * holding a nested struct, a struct array and a ushort array is written to a stream, rebuilt by
 * its ID and delivered to its registered handler. Then each error path is shown to fail: an
 * unregistered ID, a duplicate handler, corrupted version hashes, reading into the wrong message
 * type, a null member and a full queue. The handler is registered once in the static constructor
 * and stores its message in a static field, so both tests share that registration and that field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PKit;
using Xunit;

namespace Game.Tests
{
    public class TestPoint : Struct
    {
        public const uint __VHASH__ = 11u;
        /// <summary>
        /// Each type byte is paired with a field name; an ARRAY entry puts its element type byte
        /// before the name, and a STRUCT entry puts the struct's Type after the name.
        /// </summary>
        public static readonly object[] __META__ = { (byte)DataType.INT32, "x", (byte)DataType.INT32, "y" };
        public int x, y;
        public override uint versionHash() { return __VHASH__; }
        public override object[] metaData() { return __META__; }
    }

    public class TestRoute : Message
    {
        public const ushort __MSGID__ = 60001;
        public const uint __VHASH__ = 12u;
        public static readonly object[] __META__ = {
            (byte)DataType.UINT32, "seq", (byte)DataType.STRING, "name",
            (byte)DataType.STRUCT, "start", typeof(TestPoint),
            (byte)DataType.ARRAY, (byte)DataType.STRUCT, "points", typeof(TestPoint),
            (byte)DataType.ARRAY, (byte)DataType.UINT16, "tags" };
        public uint seq;
        public string name = "";
        public TestPoint start = new TestPoint();
        public List<TestPoint> points = new List<TestPoint>();
        public List<ushort> tags = new List<ushort>();
        public override ushort messageID() { return __MSGID__; }
        public override uint versionHash() { return __VHASH__; }
        public override object[] metaData() { return __META__; }
    }

    public class TestUnregistered : Message
    {
        public const ushort __MSGID__ = 60002;
        public const uint __VHASH__ = 13u;
        public static readonly object[] __META__ = { };
        public override ushort messageID() { return __MSGID__; }
        public override uint versionHash() { return __VHASH__; }
        public override object[] metaData() { return __META__; }
    }

    public class PKitTests
    {
        /// <summary>
        /// Writes into a fresh MemoryStream so a test can hand it to Instantiate or a reader, or
        /// flip its bytes through GetBuffer.
        /// </summary>
        public static MemoryStream Write(Message msg)
        {
            var buf = new MemoryStream();
            new BinaryStreamWriter(buf).WriteMessage(msg);
            return buf;
        }

        private static TestRoute received;
        static PKitTests()
        {
            // A static constructor runs once for the class, so ErrorPaths finds TestRoute already
            // taken and its second Register must throw.
            MessageCenter.Instance().Register<TestRoute>(m => received = m);
        }

        [Fact]
        public void MessageIsWrittenReadBackAndDispatchedToItsHandler()
        {
            var sent = new TestRoute { seq = 42, name = "路线", start = new TestPoint { x = -3, y = 4 } };
            sent.points.Add(new TestPoint { x = 1, y = 2 });
            sent.points.Add(new TestPoint { x = 5, y = 6 });
            sent.tags.AddRange(new ushort[] { 7, 65535 });

            Message msg = MessageCenter.Instance().Instantiate(Write(sent));
            MessageCenter.Instance().Dispatch(msg);

            // received is a different object from sent, so the checks below prove a full write and
            // read: a non-ASCII name, a negative int, two struct elements and the ushort maximum
            // 65535.
            Assert.NotSame(sent, received);
            Assert.Equal(42u, received.seq);
            Assert.Equal("路线", received.name);
            Assert.Equal(-3, received.start.x);
            Assert.Equal(new[] { 1, 5 }, received.points.ConvertAll(p => p.x).ToArray());
            Assert.Equal(6, received.points[1].y);
            Assert.Equal(new ushort[] { 7, 65535 }, received.tags.ToArray());
        }

        [Fact]
        public void ErrorPaths()
        {
            // An ID with no handler is not parsed.
            Assert.Null(MessageCenter.Instance().Instantiate(Write(new TestUnregistered())));
            // A second handler for one ID is refused.
            Assert.Throws<Exception>(() => MessageCenter.Instance().Register<TestRoute>(m => { }));
            // A version hash that doesn't match is refused.
            MemoryStream buf = Write(new TestRoute());
            // Flipping every bit of one byte of the message's hash makes it differ from 12u
            // whatever its value.
            buf.GetBuffer()[7] ^= 0xFF;
            Assert.Contains("invalid version", Assert.Throws<Exception>(() => MessageCenter.Instance().Instantiate(buf)).Message);
            // So is a struct array's, which follows its marker, count and element type (after the
            // header, the hash, seq, name and start).
            buf = Write(new TestRoute());
            // 7 + 4 + 5 + 3 + 15 + 4 = 38. The points list is empty here, yet the TestPoint hash
            // is still found, so an empty struct array still writes its element hash. Any size
            // change in an earlier field moves this offset.
            buf.GetBuffer()[7 + 4 + 5 + 3 + 15 + 4] ^= 0xFF;
            Assert.Contains("invalid version for Game.Tests.TestPoint", Assert.Throws<Exception>(() => MessageCenter.Instance().Instantiate(buf)).Message);
            // A buffer for another message isn't read as this one.
            Assert.Throws<Exception>(() => new BinaryStreamReader(Write(new TestRoute())).ReadMessage(new TestUnregistered()));
            // A null member can't be written.
            Assert.Throws<Exception>(() => Write(new TestRoute { name = null }));

            // The queue keeps order and refuses the 1024th message.
            var queue = new MessageQueue();
            var first = new TestRoute();
            Assert.True(queue.Push(first));
            // i runs from 1 to 1022, so together with first 1023 messages are in and the next push
            // is the 1024th; popping first then frees one slot.
            for (int i = 1; i < 1023; i++) Assert.True(queue.Push(new TestRoute()));
            Assert.False(queue.Push(new TestRoute()));
            Assert.Same(first, queue.Pop());
            Assert.True(queue.Push(new TestRoute()));
            Assert.False(queue.Push(null));
        }
    }
}
