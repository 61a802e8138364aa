using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Display names of the combat properties, keyed by property index.
    /// </summary>
    public class CombatPropertyNameData : DataSource
    {
        static CombatPropertyNameData _instance = null;
        private Dictionary<int, CombatPropertyNameTemplate> _datasheet = new Dictionary<int, CombatPropertyNameTemplate>();

        public static CombatPropertyNameData Instance()
        {
            if (_instance == null)
            {
                _instance = new CombatPropertyNameData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Combat_PropertyName.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<int, CombatPropertyNameTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing index logs an error and returns null.
        /// </summary>
        public CombatPropertyNameTemplate GetCombatPropertyName(int index)
        {
            CombatPropertyNameTemplate template;
            _datasheet.TryGetValue(index, out template);
            if (template == null)
            {
                Module.Log.Error("CombatPropertyNameData.GetCombatPropertyName can't find the template:" + index);
            }
            return template;
        }
    }

    public class CombatPropertyNameTemplate
    {
        public int key
        {
            get { return ID; }
        }

        public int ID;
        /// <summary>
        /// The name for a flat value.
        /// </summary>
        public string FixedName;
        /// <summary>
        /// The name for a percent value.
        /// </summary>
        public string PerName;
    }
}
