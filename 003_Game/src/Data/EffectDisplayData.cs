using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Gem effects on the avatar: for each type (gem type or job), the effect from each total gem
    /// level up to the next row's.
    /// </summary>
    public class EffectDisplayData : DataSource
    {
        static EffectDisplayData _instance = null;
        private List<EffectDisplay> _datasheet = new List<EffectDisplay>();

        public static EffectDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new EffectDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Effect_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<EffectDisplay>(_datasheet);
        }

        /// <summary>
        /// The row of the type with the highest Level not above level. Below the first level there
        /// is no effect, which is not an error: null is returned without logging.
        /// </summary>
        public EffectDisplay GetGemDisplay(ushort type, ushort level)
        {
            EffectDisplay display = null;
            foreach (EffectDisplay row in _datasheet)
            {
                if (row.Type == type && row.Level <= level && (display == null || row.Level > display.Level))
                {
                    display = row;
                }
            }
            return display;
        }
    }

    public class EffectDisplay
    {
        public ushort Type;
        public ushort Level;
        public string Resource;
    }
}
