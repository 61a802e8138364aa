// Stands in for the game server's quests: the quests it hands out (world.txt quest lines), each
// role's accepted quests with their kill counts and its finished quests, sent on entering
// (NotifyInitQuest); an NPC's click offers its quests to accept or submit (NotifyQuestAction),
// accept, submit (the exp and money reward; the chain's next quest accepted) and drop; kills
// count (NotifyQuestLog); a daily loop quest (daily_quest lines) is accepted and submitted
// directly, as often a day as its line allows (the client's role limit 33 counts them), and may be
// finished at once for its public action's price.
using System.Collections.Generic;
using System.Globalization;
using TELNERIO.Common.QuestDataDef;
using TELNERIO.Common.PublicActionDef;
using TELNERIO.Common.QuestDef;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.C2SS_Quest;
using TELNERIO.Proto.PropertyDispatch;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.SS2C_Quest;

namespace GameServer
{
    /// <summary>A quest as world.txt gives it: "quest id level npc target count exp money next".</summary>
    public sealed class QuestDef
    {
        public ushort id;
        public int level;
        /// <summary>The NPC_Template id it is accepted and submitted at.</summary>
        public ushort npc;
        /// <summary>The NPC template whose kills it counts.</summary>
        public ushort target;
        public ushort count;
        public int exp;
        public int money;
        /// <summary>The quest that follows it in its chain, offered once this one is finished; 0: none.</summary>
        public ushort next;

        public static List<QuestDef> All(WorldConfig world)
        {
            var list = new List<QuestDef>();
            CultureInfo inv = CultureInfo.InvariantCulture;
            foreach (string[] v in world.All("quest")) {
                list.Add(new QuestDef {
                    id = ushort.Parse(v[0], inv), level = int.Parse(v[1], inv), npc = ushort.Parse(v[2], inv),
                    target = ushort.Parse(v[3], inv), count = ushort.Parse(v[4], inv), exp = int.Parse(v[5], inv),
                    money = int.Parse(v[6], inv), next = ushort.Parse(v[7], inv),
                });
            }
            return list;
        }
    }

    public sealed partial class RoleState
    {
        /// <summary>The accepted quests and their condition count.</summary>
        public readonly Dictionary<ushort, ushort> quests = new Dictionary<ushort, ushort>();
        /// <summary>The finished quests and how often.</summary>
        public readonly Dictionary<ushort, ushort> finishedQuests = new Dictionary<ushort, ushort>();
        /// <summary>The exp the role's quests gave it.</summary>
        public long exp;
        /// <summary>The daily loop quests the role finished today.</summary>
        public int dailyDone;

        /// <summary>Exp reaches the role, and the client hears its new value.</summary>
        public void AddExp(int add)
        {
            exp += add;
            session?.Send(new NotifyExp { cur_exp = exp, add_exp = add });
        }
    }

    public sealed partial class Session
    {
        /// <summary>The role limit the client counts the finished daily loop quests in (LimitPropertyType.QUEST_LIMIT_COUNT_DAILY).</summary>
        private const ushort DAILY_QUESTS_LIMIT = 33;
        private List<QuestDef> _questDefs;

        private List<QuestDef> QuestDefs => _questDefs ?? (_questDefs = QuestDef.All(State.world));

        /// <summary>
        /// The quest's transfer takes the role beside the NPC it goes to (its Quest_Template row's
        /// StartNPCID, FinishNPCID or the target of its first condition), free with its VIP
        /// privilege, else for one Public_GlobalParameter 491 item or 30 diamonds (bound ones
        /// first, as the client checks both); refused (1) without that NPC on a map or the price.
        /// </summary>
        private void OnRequestQuestTransfer(RequestQuestTransfer msg)
        {
            string column = msg.quest_transfer_type == QuestTransferType.TO_ACCEPT_NPC ? "StartNPCID" : msg.quest_transfer_type == QuestTransferType.TO_SUBMIT_NPC ? "FinishNPCID" : "ConditionTargetID1";
            int template = Tables.Int("Quest_Template", msg.quest_id, column);
            MapNpc npc = State.Npcs().Find(n => n.template == template && !n.dead);
            ushort item = (ushort)Tables.Int("Public_GlobalParameter", 491, "Parameter");
            bool free = Tables.Rows("VIP_Privilege").Exists(r => Tables.Int(r, "Level") == role.VipLevel() && Tables.Int(r, "PrivilegeID") == (int)Game.GameLogic.EVIPPrivilege.FREE_QUEST_TRANSFER);
            if (npc == null || !(free || (item != 0 && role.TakeItems(item, 1)) || role.PayDiamonds(Tables.Int("Public_GlobalParameter", 30, "Parameter")))) {
                Send(new ReplyQuestTransfer { quest_id = msg.quest_id, result = 1 });
                return;
            }
            Send(new ReplyQuestTransfer { quest_id = msg.quest_id, result = 0 });
            ChangeMap(npc.map, npc.x, npc.y);
        }

