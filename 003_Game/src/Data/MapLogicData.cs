/*
 * Holds the rules of each map from the map logic CSV in a dictionary behind one lazily created
 * shared instance; LoadFile reads the file, LoadData fills the table, and GetMapTemplate finds a
 * map's row. The row's predicates then answer questions about it: the map-type checks compare one
 * MapType value, so at most one of them is true for a row, while the limit checks each test their
 * own bit of MapPropertyType, so any number may hold at once.
 */
using System.Collections.Generic;
using TELNERIO.Common.MapLogicDef;

namespace Data
{
    /// <summary>
    /// The rules of each map (type, combat type, property flags, level range), keyed by
    /// LogicMapID.
    /// </summary>
    public class MapLogicData : DataSource
    {
        static MapLogicData _instance = null;
        private Dictionary<ushort, MapLogicTemplate> _datasheet = new Dictionary<ushort, MapLogicTemplate>();

        public MapLogicData()
        {

        }

        public static MapLogicData Instance()
        {
            if (_instance == null)
            {
                _instance = new MapLogicData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Map_Logic.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, MapLogicTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public MapLogicTemplate GetMapTemplate(ushort mapID)
        {
            MapLogicTemplate template;
            // A miss leaves template null; callers must check it before calling the predicates
            // below.
            _datasheet.TryGetValue(mapID, out template);
            if (template == null)
            {
                Module.Log.Error("MapLogicData.GetMapTemplate can't find the template:" + mapID);
            }
            return template;
        }
    }

    public class MapLogicTemplate : TELNERIO.Common.MapLogicDef.MapLogicTemplate
    {
        public ushort key
        {
            // Returns LogicMapID, the value GetMapTemplate looks rows up by.
            get { return LogicMapID; }
        }

        /// <summary>
        /// Only the NORMAL type counts; every INST_ type tested below returns false here.
        /// </summary>
        public bool IsNormalMap() { return MapType == TELNERIO.Common.MapLogicDef.MapType.NORMAL; }

        /// <summary>
        /// Team game levels run in normal instances.
        /// </summary>
        public bool IsTeamGameLevel() { return MapType == TELNERIO.Common.MapLogicDef.MapType.INST_NORMAL; }
        public bool IsFactionBattleField() { return MapType == TELNERIO.Common.MapLogicDef.MapType.INST_BATTLEFIELD; }
        public bool IsLadderBattleField() { return MapType == TELNERIO.Common.MapLogicDef.MapType.INST_LADDER; }
        public bool IsAncientBattleField() { return MapType == TELNERIO.Common.MapLogicDef.MapType.INST_ANCIENT; }
        public bool IsWuLingBattleField() { return MapType == TELNERIO.Common.MapLogicDef.MapType.INST_EVIL; }
        public bool IsMohistsBattleField() { return MapType == TELNERIO.Common.MapLogicDef.MapType.INST_BLOOD; }
        public bool IsPKBattleField() { return MapType == TELNERIO.Common.MapLogicDef.MapType.INST_PK_KING; }
        public bool IsPickUpMoney() { return MapType == TELNERIO.Common.MapLogicDef.MapType.INST_PICK_UP_MONEY; }
        public bool IsLightMountain() { return MapType == TELNERIO.Common.MapLogicDef.MapType.INST_LIGHT_MOUNTAIN; }

        /// <summary>
        /// Tests MapCombatType, a separate field from MapType, so it is independent of the map-type
        /// checks above.
        /// </summary>
        public bool IsCombatProtected() { return MapCombatType == TELNERIO.Common.MapLogicDef.MapCombatType.PROTECTED; }

        /// <summary>
        /// A nonzero AND means the bit is set whatever other bits hold: a row with both the ride
        /// and camp-relive bits makes both this and IsLimitRide true.
        /// </summary>
        public bool IsLimitReliveCamp() { return (MapPropertyType & MapPropertyMask.LIMIT_RELIVE_CAMP) != 0; }
        public bool IsLimitReliveOriginal() { return (MapPropertyType & MapPropertyMask.LIMIT_RELIVE_ORIGINAL) != 0; }
        public bool IsLimitRide() { return (MapPropertyType & MapPropertyMask.LIMIT_RIDE) != 0; }
        public bool IsLimitNonJobSkill() { return (MapPropertyType & MapPropertyMask.LIMIT_NONJOB_SKILL) != 0; }
    }
}
