using System.Collections.Generic;
using TELNERIO.Common.FateDef;

namespace Data
{
    /// <summary>
    /// Experience and price of each fate quality and level.
    /// </summary>
    public class FateLevelExpData : DataSource
    {
        static FateLevelExpData _instance = null;
        private Dictionary<uint, Data.FateLevelExpTemplate> _datasheet = new Dictionary<uint, Data.FateLevelExpTemplate>();

        public static FateLevelExpData Instance()
        {
            if (_instance == null)
            {
                _instance = new FateLevelExpData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Fate_LevelExp.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, Data.FateLevelExpTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing level returns null; callers ask for the next level to learn whether there is
        /// one, so the miss is logged only when showError is set.
        /// </summary>
        public Data.FateLevelExpTemplate GetFateLevelExp(ushort quality, ushort level, bool showError = false)
        {
            Data.FateLevelExpTemplate template;
            _datasheet.TryGetValue(Data.FateLevelExpTemplate.CalKey(quality, level), out template);
            if (template == null && showError)
            {
                Module.Log.Error("FateLevelExpData.GetFateLevelExp can't find the template:" + quality + "," + level);
            }
            return template;
        }
    }

    public class FateLevelExpTemplate : TELNERIO.Common.FateDef.FateLevelExpTemplate
    {
        public static uint CalKey(ushort quality, ushort level)
        {
            return ((uint)quality << 16) | level;
        }

        public uint key
        {
            get { return CalKey(Quality, Level); }
        }
    }
}
