// Stands in for the game's ranking server: the role boards (BillboardType 1 the combat value, 2 the
// level), hourly and weekly, each ranked by its own value over every role of this run,
// five rows a page, and a role's own rank on it; the faction kings (BillboardType 41 justice, 42
// evil): the roles of that side, the highest faction level first; a monster's damage list; the
// billboard activities (world.txt billboard_activity lines), each ranking the roles on its board.
using System.Collections.Generic;
using System.Globalization;
using TELNERIO.Common.BillboardDef;
using TELNERIO.Proto.C2TS_Billboard;
using TELNERIO.Proto.TS2C_Billboard;
using TELNERIO.Proto.WS2C_Common;

namespace GameServer
{
    public sealed partial class Session
    {
        private const int BILLBOARD_PAGE_SIZE = 5;

        /// <summary>A role's value on a role board of that type; 0 on a board of another kind.</summary>
        private static int BoardValue(RoleState r, ushort type)
        {
            return type == BillboardType.ROLE_COMBAT_VALUE_0 ? r.combatPower : type == BillboardType.ROLE_LEVEL_0 ? r.ws.level : 0;
        }

        /// <summary>Every role of the run by the board's value, highest first; a tie keeps the older role first.</summary>
        private List<RoleState> Board(ushort type)
        {
            var list = new List<RoleState>(State.Roles());
            list.Sort((a, b) => BoardValue(a, type) != BoardValue(b, type) ? BoardValue(b, type).CompareTo(BoardValue(a, type)) : a.id.CompareTo(b.id));
            return list;
        }

        private void OnRequestBillboardDatum(RequestBillboardDatum msg)
        {
            List<RoleState> board = Board(msg.billboard_type);
            var reply = new ReplyBillboardRoleDatum {
                billboard_period_type = msg.billboard_period_type, billboard_type = msg.billboard_type, page_index = msg.page_index,
                total_pages = (uint)((board.Count + BILLBOARD_PAGE_SIZE - 1) / BILLBOARD_PAGE_SIZE),
                datum = new List<BillboardRoleData>(),
            };
            for (int i = ((int)msg.page_index - 1) * BILLBOARD_PAGE_SIZE; i >= 0 && i < board.Count && reply.datum.Count < BILLBOARD_PAGE_SIZE; i++) {
                reply.datum.Add(new BillboardRoleData { role_name = board[i].name, job = board[i].ws.job, value = BoardValue(board[i], msg.billboard_type) });
            }
            Send(reply);
        }

        private void OnRequestBillboardRank(RequestBillboardRank msg)
        {
            int index = Board(msg.billboard_type).FindIndex(r => r.id == msg.role_id);
            Send(new ReplyBillboardRank { billboard_period_type = msg.billboard_period_type, billboard_type = msg.billboard_type, rank = (uint)(index + 1) });
        }

        /// <summary>
        /// The billboard activities at entering: world.txt billboard_activity lines (sequence id, the
        /// board it ranks by (BillboardType), the hours it lasts from the server's start, the ranks it
        /// rewards and their gift pack (Item_Gift, as the dynamic gift), its name).
        /// </summary>
        private void EnterBillboardActivities()
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            Send(new NotifyBillboardActivity2OnEnterGame {
                activities = State.world.All("billboard_activity").ConvertAll(v => new BillboardActivity2 {
                    sequence_id = uint.Parse(v[0], inv), billboard_type = ushort.Parse(v[1], inv), start_time = (uint)State.started,
                    finish_time = (uint)(State.started + int.Parse(v[2], inv) * 3600), client_show_over_time = (uint)(State.started + int.Parse(v[2], inv) * 3600),
                    conditions = new List<Activity2Condition> { new Activity2Condition { billboard_rank = ushort.Parse(v[3], inv), dynamic_gift_id = uint.Parse(v[4], inv) } },
                    activity_name = string.Join(" ", v, 5, v.Length - 5),
                }),
            });
        }

