/*
 * Holds the ring display rows in one dictionary by show level and answers lookups by level through
 * one shared instance. LoadFile reads the ring display CSV and LoadData fills the dictionary;
 * until rows are in it, every lookup misses, logs an error and returns null.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Ring names and models keyed by show level.
    /// </summary>
    public class RingDisplayData : DataSource
    {
        static RingDisplayData _instance = null;
        private Dictionary<ushort, RingDisplay> _datasheet = new Dictionary<ushort, RingDisplay>();

        public static RingDisplayData Instance()
        {
            // Created on the first call; each later call returns that same instance, so all
            // callers share one table.
            if (_instance == null)
            {
                _instance = new RingDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Ring_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, RingDisplay>(_datasheet);
        }

        /// <summary>
        /// A missing level logs an error and returns null.
        /// </summary>
        public RingDisplay GetRingDisplay(ushort showLevel)
        {
            RingDisplay template;
            // On a miss TryGetValue sets template to null, which the check below turns into the
            // logged error.
            _datasheet.TryGetValue(showLevel, out template);
            if (template == null)
            {
                Module.Log.Error("RingDisplayData.GetRingDisplay can't find the template:" + showLevel);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class RingDisplay
    {
        /// <summary>
        /// Dictionary key; must stay equal to ShowLevel.
        /// </summary>
        public ushort key
        {
            get { return ShowLevel; }
        }

        public ushort ShowLevel;
        public string RingName;
        public string ResourceName;
    }
}
