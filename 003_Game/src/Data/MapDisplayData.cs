using System.Collections.Generic;
using TELNERIO.Common.MapLogicDef;

namespace Data
{
    /// <summary>
    /// How each map is shown: names, scene and minimap resources, big and mini map geometry, music,
    /// keyed by LogicMapID.
    /// </summary>
    public class MapDisplayData : DataSource
    {
        static MapDisplayData _instance = null;
        private Dictionary<ushort, MapDisplay> _datasheet = new Dictionary<ushort, MapDisplay>();

        public MapDisplayData()
        {

        }

        public static MapDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new MapDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Map_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, MapDisplay>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null; map 0 is no map (the small and big map
        /// helpers are reset to it as play is left) and has no row to miss.
        /// </summary>
        public MapDisplay GetMapDisplay(ushort mapID)
        {
            MapDisplay display;
            _datasheet.TryGetValue(mapID, out display);
            if (display == null && mapID != 0)
            {
                Module.Log.Error("MapDisplayData.GetMapDisplay can't find the template:" + mapID);
            }
            return display;
        }
    }

    public class MapDisplay : MapDisplayInfo
    {
        /// <summary>
        /// The scene bundle of the map.
        /// </summary>
        public string Resource;
        public string MiniMapResource;
        /// <summary>
        /// Assets loaded with the map, separated by ';'; empty or "NULL" loads none.
        /// </summary>
        public string PreLoad;
        /// <summary>
        /// The combat rule text shown in the scene profile.
        /// </summary>
        public string MapInfo;
        /// <summary>
        /// Layout instance IDs the auto bot walks through, separated by ';'.
        /// </summary>
        public string AutoSearchPath;
        /// <summary>
        /// Not 0 when entering the map shows the scene profile.
        /// </summary>
        public ushort ShowSceneInfo;
        /// <summary>
        /// Not 0 on the maps of the gold boss activity.
        /// </summary>
        public ushort GoldBoss;

        private List<uint> _autoSearchPath;

        public ushort key
        {
            get { return LogicMapID; }
        }

        public bool CanShowSceneInfo()
        {
            return ShowSceneInfo != 0;
        }

        public bool IsGoldBoss()
        {
            return GoldBoss != 0;
        }

        /// <summary>
        /// Parsed on first call; entries that are not numbers are skipped. The list is shared.
        /// </summary>
        public List<uint> GetAutoSearchPath()
        {
            if (_autoSearchPath == null)
            {
                _autoSearchPath = new List<uint>();
                if (!string.IsNullOrEmpty(AutoSearchPath))
                {
                    foreach (string part in AutoSearchPath.Split(';'))
                    {
                        uint instID;
                        if (uint.TryParse(part.Trim(), out instID))
                        {
                            _autoSearchPath.Add(instID);
                        }
                    }
                }
            }
            return _autoSearchPath;
        }
    }
}
