/*
 * Tests the client connection against a real loopback socket, and tests the framing on its own.
 * CommManager raises NetConnected, NetDisconnect, NetConnectFailed and reply messages through
 * MessageCenter. The tests observe these by registering handlers inside an isolated message scope
 * and stepping frames until the handler has run. ReadOne plays the server side: it joins bytes
 * from the socket with CommFrame until a whole frame is there, then decodes it.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Net;
using PKit;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.C2FEP_Login;
using TELNERIO.Proto.FEP2C_Login;
using UnityEngine;
using World;
using Xunit;

namespace Game.Tests
{
    public class CommManagerTests
    {
        private static CommManager NewComm()
        {
            // The engine loop is reset before the CommManager is made, so each test starts from a
            // fresh loop.
            EngineLoop.Reset();
            return new GameObject("World").AddComponent<CommManager>();
        }

        private static T ReadOne<T>(NetworkStream stream, CommFrame frames) where T : Message, new()
        {
            var got = new List<MemoryStream>();
            var buf = new byte[4096];
            // A read can bring only part of a frame, so the loop keeps reading until ReadFrames
            // completes at least one. Any frames beyond the first are left unused.
            while (got.Count == 0)
            {
                int n = stream.Read(buf, 0, buf.Length);
                // Zero bytes means the client closed the socket before a frame arrived.
                Assert.True(n > 0);
                frames.ReadFrames(buf, 0, n, got);
            }
            var msg = new T();
            new BinaryStreamReader(got[0]).ReadMessage(msg);
            return msg;
        }

        [Fact]
        public void ConnectsSendsAndDispatchesRepliesOnTheGameThread()
        {
            CommManager comm = NewComm();
            using (TestSupport.IsolatedMessages())
            {
                var events = new List<string>();
                ReplyAccountLogin reply = null;
                MessageCenter.Instance().Register<NetConnected>(m => events.Add("connected"));
                MessageCenter.Instance().Register<NetDisconnect>(m => events.Add("disconnected"));
                MessageCenter.Instance().Register<ReplyAccountLogin>(m => reply = m);
                // Port 0 lets the system pick a free port, which is read back from the listener's
                // endpoint.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                comm.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    Assert.True(TestSupport.FramesUntil(() => events.Contains("connected")));
                    comm.Send(new RequestAccountLogin { account = "tester", portal_flag = "", platform_flag = "", sign_code = "", version = "1", device_id = "", mac = "", idfa = "", device_type = "" });
                    NetworkStream stream = peer.GetStream();
                    Assert.Equal("tester", ReadOne<RequestAccountLogin>(stream, new CommFrame()).account);

                    var answer = new ReplyAccountLogin { last_login_ip = "", now_login_ip = "", result = 0, roles = new List<RoleSelectData>() };
                    foreach (var f in typeof(ReplyAccountLogin).GetFields())
                        if (f.FieldType == typeof(string) && f.GetValue(answer) == null) f.SetValue(answer, "");
                    answer.gm_level = 9;
                    byte[] framed = CommFrame.Frame(answer);
                    // The frame is sent as its first three bytes, then a pause, then the rest. The
                    // client therefore receives it split across reads and must join the pieces.
                    stream.Write(framed, 0, 3);
                    stream.Flush();
                    System.Threading.Thread.Sleep(30);
                    stream.Write(framed, 3, framed.Length - 3);
                    Assert.True(TestSupport.FramesUntil(() => reply != null));
                    Assert.Equal(9, reply.gm_level);
                }
                // Leaving the using block closes the peer's socket, which the client is expected
                // to report as a disconnect.
                Assert.True(TestSupport.FramesUntil(() => events.Contains("disconnected")));
                listener.Stop();
            }
        }

        [Fact]
        public void RefusedConnectionGivesNetConnectFailed()
        {
            CommManager comm = NewComm();
            using (TestSupport.IsolatedMessages())
            {
                bool failed = false;
                MessageCenter.Instance().Register<NetConnectFailed>(m => failed = true);
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // Stopping the listener after taking its port leaves nothing listening there, so
                // the connect is refused.
                listener.Stop();
                comm.Connect("127.0.0.1", port);
                Assert.True(TestSupport.FramesUntil(() => failed));
            }
        }

        [Fact]
        public void FramesSplitAnywhereComeOutWhole()
        {
            byte[] one = CommFrame.Frame(new TestRoute { name = "a" });
            byte[] two = CommFrame.Frame(new TestRoute { name = "bb" });
            var all = new byte[one.Length + two.Length];
            one.CopyTo(all, 0);
            two.CopyTo(all, one.Length);
            var frames = new CommFrame();
            var got = new List<MemoryStream>();
            // Feeding one byte per call splits both frames at every possible point.
            for (int i = 0; i < all.Length; i++) frames.ReadFrames(all, i, 1, got);
            Assert.Equal(2, got.Count);
            var msg = new TestRoute();
            new BinaryStreamReader(got[1]).ReadMessage(msg);
            Assert.Equal("bb", msg.name);
            // A header of these four bytes is rejected with InvalidDataException rather than read
            // as a frame.
            Assert.Throws<InvalidDataException>(() => new CommFrame().ReadFrames(new byte[] { 0, 0, 0, 0x80 }, 0, 4, got));
        }
    }
}
