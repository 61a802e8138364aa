// Stands in for the game's server side of the account and the world: deleting and recovering a
// role on the select screen (the deleted role waits out a countdown before it is gone), the GM
// commands (RequestCommand: "npc_call,<template>,<n>" brings n more of world.txt's NPCs of that
// template to the role's side, "beat_out,<aoi>,..." kills that unit, "kick" drops the session,
// "systemtip,<id>" sends that notice, any other is answered as unknown), and world transfers to the
// maps world.txt gives a spawn point (paid as Public_Consume 15 says).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.C2WS_Login;
using TELNERIO.Proto.DebugCommand;
using TELNERIO.Proto.PropertyDispatch;
using TELNERIO.Proto.WS2C_Login;
using C2SS_Common = TELNERIO.Proto.C2SS_Common;
using SS2C_Common = TELNERIO.Proto.SS2C_Common;

namespace GameServer
{
    public sealed partial class Session
    {
        private const ushort FS_NORMAL = 0, FS_DELETING = 1, FS_DELETED = 2;

        /// <summary>When each role being deleted is gone (unix seconds), by role id.</summary>
        private static readonly Dictionary<ulong, int> _deleteAt = new Dictionary<ulong, int>();

        /// <summary>
        /// The role's status and the seconds left of its delete countdown, as of now: a role whose
        /// countdown ran out is deleted. With sync held.
        /// </summary>
        public static void Countdown(RoleDataWS role)
        {
            int at;
            if (!_deleteAt.TryGetValue(role.id, out at)) {
                return;
            }
            role.destroy_time = Math.Max(0, at - ServerState.Now());
            role.role_status = (ushort)((role.role_status & 0x80) | (role.destroy_time > 0 ? FS_DELETING : FS_DELETED));
        }

        private RoleDataWS OwnRole(ulong id)
        {
            RoleDataWS role = _account == null ? null : _account.roles.Find(r => r.id == id);
            if (role != null) {
                Countdown(role);
            }
            return role;
        }

        private void OnRequestDeleteRole(RequestDeleteRole msg)
        {
            RoleDataWS role = OwnRole(msg.role_id);
            if (role == null || (role.role_status & ~0x80) != FS_NORMAL) {
                Send(new ReplyDeleteRole { result = 1, role_id = msg.role_id });
                return;
            }
            _deleteAt[role.id] = ServerState.Now() + int.Parse(State.world.All("delete_seconds")[0][0], CultureInfo.InvariantCulture);
            Countdown(role);
            Send(new ReplyDeleteRole { result = 0, role_id = role.id, role_status = role.role_status, destroy_overtime = role.destroy_time });
        }

        private void OnRequestRecoverRole(RequestRecoverRole msg)
        {
            RoleDataWS role = OwnRole(msg.role_id);
            if (role == null || (role.role_status & ~0x80) == FS_DELETED) {
                Send(new ReplyRecoverRole { result = 1, role_id = msg.role_id });
                return;
            }
            _deleteAt.Remove(role.id);
            role.role_status = (ushort)(role.role_status & 0x80);
            role.destroy_time = 0;
            Send(new ReplyRecoverRole { result = 0, role_id = role.id });
        }

        private void OnRequestCommand(RequestCommand msg)
        {
            string[] args = (msg.command ?? "").Split(',');
            ushort id;
            int count;
            ulong aoi;
            if (args[0] == "kick") {
                Send(new ReplyCommand { result = "kick: the session is closed" });
                _socket.Shutdown(SocketShutdown.Both);
            } else if (args[0] == "npc_call" && args.Length > 2 && role != null && ushort.TryParse(args[1], out id)
                && int.TryParse(args[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out count)) {
                Send(new ReplyCommand { result = CallNpcs(id, count) });
            } else if (args[0] == "beat_out" && args.Length > 1 && role != null && ulong.TryParse(args[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out aoi)) {
                MapNpc npc = State.Npc(aoi);
                if (npc == null || npc.map != role.map || npc.dead) {
                    Send(new ReplyCommand { result = "beat_out: no such unit here" });
                    return;
                }
                Send(new ReplyCommand { result = "beat_out " + npc.aoi });
                npc.hp = 0;
                SendMap(role.map, new BroadcastClientUpdataProperty { aoi_id = npc.aoi, pro_value_array = new List<DispatchBaseData> { Hp(0) } });
                Kill(npc);
            } else if (args[0] == "systemtip" && args.Length > 1 && ushort.TryParse(args[1], out id)) {
                Send(new ReplyCommand { result = "systemtip " + id });
                Send(new SS2C_Common.NotifySystemTip { system_id = id });
            } else {
                Send(new ReplyCommand { result = "unknown command: " + msg.command });
            }
        }

        /// <summary>
        /// Count more NPCs of the template world.txt places (the first npc line of it gives their
        /// level, hp, attack and talk) come to the role's side, in view of the roles on its map.
        /// </summary>
        private string CallNpcs(ushort template, int count)
        {
            List<MapNpc> npcs = State.Npcs();
            MapNpc like = npcs.Find(n => n.template == template);
            if (like == null) {
                return "npc_call: no npc of template " + template;
            }
            for (int i = 0; i < count; i++) {
                var npc = new MapNpc {
                    aoi = 100 + (ulong)npcs.Count, map = role.map, template = template, x = role.x + 1 + i, y = role.y + 1,
                    level = like.level, hp = like.hpMax, hpMax = like.hpMax, attack = like.attack, talk = like.talk,
                };
                npcs.Add(npc);
                SendMap(role.map, NpcEnter(npc));
            }
            return "npc_call: " + count + " of template " + template;
        }

        /// <summary>
        /// To the spawn point world.txt gives the map ("map_spawn map x y"); a map with none is
        /// refused.
        /// </summary>
        private void OnRequestWorldTransfer(C2SS_Common.RequestWorldTransfer msg)
        {
            if (role == null) {
                return;
            }
            if (Spawn(msg.map_id) == null) {
                Send(new SS2C_Common.ReplyWorldTransfer { map_id = msg.map_id, err_code = SS2C_Common.ReplyWorldTransferErrType.FAIL_MAP });
                return;
            }
            // The transfer's cost (Public_Consume 15, by the role's level), when it has one; short, nothing is paid.
            Dictionary<string, string> cost = Consume(TELNERIO.Common.PublicConsumeDef._.WORLD_TRANSFER_CONSUME_ID);
            if (cost != null && !PayConsume(cost)) {
                Send(new SS2C_Common.ReplyWorldTransfer { map_id = msg.map_id, err_code = SS2C_Common.ReplyWorldTransferErrType.FAIL_COST });
                return;
            }
            ChangeMapToSpawn(msg.map_id);
        }
    }
}
