/*
 * Reads the world map table from its CSV file into a dictionary keyed by map ID, reached through
 * one shared instance made on first use; GetData hands callers that live dictionary itself, so
 * they see exactly what LoadData put in it.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// The maps marked on the world map, keyed by MapID.
    /// </summary>
    public class MapWorldData : DataSource
    {
        static MapWorldData _instance = null;
        private Dictionary<ushort, WorldMapTemplate> _datasheet = new Dictionary<ushort, WorldMapTemplate>();

        public MapWorldData()
        {

        }

        public static MapWorldData Instance()
        {
            if (_instance == null)
            {
                _instance = new MapWorldData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Map_World.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, WorldMapTemplate>(_datasheet);
        }

        /// <summary>
        /// Any change a caller makes to the returned dictionary is seen by every later caller.
        /// </summary>
        public Dictionary<ushort, WorldMapTemplate> GetData()
        {
            return _datasheet;
        }
    }

    [Obfuscation(Exclude = true)]
    public class WorldMapTemplate
    {
        public ushort key
        {
            get { return MapID; }
        }

        public ushort MapID;
        public string NameResource;
        public float PosX;
        public float PosY;
        /// <summary>
        /// Not 0 when the map's area is shown on the world map.
        /// </summary>
        public ushort AreaMap;

        public bool IsAreaMap()
        {
            // An AreaMap of 0 means the map has no area shown.
            return AreaMap != 0;
        }
    }
}
