// Stands in for the game server's martial art pages beyond the skill tree (Growth.cs): the class's
// job skill learned once its papers are all gathered (world.txt skill_leaves), the self-created
// skills (the MartialArt_Copy targets) thought of and researched until understood (world.txt
// research_gain a research), and a learned skill copied into its scroll; costs as Public_Consume and
// MartialArt_Copy say, the researches a day as Role_LimitProperty says; the role's spell exp,
// bought as a public action (its cost and gain as Public_ActionConsume/Gain say).
using System;
using System.Collections.Generic;
using System.Globalization;
using TELNERIO.Common.PublicActionDef;
using TELNERIO.Common.RoleDef;
using TELNERIO.Common.SkillInstDef;
using TELNERIO.Proto.C2SS_MartialArt;
using TELNERIO.Proto.SS2C_MartialArt;
using TELNERIO.Proto.SS2C_Common;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The job skill's papers the role has gathered, a bit a paper.</summary>
        public ushort skillLeaves;
        /// <summary>The self-created skill the role thought of and researches (0: none), and its understanding of 100.</summary>
        public ushort researchSkill;
        public ushort understanding;
        /// <summary>The role's spell exp (NotifyMartialArtInit public_spell_exp), bought and spent on skill levels.</summary>
        public int spellExp;

        private void SeedSpellPages(WorldConfig world)
        {
            foreach (string[] v in world.All("skill_leaves")) {
                skillLeaves = ushort.Parse(v[0], CultureInfo.InvariantCulture);
            }
        }
    }

    public sealed partial class Session
    {
        private const ushort JOB_SKILL_TYPE = 5, SKILL_INST_ONLY = 12, THINK_OK = 1, THINK_NOTHING = 2, RESEARCH_OK = 1, RESEARCH_REFUSED = 0;
        private const ushort THINK_CONSUME = 16, RESEARCH_CONSUME = 17, CONSUME_SMONEY = 1, CONSUME_MONEY = 2, CONSUME_ITEM = 3, FULL_UNDERSTANDING = 100;

        /// <summary>The papers gathered and the researches left today.</summary>
        private void EnterSpellPages()
        {
            Send(new NotifyUpdateSkillLeave { array_idx = 0, skill_leave = role.skillLeaves });
            SendLimit(LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_LEFT_COUNT, ResearchesLeft());
        }

        private int ResearchesLeft()
        {
            ushort type = LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_LEFT_COUNT;
            return Tables.Int("Role_LimitProperty", type, "UpperLimitValue") - role.LimitUsed(type);
        }

        /// <summary>
        /// The class's job skill (Skill_SpecialJob of the role's job) is learned as its first level
        /// is (Growth.cs), once every one of its papers is gathered and no job skill is known yet.
        /// </summary>
        private void OnRequestLearnSpecialJobSkill(RequestLearnSpecialJobSkill msg)
        {
            Dictionary<string, string> row = Tables.Rows("Skill_SpecialJob").Find(r => Tables.Int(r, "Job") == role.ws.job && Tables.Int(r, "ID") == msg.id);
            int papers = (1 << Tables.Int(row, "LeavesCount")) - 1;
            ushort skill = (ushort)Tables.Int(row, "SkillID");
            if (skill == 0 || (role.skillLeaves & papers) != papers || role.skills.Exists(s => Tables.Int("Skill_Template", s.id, "SkillType") == JOB_SKILL_TYPE)) {
                Send(new NotifySkillLearn { inst = new SkillInst { id = skill }, result = SKILL_LEARN_REFUSED });
                return;
            }
            OnRequestUnderstandSkill(new RequestUnderstandSkill { skill_id = skill });
        }

        /// <summary>The Public_Consume row of that id for the role's level, or null.</summary>
        private Dictionary<string, string> Consume(int id)
        {
            return Tables.Rows("Public_Consume").Find(r => Tables.Int(r, "ConsumeID") == id && Tables.Int(r, "LevelMin") <= role.ws.level && role.ws.level <= Tables.Int(r, "LevelMax"));
        }

        /// <summary>Pays a Public_Consume row's gold, diamonds and items; false (nothing paid) when one is short or it asks for another kind.</summary>
        private bool PayConsume(Dictionary<string, string> row)
        {
            var items = new Dictionary<ushort, int>();
            int gold, diamonds;
            return ConsumeCost(row, items, out gold, out diamonds) && role.Pay(items, gold, diamonds);
        }

        /// <summary>A Public_Consume row's items (into items), gold and diamonds; false without the row or when it asks for another kind.</summary>
        private bool ConsumeCost(Dictionary<string, string> row, Dictionary<ushort, int> items, out int gold, out int diamonds)
        {
            gold = diamonds = 0;
            if (row == null) {
                return false;
            }
            for (int i = 1; i <= 3; i++) {
                int type = Tables.Int(row, "ConsumeType" + i), count = Tables.Int(row, "ConsumeCount" + i);
                if (type == CONSUME_MONEY) {
                    gold += count;
                } else if (type == CONSUME_SMONEY) {
                    diamonds += count;
                } else if (type == CONSUME_ITEM) {
                    items[(ushort)Tables.Int(row, "ConsumeTemplateID" + i)] = count;
                } else if (type != 0 && count > 0) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The first level of a self-created skill (a MartialArt_Copy target) the role does not know yet, or 0.</summary>
        private ushort UnknownSelfCreatedSkill()
        {
            foreach (Dictionary<string, string> copy in Tables.Rows("MartialArt_Copy")) {
                int skillBase = Tables.Int(copy, "CopyTargetID");
                Dictionary<string, string> first = Tables.Rows("Skill_Template").Find(r => Tables.Int(r, "SkillTemplateBase") == skillBase && Tables.Int(r, "SkillLevel") == 1);
                if (first != null && !role.skills.Exists(s => Tables.Int("Skill_Template", s.id, "SkillTemplateBase") == skillBase)) {
                    return (ushort)Tables.Int(first, "SkillTemplateID");
                }
            }
            return 0;
        }

        /// <summary>
        /// Thinking (paid as Public_Consume 16 says) finds the first self-created skill the role does
        /// not know; it becomes the one researched, its skill sent unlearned with no understanding.
        /// </summary>
        private void OnRequestThinkSelfCreateSkill(RequestThinkSelfCreateSkill msg)
        {
            ushort skill = UnknownSelfCreatedSkill();
            if (skill == 0 || !PayConsume(Consume(THINK_CONSUME))) {
                Send(new ReplyThinkSelfCreateSkill { result = THINK_NOTHING });
                return;
            }
            if (role.researchSkill != skill) {
                role.researchSkill = skill;
                role.understanding = 0;
            }
            Send(new NotifySkillLearn { inst = new SkillInst { id = skill, understand_count = role.understanding }, result = SKILL_INST_ONLY });
            Send(new ReplyThinkSelfCreateSkill { result = THINK_OK, to_research_self_create_skill = skill, is_research_self_create_skill = true });
        }

        /// <summary>
        /// A research (one of the day's, paid as Public_Consume 17 says) adds world.txt research_gain
        /// to the skill's understanding; at 100 the skill is learned, into the first free active slot.
        /// </summary>
        private void OnRequestResearchSelfCreateSkill(RequestResearchSelfCreateSkill msg)
        {
            ushort skill = role.researchSkill;
            int left = ResearchesLeft();
            if (skill == 0 || left <= 0 || !PayConsume(Consume(RESEARCH_CONSUME))) {
                Send(new ReplyResearchSelfCreateSkill { inst = new SkillInst { id = skill, understand_count = role.understanding }, result = RESEARCH_REFUSED });
                return;
            }
            ushort type = LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_LEFT_COUNT;
            role.limitsUsed[type] = role.LimitUsed(type) + 1;
            SendLimit(type, left - 1);
            string[] gain = State.world.All("research_gain").Find(v => v.Length > 0);
            role.understanding = (ushort)Math.Min(FULL_UNDERSTANDING, role.understanding + (gain == null ? 0 : int.Parse(gain[0], CultureInfo.InvariantCulture)));
            bool learned = role.understanding >= FULL_UNDERSTANDING;
            if (learned) {
                ushort slot = 3;
                while (role.skills.Exists(s => s.slot == slot)) {
                    slot++;
                }
                role.skills.Add(new RoleSkill { id = skill, slot = slot, cd = Tables.Int("Skill_Template", skill, "CD") });
                role.researchSkill = 0;
            }
            Send(new ReplyResearchSelfCreateSkill { inst = new SkillInst { id = skill, is_learned = learned, understand_count = role.understanding }, result = RESEARCH_OK });
        }

        /// <summary>
        /// Buying one more research today (the research page's add): while the buys (role limit
        /// 129) are below their Role_LimitProperty cap, paid by public action 54 at the buys so far
        /// + 1; the client hears both counts. Refused, nothing changed, past the cap or short of money.
        /// </summary>
        private void OnRequestBuyResearchSelfCreateSkillCount(RequestBuyResearchSelfCreateSkillCount msg)
        {
            ushort bought = LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_PAYED_COUNT, left = LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_LEFT_COUNT;
            int n = role.LimitUsed(bought) + 1, type, price = ActionPrice(PublicActionType.BUY_SELF_CREATE_SKILL_COUNT, n, out type);
            if (n > Tables.Int("Role_LimitProperty", bought, "UpperLimitValue") || !PayIn(type, price)) {
                Log("research buy refused: " + (n - 1) + " bought");
                return;
            }
            role.limitsUsed[bought] = n;
            role.limitsUsed[left] = role.LimitUsed(left) - 1;
            Send(new NotifyUpdateRoleLimitProperty { pros = new List<LimitProperty> {
                new LimitProperty { pro_type = bought, pro_value = (uint)n }, new LimitProperty { pro_type = left, pro_value = (uint)ResearchesLeft() } } });
        }

        /// <summary>Going to the research page resumes researching the skill thought of; giving it up forgets it.</summary>
        private void OnRequestSelfCreateSkillResearchOperate(RequestSelfCreateSkillResearchOperate msg)
        {
            if (!msg.op_is_research_self_create_skill) {
                role.researchSkill = 0;
                role.understanding = 0;
            }
            Send(new ReplySelfCreateSkillResearchOperate { is_research_self_create_skill = role.researchSkill != 0, to_research_self_create_skill = role.researchSkill });
        }

        /// <summary>
        /// Buying spell exp (public action EXCHANGE_PUBLIC_SPELL_EXP) while the day's free and paid
        /// buys (Role_LimitProperty 82, 83) are left: the n-th costs the action's formula at n in its
        /// money and gives its GainPublicSpellExp. False for another public action (Guild.cs answers those).
        /// </summary>
        private bool BuySpellExp(ushort action)
        {
            if (action != PublicActionType.EXCHANGE_PUBLIC_SPELL_EXP) {
                return false;
            }
            ushort free = LimitPropertyType.EXCHANGE_PUBLIC_SPELL_EXP_FREE_COUNT, paid = LimitPropertyType.EXCHANGE_PUBLIC_SPELL_EXP_PAY_COUNT;
            Dictionary<string, string> consume = ActionRow("Public_ActionConsume", action), gain = ActionRow("Public_ActionGain", action);
            int freeMax = Tables.Int("Role_LimitProperty", free, "UpperLimitValue"), n = role.LimitUsed(free) + role.LimitUsed(paid) + 1;
            int price = Tables.Formula(Tables.Int(consume, "FormulaID"), n), type = Tables.Int(consume, "ConsumeType");
            int code = consume == null || gain == null || n > freeMax + Tables.Int("Role_LimitProperty", paid, "UpperLimitValue") ? PublicActionReultCode.FAIL_OVER_ACTION_MAX
                : PayActionCost(type, price);
            if (code == PublicActionReultCode.SUCCESS) {
                ushort counter = role.LimitUsed(free) < freeMax ? free : paid;
                role.limitsUsed[counter] = role.LimitUsed(counter) + 1;
                role.spellExp += Tables.Int(gain, "GainPublicSpellExp");
                SendLimit(counter, role.limitsUsed[counter]);
                Send(new NotifySpellExp { public_exp = role.spellExp });
            }
            Send(new ReplyPublicAction { public_action_type = action, public_action_result_code = (ushort)code });
            return true;
        }

        /// <summary>
        /// Copies a known skill (its MartialArt_Copy row, at least the row's level) into
        /// the row's scroll: the role's level, the gold and the materials the row asks, a free bag cell.
        /// </summary>
        private void OnRequestCopy(TELNERIO.Proto.C2SS_SkillCast.RequestCopy msg)
        {
            Dictionary<string, string> row = Tables.Row("MartialArt_Copy", msg.copy_id);
            bool ok = row != null && Tables.Int(row, "RequireLevel") <= role.ws.level && role.FreeSlot(RoleState.BAG) != 0xFFFF
                && role.skills.Exists(s => Tables.Int("Skill_Template", s.id, "SkillTemplateBase") == msg.copy_id && Tables.Int("Skill_Template", s.id, "SkillLevel") >= Tables.Int(row, "CopyTargetLevel"));
            if (ok) {
                var items = new Dictionary<ushort, int>();
                for (int i = 1; i <= 2; i++) {
                    ushort item = (ushort)Tables.Int(row, "CopyConsumeItem" + i);
                    if (item != 0) {
                        items[item] = (items.TryGetValue(item, out int had) ? had : 0) + Tables.Int(row, "CopyConsumeCount" + i);
                    }
                }
                ok = role.Pay(items, Tables.Int(row, "CopyRequiredMoney"), 0) && role.AddItem((ushort)Tables.Int(row, "CopyItemID"), 1);
            }
            Send(new TELNERIO.Proto.SS2C_SkillCast.ReplyCopy { copy_type = msg.copy_type, copy_id = msg.copy_id, copy_level = msg.copy_level, result = (ushort)(ok ? 1 : 0) });
        }
    }
}