        private QuestDef Quest(ushort id)
        {
            return QuestDefs.Find(q => q.id == id);
        }

        /// <summary>The quest's state for the client; a daily loop quest carries the loop condition its line names.</summary>
        private QuestData QuestData(ushort id, ushort count)
        {
            var data = new QuestData { quest_id = id, fc_logs = new List<ushort> { count }, loop_sequence_ids = new List<ushort>() };
            string[] daily = Daily(id);
            if (daily != null) {
                data.loop_sequence_ids.Add(ushort.Parse(daily[2], CultureInfo.InvariantCulture));
            }
            return data;
        }

        /// <summary>The quest's daily_quest line, or null when it is no daily loop quest.</summary>
        private string[] Daily(ushort id)
        {
            return State.world.All("daily_quest").Find(v => v[0] == id.ToString(CultureInfo.InvariantCulture));
        }

        private void EnterQuests()
        {
            var msg = new NotifyInitQuest { accepteds = new List<QuestData>(), finisheds = new List<FinishQuest>() };
            foreach (KeyValuePair<ushort, ushort> q in role.quests) {
                msg.accepteds.Add(QuestData(q.Key, q.Value));
            }
            foreach (KeyValuePair<ushort, ushort> q in role.finishedQuests) {
                msg.finisheds.Add(new FinishQuest { quest_id = q.Key, finish_count = q.Value });
            }
            Send(msg);
            SendDailyDone();
        }

        private void SendDailyDone()
        {
            SendLimit(DAILY_QUESTS_LIMIT, role.dailyDone);
        }

        /// <summary>0 when the role may accept the quest now, else the QuestResult that refuses it.</summary>
        private int QuestRefusal(QuestDef q)
        {
            if (role.quests.ContainsKey(q.id)) {
                return QuestResult.REPEAT_ACCEPT;
            }
            string[] daily = Daily(q.id);
            if (daily != null ? role.dailyDone >= int.Parse(daily[1], CultureInfo.InvariantCulture) : role.finishedQuests.ContainsKey(q.id)) {
                return daily != null ? QuestResult.FINISH_COUNT_LIMIT : QuestResult.FINISHED;
            }
            if (role.ws.level < q.level) {
                return QuestResult.PLAYER_MIN_LEVEL_LIMIT;
            }
            QuestDef before = QuestDefs.Find(p => p.next == q.id);
            return before != null && !role.finishedQuests.ContainsKey(before.id) ? QuestResult.PRE_QUEST : 0;
        }

        /// <summary>
        /// A click on an NPC: the quests it offers (to submit when done, to accept when the role
        /// may) go to the client. False when it offers none.
        /// </summary>
        public bool QuestClickNpc(ulong aoi, ushort template)
        {
            var action = new NotifyQuestAction { quest_list = new List<QuestActionData>() };
            foreach (QuestDef q in QuestDefs) {
                if (q.npc != template) {
                    continue;
                }
                if (role.quests.TryGetValue(q.id, out ushort count) ? count >= q.count : QuestRefusal(q) == 0) {
                    action.quest_list.Add(new QuestActionData {
                        quest_id = q.id, action = (ushort)(role.quests.ContainsKey(q.id) ? 2 : 1), npc_aoi_id = aoi,
                        loop_sequence_ids = new List<ushort>(),
                    });
                }
            }
            if (action.quest_list.Count == 0) {
                return false;
            }
            Send(action);
            return true;
        }

