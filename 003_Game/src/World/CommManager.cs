using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Module;
using Net;
using PKit;
using TELNERIO.Proto.C2FEP_Login;
using TELNERIO.Proto.FEP2C_Login;
using UnityEngine;

namespace World
{
    /// <summary>
    /// The client's connection to the game server. WorldManager adds it to "Sword/World".
    /// A background thread per connection connects, reads the socket and builds messages
    /// (CommFrame, MessageCenter.Instantiate); they wait in a MessageQueue until Update
    /// dispatches them on the game's thread. NetConnected, NetConnectFailed and NetDisconnect
    /// go the same way.
    /// </summary>
    public class CommManager : MonoBehaviour, IAsyncNetHandler
    {
        /// <summary>
        /// Seconds between RequestPing keepalives while connected.
        /// </summary>
        private const float PING_INTERVAL = 5f;
        private const int RECV_BUFFER_SIZE = 8192;

        private static CommManager _instance;
        private static bool _pingRegistered;

        /// <summary>
        /// Called on the game's thread with the new round-trip time in ms.
        /// </summary>
        public Callback<int> onPingChange;

        // _lock guards _socket, _connected, _frames and _queue, shared with the socket thread.
        private readonly object _lock = new object();
        private MessageQueue _queue = new MessageQueue();
        private Socket _socket;
        private bool _connected;
        private bool _destroyed;
        private CommFrame _frames;

        private int _ping;
        private float _pingTimer;
        private Queue<float> _pingSent = new Queue<float>();

        private bool _statsOpen;
        private float _statsTimer;
        private int _recvBytesCount;
        private int _recvPacketsCount;
        private int _sentBytesCount;
        private float _recvBytes;
        private float _recvPackets;
        private float _sentBytes;

        public static CommManager Instance()
        {
            return _instance;
        }

        void Awake()
        {
            _instance = this;
            // MessageCenter takes one handler per message, so the ping reply is registered once
            // and reaches whichever CommManager is current.
            if (!_pingRegistered) {
                _pingRegistered = true;
                MessageCenter.Instance().Register<ReplyPing>(OnNetReplyPing);
            }
        }

        void OnDestroy()
        {
            lock (_lock) {
                _destroyed = true;
                CloseSocket();
                Monitor.PulseAll(_lock);
            }
            if (_instance == this) {
                _instance = null;
            }
        }

        /// <summary>
        /// Drops any current connection without an event and connects anew; the result arrives as
        /// NetConnected or NetConnectFailed.
        /// </summary>
        public void Connect(string host, int port)
        {
            Socket s = new Socket(SocketType.Stream, ProtocolType.Tcp);
            s.NoDelay = true;
            lock (_lock) {
                CloseSocket();
                _socket = s;
                _frames = new CommFrame();
            }
            _pingSent.Clear();
            _pingTimer = 0f;

            Thread thread = new Thread(() => Run(s, host, port));
            thread.IsBackground = true;
            thread.Name = "CommManager";
            thread.Start();
        }

        /// <summary>
        /// Closes the connection; if it was connected, NetDisconnect is dispatched next frame.
        /// </summary>
        public void Disconnect()
        {
            lock (_lock) {
                if (_socket == null) {
                    return;
                }
                bool wasConnected = _connected;
                CloseSocket();
                if (wasConnected) {
                    _queue.Push(new NetDisconnect());
                }
            }
        }

        public void Send<T>(T message) where T : Message
        {
            Socket s = null;
            lock (_lock) {
                if (_connected) {
                    s = _socket;
                }
            }
            if (s == null) {
                Log.Warning("[CommManager] not connected, " + typeof(T).Name + " not sent");
                return;
            }

            byte[] data = CommFrame.Frame(message);
            try {
                s.Send(data);
            } catch (Exception e) when (e is SocketException || e is ObjectDisposedException) {
                // The socket thread sees the same failure and reports NetDisconnect.
                Log.Warning("[CommManager] send " + typeof(T).Name + " failed: " + e.Message);
                return;
            }
            if (_statsOpen) {
                Interlocked.Add(ref _sentBytesCount, data.Length);
            }
        }

        public int GetPingValue()
        {
            return _ping;
        }

        /// <summary>
        /// While open, received/sent bytes and received messages are counted; the getters return
        /// the rates per second over the last second or so.
        /// </summary>
        public void SetStatsOpen(bool open)
        {
            _statsOpen = open;
            _statsTimer = 0f;
            Interlocked.Exchange(ref _recvBytesCount, 0);
            Interlocked.Exchange(ref _recvPacketsCount, 0);
            Interlocked.Exchange(ref _sentBytesCount, 0);
            _recvBytes = _recvPackets = _sentBytes = 0f;
        }

        public float GetRecvBytes()
        {
            return _recvBytes;
        }

        public float GetRecvPackets()
        {
            return _recvPackets;
        }

        public float GetSentBytes()
        {
            return _sentBytes;
        }

