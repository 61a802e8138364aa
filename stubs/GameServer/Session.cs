// Stands in for the game's server side of one client connection: reads CommFrame-framed PKit
// requests and answers account login, role logout and list, role create, enter scene and ping.
// Each job area answers its requests in its own file (partial class Session, e.g. Items.cs): a
// method taking one request type answers that request (found by its parameter's type), and a method
// named Enter... with no parameters runs when the role enters the world (after NotifyEnterScene),
// Leave... when it leaves (logout or disconnect); Arrive... after each NotifyEnterScene (entering the
// world and each map change, see ChangeMap), Depart... before leaving a map (map change, leaving);
// Fill...(RoleState, RoleData) adds the area's part of the role to NotifyRoleData before it is sent.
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
    public sealed partial class Session
    {
        private static int _count;

        private readonly Socket _socket;
        private readonly ServerState _state;
        private readonly MessageTable _table;
        private readonly CommFrame _frames = new CommFrame();
        private readonly object _sendLock = new object();
        private readonly string _name;
        private Account _account;
        /// <summary>The role in the world on this session, or null.</summary>
        public RoleState role;
        /// <summary>The role entering the world on this session (its scene not sent yet), or null.</summary>
        private RoleState _enteringRole;

        private static readonly Dictionary<Type, System.Reflection.MethodInfo> _answers = new Dictionary<Type, System.Reflection.MethodInfo>();
        private static readonly List<System.Reflection.MethodInfo> _enters = new List<System.Reflection.MethodInfo>();
        private static readonly List<System.Reflection.MethodInfo> _leaves = new List<System.Reflection.MethodInfo>();
        private static readonly List<System.Reflection.MethodInfo> _arrives = new List<System.Reflection.MethodInfo>();
        private static readonly List<System.Reflection.MethodInfo> _departs = new List<System.Reflection.MethodInfo>();
        private static readonly List<System.Reflection.MethodInfo> _fills = new List<System.Reflection.MethodInfo>();

        static Session()
        {
            foreach (System.Reflection.MethodInfo m in typeof(Session).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly)) {
                System.Reflection.ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType.IsSubclassOf(typeof(Message)) && m.Name != "Send") {
                    _answers.Add(ps[0].ParameterType, m);
                } else if (ps.Length == 0 && m.Name.StartsWith("Enter", StringComparison.Ordinal)) {
                    _enters.Add(m);
                } else if (ps.Length == 0 && m.Name.StartsWith("Leave", StringComparison.Ordinal) && m.Name != "Leave") {
                    _leaves.Add(m);
                } else if (ps.Length == 0 && m.Name.StartsWith("Arrive", StringComparison.Ordinal)) {
                    _arrives.Add(m);
                } else if (ps.Length == 0 && m.Name.StartsWith("Depart", StringComparison.Ordinal)) {
                    _departs.Add(m);
                } else if (ps.Length == 2 && m.Name.StartsWith("Fill", StringComparison.Ordinal)) {
                    _fills.Add(m);
                }
            }
        }

        public ServerState State => _state;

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
            lock (_state.sync) {
                Leave();
            }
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
                    Leave();
                    Send(new ReplyPlayerLogout { result = 1 });
                } else if (msg is RequestRoleList) {
                    var reply = new ReplyRoleList { result = _account == null ? 1 : 0 };
                    reply.roles = _account == null ? new List<RoleSelectData>() : ServerState.SelectList(_account);
                    Send(reply);
                } else if (msg is RequestCreateRole create) {
                    OnCreateRole(create);
                } else if (msg is RequestEnterScene enter) {
                    OnEnterScene(enter);
                } else if (_answers.TryGetValue(msg.GetType(), out System.Reflection.MethodInfo answer)) {
                    try {
                        answer.Invoke(this, new object[] { msg });
                    } catch (System.Reflection.TargetInvocationException e) {
                        Log("error answering " + msg.GetType().Name + ": " + e.InnerException);
                    }
                } else {
                    Log("no answer for " + msg.GetType().Name);
                }
            }
        }

        private void OnAccountLogin(RequestAccountLogin msg)
        {
            // An empty account is the login's parameter error (2), which the client shows as its notice.
            if (string.IsNullOrWhiteSpace(msg.account)) {
                Send(new ReplyAccountLogin { result = 2 });
                return;
            }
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
            Leave();
            RoleState state = _state.Role(role);
            _enteringRole = state;
            WorldConfig w = _state.world;
            int zone = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalSeconds;
            uint created = _account.createTimes[role.id];
            var data = new RoleData {
                id = role.id, account_id = role.account_id, name = role.name, job = role.job, sex = role.sex,
                level = (short)role.level, hp = w.hp, hp_max = w.hp, mp = w.mp, mp_max = w.mp,
                move_speed = w.speed * 10, map_id = state.map, pos = new Vector2D { x = state.x, y = state.y }, dir = state.dir,
                role_create_time = created,
            };
            foreach (System.Reflection.MethodInfo fill in _fills) {
                fill.Invoke(this, new object[] { state, data });
            }
            Send(new NotifyRoleData {
                role_data = data, server_time = ServerState.Now(), server_time_zone = zone,
                role_create_time = created, new_guide_data = GuideData(state), faction_level = state.faction, combat_power = state.combatPower,
                is_dress_visible = state.showDress,
            });

            Task.Delay(_state.enterDelay).ContinueWith(_ => {
                lock (_state.sync) {
                    // A role that left play or logged out meanwhile (or whose session closed) enters nothing.
                    if (_enteringRole != state) {
                        return;
                    }
                    _enteringRole = null;
                    this.role = state;
                    state.session = this;
                    _state.online[state.id] = this;
                    SendEnterScene();
                    Run(_enters);
                    Run(_arrives);
                }
            });
        }

        /// <summary>
        /// The role goes to another map (or another place on this one) the way it enters the world:
        /// NotifyEnterScene, on which the client loads the map. With sync held.
        /// </summary>
        public void ChangeMap(ushort map, float x, float y)
        {
            Run(_departs);
            role.map = map;
            role.x = x;
            role.y = y;
            role.ws.map_id = map;
            SendEnterScene();
            Run(_arrives);
        }

        /// <summary>World.txt's spawn point of the map ("map_spawn map x y"), or null where it gives none.</summary>
        private string[] Spawn(int map)
        {
            return State.world.All("map_spawn").Find(v => v[0] == map.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>The role goes to the map's spawn point (its middle where world.txt gives none).</summary>
        private void ChangeMapToSpawn(ushort map)
        {
            string[] spawn = Spawn(map);
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            ChangeMap(map, spawn == null ? 0 : float.Parse(spawn[1], inv), spawn == null ? 0 : float.Parse(spawn[2], inv));
        }

        private void SendEnterScene()
        {
            int zone = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalSeconds;
            Send(new NotifyEnterScene {
                role_id = role.id, aoi_id = role.id, map_id = role.map, scene_obj_id = 1, speed = _state.world.speed,
                spawn_location = new Location { pos = new Vector2D { x = role.x, y = role.y }, dir = role.dir },
                server_time_zone = zone, server_time = ServerState.Now(), instance_guild_id = InstanceGuild(),
            });
        }

        private void Run(List<System.Reflection.MethodInfo> hooks)
        {
            foreach (System.Reflection.MethodInfo hook in hooks) {
                try {
                    hook.Invoke(this, null);
                } catch (System.Reflection.TargetInvocationException e) {
                    Log("error in " + hook.Name + ": " + e.InnerException);
                }
            }
        }

        /// <summary>The role leaves the world (logout, disconnect, entering again). With sync held.</summary>
        private void Leave()
        {
            _enteringRole = null;
            if (role == null) {
                return;
            }
            Run(_departs);
            Run(_leaves);
            _state.online.Remove(role.id);
            role.session = null;
            role = null;
        }

        /// <summary>
        /// With _state.sync held, since replies share the state's role objects.
        /// </summary>
        public void Send(Message msg)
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

        public void Log(string line)
        {
            Program.Log(_name + " " + line);
        }
    }
}
