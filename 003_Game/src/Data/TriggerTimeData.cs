using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// When each timed trigger fires, keyed by trigger_id.
    /// </summary>
    public class TriggerTimeData : DataSource
    {
        static TriggerTimeData _instance = null;
        private Dictionary<ushort, TriggerTimeTemplate> _datasheet = new Dictionary<ushort, TriggerTimeTemplate>();

        public Dictionary<ushort, TriggerTimeTemplate> TriggerTimeTemplateDic
        {
            get { return _datasheet; }
        }

        public static TriggerTimeData Instance()
        {
            if (_instance == null)
            {
                _instance = new TriggerTimeData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Trigger_Time.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, TriggerTimeTemplate>(_datasheet);
        }
    }

    [Obfuscation(Exclude = true)]
    public class TriggerTimeTemplate
    {
        /// <summary>
        /// Dictionary key; must stay equal to trigger_id.
        /// </summary>
        public ushort key
        {
            get { return trigger_id; }
        }

        public ushort trigger_id;
        /// <summary>
        /// 1 every trigger_time seconds of the day, 2 daily, 3 weekly, 4 monthly at trigger_time
        /// seconds into the period.
        /// </summary>
        public int trigger_time_type;
        public int trigger_time;
    }
}
