/*
 * Loads the achievement table and answers lookups by achievement ID or by condition. LoadFile
 * names the CSV, LoadData fills _datasheet, and Init must run after it to rebuild _groups. Init
 * buckets every template under a single 64-bit key made from its condition type and target ID,
 * then sorts each bucket by ConditionTargetCount. Both lookups return null and log an error when
 * nothing matches.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Achievements keyed by AchievementID, and grouped by condition type and target with each
    /// group's templates in ascending ConditionTargetCount.
    /// </summary>
    public class AchievementTemplateData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards; DataManager's constructor is
        /// what first asks for it.
        /// </summary>
        static AchievementTemplateData _instance = null;
        private Dictionary<ushort, AchievementTemplate> _datasheet = new Dictionary<ushort, AchievementTemplate>();
        private Dictionary<ulong, AchievementGroup> _groups = new Dictionary<ulong, AchievementGroup>();

        public static AchievementTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new AchievementTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Achievement_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, AchievementTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Clearing first means a second Init rebuilds the groups rather than appending every
            // template a second time.
            _groups.Clear();
            foreach (AchievementTemplate template in _datasheet.Values)
            {
                ulong key = CalKey(template.ConditionType, template.ConditionTargetID);
                AchievementGroup group;
                // The first template seen for a key creates that key's group, so a group always
                // holds at least one template.
                if (!_groups.TryGetValue(key, out group))
                {
                    group = new AchievementGroup();
                    _groups.Add(key, group);
                }
                group.templateList.Add(template);
            }
            foreach (AchievementGroup group in _groups.Values)
            {
                // List.Sort is not stable, so templates with equal ConditionTargetCount can end up
                // in any order relative to each other.
                group.templateList.Sort((a, b) => a.ConditionTargetCount.CompareTo(b.ConditionTargetCount));
            }
        }

        private static ulong CalKey(ushort conditionType, uint targetID)
        {
            // The type fills the upper 32 bits and the target the lower 32, so distinct pairs
            // never collide; type 3 with target 70 gives 3 × 4294967296 + 70 = 12884901958.
            return ((ulong)conditionType << 32) | targetID;
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public AchievementTemplate GetAchievementTemplate(ushort id)
        {
            AchievementTemplate template;
            // On a miss TryGetValue leaves template null, which is the check below.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("AchievementTemplateData.GetAchievementTemplate can't find the template:" + id);
            }
            return template;
        }

        /// <summary>
        /// A missing condition type and target logs an error and returns null.
        /// </summary>
        public AchievementGroup GetAchievementGroup(ushort conditionType, uint targetID)
        {
            AchievementGroup group;
            _groups.TryGetValue(CalKey(conditionType, targetID), out group);
            if (group == null)
            {
                Module.Log.Error("AchievementTemplateData.GetAchievementGroup can't find the group:" + conditionType + "," + targetID);
            }
            return group;
        }
    }

    public class AchievementTemplate : TELNERIO.Common.AchievementDef.AchievementTemplate
    {
        /// <summary>
        /// Returns the same value the table is keyed by, AchievementID.
        /// </summary>
        public ushort key
        {
            get { return AchievementID; }
        }
    }

    public class AchievementGroup
    {
        public List<AchievementTemplate> templateList = new List<AchievementTemplate>();
    }
}
