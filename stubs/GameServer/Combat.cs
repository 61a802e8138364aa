// Stands in for the game server's world units and combat: the NPCs and monsters of each map
// (seeded from world.txt, shared by every role on the map), their entering the view of a role on
// its map, NPC talk (RequestClickNpc, NotifyDialogAction -> NotifyDialog).
using System;
using System.Collections.Generic;
using System.Globalization;
using TELNERIO.Common.Define;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;

namespace GameServer
{
    /// <summary>An NPC or monster on a map, as world.txt puts it there.</summary>
    public sealed class MapNpc
    {
        public ulong aoi;
        public ushort map;
        public ushort template;
        public float x;
        public float y;
        public short level;
        public int hp;
        public int hpMax;
        /// <summary>The damage of its hit on a role that attacks it; 0: it doesn't fight back.</summary>
        public int attack;
        /// <summary>Its first NPC_Dialog text when clicked; 0: it has no talk.</summary>
        public ushort talk;

        public bool dead => hp <= 0;
    }

    public sealed partial class ServerState
    {
        private List<MapNpc> _npcs;

        /// <summary>
        /// Every NPC and monster of every map, from world.txt's npc lines: "npc map template x y
        /// level hp attack talk"; aoi ids from 100 on, in file order. With sync held.
        /// </summary>
        public List<MapNpc> Npcs()
        {
            if (_npcs == null) {
                _npcs = new List<MapNpc>();
                CultureInfo inv = CultureInfo.InvariantCulture;
                foreach (string[] v in world.All("npc")) {
                    int hp = int.Parse(v[5], inv);
                    _npcs.Add(new MapNpc {
                        aoi = 100 + (ulong)_npcs.Count, map = ushort.Parse(v[0], inv), template = ushort.Parse(v[1], inv),
                        x = float.Parse(v[2], inv), y = float.Parse(v[3], inv), level = short.Parse(v[4], inv),
                        hp = hp, hpMax = hp, attack = int.Parse(v[6], inv), talk = ushort.Parse(v[7], inv),
                    });
                }
            }
            return _npcs;
        }

        /// <summary>The NPC of that aoi id, or null. With sync held.</summary>
        public MapNpc Npc(ulong aoi)
        {
            return Npcs().Find(n => n.aoi == aoi);
        }

        /// <summary>
        /// The talk line whose text is this one: "talk text option:next ...", each option an
        /// NPC_Dialog text leading to the next text. Null when there is none (a text without options).
        /// </summary>
        public string[] Talk(ushort text)
        {
            return world.All("talk").Find(v => v[0] == text.ToString(CultureInfo.InvariantCulture));
        }
    }

    public sealed partial class Session
    {
        /// <summary>The NPC_Dialog text the role is shown now, and its depth in the talk.</summary>
        private ushort _talkText;
        private ushort _talkLevel;

        /// <summary>The NPCs and monsters of the role's map enter its view.</summary>
        private void ArriveNpcs()
        {
            foreach (MapNpc npc in State.Npcs()) {
                if (npc.map == role.map && !npc.dead) {
                    Send(NpcEnter(npc));
                }
            }
        }

        private static NotifyNpcAoIEnter NpcEnter(MapNpc npc)
        {
            return new NotifyNpcAoIEnter {
                aoi_id = npc.aoi, template_id = npc.template, level = npc.level, hp = npc.hp, hp_max = npc.hpMax,
                move_data = new MoveData { location = new Location { pos = new Vector2D { x = npc.x, y = npc.y } } },
            };
        }

        private void OnRequestClickNpc(RequestClickNpc msg)
        {
            MapNpc npc = State.Npc(msg.npc_aoi_id);
            if (npc == null || npc.map != role.map || npc.dead || QuestClickNpc(npc.aoi, npc.template) || npc.talk == 0) {
                return;
            }
            _talkLevel = 0;
            SendTalk(npc, npc.talk);
        }

        /// <summary>The option (menu level in the high byte, its number from 1 in the low one) leads to its next text.</summary>
        private void OnNotifyDialogAction(NotifyDialogAction msg)
        {
            MapNpc npc = State.Npc(msg.target_id);
            string[] talk = State.Talk(_talkText);
            int option = msg.option & 0xFF;
            if (npc == null || talk == null || (msg.option >> 8) != _talkLevel || option < 1 || option >= talk.Length) {
                return;
            }
            _talkLevel++;
            SendTalk(npc, ushort.Parse(talk[option].Split(':')[1], CultureInfo.InvariantCulture));
        }

        /// <summary>The text and its options.</summary>
        private void SendTalk(MapNpc npc, ushort text)
        {
            _talkText = text;
            var datas = new List<DialogData>();
            string[] talk = State.Talk(text);
            for (int i = 1; talk != null && i < talk.Length; i++) {
                datas.Add(new DialogData { type = 1, id = ushort.Parse(talk[i].Split(':')[0], CultureInfo.InvariantCulture), option = (ushort)i });
            }
            Send(new NotifyDialog { target_type = 1, target_id = npc.aoi, menu_level = _talkLevel, text_id = text, datas = datas });
        }
    }
}
