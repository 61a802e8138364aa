// Stands in for the game's server side of one client connection: reads CommFrame-framed PKit
// requests and answers account login, role logout and list, role create, enter scene and ping.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using PKit;
using TELNERIO.Common.Define;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.C2FEP_Login;
using TELNERIO.Proto.C2WS_Login;
using TELNERIO.Proto.FEP2C_Login;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.WS2C_Login;
using World;

namespace GameServer
{
    public sealed class Session
    {
        private static int _count;

        private readonly Socket _socket;
        private readonly ServerState _state;
        private readonly MessageTable _table;
        private readonly CommFrame _frames = new CommFrame();
        private readonly object _sendLock = new object();
        private readonly string _name;
        private Account _account;

        public Session(Socket socket, ServerState state, MessageTable table)
        {
            _socket = socket;
            _socket.NoDelay = true;
            _state = state;
            _table = table;
            _name = "#" + Interlocked.Increment(ref _count);
        }

        public void Start()
        {
            var thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run()
        {
            Log("connected from " + _socket.RemoteEndPoint);
            var buffer = new byte[8192];
            var received = new List<MemoryStream>();
            try {
                while (true) {
                    int size = _socket.Receive(buffer);
                    if (size <= 0) {
                        break;
                    }
                    received.Clear();
                    _frames.ReadFrames(buffer, 0, size, received);
                    foreach (MemoryStream frame in received) {
                        Handle(frame);
                    }
                }
            } catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidDataException) {
                Log("connection error: " + e.Message);
            }
            Log("disconnected");
            _socket.Close();
        }

        private void Handle(MemoryStream frame)
        {
            Message msg;
            ushort id;
            try {
                msg = _table.Read(frame, out id);
            } catch (Exception e) {
                Log("<- unreadable message: " + e.Message);
                return;
            }
            if (msg == null) {
                Log("<- message " + id + ": no answer for message id " + id + " (no request class)");
                return;
            }
            Log("<- " + Wire.Describe(msg));

            lock (_state.sync) {
                if (msg is RequestPing) {
                    Send(new ReplyPing());
                } else if (msg is RequestAccountLogin login) {
                    OnAccountLogin(login);
                } else if (msg is RequestPlayerLogout) {
                    Send(new ReplyPlayerLogout { result = 1 });
                } else if (msg is RequestRoleList) {
                    var reply = new ReplyRoleList { result = _account == null ? 1 : 0 };
                    reply.roles = _account == null ? new List<RoleSelectData>() : ServerState.SelectList(_account);
                    Send(reply);
                } else if (msg is RequestCreateRole create) {
                    OnCreateRole(create);
                } else if (msg is RequestEnterScene enter) {
                    OnEnterScene(enter);
                } else {
                    Log("no answer for " + msg.GetType().Name);
                }
            }
        }

        private void OnAccountLogin(RequestAccountLogin msg)
        {
            _account = _state.Login(msg.account, msg.platform_flag, msg.portal_flag);
            string ip = _socket.RemoteEndPoint is System.Net.IPEndPoint ep ? ep.Address.ToString() : "";
            var reply = new ReplyAccountLogin {
                result = 1, roles = ServerState.SelectList(_account), now_login_ip = ip, last_login_ip = ip,
                last_login_time = _account.lastLoginTime,
            };
            _account.lastLoginTime = ServerState.Now();
            Send(reply);
        }

        private void OnCreateRole(RequestCreateRole msg)
        {
            RoleDataWS role = null;
            int result = _account == null ? 2 : _state.CreateRole(_account, msg.name, msg.job, msg.sex, out role);
            Send(new ReplyCreateRole { result = result, new_role = role });
        }

        /// <summary>
        /// The role's data now, the scene after the enter delay: the client builds its main player
        /// from the first and switches to its play step, then loads the map on the second.
        /// </summary>
        private void OnEnterScene(RequestEnterScene msg)
        {
            RoleDataWS role = _account == null ? null : _account.roles.Find(r => r.id == msg.role_id);
            if (role == null) {
                Send(new ReplyEnterScene { err_code = 1, role_id = msg.role_id });
                return;
            }
            WorldConfig w = _state.world;
            int zone = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalSeconds;
            uint created = _account.createTimes[role.id];
            var data = new RoleData {
                id = role.id, account_id = role.account_id, name = role.name, job = role.job, sex = role.sex,
                level = (short)role.level, hp = w.hp, hp_max = w.hp, mp = w.mp, mp_max = w.mp,
                move_speed = w.speed * 10, map_id = w.map, pos = new Vector2D { x = w.x, y = w.y }, dir = w.dir,
                role_create_time = created,
            };
            Send(new NotifyRoleData {
                role_data = data, server_time = ServerState.Now(), server_time_zone = zone,
                role_create_time = created,
            });

            var scene = new NotifyEnterScene {
                role_id = role.id, aoi_id = role.id, map_id = w.map, scene_obj_id = 1, speed = w.speed,
                spawn_location = new Location { pos = new Vector2D { x = w.x, y = w.y }, dir = w.dir },
                server_time_zone = zone,
            };
            Task.Delay(_state.enterDelay).ContinueWith(_ => {
                lock (_state.sync) {
                    scene.server_time = ServerState.Now();
                    Send(scene);
                }
            });
        }

        /// <summary>
        /// With _state.sync held, since replies share the state's role objects.
        /// </summary>
        private void Send(Message msg)
        {
            Wire.Fill(msg);
            byte[] data = CommFrame.Frame(msg);
            try {
                lock (_sendLock) {
                    _socket.Send(data);
                }
            } catch (Exception e) when (e is SocketException || e is ObjectDisposedException) {
                Log("-> " + msg.GetType().Name + " not sent: " + e.Message);
                return;
            }
            Log("-> " + Wire.Describe(msg));
        }

        private void Log(string line)
        {
            Program.Log(_name + " " + line);
        }
    }
}
