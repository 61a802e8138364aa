using System.Collections.Generic;
using System.Reflection;
using ShopConsumeType = TELNERIO.Common.ShopDef.ConsumeType;
using World.AoI;
using World.Item;

namespace Data
{
    /// <summary>
    /// Shop goods grouped by ShopID, in table order.
    /// </summary>
    public class ShopTemplateData : DataSource
    {
        static ShopTemplateData _instance = null;
        private List<TradeShopTemplate> _datasheet = new List<TradeShopTemplate>();
        private Dictionary<ushort, TradeShopTemplateGroup> _shops = new Dictionary<ushort, TradeShopTemplateGroup>();

        public static ShopTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new ShopTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Shop_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<TradeShopTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _shops.Clear();
            foreach (TradeShopTemplate template in _datasheet)
            {
                TradeShopTemplateGroup group;
                if (!_shops.TryGetValue(template.ShopID, out group))
                {
                    group = new TradeShopTemplateGroup();
                    _shops[template.ShopID] = group;
                }
                group.AddTradeShopTemplate(template);
            }
        }

        /// <summary>
        /// A shop with no goods logs an error and returns null.
        /// </summary>
        public TradeShopTemplateGroup GetShopDataByID(ushort shopID)
        {
            TradeShopTemplateGroup group;
            _shops.TryGetValue(shopID, out group);
            if (group == null)
            {
                Module.Log.Error("ShopTemplateData.GetShopDataByID can't find the shop:" + shopID);
            }
            return group;
        }
    }

    /// <summary>
    /// The goods of one shop.
    /// </summary>
    public class TradeShopTemplateGroup
    {
        private List<TradeShopTemplate> _data = new List<TradeShopTemplate>();

        public List<TradeShopTemplate> GetData()
        {
            return _data;
        }

        public void AddTradeShopTemplate(TradeShopTemplate template)
        {
            _data.Add(template);
        }

        public void Clear()
        {
            _data.Clear();
        }

        public TradeShopTemplate GetTradeShopTemplate(ushort slot)
        {
            return _data.Find(template => template.Slot == slot);
        }
    }

    /// <summary>
    /// A shop row, with its two payments as consume infos and the client check of them.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class TradeShopTemplate : TELNERIO.Common.ShopDef.ShopTemplate
    {
        private List<PublicConsumeInfo> _consumeInfo;

        /// <summary>
        /// Both payment slots, in order; a slot of type 0 is unused.
        /// </summary>
        public List<PublicConsumeInfo> GetConsumeInfo()
        {
            if (_consumeInfo == null)
            {
                _consumeInfo = new List<PublicConsumeInfo>();
                AddConsumeInfo(_consumeInfo, ConsumeType1, ConsumeID1, ConsumeValue1);
                AddConsumeInfo(_consumeInfo, ConsumeType2, ConsumeID2, ConsumeValue2);
            }
            return _consumeInfo;
        }

        public PublicConsumeInfo GetFirstConsumeInfo()
        {
            return GetFirstConsumeInfo(GetConsumeInfo());
        }

        /// <summary>
        /// The first used payment slot of a shop row (random shop rows too), or null.
        /// </summary>
        internal static PublicConsumeInfo GetFirstConsumeInfo(List<PublicConsumeInfo> consumeInfo)
        {
            foreach (PublicConsumeInfo info in consumeInfo)
            {
                if (info.ConsumeType != 0)
                {
                    return info;
                }
            }
            return null;
        }

        internal static void AddConsumeInfo(List<PublicConsumeInfo> consumeInfo, ushort type, uint templateID, int count)
        {
            PublicConsumeInfo info = new PublicConsumeInfo();
            info.ConsumeType = type;
            info.ConsumeTemplateID = templateID;
            info.ConsumeCount = count;
            consumeInfo.Add(info);
        }

        /// <summary>
        /// A mask of the payments the main player can't afford, one bit per consume type as the
        /// shop reads it (money 1, smoney 2, item 8, guild contribution 16, faction credit 256,
        /// ladder credit 4096, bound smoney 8192); 0 when all are met. Kinds the client holds no
        /// amount of are left to the server.
        /// </summary>
        public uint CantBuyShopItem()
        {
            return CantBuyShopItem(GetConsumeInfo());
        }

        internal static uint CantBuyShopItem(List<PublicConsumeInfo> consumeInfo)
        {
            uint result = 0;
            MainPlayer player = MainPlayer.Instance();
            foreach (PublicConsumeInfo info in consumeInfo)
            {
                switch (info.ConsumeType)
                {
                    case ShopConsumeType.MONEY:
                        if (player.GetTotalMoney() < info.ConsumeCount) result |= 1u;
                        break;
                    case ShopConsumeType.SMONEY:
                        if (player.GetTotalSMoney() < info.ConsumeCount) result |= 2u;
                        break;
                    case ShopConsumeType.ITEM:
                        if (BagManager.Instance().GetItemCountByTemplateID(info.ConsumeTemplateID) < info.ConsumeCount) result |= 8u;
                        break;
                    case ShopConsumeType.GROUPCONTRIBUTION:
                        if (player.GetRoleData().contribution < info.ConsumeCount) result |= 16u;
                        break;
                    case ShopConsumeType.FACTION_CREDIT_VALUE:
                        if (player.GetRoleData().faction_credit_value < info.ConsumeCount) result |= 256u;
                        break;
                    case ShopConsumeType.LADDER_CREDIT:
                        if (player.GetRoleData().ladder_credit < info.ConsumeCount) result |= 4096u;
                        break;
                    case ShopConsumeType.BIND_SMONEY:
                        if (player.GetBindingSMoney() < info.ConsumeCount) result |= 8192u;
                        break;
                }
            }
            return result;
        }
    }
}
