/*
 * Loads the map position table into a dictionary keyed by position ID and answers lookups from it.
 * Instance lazily creates the one shared object. LoadFile names the table for the base class, and
 * LoadData passes _datasheet to the base class's LoadDataSheet to fill. Lookups can find rows only
 * after both calls have run; before that, every GetMapPosition call logs an error and returns
 * null.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Named positions on maps (portal targets and the like), keyed by PositionID.
    /// </summary>
    public class MapPositionData : DataSource
    {
        static MapPositionData _instance = null;
        private Dictionary<uint, MapPositionTemplate> _datasheet = new Dictionary<uint, MapPositionTemplate>();

        public MapPositionData()
        {

        }

        public static MapPositionData Instance()
        {
            if (_instance == null)
            {
                _instance = new MapPositionData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Map_Position.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, MapPositionTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public MapPositionTemplate GetMapPosition(uint positionID)
        {
            MapPositionTemplate template;
            // TryGetValue leaves template null when the ID is absent, and the check below turns
            // that into a logged error.
            _datasheet.TryGetValue(positionID, out template);
            if (template == null)
            {
                Module.Log.Error("MapPositionData.GetMapPosition can't find the template:" + positionID);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class MapPositionTemplate
    {
        /// <summary>
        /// Returns PositionID, so each row's dictionary key is always its own ID.
        /// </summary>
        public uint key
        {
            get { return PositionID; }
        }

        public uint PositionID;
        public ushort MapID;
        public float PosX;
        public float PosZ;
    }
}
