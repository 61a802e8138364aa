/*
 * Holds the special job skill rows from their CSV in a dictionary keyed by one uint packed from
 * job and skill ID, behind one lazily created shared instance. LoadFile reads the file, LoadData
 * fills the table and GetJobSpellTemplate packs its arguments with the same MakeKey the rows use.
 */
using System.Collections.Generic;
using TELNERIO.Common.SkillDef;

namespace Data
{
    /// <summary>
    /// The special job skills, keyed by job and ID.
    /// </summary>
    public class JobSkillData : DataSource
    {
        static JobSkillData _instance = null;
        private Dictionary<uint, JobSkillTemplate> _datasheet = new Dictionary<uint, JobSkillTemplate>();

        public JobSkillData()
        {

        }

        public static JobSkillData Instance()
        {
            if (_instance == null)
            {
                _instance = new JobSkillData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Skill_SpecialJob.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, JobSkillTemplate>(_datasheet);
        }

        /// <summary>
        /// A miss logs an error and returns null.
        /// </summary>
        public JobSkillTemplate GetJobSpellTemplate(ushort job, ushort id)
        {
            JobSkillTemplate template;
            // The same skill ID under two jobs packs to two keys, so each job can carry its own
            // row.
            _datasheet.TryGetValue(JobSkillTemplate.MakeKey(job, id), out template);
            if (template == null)
            {
                Module.Log.Error("JobSkillData.GetJobSpellTemplate can't find the template:" + job + " id:" + id);
            }
            return template;
        }
    }

    public class JobSkillTemplate : SkillSpecialJobTemplate
    {
        /// <summary>
        /// The introduction text of the job skill.
        /// </summary>
        public string Info;

        public uint key
        {
            get { return MakeKey(Job, ID); }
        }

        public static uint MakeKey(ushort job, ushort id)
        {
            // Job in the high 16 bits, ID in the low 16: job 4, ID 10 gives 4 × 65536 + 10 =
            // 262154.
            return ((uint)job << 16) | id;
        }
    }
}
