using System.Collections.Generic;
using TELNERIO.Common.JobDef;

namespace Data
{
    /// <summary>
    /// Job levels keyed by job and job level, with each job's levels grouped in ascending order.
    /// </summary>
    public class JobLevelData : DataSource
    {
        static JobLevelData _instance = null;
        private Dictionary<uint, JobLevelTemplate> _datasheet = new Dictionary<uint, JobLevelTemplate>();
        private Dictionary<ushort, JobLevelGroup> _groups = new Dictionary<ushort, JobLevelGroup>();

        public JobLevelData()
        {

        }

        public static JobLevelData Instance()
        {
            if (_instance == null)
            {
                _instance = new JobLevelData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Job_Level.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, JobLevelTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _groups.Clear();
            foreach (var pair in _datasheet)
            {
                JobLevelTemplate template = pair.Value;
                JobLevelGroup group;
                if (!_groups.TryGetValue(template.Job, out group))
                {
                    group = new JobLevelGroup();
                    _groups.Add(template.Job, group);
                }
                group.levels.Add(template);
            }
            foreach (var pair in _groups)
            {
                pair.Value.levels.Sort((a, b) => a.JobLevel.CompareTo(b.JobLevel));
            }
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public JobLevelTemplate GetJobLevelTemplate(ushort job, ushort jobLevel, bool isLog = true)
        {
            JobLevelTemplate template;
            _datasheet.TryGetValue(JobLevelTemplate.MakeKey(job, jobLevel), out template);
            if (template == null && isLog)
            {
                Module.Log.Error("JobLevelData.GetJobLevelTemplate can't find the template:" + job + " level:" + jobLevel);
            }
            return template;
        }

        /// <summary>
        /// A missing job logs an error and returns null.
        /// </summary>
        public JobLevelGroup GetJobLevelGroup(ushort job)
        {
            JobLevelGroup group;
            _groups.TryGetValue(job, out group);
            if (group == null)
            {
                Module.Log.Error("JobLevelData.GetJobLevelGroup can't find the job:" + job);
            }
            return group;
        }

        /// <summary>
        /// The highest job level whose LevelValue the fame has reached; 0 when it reaches none.
        /// </summary>
        public ushort GetJobLevelByFame(ushort job, int fame)
        {
            JobLevelGroup group = GetJobLevelGroup(job);
            if (group == null)
            {
                return 0;
            }
            ushort jobLevel = 0;
            foreach (JobLevelTemplate template in group.levels)
            {
                if (fame < 0 || (uint)fame < template.LevelValue)
                {
                    break;
                }
                jobLevel = template.JobLevel;
            }
            return jobLevel;
        }
    }

    /// <summary>
    /// The levels of one job in ascending order.
    /// </summary>
    public class JobLevelGroup
    {
        public List<JobLevelTemplate> levels = new List<JobLevelTemplate>();

        /// <summary>
        /// The lowest job level whose disciple level cap admits the pet level; 0 when none does.
        /// </summary>
        public ushort GetRequireLevelByPetLevel(ushort petLevel)
        {
            foreach (JobLevelTemplate template in levels)
            {
                if (template.DiscipleLevelCap >= petLevel)
                {
                    return template.JobLevel;
                }
            }
            return 0;
        }
    }

    public class JobLevelTemplate : JobTemplate
    {
        public uint key
        {
            get { return MakeKey(Job, JobLevel); }
        }

        public static uint MakeKey(ushort job, ushort jobLevel)
        {
            return ((uint)job << 16) | jobLevel;
        }
    }
}
