/*
 * Loads the quest table into a dictionary keyed by quest ID, which is also exposed whole through
 * data. Each QuestTemplate row turns its flat numbered columns into lists on first use and caches
 * them in private fields. These lists are the condition groups with their prizes, the conditions
 * in group order, the choice prizes and the previous and next quest IDs. QuestCondition reads the
 * first NPC link out of a condition's description to find where the condition leads.
 * QuestConditionGroup adds each group's experience, money and typed rewards into an array indexed
 * by prize type.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Quest templates keyed by QuestTemplateID.
    /// </summary>
    public class QuestTemplateData : DataSource
    {
        static QuestTemplateData _instance = null;
        private Dictionary<ushort, QuestTemplate> _datasheet = new Dictionary<ushort, QuestTemplate>();

        public Dictionary<ushort, QuestTemplate> data
        {
            // Returns the live dictionary itself, so entries a caller adds or removes change what
            // GetQuestTemplate finds.
            get { return _datasheet; }
        }

        public static QuestTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new QuestTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Quest_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, QuestTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public QuestTemplate GetQuestTemplate(ushort id)
        {
            QuestTemplate template;
            // An absent ID leaves template null, which is logged and returned.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("QuestTemplateData.GetQuestTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    /// <summary>
    /// The quest table row the protocol describes, with the sounds the client plays and the
    /// conditions, groups and choice prizes read out of its numbered columns.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class QuestTemplate : QuestDef.QuestTemplate
    {
        /// <summary>
        /// Loop quest types; a loop quest's type is its display type.
        /// </summary>
        public const ushort YY_DAYLY_XIEZHU = QuestDef.QuestDisplayType.DAILY;
        public const ushort YY_DAYLY_JOB = QuestDef.QuestDisplayType.JOB;
        public const ushort YY_DAYLY_JUSTICE = QuestDef.QuestDisplayType.JUSTICE;
        public const ushort YY_DAYLY_EVIL = QuestDef.QuestDisplayType.EVIL;
        public const ushort YY_DAYLY_BROTHERHOOD = QuestDef.QuestDisplayType.BROTHER;
        public const ushort YY_DAYLY_JUSTICE_WEAK = QuestDef.QuestDisplayType.WEAK_FACTION_JUSTICE;
        public const ushort YY_DAYLY_EVIL_WEAK = QuestDef.QuestDisplayType.WEAK_FACTION_EVIL;

        public string AcceptSound;
        public string SubmitSound;

        private List<QuestConditionGroup> _groups;
        private List<QuestCondition> _conditions;
        private List<QuestChoicePrize> _choicePrizes;
        private List<ushort> _preQuests;
        private List<ushort> _nextQuests;

        /// <summary>
        /// Dictionary key; must stay equal to QuestTemplateID.
        /// </summary>
        public ushort key
        {
            get { return QuestTemplateID; }
        }

        public ushort loopQuestType
        {
            // Loop quests have no separate type column; the display type doubles as the loop type,
            // which is why the constants above are display types.
            get { return QuestDisplayType; }
        }

        public bool IsLoop()
        {
            return QuestLogicType == QuestDef.QuestLogicType.LOOP;
        }

        public bool IsRepeat()
        {
            return QuestLogicType == QuestDef.QuestLogicType.REPEAT;
        }

        public bool IsDefaultQuest()
        {
            return QuestLogicType == QuestDef.QuestLogicType.DEFAULT;
        }

        public bool IsDailyLoop()
        {
            // Each loop check requires both the LOOP logic type and the matching display type, so
            // a non-loop quest with the same display type answers false.
            return IsLoop() && QuestDisplayType == YY_DAYLY_XIEZHU;
        }

        public bool IsJobLoop()
        {
            return IsLoop() && QuestDisplayType == YY_DAYLY_JOB;
        }

        public bool IsFactionLoop()
        {
            // Unlike IsFaction, only the two plain sides count here, and the quest must be a loop.
            return IsLoop() && (QuestDisplayType == YY_DAYLY_JUSTICE || QuestDisplayType == YY_DAYLY_EVIL);
        }

        public bool IsWeakFactionLoop()
        {
            return IsLoop() && (QuestDisplayType == YY_DAYLY_JUSTICE_WEAK || QuestDisplayType == YY_DAYLY_EVIL_WEAK);
        }

        public bool IsBrotherhoodLoop()
        {
            return IsLoop() && QuestDisplayType == YY_DAYLY_BROTHERHOOD;
        }

        public bool IsGuildLoop()
        {
            return IsLoop() && QuestDisplayType == QuestDef.QuestDisplayType.MEDIUM_GUILD;
        }

        public bool IsOfficialLoop()
        {
            return IsLoop() && QuestDisplayType == QuestDef.QuestDisplayType.OFFICIAL;
        }

        /// <summary>
        /// Any quest of a faction side: justice, evil, their common quests and the weak faction
        /// ones, loop or not.
        /// </summary>
        public bool IsFaction()
        {
            switch (QuestDisplayType)
            {
                case QuestDef.QuestDisplayType.JUSTICE:
                case QuestDef.QuestDisplayType.EVIL:
                case QuestDef.QuestDisplayType.JUSTICE_COMMON:
                case QuestDef.QuestDisplayType.EVIL_COMMON:
                case QuestDef.QuestDisplayType.WEAK_FACTION_JUSTICE:
                case QuestDef.QuestDisplayType.WEAK_FACTION_EVIL:
                    return true;
            }
            return false;
        }

        public bool NeedAutoSubmit()
        {
            // SubmitFlag is a bit set; each of these three checks tests one bit, so one quest can
            // have several of them at once.
            return (SubmitFlag & QuestDef.QuestSubmitFlag.AUTO) != 0;
        }

        public bool IsAutoSubmitNextCondition()
        {
            return (SubmitFlag & QuestDef.QuestSubmitFlag.NEXT_CONDITION) != 0;
        }

        public bool IsAutoCollect()
        {
            return (SubmitFlag & QuestDef.QuestSubmitFlag.AUTO_COLLECT) != 0;
        }

        /// <summary>
        /// Level range and job of the main player; a ReqLevelMax or ReqJob of 0 sets no limit.
        /// </summary>
        public bool CanAccept()
        {
            // Reads the main player's current level on every call, so the answer follows level-ups
            // without any caching.
            ushort level = World.AoI.MainPlayer.Instance().GetLevel();
            // ReqLevelMin has no zero exception; a row with min 0 simply admits every level. With
            // level 30, min 20 and max 0, the level check passes; with max 25, it fails.
            if (level < ReqLevelMin || (ReqLevelMax != 0 && level > ReqLevelMax))
            {
                return false;
            }
            // A ReqJob of 0 accepts any job; otherwise the player's job must equal it exactly.
            return ReqJob == 0 || ReqJob == World.AoI.MainPlayer.Instance().GetJob();
        }

        /// <summary>
        /// PrevQuest holds IDs separated by ';'.
        /// </summary>
        public List<ushort> GetAllPreQuest()
        {
            if (_preQuests == null)
            {
                // Parsed once and cached; callers get the cached list itself, so changes they make
                // to it persist for later calls.
                _preQuests = SplitQuestIDs(PrevQuest);
            }
            return _preQuests;
        }

        public bool IsNextQuest(ushort questID)
        {
            if (_nextQuests == null)
            {
                // The next-quest list is built lazily like the pre-quest list, but it is only
                // queried and never handed out.
                _nextQuests = SplitQuestIDs(NextQuest);
            }
            return _nextQuests.Contains(questID);
        }

        /// <summary>
        /// Conditions in group order; the index matches the quest's fc_logs.
        /// </summary>
        public List<QuestCondition> GetAllCondition()
        {
            InitConditions();
            return _conditions;
        }

        public QuestCondition GetFirstCondition()
        {
            InitConditions();
            return _conditions.Count > 0 ? _conditions[0] : null;
        }

        public List<QuestConditionGroup> GetAllConditionGroup()
        {
            InitConditions();
            return _groups;
        }

        public List<QuestChoicePrize> GetAllChoicePrize()
        {
            if (_choicePrizes == null)
            {
                _choicePrizes = new List<QuestChoicePrize>();
                // The six column pairs are read in slot order, so prizes keep their slot order and
                // empty slots leave no gaps. The list is built only once.
                AddChoicePrize(ChoicePirzeItemID1, ChoicePirzeItemCount1);
                AddChoicePrize(ChoicePirzeItemID2, ChoicePirzeItemCount2);
                AddChoicePrize(ChoicePirzeItemID3, ChoicePirzeItemCount3);
                AddChoicePrize(ChoicePirzeItemID4, ChoicePirzeItemCount4);
                AddChoicePrize(ChoicePirzeItemID5, ChoicePirzeItemCount5);
                AddChoicePrize(ChoicePirzeItemID6, ChoicePirzeItemCount6);
            }
            return _choicePrizes;
        }

        private void AddChoicePrize(uint itemID, ushort count)
        {
            // An item ID of 0 marks an unused slot; its count is ignored.
            if (itemID == 0)
            {
                return;
            }
            QuestChoicePrize prize = new QuestChoicePrize();
            prize.choicePrizeItemID = itemID;
            prize.choicePrizeItemCount = count;
            // Relies on GetAllChoicePrize having created _choicePrizes before the first call.
            _choicePrizes.Add(prize);
        }

        /// <summary>
        /// Conditions of type 0 are empty slots. Each condition joins the group its ConditionGroup
        /// names (0 counts as group 1); group n is rewarded by RewardExpn, RewardMoneyn and the
        /// RewardTypen1/n2 pairs.
        /// </summary>
        private void InitConditions()
        {
            // A non-null _groups means the lists are built, so SetPrize runs only once per group;
            // its += would double the prizes if this ran again.
            if (_groups != null)
            {
                return;
            }
            _groups = new List<QuestConditionGroup>();
            // Groups are created in the order their IDs first appear, not in ID order. For
            // example, slots in groups 2, 1 and 2 give the groups [2, 1] and the conditions
            // [slot1, slot3, slot2].
            AddCondition(ConditionType1, ConditionTargetID1, ConditionTargetCount1, ConditionDesc1, ConditionGroup1);
            AddCondition(ConditionType2, ConditionTargetID2, ConditionTargetCount2, ConditionDesc2, ConditionGroup2);
            AddCondition(ConditionType3, ConditionTargetID3, ConditionTargetCount3, ConditionDesc3, ConditionGroup3);
            AddCondition(ConditionType4, ConditionTargetID4, ConditionTargetCount4, ConditionDesc4, ConditionGroup4);
            AddCondition(ConditionType5, ConditionTargetID5, ConditionTargetCount5, ConditionDesc5, ConditionGroup5);
            // Built only after every slot has been placed, so the flat list follows the order of
            // the groups and never the order of the slots.
            _conditions = new List<QuestCondition>();
            foreach (QuestConditionGroup group in _groups)
            {
                _conditions.AddRange(group.condits);
                // Only groups 1 to 5 have reward columns; a group with a higher ID keeps its
                // conditions but gets an all-zero prize array.
                switch (group.groupID)
                {
                    case 1: group.SetPrize(RewardExp1, RewardMoney1, RewardType11, RewardCount11, RewardType12, RewardCount12); break;
                    case 2: group.SetPrize(RewardExp2, RewardMoney2, RewardType21, RewardCount21, RewardType22, RewardCount22); break;
                    case 3: group.SetPrize(RewardExp3, RewardMoney3, RewardType31, RewardCount31, RewardType32, RewardCount32); break;
                    case 4: group.SetPrize(RewardExp4, RewardMoney4, RewardType41, RewardCount41, RewardType42, RewardCount42); break;
                    case 5: group.SetPrize(RewardExp5, RewardMoney5, RewardType51, RewardCount51, RewardType52, RewardCount52); break;
                }
            }
        }

        private void AddCondition(ushort type, uint targetID, ushort targetCount, string desc, ushort groupID)
        {
            // Type 0 marks an empty slot, so its other columns are ignored and no group is created
            // for it.
            if (type == 0)
            {
                return;
            }
            if (groupID == 0)
            {
                // A blank group column puts the condition into group 1, together with any
                // condition that names group 1 explicitly.
                groupID = 1;
            }
            QuestConditionGroup group = _groups.Find(g => g.groupID == groupID);
            if (group == null)
            {
                group = new QuestConditionGroup();
                group.groupID = groupID;
                _groups.Add(group);
            }
            QuestCondition condition = new QuestCondition();
            condition.type = type;
            condition.targetID = targetID;
            condition.targetCount = targetCount;
            condition.description = desc;
            group.condits.Add(condition);
        }

        /// <summary>
        /// Returns a new list even for null or empty input. Parts that are not numbers, that
        /// overflow a ushort, or that are 0 are dropped, so "12;;x;0;7" gives [12, 7].
        /// </summary>
        private static List<ushort> SplitQuestIDs(string ids)
        {
            List<ushort> list = new List<ushort>();
            if (string.IsNullOrEmpty(ids))
            {
                return list;
            }
            foreach (string id in ids.Split(';'))
            {
                ushort questID;
                if (ushort.TryParse(id, out questID) && questID != 0)
                {
                    list.Add(questID);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Condition types the client tells apart; they take the server's finish condition codes.
    /// NPC_FAVOR has no code in the server's list and takes the next one.
    /// </summary>
    public class QUEST_CONDITION_TYPE
    {
        /// <summary>
        /// Condition types are compared against these codes.
        /// </summary>
        public const ushort NPC = QuestDef.FinishConditionType.DIALOG_NPC;
        /// <summary>
        /// Takes the code one above FINISH_FACTION_QUEST, so no server code can equal it unless
        /// that code changes.
        /// </summary>
        public const ushort NPC_FAVOR = QuestDef.FinishConditionType.FINISH_FACTION_QUEST + 1;
    }

    /// <summary>
    /// One finish condition of a quest.
    /// </summary>
    public class QuestCondition
    {
        /// <summary>
        /// A finish condition type code, never 0, since AddCondition skips empty slots.
        /// </summary>
        public ushort type;
        public uint targetID;
        public ushort targetCount;
        public string description;

        /// <summary>
        /// _parsed and the four fields below cache one ParseDescTarget result; as with
        /// QuestLoopCondition, the flag is set before parsing, so a bad description is logged only
        /// once.
        /// </summary>
        private bool _parsed;
        private ushort _descTargetType;
        private uint _descTargetID;
        private ushort _descMapID;
        private uint _descLayoutID;

        public ushort GetDescTargetType()
        {
            Parse();
            return _descTargetType;
        }

        public uint GetDescTargetID()
        {
            Parse();
            return _descTargetID;
        }

        public ushort GetDescMapID()
        {
            Parse();
            return _descMapID;
        }

        public uint GetDescLayoutID()
        {
            Parse();
            return _descLayoutID;
        }

        private void Parse()
        {
            if (_parsed)
            {
                return;
            }
            _parsed = true;
            ParseDescTarget(description, out _descTargetType, out _descTargetID, out _descMapID, out _descLayoutID);
        }

        /// <summary>
        /// The place a condition leads to is the first NPC link in its description, written for
        /// the text parser as {Pname,npcID,mapID,layoutID}; it is of target type 0 (walk to the
        /// layout). Without such a link everything is 0.
        /// </summary>
        public static void ParseDescTarget(string desc, out ushort targetType, out uint targetID, out ushort mapID, out uint layoutID)
        {
            // Every out value starts at 0, so each early return leaves the documented all-zero
            // result.
            targetType = 0;
            targetID = 0;
            mapID = 0;
            layoutID = 0;
            if (string.IsNullOrEmpty(desc))
            {
                return;
            }
            // Only the first "{P" counts; any later links in the same description are ignored.
            int begin = desc.IndexOf("{P");
            if (begin < 0)
            {
                return;
            }
            // The name part may hold nested placeholders, so the link ends at the brace that
            // closes the outer one.
            int depth = 0;
            // The scan starts on the opening brace itself, so depth becomes 1 right away and
            // returns to 0 only at the matching close. In "{Pa{b}c,1,2,3}", the inner pair raises
            // depth to 2 and lowers it back to 1, and the last brace ends the link.
            int end = begin;
            for (; end < desc.Length; ++end)
            {
                if (desc[end] == '{')
                {
                    ++depth;
                }
                else if (desc[end] == '}' && --depth == 0)
                {
                    break;
                }
            }
            // Reaching the end of the text means the outer brace never closed; the out values stay
            // 0.
            if (end >= desc.Length)
            {
                Module.Log.Error("QuestCondition.ParseDescTarget unclosed link:" + desc);
                return;
            }
            // Drops the "{P" and the closing brace and splits the rest on commas.
            string[] fields = desc.Substring(begin + 2, end - begin - 2).Split(',');
            int count = fields.Length;
            // The three numbers are taken from the end, so a name containing commas still parses.
            // For "{PA,B,5,6,7}", the target ID is 5, the map is 6 and the layout is 7. At least
            // four fields are needed, because the name takes one.
            if (count < 4
                || !uint.TryParse(fields[count - 3], out targetID)
                || !ushort.TryParse(fields[count - 2], out mapID)
                || !uint.TryParse(fields[count - 1], out layoutID))
            {
                Module.Log.Error("QuestCondition.ParseDescTarget invalid link:" + desc);
                // TryParse may already have set the earlier values before a later one failed, so
                // all three are reset to give the promised all-zero result.
                targetID = 0;
                mapID = 0;
                layoutID = 0;
            }
        }
    }

    /// <summary>
    /// Conditions sharing one ConditionGroup, with the prizes of that group indexed by prize type.
    /// </summary>
    public class QuestConditionGroup
    {
        public ushort groupID;
        public List<QuestCondition> condits = new List<QuestCondition>();
        /// <summary>
        /// Sized by the prize type count and indexed by prize type; each slot holds the summed
        /// amount of that prize for the group.
        /// </summary>
        public int[] conditionCountArray = new int[QuestDef.QuestPrizeType.COUNT];

        public List<QuestCondition> QuestConditionList
        {
            get { return condits; }
        }

        public void SetPrize(int exp, int money, ushort type1, int count1, ushort type2, int count2)
        {
            // Experience and money are always added, even when they are 0.
            conditionCountArray[QuestDef.QuestPrizeType.EXP] += exp;
            conditionCountArray[QuestDef.QuestPrizeType.MONEY] += money;
            // Type 0 means no reward, and types at or past the array length are ignored. Otherwise
            // the count is added, so two reward columns of the same type add up.
            if (type1 > 0 && type1 < conditionCountArray.Length)
            {
                conditionCountArray[type1] += count1;
            }
            if (type2 > 0 && type2 < conditionCountArray.Length)
            {
                conditionCountArray[type2] += count2;
            }
        }
    }

    public class QuestChoicePrize
    {
        public uint choicePrizeItemID;
        public ushort choicePrizeItemCount;
    }
}