        /// <summary>A monster killed by the role counts for its kill quests; it may clear a drama level or a team level, it scores on a gold boss map, in the blood fight or the evil shadow's.</summary>
        partial void Killed(MapNpc npc)
        {
            DramaKilled(npc);
            TeamLevelKilled(npc);
            GoldBossKilled(npc);
            BloodFightKilled(npc);
            EvilFightKilled(npc);
            BattleFieldKilled(npc);
            foreach (QuestDef q in QuestDefs) {
                if (q.target == npc.template && role.quests.TryGetValue(q.id, out ushort count) && count < q.count) {
                    role.quests[q.id] = ++count;
                    Send(new NotifyQuestLog { quest_id = q.id, fc_logs = new List<FCLogNode> { new FCLogNode { fc_idx = 0, fc = count } } });
                }
            }
        }

        private void OnRequestAcceptQuest(RequestAcceptQuest msg)
        {
            QuestDef q = Quest(msg.quest_id);
            int refusal = q == null ? QuestResult.UNACCEPT : QuestRefusal(q);
            if (refusal != 0) {
                Send(new ReplyAcceptQuest { result = (ushort)refusal, quest = QuestData(msg.quest_id, 0) });
                return;
            }
            role.quests[q.id] = 0;
            Send(new ReplyAcceptQuest { result = QuestResult.SUCCEED, quest = QuestData(q.id, 0) });
        }

        /// <summary>A loop quest accepted away from its NPC: as at the NPC.</summary>
        private void OnRequestDirectAccept(RequestDirectAccept msg)
        {
            OnRequestAcceptQuest(new RequestAcceptQuest { quest_id = msg.quest_id });
        }

        /// <summary>
        /// A held loop quest finished at once (the client's pay to finish: public action
        /// BUY_FINISH_QUEST_SMONEY, its first use's price in its money) and submitted; short of
        /// the price it stays unfinished.
        /// </summary>
        private void OnRequestDirectSubmit(RequestDirectSubmit msg)
        {
            QuestDef q = Quest(msg.quest_id);
            if (q != null && role.quests.TryGetValue(q.id, out ushort count) && count < q.count) {
                int type, price = ActionPrice(PublicActionType.BUY_FINISH_QUEST_SMONEY, 1, out type);
                if (!PayIn(type, price)) {
                    Send(new ReplySubmitQuest { quest_id = q.id, result = QuestResult.UNFINISH });
                    return;
                }
                role.quests[q.id] = q.count;
            }
            SubmitQuest(msg.quest_id);
        }

        private void OnRequestSubmitQuest(RequestSubmitQuest msg)
        {
            SubmitQuest(msg.quest_id);
        }

        /// <summary>Submits the quest if the role finished it: the reward (a daily one counts), the chain's next quest.</summary>
        private void SubmitQuest(ushort id)
        {
            QuestDef q = Quest(id);
            if (q == null || !role.quests.TryGetValue(q.id, out ushort count)) {
                Send(new ReplySubmitQuest { quest_id = id, result = QuestResult.UNACCEPT });
                return;
            }
            if (count < q.count) {
                Send(new ReplySubmitQuest { quest_id = q.id, result = QuestResult.UNFINISH });
                return;
            }
            role.quests.Remove(q.id);
            role.finishedQuests.TryGetValue(q.id, out ushort finished);
            role.finishedQuests[q.id] = ++finished;
            Send(new ReplySubmitQuest { quest_id = q.id, result = QuestResult.SUCCEED, finish_count = finished });
            QuestReward(q.exp, q.money);
            if (Daily(q.id) != null) {
                role.dailyDone++;
                SendDailyDone();
            }
            // The chain goes on: its next quest is accepted at once (the client shows no accept
            // dialog for a quest that follows the one just submitted).
            QuestDef next = Quest(q.next);
            if (next != null && QuestRefusal(next) == 0) {
                role.quests[next.id] = 0;
                Send(new ReplyAcceptQuest { result = QuestResult.SUCCEED, quest = QuestData(next.id, 0) });
            }
        }

        /// <summary>The reward reaches the role: its exp and money, and the client's values of them.</summary>
        private void QuestReward(int exp, int money)
        {
            role.AddExp(exp);
            role.AddMoney(money);
        }

        private void FillQuests(RoleState state, RoleData data)
        {
            data.exp = state.exp;
        }

        private void OnRequestDropQuest(RequestDropQuest msg)
        {
            bool held = role.quests.Remove(msg.quest_id);
            Send(new ReplyDropQuest { quest_id = msg.quest_id, result = (ushort)(held ? QuestResult.SUCCEED : QuestResult.UNACCEPT) });
        }
    }
}
