using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Previews of the systems the player unlocks next, in table order; rows with a Day are the
    /// seven day gift's, one per login day.
    /// </summary>
    public class SystemPredictData : DataSource
    {
        static SystemPredictData _instance = null;
        private List<SystemPredictTemplate> _datasheet = new List<SystemPredictTemplate>();

        public static SystemPredictData Instance()
        {
            if (_instance == null)
            {
                _instance = new SystemPredictData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/UI_SystemPredict.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<SystemPredictTemplate>(_datasheet);
        }

        public List<SystemPredictTemplate> GetData()
        {
            return _datasheet;
        }

        /// <summary>
        /// The seven day gift row of that login day; a missing one logs an error and returns null.
        /// </summary>
        public SystemPredictTemplate Get7DayGift(int day)
        {
            foreach (SystemPredictTemplate template in _datasheet)
            {
                if (template.Is7DayGift() && template.Day == day)
                {
                    return template;
                }
            }
            Module.Log.Error("SystemPredictData.Get7DayGift can't find the template:" + day);
            return null;
        }
    }

    [Obfuscation(Exclude = true)]
    public class SystemPredictTemplate
    {
        public ushort ID;
        /// <summary>
        /// Unlocked at this level (0: any level) once QuestID (0: none) is finished.
        /// </summary>
        public ushort Level;
        public ushort QuestID;
        /// <summary>
        /// 0 for every job.
        /// </summary>
        public ushort Job;
        /// <summary>
        /// The login day of a seven day gift row; 0 for a system preview.
        /// </summary>
        public int Day;
        public string Text;
        public string Picture;

        public bool Is7DayGift()
        {
            return Day > 0;
        }

        public bool IsMatchJob()
        {
            return Job == 0 || Job == World.AoI.MainPlayer.Instance().GetJob();
        }
    }
}
