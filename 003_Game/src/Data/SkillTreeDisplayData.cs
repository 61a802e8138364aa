/*
 * Loads skill-tree slot rows into a flat list in a single instance, created on the first Instance
 * call, and in Init regroups them into one list per job. Init must run after LoadData has filled
 * the list. GetSkillTreeDisplay reads only the grouped lists, so a lookup made before Init finds
 * nothing and logs an error.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Skill tree slots grouped by job, in table order.
    /// </summary>
    public class SkillTreeDisplayData : DataSource
    {
        static SkillTreeDisplayData _instance = null;
        private List<SkillTreeDisplay> _datasheet = new List<SkillTreeDisplay>();
        private Dictionary<ushort, List<SkillTreeDisplay>> _jobTrees = new Dictionary<ushort, List<SkillTreeDisplay>>();

        public static SkillTreeDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new SkillTreeDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Skill_TreeDisplay.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<SkillTreeDisplay>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Clearing first lets Init run again without doubling the slots from an earlier pass.
            _jobTrees.Clear();
            foreach (SkillTreeDisplay display in _datasheet)
            {
                List<SkillTreeDisplay> tree;
                // The first slot of a job creates that job's list and later slots append to it, so
                // slots within a job keep table order.
                if (!_jobTrees.TryGetValue(display.Job, out tree))
                {
                    tree = new List<SkillTreeDisplay>();
                    _jobTrees[display.Job] = tree;
                }
                tree.Add(display);
            }
        }

        /// <summary>
        /// A job with no slots logs an error and returns null.
        /// </summary>
        public List<SkillTreeDisplay> GetSkillTreeDisplay(ushort job)
        {
            List<SkillTreeDisplay> tree;
            // The list returned is the stored one, so a caller's changes show up in later lookups.
            _jobTrees.TryGetValue(job, out tree);
            if (tree == null)
            {
                Module.Log.Error("SkillTreeDisplayData.GetSkillTreeDisplay can't find the job:" + job);
            }
            return tree;
        }
    }

    [Obfuscation(Exclude = true)]
    public class SkillTreeDisplay
    {
        public ushort Job;
        public ushort SkillTemplateBase;
        public float PosX;
        public float PosY;
    }
}
