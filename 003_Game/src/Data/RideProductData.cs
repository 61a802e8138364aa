using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Mount operations (activate, strengthen, star, train...), one row per product type, pet
    /// template (ID) and level.
    /// </summary>
    public class RideProductData : DataSource
    {
        static RideProductData _instance = null;
        private List<RideProductTemplate> _datasheet = new List<RideProductTemplate>();
        private Dictionary<ulong, RideProductTemplate> _productMap = new Dictionary<ulong, RideProductTemplate>();

        public static RideProductData Instance()
        {
            if (_instance == null)
            {
                _instance = new RideProductData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Ride_Product.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<RideProductTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _productMap.Clear();
            foreach (RideProductTemplate template in _datasheet)
            {
                _productMap[MakeKey(template.ProductType, template.ID, template.Level)] = template;
            }
        }

        /// <summary>
        /// A missing row returns null, logged only when isWarning is set: the callers that leave it
        /// out read a missing row as their answer (PetLogic.IsMaxStrengthenLevel: the highest level).
        /// </summary>
        public RideProductTemplate GetProductTemplate(ushort productType, ushort petTemplateID, int level, bool isWarning = false)
        {
            RideProductTemplate template;
            _productMap.TryGetValue(MakeKey(productType, petTemplateID, (ushort)level), out template);
            if (template == null && isWarning)
            {
                Module.Log.Error("RideProductData.GetProductTemplate can't find the template:" + productType + "," + petTemplateID + "," + level);
            }
            return template;
        }

        private static ulong MakeKey(ushort productType, ushort id, ushort level)
        {
            return ((ulong)productType << 32) | ((ulong)id << 16) | level;
        }
    }

    /// <summary>
    /// The protocol's mount product row as a product: two items and money at a success rate.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class RideProductTemplate : TELNERIO.Common.PetDef.RideProductTemplate, IProductTemplateListener
    {
        private List<CraftProductConsume> _consume;

        /// <summary>
        /// Both item slots, built once; the shared list.
        /// </summary>
        public List<CraftProductConsume> GetConsume()
        {
            if (_consume == null)
            {
                _consume = new List<CraftProductConsume>();
                AddConsume(ReqItemID1, ReqItemCount1);
                AddConsume(ReqItemID2, ReqItemCount2);
            }
            return _consume;
        }

        private void AddConsume(uint reqItemID, int reqItemCount)
        {
            CraftProductConsume info = new CraftProductConsume();
            info.ReqItemID = reqItemID;
            info.ReqItemCount = reqItemCount;
            _consume.Add(info);
        }

        public int GetReqMoney()
        {
            return ReqMoney;
        }

        public int GetReqSMoney()
        {
            return 0;
        }

        public ushort GetSuccessRate()
        {
            return SuccessRate;
        }

        public ushort GetExtraRate()
        {
            return ExtraRate;
        }

        public ushort GetReqLevel()
        {
            return ReqLevel;
        }

        public ushort GetReqItemLevel()
        {
            return 0;
        }

        public ushort GetReqStarLevel()
        {
            return 0;
        }
    }
}
