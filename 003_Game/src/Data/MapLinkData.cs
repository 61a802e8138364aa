using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// The portals between maps: a layout on the start map leading to a position on the target map.
    /// </summary>
    public class MapLinkData : DataSource
    {
        static MapLinkData _instance = null;
        private List<MapLinkTemplate> _datasheet = new List<MapLinkTemplate>();

        public MapLinkData()
        {

        }

        public static MapLinkData Instance()
        {
            if (_instance == null)
            {
                _instance = new MapLinkData();
            }
            return _instance;
        }

        /// <summary>
        /// The live list, in table order.
        /// </summary>
        public List<MapLinkTemplate> TempLateList
        {
            get { return _datasheet; }
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Map_Link.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<MapLinkTemplate>(_datasheet);
        }
    }

    [Obfuscation(Exclude = true)]
    public class MapLinkTemplate
    {
        public ushort StartMapID;
        public uint LayoutInstID;
        public short LayoutInstFaction;
        public ushort TargetMapID;
        public uint TargetPositionID;
    }
}
