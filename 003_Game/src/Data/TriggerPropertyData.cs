/*
 * Keeps the trigger property table in a single instance, created on the first Instance call, in a
 * dictionary keyed by trigger ID. LoadData passes that dictionary to LoadDataSheet after LoadFile
 * has named the table file. GetPropertyTemplate is the one read path, and it logs an error and
 * returns null for an ID with no row.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// What each timed trigger does, keyed by trigger_id.
    /// </summary>
    public class TriggerPropertyData : DataSource
    {
        static TriggerPropertyData _instance = null;
        /// <summary>
        /// Keyed by ushort to match the key property of each row.
        /// </summary>
        private Dictionary<ushort, TriggerPropertyTemplate> _datasheet = new Dictionary<ushort, TriggerPropertyTemplate>();

        public static TriggerPropertyData Instance()
        {
            if (_instance == null)
            {
                _instance = new TriggerPropertyData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Trigger_Property.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, TriggerPropertyTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public TriggerPropertyTemplate GetPropertyTemplate(ushort triggerID)
        {
            TriggerPropertyTemplate template;
            // On a miss TryGetValue leaves template null, which the check below turns into a
            // logged error.
            _datasheet.TryGetValue(triggerID, out template);
            if (template == null)
            {
                Module.Log.Error("TriggerPropertyData.GetPropertyTemplate can't find the template:" + triggerID);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class TriggerPropertyTemplate
    {
        /// <summary>
        /// Dictionary key; must stay equal to trigger_id.
        /// </summary>
        public ushort key
        {
            get { return trigger_id; }
        }

        public ushort trigger_id;
        public ushort property_type;
    }
}
