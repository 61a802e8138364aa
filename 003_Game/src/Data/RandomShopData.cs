using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Random shop goods keyed by SequenceID, the template ID the server sends for a stock entry.
    /// </summary>
    public class RandomShopData : DataSource
    {
        static RandomShopData _instance = null;
        private Dictionary<ushort, RandomShopTemplate> _datasheet = new Dictionary<ushort, RandomShopTemplate>();

        public static RandomShopData Instance()
        {
            if (_instance == null)
            {
                _instance = new RandomShopData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Shop_Random.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, RandomShopTemplate>(_datasheet);
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public RandomShopTemplate GetTemplate(ushort sequenceID, bool isLog = true)
        {
            RandomShopTemplate template;
            _datasheet.TryGetValue(sequenceID, out template);
            if (template == null && isLog)
            {
                Module.Log.Error("RandomShopData.GetTemplate can't find the template:" + sequenceID);
            }
            return template;
        }
    }

    /// <summary>
    /// A random shop row, with its two payments as consume infos and the client check of them, as
    /// TradeShopTemplate has them.
    /// </summary>
    public class RandomShopTemplate : TELNERIO.Common.ShopDef.RandomShopTemplate
    {
        private List<PublicConsumeInfo> _consumeInfo;

        public ushort key
        {
            get { return SequenceID; }
        }

        /// <summary>
        /// Both payment slots, in order; a slot of type 0 is unused.
        /// </summary>
        public List<PublicConsumeInfo> GetConsumeInfo()
        {
            if (_consumeInfo == null)
            {
                _consumeInfo = new List<PublicConsumeInfo>();
                TradeShopTemplate.AddConsumeInfo(_consumeInfo, ConsumeType1, ConsumeID1, ConsumeValue1);
                TradeShopTemplate.AddConsumeInfo(_consumeInfo, ConsumeType2, ConsumeID2, ConsumeValue2);
            }
            return _consumeInfo;
        }

        public PublicConsumeInfo GetFirstConsumeInfo()
        {
            return TradeShopTemplate.GetFirstConsumeInfo(GetConsumeInfo());
        }

        /// <summary>
        /// A mask of the payments the main player can't afford, as TradeShopTemplate.CantBuyShopItem.
        /// </summary>
        public uint CantBuyShopItem()
        {
            return TradeShopTemplate.CantBuyShopItem(GetConsumeInfo());
        }
    }
}
