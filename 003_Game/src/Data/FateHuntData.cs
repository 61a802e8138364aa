using System.Collections.Generic;
using TELNERIO.Common.FateDef;

namespace Data
{
    /// <summary>
    /// The fate hunt NPCs, in hunt order.
    /// </summary>
    public class FateHuntData : DataSource
    {
        static FateHuntData _instance = null;
        private List<FateHuntTemplate> _datasheet = new List<FateHuntTemplate>();

        public List<FateHuntTemplate> huntList
        {
            get { return _datasheet; }
        }

        public static FateHuntData Instance()
        {
            if (_instance == null)
            {
                _instance = new FateHuntData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Fate_Hunt.csv");
        }

        /// <summary>
        /// Rows are kept in ascending ID, the order the NPCs are hunted in.
        /// </summary>
        override public void LoadData()
        {
            LoadDataSheet<FateHuntTemplate>(_datasheet);
            _datasheet.Sort((a, b) => a.ID.CompareTo(b.ID));
        }

        /// <summary>
        /// An index outside the list logs an error and returns null.
        /// </summary>
        public FateHuntTemplate GetFateHuntTemplateByIndex(int index)
        {
            if (index < 0 || index >= _datasheet.Count)
            {
                Module.Log.Error("FateHuntData.GetFateHuntTemplateByIndex can't find the template:" + index);
                return null;
            }
            return _datasheet[index];
        }
    }

    public class FateHuntTemplate : HuntFateTemplate
    {
        public string Name;
        /// <summary>
        /// The NPC's picture when it can be hunted, and when it cannot.
        /// </summary>
        public string HeadPicture;
        public string GrayPicture;
    }
}
