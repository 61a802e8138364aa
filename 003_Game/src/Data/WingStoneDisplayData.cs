/*
 * Loads wing stone display rows into a list and finds them either by Type with a linear scan or by
 * position. stoneDisplays exposes the stored list itself.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    public class WingStoneDisplayData : DataSource
    {
        static WingStoneDisplayData _instance = null;

        List<WingStoneDisplay> _datasheet = new List<WingStoneDisplay>();

        public WingStoneDisplayData()
        {
        }

        public static WingStoneDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new WingStoneDisplayData();
            }

            return _instance;
        }

        public List<WingStoneDisplay> stoneDisplays
        {
            get { return _datasheet; }
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Wing_StoneDisplay.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<WingStoneDisplay>(_datasheet);
        }

        /// <summary>
        /// Returns the first row with a matching Type. When none matches, it logs an error and
        /// returns null.
        /// </summary>
        public WingStoneDisplay GetStoneDisplay(ushort type)
        {
            foreach (var template in _datasheet)
            {
                if (template.Type == type)
                    return template;
            }
            Module.Log.Error("WingStoneData.GetStoneTemplate can't find the stoneTemplate:" + type);
            return null;
        }

        public WingStoneDisplay GetStoneDisplayByIndex(int index)
        {
            // Only the upper bound is checked: an index at or past Count is logged and returns
            // null, so callers must keep the index non-negative.
            if (index >= _datasheet.Count)
            {
                Module.Log.Error("WingStoneDisplayData.GetStoneDisplayByIndex index out of range:" + index);
                return null;
            }
            return _datasheet[index];
        }
    }

    [Obfuscation(Exclude = true)]
    public class WingStoneDisplay
    {
        public ushort Type;
        public string Name;
        public string Icon;
        public string Picture;
    }
}
