/*
 * Loads the strength guide table as a list of rows, then has Init gather the rows into one
 * RoleImproveGroup per improve type, keeping table order inside each group. GetRoleImproveGroup
 * returns a whole group by type. GetRoleImproveTemplate searches one group for the row with the
 * given sub type whose level range holds the level. Both read only m_oAllType, so Init has to run
 * after LoadData. Each row also parses its ';' separated quest ID list on first use and caches it.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Strength guide entries: each row is one sub type of an improve type for a level range.
    /// The types, with their names, are gathered in table order.
    /// </summary>
    public class RoleImproveData : DataSource
    {
        static RoleImproveData _instance = null;
        private List<RoleImproveTemplate> _datasheet = new List<RoleImproveTemplate>();
        /// <summary>
        /// Public and live: anything that changes it changes what both lookups find, until the next
        /// Init rebuilds it.
        /// </summary>
        public Dictionary<ushort, RoleImproveGroup> m_oAllType = new Dictionary<ushort, RoleImproveGroup>();

        public static RoleImproveData Instance()
        {
            if (_instance == null)
            {
                _instance = new RoleImproveData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Role_Improve.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<RoleImproveTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Cleared first, so a repeated Init rebuilds the groups instead of appending rows
            // again.
            m_oAllType.Clear();
            foreach (RoleImproveTemplate template in _datasheet)
            {
                RoleImproveGroup group;
                if (!m_oAllType.TryGetValue(template.Type, out group))
                {
                    group = new RoleImproveGroup();
                    group.type = template.Type;
                    // The group's name comes from the first row of that type; TypeName values on
                    // later rows of the same type are ignored.
                    group.typeName = template.TypeName;
                    m_oAllType[template.Type] = group;
                }
                group.templates.Add(template);
            }
        }

        /// <summary>
        /// A missing type logs an error and returns null.
        /// </summary>
        public RoleImproveGroup GetRoleImproveGroup(ushort type)
        {
            RoleImproveGroup group;
            m_oAllType.TryGetValue(type, out group);
            if (group == null)
            {
                Module.Log.Error("RoleImproveData.GetRoleImproveGroup can't find the type:" + type);
            }
            return group;
        }

        /// <summary>
        /// The row of that type and sub type whose level range holds the level. A missing one
        /// returns null, logged only when isWarning is true.
        /// </summary>
        public RoleImproveTemplate GetRoleImproveTemplate(ushort type, ushort subType, ushort level, bool isWarning = true)
        {
            RoleImproveGroup group;
            m_oAllType.TryGetValue(type, out group);
            if (group != null)
            {
                foreach (RoleImproveTemplate template in group.templates)
                {
                    // Both ends of the range are inclusive, so a row with MinLevel 10 and MaxLevel
                    // 20 matches levels 10 and 20. When ranges overlap, the first matching row in
                    // table order wins.
                    if (template.SubType == subType && template.MinLevel <= level && level <= template.MaxLevel)
                    {
                        return template;
                    }
                }
            }
            // This point is reached both when the type is unknown and when no row matches, so the
            // two cases share one message.
            if (isWarning)
            {
                Module.Log.Error("RoleImproveData.GetRoleImproveTemplate can't find the template:" + type + "," + subType + "," + level);
            }
            return null;
        }
    }

    public class RoleImproveGroup
    {
        /// <summary>
        /// The key the group is stored under in m_oAllType.
        /// </summary>
        public ushort type;
        public string typeName;
        /// <summary>
        /// Rows of this type in table order, which is also the search order of
        /// GetRoleImproveTemplate.
        /// </summary>
        public List<RoleImproveTemplate> templates = new List<RoleImproveTemplate>();
    }

    [Obfuscation(Exclude = true)]
    public class RoleImproveTemplate
    {
        public ushort Type;
        public string TypeName;
        public ushort SubType;
        public string SubTypeName;
        public string Icon;
        public ushort MinLevel;
        public ushort MaxLevel;
        public ushort ReqLevel;
        public uint MaxCombatValue;
        public uint WindowID;
        /// <summary>
        /// Quest IDs separated by ';'; finishing any one of them shows the entry.
        /// </summary>
        public string ReqQuestID;

        /// <summary>
        /// Null until questData is first read; after that, the parsed list is kept and returned on
        /// every read.
        /// </summary>
        private List<ushort> _questData;

        public List<ushort> questData
        {
            get
            {
                if (_questData == null)
                {
                    _questData = new List<ushort>();
                    if (!string.IsNullOrEmpty(ReqQuestID))
                    {
                        foreach (string id in ReqQuestID.Split(';'))
                        {
                            ushort questID;
                            // Parts that are not numbers, that overflow a ushort, or that are 0
                            // are dropped, so "5;;x;0;9" gives [5, 9]. An empty or null ReqQuestID
                            // gives an empty list.
                            if (ushort.TryParse(id, out questID) && questID != 0)
                            {
                                _questData.Add(questID);
                            }
                        }
                    }
                }
                return _questData;
            }
        }
    }
}
