// Stands in for the game's server state: accounts and their roles, kept in memory for the run, the
// online sessions by role, each role's state (RoleState, one partial file a job area), and the world
// a role enters (read from world.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TELNERIO.Common.RoleDef;

namespace GameServer
{
    public sealed class WorldConfig
    {
        public ushort map;
        public float x;
        public float y;
        public float dir;
        public int speed;
        public short level;
        public int hp;
        public int mp;
        /// <summary>Every line by its key, in file order: a key may stand on many lines ("item 1001 5").</summary>
        public readonly Dictionary<string, List<string[]>> lines = new Dictionary<string, List<string[]>>();

        /// <summary>The values of each line of this key, split at white space; none when it is absent.</summary>
        public List<string[]> All(string key)
        {
            return lines.TryGetValue(key, out List<string[]> list) ? list : new List<string[]>();
        }

        /// <summary>
        /// "key value" lines; # starts a comment. Every key of the start must be there.
        /// </summary>
        public static WorldConfig Load(string path)
        {
            var values = new Dictionary<string, string>();
            var lines = new Dictionary<string, List<string[]>>();
            foreach (string raw in File.ReadAllLines(path)) {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0) {
                    continue;
                }
                string[] kv = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                if (kv.Length != 2) {
                    throw new FormatException(path + ": expected \"key value\": " + raw);
                }
                values[kv[0]] = kv[1].Trim();
                if (!lines.ContainsKey(kv[0])) {
                    lines[kv[0]] = new List<string[]>();
                }
                lines[kv[0]].Add(kv[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }
            Func<string, string> get = key => values.TryGetValue(key, out string v) ? v : throw new FormatException(path + ": no " + key);
            CultureInfo inv = CultureInfo.InvariantCulture;
            var world = new WorldConfig {
                map = ushort.Parse(get("map"), inv),
                x = float.Parse(get("x"), inv),
                y = float.Parse(get("y"), inv),
                dir = float.Parse(get("dir"), inv),
                speed = int.Parse(get("speed"), inv),
                level = short.Parse(get("level"), inv),
                hp = int.Parse(get("hp"), inv),
                mp = int.Parse(get("mp"), inv),
            };
            foreach (var kv in lines) {
                world.lines[kv.Key] = kv.Value;
            }
            return world;
        }
    }

    public sealed class Account
    {
        public uint id;
        public string name;
        public string portal;
        public int lastLoginTime;
        public readonly List<RoleDataWS> roles = new List<RoleDataWS>();
        public readonly Dictionary<ulong, uint> createTimes = new Dictionary<ulong, uint>();
    }

    public sealed partial class ServerState
    {
        public readonly WorldConfig world;
        /// <summary>
        /// Milliseconds between NotifyRoleData and NotifyEnterScene, the time the client takes to
        /// go into its play step before it loads the map.
        /// </summary>
        public readonly int enterDelay;
        public readonly object sync = new object();

        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private readonly Dictionary<ulong, RoleState> _roles = new Dictionary<ulong, RoleState>();
        /// <summary>The sessions in the world, by role id.</summary>
        public readonly Dictionary<ulong, Session> online = new Dictionary<ulong, Session>();
        private uint _nextAccountId = 1;
        private ulong _nextRoleId = 10001;

        public ServerState(WorldConfig world, int enterDelay)
        {
            this.world = world;
            this.enterDelay = enterDelay;
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// The account user@platform, made on its first login. With sync held.
        /// </summary>
        public Account Login(string user, string platform, string portal)
        {
            string key = user + "@" + platform;
            Account account;
            if (!_accounts.TryGetValue(key, out account)) {
                account = new Account { id = _nextAccountId++, name = user };
                _accounts.Add(key, account);
            }
            account.portal = portal;
            return account;
        }

        /// <summary>
        /// With sync held: 0 and the new role, or 2 (empty name) / 1 (name taken) and null.
        /// </summary>
        public int CreateRole(Account account, string name, int job, int sex, out RoleDataWS role)
        {
            role = null;
            if (string.IsNullOrEmpty(name)) {
                return 2;
            }
            foreach (Account a in _accounts.Values) {
                if (a.roles.Exists(r => r.name == name)) {
                    return 1;
                }
            }
            role = new RoleDataWS {
                id = _nextRoleId++, account_id = account.id, name = name, portal_flag = account.portal,
                job = (ushort)job, sex = (ushort)sex, level = (ushort)world.level, map_id = world.map,
            };
            account.roles.Add(role);
            account.createTimes[role.id] = (uint)Now();
            return 0;
        }

        /// <summary>The role's state for the run, seeded from world.txt on its first use. With sync held.</summary>
        public RoleState Role(RoleDataWS role)
        {
            RoleState state;
            if (!_roles.TryGetValue(role.id, out state)) {
                state = new RoleState(role, world);
                _roles.Add(role.id, state);
            }
            return state;
        }

        /// <summary>Every role made in this run, online or not. With sync held.</summary>
        public IEnumerable<RoleState> Roles()
        {
            foreach (Account a in _accounts.Values) {
                foreach (RoleDataWS r in a.roles) {
                    yield return Role(r);
                }
            }
        }

        /// <summary>The role of that name, or null. With sync held.</summary>
        public RoleState FindRole(string name)
        {
            foreach (RoleState r in Roles()) {
                if (r.ws.name == name) {
                    return r;
                }
            }
            return null;
        }

        public static List<RoleSelectData> SelectList(Account account)
        {
            var list = new List<RoleSelectData>();
            foreach (RoleDataWS role in account.roles) {
                Session.Countdown(role);
                list.Add(new RoleSelectData { role_ws = role });
            }
            return list;
        }
    }
}

namespace GameServer
{
    /// <summary>
    /// A role's state for the run. Each job area adds its part in its own file (partial) and seeds
    /// it from world.txt in a method named Seed... taking the WorldConfig, which the constructor
    /// calls.
    /// </summary>
    public sealed partial class RoleState
    {
        public readonly RoleDataWS ws;
        public ushort map;
        public float x;
        public float y;
        public float dir;
        /// <summary>The role's session while it is in the world, else null.</summary>
        public Session session;

        public RoleState(RoleDataWS ws, WorldConfig world)
        {
            this.ws = ws;
            map = world.map;
            x = world.x;
            y = world.y;
            dir = world.dir;
            foreach (System.Reflection.MethodInfo seed in GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)) {
                if (seed.Name.StartsWith("Seed", StringComparison.Ordinal) && seed.GetParameters().Length == 1) {
                    seed.Invoke(this, new object[] { world });
                }
            }
        }

        public ulong id => ws.id;
        public string name => ws.name;
    }
}
