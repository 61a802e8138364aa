using System.Collections.Generic;
using TELNERIO.Common.PVP;

namespace Data
{
    /// <summary>
    /// Faction levels keyed by FactionLevel: positive levels on one side, negative ones on the
    /// other, each reached when the faction value gets to its LevelValue.
    /// </summary>
    public class FactionLevelData : DataSource
    {
        static FactionLevelData _instance = null;
        private Dictionary<short, FactionLevelTemplate> _datasheet = new Dictionary<short, FactionLevelTemplate>();

        public static FactionLevelData Instance()
        {
            if (_instance == null)
            {
                _instance = new FactionLevelData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Faction_Level.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<short, FactionLevelTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing level logs an error and returns null; level 0 is no faction (a role joining
        /// one asks for its cost) and has no row to miss.
        /// </summary>
        public FactionLevelTemplate GetFactionLevelTemplate(short level, bool showError = true)
        {
            FactionLevelTemplate template;
            _datasheet.TryGetValue(level, out template);
            if (template == null && showError && level != 0)
            {
                Module.Log.Error("FactionLevelData.GetFactionLevelTemplate can't find the template:" + level);
            }
            return template;
        }

        /// <summary>
        /// True when there is no level one step further from zero on the same side (a level of
        /// zero steps to -1).
        /// </summary>
        public bool IsFinalLevel(short level)
        {
            short nextLevel = (short)(level > 0 ? level + 1 : level - 1);
            return !_datasheet.ContainsKey(nextLevel);
        }

        /// <summary>
        /// The level a faction value reaches: on the value's side, the level furthest from zero
        /// whose LevelValue the value has got to; 0 when it reaches none.
        /// </summary>
        public short GetFactionLevelByFactionValue(int value)
        {
            short level = 0;
            foreach (FactionLevelTemplate template in _datasheet.Values)
            {
                short candidate = template.FactionLevel;
                if (value >= 0 && candidate > level && value >= template.LevelValue)
                {
                    level = candidate;
                }
                else if (value < 0 && candidate < level && value <= template.LevelValue)
                {
                    level = candidate;
                }
            }
            return level;
        }
    }

    public class FactionLevelTemplate : Faction_Level
    {
        public short key
        {
            get { return FactionLevel; }
        }
    }
}