        /// <summary>
        /// Once a frame: dispatches everything queued so far, in arrival order.
        /// </summary>
        void Update()
        {
            UpdatePing();
            UpdateStats();

            while (true) {
                Message msg;
                lock (_lock) {
                    msg = _queue.Pop();
                    // Wakes the socket thread if it waits for room in a full queue.
                    Monitor.PulseAll(_lock);
                }
                if (msg == null) {
                    break;
                }
                MessageCenter.Instance().Dispatch(msg);
            }
        }

        private void UpdatePing()
        {
            bool connected;
            lock (_lock) {
                connected = _connected;
            }
            if (!connected) {
                return;
            }
            _pingTimer += Time.unscaledDeltaTime;
            if (_pingTimer >= PING_INTERVAL) {
                _pingTimer = 0f;
                _pingSent.Enqueue(Time.realtimeSinceStartup);
                Send(new RequestPing());
            }
        }

        private static void OnNetReplyPing(ReplyPing msg)
        {
            if (_instance != null) {
                _instance.OnReplyPing();
            }
        }

        /// <summary>
        /// Replies come back in order over TCP, so each answers the oldest ping outstanding.
        /// </summary>
        private void OnReplyPing()
        {
            if (_pingSent.Count == 0) {
                return;
            }
            int ping = (int)((Time.realtimeSinceStartup - _pingSent.Dequeue()) * 1000f);
            if (ping != _ping) {
                _ping = ping;
                if (onPingChange != null) {
                    onPingChange(_ping);
                }
            }
        }

        private void UpdateStats()
        {
            if (!_statsOpen) {
                return;
            }
            _statsTimer += Time.unscaledDeltaTime;
            if (_statsTimer >= 1f) {
                _recvBytes = Interlocked.Exchange(ref _recvBytesCount, 0) / _statsTimer;
                _recvPackets = Interlocked.Exchange(ref _recvPacketsCount, 0) / _statsTimer;
                _sentBytes = Interlocked.Exchange(ref _sentBytesCount, 0) / _statsTimer;
                _statsTimer = 0f;
            }
        }

        /// <summary>
        /// The socket thread: connect, then read until the peer closes or the socket is closed.
        /// Events go to the handler only while s is still the current socket.
        /// </summary>
        private void Run(Socket s, string host, int port)
        {
            try {
                s.Connect(host, port);
            } catch (Exception e) {
                Log.Info("[CommManager] connect " + host + ":" + port + " failed: " + e.Message);
                lock (_lock) {
                    if (s == _socket) {
                        OnAsyncConnectFailed();
                    }
                }
                s.Close();
                return;
            }

            lock (_lock) {
                if (s != _socket) {
                    s.Close();
                    return;
                }
                OnAsyncConnected();
            }

            byte[] buffer = new byte[RECV_BUFFER_SIZE];
            while (true) {
                int size;
                try {
                    size = s.Receive(buffer);
                } catch (Exception e) when (e is SocketException || e is ObjectDisposedException) {
                    size = 0;
                }
                if (size <= 0) {
                    break;
                }
                lock (_lock) {
                    if (s != _socket) {
                        break;
                    }
                    try {
                        OnAsyncReceive(buffer, 0, size);
                    } catch (InvalidDataException e) {
                        Log.Error(e.Message);
                        break;
                    }
                }
            }

            lock (_lock) {
                if (s == _socket) {
                    OnAsyncDisconnect();
                }
            }
            s.Close();
        }

        // IAsyncNetHandler: called on the socket thread with _lock held.

        public void OnAsyncConnected()
        {
            _connected = true;
            Post(new NetConnected());
        }

        public void OnAsyncConnectFailed()
        {
            _socket = null;
            Post(new NetConnectFailed());
        }

        public void OnAsyncDisconnect()
        {
            CloseSocket();
            Post(new NetDisconnect());
        }

        public void OnAsyncReceive(byte[] buffer, int offset, int size)
        {
            var received = new List<MemoryStream>();
            _frames.ReadFrames(buffer, offset, size, received);
            foreach (MemoryStream frame in received) {
                Message msg = null;
                try {
                    // Null for a message no handler is registered for: it is dropped.
                    msg = MessageCenter.Instance().Instantiate(frame);
                } catch (Exception e) {
                    Log.Error("[CommManager] bad message: " + e.Message);
                }
                if (msg != null) {
                    Post(msg);
                }
            }
            if (_statsOpen) {
                Interlocked.Add(ref _recvBytesCount, size);
                Interlocked.Add(ref _recvPacketsCount, received.Count);
            }
        }

        /// <summary>
        /// With _lock held. A full queue (1023 messages) waits for Update to make room.
        /// </summary>
        private void Post(Message msg)
        {
            while (!_queue.Push(msg) && !_destroyed) {
                Monitor.Wait(_lock);
            }
        }

        /// <summary>
        /// With _lock held.
        /// </summary>
        private void CloseSocket()
        {
            if (_socket != null) {
                try {
                    _socket.Shutdown(SocketShutdown.Both);
                } catch (SocketException) {
                }
                _socket.Close();
                _socket = null;
            }
            _connected = false;
        }
    }
}
