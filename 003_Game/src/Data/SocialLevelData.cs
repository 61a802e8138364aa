/*
 * Loads social-level rows into a list in a single instance, created on the first Instance call,
 * and in Init indexes them by a uint packed from social type and level. Init must follow LoadData
 * because the map is built only from rows already in the list. GetSocialLevelTemplate reads only
 * the map and logs an error and returns null on a miss.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Social relation levels, one row per social type and level.
    /// </summary>
    public class SocialLevelData : DataSource
    {
        static SocialLevelData _instance = null;
        private List<SocialLevelTemplate> _datasheet = new List<SocialLevelTemplate>();
        private Dictionary<uint, SocialLevelTemplate> _levelMap = new Dictionary<uint, SocialLevelTemplate>();

        public static SocialLevelData Instance()
        {
            if (_instance == null)
            {
                _instance = new SocialLevelData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Social_Level.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<SocialLevelTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Clearing first lets Init be repeated without leaving stale rows behind.
            _levelMap.Clear();
            foreach (SocialLevelTemplate template in _datasheet)
            {
                // SocialType takes the high 16 bits and Level the low 16, so type 2 with level 3
                // gives 0x00020003. Rows with the same pair overwrite one another, so the last one
                // in table order wins.
                _levelMap[((uint)template.SocialType << 16) | template.Level] = template;
            }
        }

        /// <summary>
        /// A missing row logs an error and returns null.
        /// </summary>
        public SocialLevelTemplate GetSocialLevelTemplate(ushort socialType, ushort level)
        {
            SocialLevelTemplate template;
            // Packs the key the same way Init does, so the two must change together.
            _levelMap.TryGetValue(((uint)socialType << 16) | level, out template);
            if (template == null)
            {
                Module.Log.Error("SocialLevelData.GetSocialLevelTemplate can't find the template:" + socialType + "," + level);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class SocialLevelTemplate
    {
        public ushort SocialType;
        public ushort Level;
        public string LevelName;
        /// <summary>
        /// The intimacy that fills this level.
        /// </summary>
        public int LevelValue;
        public string BUFFDesc;
        public uint GiftID;
        public int DismissSMoney;
        public ushort TransferCount;
    }
}
