using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Maps the factions can occupy, keyed by map ID, with the bonuses the holders get.
    /// </summary>
    public class FactionOccupyData : DataSource
    {
        static FactionOccupyData _instance = null;
        private Dictionary<ushort, FactionOccupyTemplate> _datasheet = new Dictionary<ushort, FactionOccupyTemplate>();

        public Dictionary<ushort, FactionOccupyTemplate> occupyTemplateMap
        {
            get { return _datasheet; }
        }

        public static FactionOccupyData Instance()
        {
            if (_instance == null)
            {
                _instance = new FactionOccupyData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Faction_Occupy.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, FactionOccupyTemplate>(_datasheet);
        }

        /// <summary>
        /// A map that cannot be occupied returns null, logging an error when showError is set.
        /// </summary>
        public FactionOccupyTemplate GetOccupyTemplate(ushort mapID, bool showError = true)
        {
            FactionOccupyTemplate template;
            _datasheet.TryGetValue(mapID, out template);
            if (template == null && showError)
            {
                Module.Log.Error("FactionOccupyData.GetOccupyTemplate can't find the template:" + mapID);
            }
            return template;
        }
    }

    public class FactionOccupyTemplate
    {
        public ushort key
        {
            get { return MapID; }
        }

        public ushort MapID;
        /// <summary>
        /// Where the occupy icon stands on the big map, in scene coordinates.
        /// </summary>
        public float LocationX;
        public float LocationY;
        public int CreditBase;
        public int ExpAdd;
        public int MoneyAdd;
    }
}
