using System.Collections.Generic;
using TELNERIO.Common.PayRechargeDef;

namespace Data
{
    /// <summary>
    /// The goods sold for real money (diamond packs, cards, one-yuan gift, growth fund), keyed by
    /// GoodsID; the lists keep table order.
    /// </summary>
    public class PayData : DataSource
    {
        static PayData _instance = null;
        private Dictionary<ushort, PayTemplate> _datasheet = new Dictionary<ushort, PayTemplate>();

        /// <summary>
        /// Every goods row in table order.
        /// </summary>
        public static List<PayTemplate> templateList = new List<PayTemplate>();

        /// <summary>
        /// The same rows as templateList.
        /// </summary>
        public static List<PayTemplate> allpayTable
        {
            get { return templateList; }
        }

        public PayData()
        {

        }

        public static PayData Instance()
        {
            if (_instance == null)
            {
                _instance = new PayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Pay_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<PayTemplate>(templateList);
        }

        public override void Init()
        {
            base.Init();
            _datasheet.Clear();
            foreach (PayTemplate template in templateList)
            {
                _datasheet[template.GoodsID] = template;
            }
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public PayTemplate GetPayInstByID(ushort goodsID)
        {
            PayTemplate template;
            _datasheet.TryGetValue(goodsID, out template);
            if (template == null)
            {
                Module.Log.Error("PayData.GetPayInstByID can't find the template:" + goodsID);
            }
            return template;
        }

        public ushort GetOneYuanGift()
        {
            return GetGoodsIDByType(PayRechargeGoodsType.ONE_YUAN_BUY);
        }

        public ushort GetGrowthFund()
        {
            return GetGoodsIDByType(PayRechargeGoodsType.GROWTH_FUND);
        }

        public ushort GetEverCard()
        {
            return GetGoodsIDByType(PayRechargeGoodsType.EVER_CARD);
        }

        /// <summary>
        /// The first goods of the type in table order; 0 (and an error) when there is none.
        /// </summary>
        private ushort GetGoodsIDByType(int goodsType)
        {
            foreach (PayTemplate template in templateList)
            {
                if (template.GoodsType == goodsType)
                {
                    return template.GoodsID;
                }
            }
            Module.Log.Error("PayData.GetGoodsIDByType can't find the goods type:" + goodsType);
            return 0;
        }
    }

    public class PayTemplate : RechargeTemplate
    {
        /// <summary>
        /// The text shown while the first-buy bonus applies (the FistDisc column).
        /// </summary>
        public string FirstDisc
        {
            get { return FistDisc; }
        }

        /// <summary>
        /// Monthly, weekly and lifetime cards.
        /// </summary>
        public bool IsMonthCard()
        {
            return GoodsType == PayRechargeGoodsType.MONTHLY_CARD || GoodsType == PayRechargeGoodsType.WEEKLY_CARD
                || GoodsType == PayRechargeGoodsType.EVER_CARD;
        }

        /// <summary>
        /// The pay list shows the diamond packs and the cards; the other goods have their own
        /// pages.
        /// </summary>
        public bool IsShowOnPayList()
        {
            return GoodsType == PayRechargeGoodsType.SMONEY_ONCE || IsMonthCard();
        }
    }
}
