using System.Collections.Generic;
using TELNERIO.Common.NpcDef;

namespace Data
{
    /// <summary>
    /// The placed objects of every map (NPCs, sites, path points), keyed by map and instance ID,
    /// with each map's layouts grouped in table order.
    /// </summary>
    public class LayoutData : DataSource
    {
        static LayoutData _instance = null;
        private List<Layout> _datasheet = new List<Layout>();
        private Dictionary<ulong, Layout> _layouts = new Dictionary<ulong, Layout>();
        private Dictionary<ushort, List<Layout>> _groups = new Dictionary<ushort, List<Layout>>();
        private List<Layout> _candidates = new List<Layout>();

        public LayoutData()
        {

        }

        public static LayoutData Instance()
        {
            if (_instance == null)
            {
                _instance = new LayoutData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Map_Layout.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<Layout>(_datasheet);
        }

        /// <summary>
        /// A map and instance ID given twice keeps the first row.
        /// </summary>
        public override void Init()
        {
            base.Init();
            _layouts.Clear();
            _groups.Clear();
            foreach (Layout layout in _datasheet)
            {
                ulong layoutKey = MakeKey(layout.MapID, layout.InstID);
                if (_layouts.ContainsKey(layoutKey))
                {
                    Module.Log.Error("LayoutData.Init duplicate layout:" + layout.MapID + " inst:" + layout.InstID);
                    continue;
                }
                _layouts.Add(layoutKey, layout);
                List<Layout> group;
                if (!_groups.TryGetValue(layout.MapID, out group))
                {
                    group = new List<Layout>();
                    _groups.Add(layout.MapID, group);
                }
                group.Add(layout);
            }
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public Layout GetLayout(ushort mapID, uint instID, bool isLog = true)
        {
            Layout layout;
            _layouts.TryGetValue(MakeKey(mapID, instID), out layout);
            if (layout == null && isLog)
            {
                Module.Log.Error("LayoutData.GetLayout can't find the layout:" + mapID + " inst:" + instID);
            }
            return layout;
        }

        /// <summary>
        /// The live list of the map's layouts; a map without layouts logs an error and returns
        /// null.
        /// </summary>
        public List<Layout> GetLayoutGroup(ushort mapID)
        {
            List<Layout> group;
            _groups.TryGetValue(mapID, out group);
            if (group == null)
            {
                Module.Log.Error("LayoutData.GetLayoutGroup can't find the map:" + mapID);
            }
            return group;
        }

        /// <summary>
        /// One of the map's layouts placing the given template, picked at random; null when there
        /// is none.
        /// </summary>
        public Layout GetRandomLayout(ushort mapID, uint templateID)
        {
            List<Layout> group = GetLayoutGroup(mapID);
            if (group == null)
            {
                return null;
            }
            _candidates.Clear();
            foreach (Layout layout in group)
            {
                if (layout.TemplateID == templateID)
                {
                    _candidates.Add(layout);
                }
            }
            if (_candidates.Count == 0)
            {
                Module.Log.Error("LayoutData.GetRandomLayout can't find the template:" + templateID + " map:" + mapID);
                return null;
            }
            Layout picked = _candidates[UnityEngine.Random.Range(0, _candidates.Count)];
            _candidates.Clear();
            return picked;
        }

        private static ulong MakeKey(ushort mapID, uint instID)
        {
            return ((ulong)mapID << 32) | instID;
        }
    }

    public class Layout : ObjectLayoutData
    {
        /// <summary>
        /// The kind of site shown on the big map; 0 is not shown.
        /// </summary>
        public ushort SiteType;
    }
}
