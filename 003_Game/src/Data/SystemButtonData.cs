/*
 * Loads system-button rows into a list in a single instance, created on the first Instance call,
 * and Init then indexes them by ID and collects them into groups. Init must run after LoadData,
 * since both the ID map and the groups come only from rows already in the list, and the two
 * lookups read only what Init built. AllData and Groups hand out the live collections, so all
 * callers share them.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// The system buttons in table order, indexed by ID and gathered into groups. A button with a
    /// GroupID joins that group; one without forms a group of its own under its own ID.
    /// </summary>
    public class SystemButtonData : DataSource
    {
        static SystemButtonData _instance = null;
        private List<SystemButtonTemplate> _datasheet = new List<SystemButtonTemplate>();
        private Dictionary<int, SystemButtonTemplate> _idMap = new Dictionary<int, SystemButtonTemplate>();
        private Dictionary<ushort, SystemButtonGroup> _groups = new Dictionary<ushort, SystemButtonGroup>();

        public List<SystemButtonTemplate> AllData
        {
            get { return _datasheet; }
        }

        public Dictionary<ushort, SystemButtonGroup> Groups
        {
            get { return _groups; }
        }

        public static SystemButtonData Instance()
        {
            if (_instance == null)
            {
                _instance = new SystemButtonData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/UI_SystemButton.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<SystemButtonTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Both indexes are cleared so that a repeated Init rebuilds them instead of adding
            // buttons to the old groups.
            _idMap.Clear();
            _groups.Clear();
            foreach (SystemButtonTemplate template in _datasheet)
            {
                _idMap[template.ID] = template;
                // Init is what writes hasGroup onto each row, so the flag is only set once Init
                // has run.
                template.hasGroup = template.GroupID != 0;
                // A grouped button goes under its GroupID, and a lone one uses its own ID as the
                // group key, so GroupID 0 with ID 7 makes group 7 holding one button. A lone
                // button whose ID equals another row's GroupID lands in that same group.
                ushort groupID = template.hasGroup ? template.GroupID : template.ID;
                SystemButtonGroup group;
                if (!_groups.TryGetValue(groupID, out group))
                {
                    group = new SystemButtonGroup();
                    group.groupID = groupID;
                    _groups[groupID] = group;
                }
                // Buttons join their group in table order.
                group.btns.Add(template);
            }
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public SystemButtonTemplate GetSystemButton(int id)
        {
            SystemButtonTemplate template;
            _idMap.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("SystemButtonData.GetSystemButton can't find the template:" + id);
            }
            return template;
        }

        /// <summary>
        /// A missing group logs an error and returns null.
        /// </summary>
        public SystemButtonGroup GetSystemButtonGroup(ushort groupID)
        {
            SystemButtonGroup group;
            _groups.TryGetValue(groupID, out group);
            if (group == null)
            {
                Module.Log.Error("SystemButtonData.GetSystemButtonGroup can't find the group:" + groupID);
            }
            return group;
        }
    }

    public class SystemButtonGroup
    {
        public ushort groupID;
        public List<SystemButtonTemplate> btns = new List<SystemButtonTemplate>();
    }
}
