/*
 * Loads every activity into a dictionary keyed by ID, and Init then groups them by TagID so a page
 * can list its activities in one lookup. Init reads the loaded rows, so it must run after
 * LoadData. It clears the groups first, so running it again does not list an activity twice. Each
 * activity lands in exactly one group, and groups are filled in the dictionary's enumeration
 * order, with no sorting.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// The activities keyed by ID, and grouped by the tag (page) they are listed under.
    /// </summary>
    public class ActivityTemplateData : DataSource
    {
        static ActivityTemplateData _instance = null;
        private Dictionary<uint, ActivityTemplate> _datasheet = new Dictionary<uint, ActivityTemplate>();
        /// <summary>
        /// Keyed by int while TagID is a ushort, so a negative tag never has a group.
        /// </summary>
        private Dictionary<int, ActivityTemplateGroup> _tagMap = new Dictionary<int, ActivityTemplateGroup>();

        public static ActivityTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new ActivityTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Activity_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, ActivityTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _tagMap.Clear();
            foreach (ActivityTemplate template in _datasheet.Values)
            {
                ActivityTemplateGroup group;
                if (!_tagMap.TryGetValue(template.TagID, out group))
                {
                    // A group is created only when a tag first appears, so every group holds at
                    // least one activity.
                    group = new ActivityTemplateGroup();
                    _tagMap.Add(template.TagID, group);
                }
                group.data.Add(template);
            }
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public ActivityTemplate GetActivityTemplate(uint id)
        {
            ActivityTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("ActivityTemplateData.GetActivityTemplate can't find the template:" + id);
            }
            return template;
        }

        /// <summary>
        /// A tag with no activity logs an error and returns null.
        /// </summary>
        public ActivityTemplateGroup GetTagActivityGroup(int tag)
        {
            ActivityTemplateGroup group;
            _tagMap.TryGetValue(tag, out group);
            if (group == null)
            {
                Module.Log.Error("ActivityTemplateData.GetTagActivityGroup can't find the tag:" + tag);
            }
            return group;
        }
    }

    public class ActivityTemplate
    {
        public uint key
        {
            get { return ID; }
        }

        public uint ID;
        public string Name;
        public ushort TagID;
        public ushort StartLevel;
        /// <summary>
        /// Entrance map; also the key of its ActivityInfoTemplate.
        /// </summary>
        public ushort MapID;
    }

    public class ActivityTemplateGroup
    {
        /// <summary>
        /// Filled only by Init and handed out as is, so callers share this list with the tag map.
        /// </summary>
        public List<ActivityTemplate> data = new List<ActivityTemplate>();
    }
}

namespace TELNERIO.Common.ActivityDef
{
    /// <summary>
    /// Named by the ActivityFLAG alias in IActivityTemplateListener, which uses no member of it.
    /// </summary>
    public class FLAGS
    {
    }
}
