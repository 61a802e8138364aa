/*
 * Keeps the loop quest finish conditions in a dictionary keyed by sequence ID and returns them by
 * ID, logging when one is missing. Each QuestLoopCondition row works out where its description
 * points only when one of its GetDesc getters is first called. Parse hands ConditionDesc once to
 * QuestCondition.ParseDescTarget and caches the four results in private fields, which every later
 * getter returns. The link format and the all-zero result for descriptions without a link
 * therefore match ordinary quest conditions.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// The finish conditions of loop quests keyed by SequenceID, the ids a loop quest's
    /// loop_sequence_ids hold.
    /// </summary>
    public class QuestLoopConditionData : DataSource
    {
        static QuestLoopConditionData _instance = null;
        private Dictionary<ushort, QuestLoopCondition> _datasheet = new Dictionary<ushort, QuestLoopCondition>();

        public static QuestLoopConditionData Instance()
        {
            if (_instance == null)
            {
                _instance = new QuestLoopConditionData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Quest_LoopCondition.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, QuestLoopCondition>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public QuestLoopCondition GetQuestLoopCondition(ushort sequenceID)
        {
            QuestLoopCondition template;
            _datasheet.TryGetValue(sequenceID, out template);
            if (template == null)
            {
                Module.Log.Error("QuestLoopConditionData.GetQuestLoopCondition can't find the template:" + sequenceID);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class QuestLoopCondition : TELNERIO.Common.QuestDef.LoopQuestFinishCondition
    {
        private bool _parsed;
        /// <summary>
        /// Filled together with the three fields below by one Parse call and never changed
        /// afterwards.
        /// </summary>
        private ushort _descTargetType;
        private uint _descTargetID;
        private ushort _descMapID;
        private uint _descLayoutID;

        /// <summary>
        /// Dictionary key; must stay equal to SequenceID.
        /// </summary>
        public ushort key
        {
            get { return SequenceID; }
        }

        /// <summary>
        /// Whichever getter runs first fills all four cached values.
        /// </summary>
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

        /// <summary>
        /// Read from ConditionDesc the way QuestCondition reads its description.
        /// </summary>
        private void Parse()
        {
            if (_parsed)
            {
                return;
            }
            // The flag is set before parsing, so a description that fails logs its error only
            // once; every later call returns the zeros ParseDescTarget left behind.
            _parsed = true;
            QuestCondition.ParseDescTarget(ConditionDesc, out _descTargetType, out _descTargetID, out _descMapID, out _descLayoutID);
        }
    }
}