        /// <summary>A billboard activity's board: its first count roles, and the asker's rank and value on it.</summary>
        private void OnRequestBillboardActivityRankInfo(RequestBillboardActivityRankInfo msg)
        {
            List<RoleState> board = Board(msg.billboard_type);
            Send(new ReplyBillboardActivityRankInfo {
                billboard_type = msg.billboard_type, count = msg.count, your_rank = (uint)(board.IndexOf(role) + 1), your_val = BoardValue(role, msg.billboard_type),
                datum = board.GetRange(0, System.Math.Min(msg.count, board.Count)).ConvertAll(r => new BillboardActivityRoleData { role_name = r.name, value = BoardValue(r, msg.billboard_type) }),
            });
        }

        /// <summary>The roles that hurt a monster (its damage rank, NPC_Template BelongType 2), the most damage first.</summary>
        private void OnRequestNpcDamageList(TELNERIO.Proto.C2SS_Common.RequestNpcDamageList msg)
        {
            MapNpc npc = State.Npcs().Find(n => n.aoi == msg.npc_aoi_id);
            var reply = new TELNERIO.Proto.SS2C_Common.ReplyNpcDamageList { npc_aoi_id = msg.npc_aoi_id, damage_list = new List<TELNERIO.Proto.SS2C_Common.NpcDamageData>() };
            var hurt = new List<KeyValuePair<ulong, int>>(npc == null ? new Dictionary<ulong, int>() : npc.damageBy);
            hurt.Sort((a, b) => b.Value.CompareTo(a.Value));
            foreach (KeyValuePair<ulong, int> d in hurt) {
                RoleState r = new List<RoleState>(State.Roles()).Find(x => x.id == d.Key);
                reply.damage_list.Add(new TELNERIO.Proto.SS2C_Common.NpcDamageData {
                    damage_name = new TELNERIO.Proto.SS2C_Common.NpcDamageName { name = r == null ? "" : r.name }, score = d.Value,
                });
            }
            Send(reply);
        }

        /// <summary>
        /// The faction kings: the first val roles of the board's side, the highest faction level
        /// first (a tie keeps the older role first), each with its worn items and, as its value, the
        /// faction value its level needs (Faction_Level LevelValue), from which the page reads the level.
        /// </summary>
        private void OnRequestBillboardRoleRankInfo(RequestBillboardRoleRankInfo msg)
        {
            int side = msg.billboard_type == BillboardType.FACTION_JUSTICE ? 1 : msg.billboard_type == BillboardType.FACTION_EVIL ? -1 : 0;
            var kings = new List<RoleState>(State.Roles()).FindAll(r => side != 0 && System.Math.Sign(r.faction) == side);
            kings.Sort((a, b) => a.faction != b.faction ? System.Math.Abs(b.faction).CompareTo(System.Math.Abs(a.faction)) : a.id.CompareTo(b.id));
            var reply = new ReplyBillboardRoleRankInfo {
                billboard_period_type = msg.billboard_period_type, billboard_type = msg.billboard_type, val = msg.val, datum = new List<BillboardRoleDataEx>(),
            };
            foreach (RoleState r in kings.GetRange(0, System.Math.Min(msg.val, kings.Count))) {
                var worn = new List<ushort>();
                foreach (TELNERIO.Common.ItemDataDef.ItemInstData item in r.items.Values) {
                    if (item.global_index / 1000 == RoleState.EQUIP) worn.Add(item.template_id);
                }
                reply.datum.Add(new BillboardRoleDataEx {
                    role_id = r.id, name = r.name, job = r.ws.job, value = Tables.Int("Faction_Level", r.faction, "LevelValue"),
                    equip_disp_info = new TELNERIO.Common.ItemDataDef.EquipDisplayInfo { disp_item_ids = worn },
                });
            }
            Send(reply);
        }
    }
}
