using System.Collections.Generic;
using System.Reflection;
using TELNERIO.Common.RoleDef;

namespace Data
{
    /// <summary>
    /// Loop quest rows grouped by loop quest type, in table order; each row names the quest a job
    /// and level range gets.
    /// </summary>
    public class QuestLoopLevelData : DataSource
    {
        static QuestLoopLevelData _instance = null;
        private List<QuestLoopLevelTemplate> _datasheet = new List<QuestLoopLevelTemplate>();
        private Dictionary<ushort, List<QuestLoopLevelTemplate>> _groups = new Dictionary<ushort, List<QuestLoopLevelTemplate>>();

        public static QuestLoopLevelData Instance()
        {
            if (_instance == null)
            {
                _instance = new QuestLoopLevelData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Quest_LoopLevel.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<QuestLoopLevelTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _groups.Clear();
            foreach (QuestLoopLevelTemplate template in _datasheet)
            {
                List<QuestLoopLevelTemplate> group;
                if (!_groups.TryGetValue(template.QuestType, out group))
                {
                    group = new List<QuestLoopLevelTemplate>();
                    _groups[template.QuestType] = group;
                }
                group.Add(template);
            }
        }

        /// <summary>
        /// A type with no rows logs an error and returns null.
        /// </summary>
        public List<QuestLoopLevelTemplate> GetLevelGroup(ushort type)
        {
            List<QuestLoopLevelTemplate> group;
            _groups.TryGetValue(type, out group);
            if (group == null)
            {
                Module.Log.Error("QuestLoopLevelData.GetLevelGroup can't find the group:" + type);
            }
            return group;
        }
    }

    [Obfuscation(Exclude = true)]
    public class QuestLoopLevelTemplate : TELNERIO.Common.QuestDef.QuestLoopLevel
    {
        /// <summary>
        /// The role limit property that counts a loop quest type's finishes: the quest limit count
        /// of that display type. 0 for a type that is not a loop quest type.
        /// </summary>
        public static int GetRoleLimitProperty(ushort loopQuestType)
        {
            switch (loopQuestType)
            {
                case QuestTemplate.YY_DAYLY_XIEZHU:
                    return LimitPropertyType.QUEST_LIMIT_COUNT_DAILY;
                case QuestTemplate.YY_DAYLY_JUSTICE:
                    return LimitPropertyType.QUEST_LIMIT_COUNT_JUSTICE;
                case QuestTemplate.YY_DAYLY_EVIL:
                    return LimitPropertyType.QUEST_LIMIT_COUNT_EVIL;
                case QuestTemplate.YY_DAYLY_JOB:
                    return LimitPropertyType.QUEST_LIMIT_COUNT_JOB;
                case QuestTemplate.YY_DAYLY_BROTHERHOOD:
                    return LimitPropertyType.QUEST_LIMIT_COUNT_BROTHER;
                case QuestTemplate.YY_DAYLY_JUSTICE_WEAK:
                    return LimitPropertyType.QUEST_LIMIT_COUNT_WEAK_FACTION_JUSTICE;
                case QuestTemplate.YY_DAYLY_EVIL_WEAK:
                    return LimitPropertyType.QUEST_LIMIT_COUNT_WEAK_FACTION_EVIL;
            }
            Module.Log.Error("QuestLoopLevelTemplate.GetRoleLimitProperty unknown type:" + loopQuestType);
            return 0;
        }
    }
}
