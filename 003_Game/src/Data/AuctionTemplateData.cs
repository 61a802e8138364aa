using System.Collections.Generic;
using TELNERIO.Common.AuctionDef;

namespace Data
{
    /// <summary>
    /// The auction catalogue: each row files an item class and sub-class under a catalog and a
    /// sub-catalog.
    /// </summary>
    public class AuctionTemplateData : DataSource
    {
        static AuctionTemplateData _instance = null;
        private List<AuctionTemplate> _datasheet = new List<AuctionTemplate>();
        private List<AuctionTemplate> _catalogs = new List<AuctionTemplate>();
        private Dictionary<ushort, AuctionTemplateGroup> _groups = new Dictionary<ushort, AuctionTemplateGroup>();

        /// <summary>
        /// The first row of each catalog, in table order.
        /// </summary>
        public List<AuctionTemplate> data
        {
            get { return _catalogs; }
        }

        public static AuctionTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new AuctionTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Auction_Catalog.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<AuctionTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _catalogs.Clear();
            _groups.Clear();
            foreach (AuctionTemplate template in _datasheet)
            {
                AuctionTemplateGroup group;
                if (!_groups.TryGetValue(template.Catalog, out group))
                {
                    group = new AuctionTemplateGroup();
                    _groups.Add(template.Catalog, group);
                    _catalogs.Add(template);
                }
                group.data.Add(template);
            }
        }

        /// <summary>
        /// The rows of a catalog; a missing catalog logs an error and returns null.
        /// </summary>
        public AuctionTemplateGroup GetAuctionGroup(ushort catalog)
        {
            AuctionTemplateGroup group;
            _groups.TryGetValue(catalog, out group);
            if (group == null)
            {
                Module.Log.Error("AuctionTemplateData.GetAuctionGroup can't find the catalog:" + catalog);
            }
            return group;
        }

        /// <summary>
        /// The row filing an item class and sub-class; none returns null, logging an error when
        /// showError is set.
        /// </summary>
        public AuctionTemplate GetAuctionTemplateByItemType(ushort itemClass, ushort itemSubclass, bool showError = true)
        {
            foreach (AuctionTemplate template in _datasheet)
            {
                if (template.AuctionClass == itemClass && template.AuctionSubClass == itemSubclass)
                {
                    return template;
                }
            }
            if (showError)
            {
                Module.Log.Error("AuctionTemplateData.GetAuctionTemplateByItemType can't find the template:" + itemClass + "," + itemSubclass);
            }
            return null;
        }
    }

    public class AuctionTemplate : AuctionCatalogTemplate
    {
    }

    public class AuctionTemplateGroup
    {
        public List<AuctionTemplate> data = new List<AuctionTemplate>();
    }
}
