// Stands in for the game server's view of the players: each role's place and move on its map, kept
// from its move requests (the last position it has crossed) and passed to the other roles on that
// map (NotifyMove, NotifyMoveTo, NotifyStop); a move breaks the role's chant. The roles on a map
// enter each other's view when one arrives (NotifyPlayerAoIEnter, both ways) and leave it when one
// departs (NotifyAoILeave). A role's aoi id is its role id. The NPCs and monsters are another
// file's (Combat.cs).
using System.Collections.Generic;
using TELNERIO.Common.Define;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The role's move now (MoveOp: stop, move by direction, move to the target).</summary>
        public ushort moveOp;
        public float targetX;
        public float targetY;
    }

    public sealed partial class Session
    {
        private void OnRequestMove(RequestMove msg)
        {
            if (Moved(msg.across_pos, msg.dir, MoveOp.MOVE)) {
                ToViewers(new NotifyMove { aoi_id = role.id, location = Place(role) });
            }
        }

        private void OnRequestMoveTo(RequestMoveTo msg)
        {
            if (msg.target_pos != null && Moved(msg.across_pos, role.dir, MoveOp.MOVE_TO)) {
                role.targetX = msg.target_pos.x;
                role.targetY = msg.target_pos.y;
                ToViewers(new NotifyMoveTo { aoi_id = role.id, location = Place(role), target_pos = msg.target_pos });
            }
        }

        private void OnRequestStop(RequestStop msg)
        {
            if (Moved(msg.across_pos, msg.dir, MoveOp.STOP)) {
                ToViewers(new NotifyStop { aoi_id = role.id, location = Place(role) });
            }
        }

        /// <summary>The role is where it last crossed, facing dir, doing op; false when it is not in the world.</summary>
        private bool Moved(List<Vector2D> across, float dir, int op)
        {
            if (role == null) {
                return false;
            }
            if (across != null && across.Count > 0) {
                role.x = across[across.Count - 1].x;
                role.y = across[across.Count - 1].y;
            }
            role.dir = dir;
            role.moveOp = (ushort)op;
            if (op != MoveOp.STOP) {
                BreakChant();
            }
            return true;
        }

        /// <summary>The role and the other roles on its map enter each other's view.</summary>
        private void ArrivePlayers()
        {
            role.moveOp = MoveOp.STOP;
            foreach (Session other in Viewers()) {
                other.Send(PlayerEnter(role));
                Send(PlayerEnter(other.role));
            }
        }

        /// <summary>The role leaves the view of the other roles on its map.</summary>
        private void DepartPlayers()
        {
            ToViewers(new NotifyAoILeave { aoi_id = role.id });
        }

        /// <summary>The other roles' sessions on this role's map.</summary>
        private List<Session> Viewers()
        {
            List<Session> list = OnMap(role.map);
            list.Remove(this);
            return list;
        }

        private void ToViewers(PKit.Message msg)
        {
            foreach (Session s in Viewers()) {
                s.Send(msg);
            }
        }

        private static Location Place(RoleState r)
        {
            return new Location { pos = new Vector2D { x = r.x, y = r.y }, dir = r.dir };
        }

        /// <summary>What another client shows of the role: who it is, its guild, its PvP mode, whether its dress shows, its bars and its move.</summary>
        private NotifyPlayerAoIEnter PlayerEnter(RoleState r)
        {
            WorldConfig w = State.world;
            GuildState g;
            _guilds.TryGetValue(r.guild, out g);
            return new NotifyPlayerAoIEnter {
                aoi_id = r.id, role_id = r.id, name = r.name, level = r.ws.level, job = r.ws.job, social = r.ws.sex,
                hp = r.hp, hp_max = r.hpMax, mp = w.mp, mp_max = w.mp, speed = w.speed, faction_level = r.faction,
                medium_guild_id = r.guild, medium_guild_name = g == null ? "" : g.name, pvp_mode = r.pvpMode,
                flag = (ushort)(r.showDress ? PlayerAoIEnterFlagMask.DRESS_VISIBLE : 0),
                move_data = new MoveData {
                    move_op = r.moveOp, location = Place(r),
                    target_pos = new Vector2D { x = r.targetX, y = r.targetY },
                },
            };
        }
    }
}
