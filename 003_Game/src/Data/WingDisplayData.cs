/*
 * Loads wing display rows keyed by job and wing level packed into one uint. In Init it also groups
 * the same rows by job into lists for GetWingGroup. GetWingDisplay finds one row with the same
 * CalKey; passing bConfirm as false suppresses the error log on a miss. Init reads _datasheet, so
 * LoadData must have run first. Rows within a job's list follow the dictionary's enumeration
 * order, not wing level.
 */
using System.Collections.Generic;
using System.Reflection;
using Engine.Utility;

namespace Data
{
    public class WingDisplayData : DataSource
    {
        static WingDisplayData _instance = null;

        Dictionary<uint, WingDisplay> _datasheet = new Dictionary<uint, WingDisplay>();

        public WingDisplayData()
        { 
        }

        public static WingDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new WingDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Wing_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, WingDisplay>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            List<WingDisplay> group;
            foreach (var pair in _datasheet)
            {
                WingDisplay data = pair.Value;
                // The first row of a job creates that job's list.
                _dictGroups.TryGetValue(data.Job, out group);
                if (group == null)
                {
                    group = new List<WingDisplay>();
                    _dictGroups.Add(data.Job, group);
                }
                group.Add(data);
            }
        }

        public WingDisplay GetWingDisplay(ushort job,ushort wingLevel, bool bConfirm = true)
        {
            uint key = WingDisplay.CalKey(job, wingLevel);
            WingDisplay template;
            _datasheet.TryGetValue(key, out template);
            if (template == null && bConfirm)
            {
                Module.Log.Error("WingDisplayData.GetWingDisplay can't find the wingdisplay:" + job +" "+wingLevel);
            }
            return template;
        }

        /// <summary>
        /// Filled only by Init. It is declared below Init, but as a field initializer it already
        /// exists before any method runs.
        /// </summary>
        private Dictionary<ushort, List<WingDisplay>> _dictGroups = new Dictionary<ushort,List<WingDisplay>>();
        public List<WingDisplay> GetWingGroup(ushort job)
        {
            List<WingDisplay> group;
            _dictGroups.TryGetValue(job, out group);
            // Logs an error and returns null for a job with no rows, including before Init has
            // run.
            if (group == null)
            {
                Module.Log.Error("WingDisplayData.GetWingGroup can't find the group:" + job);
            }
            return group;
        }
    }

    [Obfuscation(Exclude = true)]
    public class WingDisplay
    {
        public ushort Job;
        public ushort WingLevel;
        public string Display;
        public string WingName;

        public uint key { get { return CalKey(Job, WingLevel); } }

        public static uint CalKey(ushort job, ushort wingLevel)
        {
            // The shift binds tighter than the OR, so job fills the high 16 bits: job 3, wing
            // level 7 gives 196608 | 7 = 196615. Every pair of ushort values maps to a distinct
            // key.
            return (uint)job << 16 | wingLevel;
        }
    }
}
