/*
 * Loads weekly activity rows into a list in a single instance, created on the first Instance call,
 * and in Init groups them by their Time text. WeekActivityList hands out the live group
 * dictionary, which stays empty until Init has run after LoadData. Rows inside each group keep
 * table order.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// The weekly activity calendar: rows grouped by their time text, in table order.
    /// </summary>
    public class WeekActivityData : DataSource
    {
        static WeekActivityData _instance = null;
        private List<WeekActivityTemplate> _datasheet = new List<WeekActivityTemplate>();
        private Dictionary<string, WeekActivityGroup> _groups = new Dictionary<string, WeekActivityGroup>();

        public Dictionary<string, WeekActivityGroup> WeekActivityList
        {
            get { return _groups; }
        }

        public static WeekActivityData Instance()
        {
            if (_instance == null)
            {
                _instance = new WeekActivityData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Activity_Week.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<WeekActivityTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Cleared so that repeated Init calls don't append the rows twice.
            _groups.Clear();
            foreach (WeekActivityTemplate template in _datasheet)
            {
                // A null Time is grouped under the empty string because a Dictionary key can't be
                // null, so rows with null and empty Time share one group.
                string time = template.Time ?? string.Empty;
                WeekActivityGroup group;
                // Grouping matches the exact text, so any difference in spelling or spacing makes
                // a separate group.
                if (!_groups.TryGetValue(time, out group))
                {
                    group = new WeekActivityGroup();
                    _groups[time] = group;
                }
                group.ActivityList.Add(template);
            }
        }
    }

    public class WeekActivityGroup
    {
        public List<WeekActivityTemplate> ActivityList = new List<WeekActivityTemplate>();
    }

    /// <summary>
    /// One activity at one time of the week; the rows of a time are its week days in order.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class WeekActivityTemplate
    {
        public string Time;
        public string ActivityName;
    }
}
