/*
 * Loads the daily goal sheet into a dictionary looked up by ushort ID, and in Init builds a second
 * index from each row's TargetType to its row. The singleton is created on the first Instance
 * call. LoadFile names the CSV and LoadData fills _datasheet. Init must run after LoadData,
 * because it indexes only what _datasheet already holds. Both lookups log an error and return null
 * when nothing matches.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    public class DailyGoalData : DataSource
    {        
        static DailyGoalData _instance = null;
        private Dictionary<ushort, DailyGoalTemplate> _datasheet = new Dictionary<ushort, DailyGoalTemplate>();
        /// <summary>
        /// Type index filled by Init. When two rows share a TargetType, the row enumerated last
        /// replaces the earlier one.
        /// </summary>
        private Dictionary<ushort, DailyGoalTemplate> mTypeMapDailyGoal = new Dictionary<ushort, DailyGoalTemplate>();
        public Dictionary<ushort, DailyGoalTemplate> datasheet
        {
            get { return _datasheet; }
        }
        public DailyGoalData()
        {

        }

        /// <summary>
        /// Created on the first call; later calls return the same instance.
        /// </summary>
        public static DailyGoalData Instance()
        {
            if (_instance == null)
            {
                _instance = new DailyGoalData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_DailyGoals.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, DailyGoalTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            foreach (var pair in _datasheet)
            {
                DailyGoalTemplate temp = pair.Value;
                // Uses the indexer rather than Add, so a repeated TargetType overwrites the
                // earlier entry instead of throwing.
                mTypeMapDailyGoal[temp.TargetType] = temp;
            }
        }

        public DailyGoalTemplate GetDailyGoalTemplate(ushort id)
        {
            DailyGoalTemplate template;
            // TryGetValue leaves template null on a miss, which triggers the error log below.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("DailyGoalData.GetDailyGoalsData can't find the template:" + id);
            }
            return template;
        }

        public DailyGoalTemplate GetDailyGoalTemplateByType(ushort type)
        {
            DailyGoalTemplate template;
            // Looks up the TargetType index built by Init, so before Init runs every call misses
            // and logs.
            mTypeMapDailyGoal.TryGetValue(type, out template);
            if (template == null)
            {
                Module.Log.Error("DailyGoalData.GetDailyGoalsData can't find the template:" + type);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
	public class DailyGoalTemplate
	{
        public ushort key
        {
            get { return TargetID; }
        }

		public ushort TargetID;
		public string TargetName;
		public ushort TargetLevel;
		public ushort TargetType;
		public ushort TargetCount;
		public ushort Liveness;
		public ushort Window;
        public string Name;
        public ushort Display;
        public string TargetPic;

        public bool IsAuxBot()
        {
            return TargetType == 23;
        }
	}
}
