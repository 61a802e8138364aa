/*
 * Loads the activity notice rows into a list in table order, and Init then indexes them by ID for
 * lookup. Init reads whatever the list holds when it runs, so it must come after LoadData. Each
 * row turns its quest text into a list of IDs when asked. The data property hands out the list
 * itself, so every caller sees the same list.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// The activity notice buttons, in table order, with the level and quests that show them.
    /// </summary>
    public class ActivityNoticeData : DataSource
    {
        static ActivityNoticeData _instance = null;
        private List<ActivityNoticeTemplate> _datasheet = new List<ActivityNoticeTemplate>();
        private Dictionary<int, ActivityNoticeTemplate> _idMap = new Dictionary<int, ActivityNoticeTemplate>();

        public List<ActivityNoticeTemplate> data
        {
            get { return _datasheet; }
        }

        public static ActivityNoticeData Instance()
        {
            if (_instance == null)
            {
                _instance = new ActivityNoticeData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Activity_Notice.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ActivityNoticeTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _idMap.Clear();
            foreach (ActivityNoticeTemplate template in _datasheet)
            {
                // Assigning through the indexer replaces any earlier entry, so when two rows share
                // an ID the later row is the one found.
                _idMap[template.ID] = template;
            }
        }

        /// <summary>
        /// The int id is compared against ushort IDs, so a negative id or one above 65535 never
        /// matches and always logs an error.
        /// </summary>
        public ActivityNoticeTemplate GetActivityNotice(int id)
        {
            ActivityNoticeTemplate template;
            _idMap.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("ActivityNoticeData.GetActivityNotice can't find the template:" + id);
            }
            return template;
        }
    }

    public class ActivityNoticeTemplate
    {
        public ushort ID;
        public string ResourceName;
        public string Icon;
        public bool IsFX;
        public ushort ActiveLevel;
        /// <summary>
        /// Quest IDs separated by ';'; finishing any one of them shows the button.
        /// </summary>
        public string ActiveQuestID;

        public List<ushort> QuestIDList = new List<ushort>();
        public bool IsSplit;

        /// <summary>
        /// Fills QuestIDList from ActiveQuestID, skipping pieces that are not quest IDs.
        /// </summary>
        public void SplitActiveQuestID()
        {
            // IsSplit is set before the empty check, so a row with no quest text still counts as
            // split, with an empty list.
            IsSplit = true;
            // Clearing first keeps a second call from adding each ID twice; for "12;x;30" the list
            // ends as 12, 30.
            QuestIDList.Clear();
            if (string.IsNullOrEmpty(ActiveQuestID))
            {
                return;
            }
            foreach (string piece in ActiveQuestID.Split(';'))
            {
                ushort questID;
                if (ushort.TryParse(piece, out questID))
                {
                    QuestIDList.Add(questID);
                }
            }
        }
    }
}
