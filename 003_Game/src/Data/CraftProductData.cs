using System.Collections.Generic;
using TELNERIO.Common.CraftProductDef;

namespace Data
{
    /// <summary>
    /// Crafting and remaking recipes, keyed by product type and ID (an item type, level or step,
    /// depending on the product type).
    /// </summary>
    public class CraftProductData : DataSource
    {
        static CraftProductData _instance = null;
        private Dictionary<uint, CraftProductTemplate> _datasheet = new Dictionary<uint, CraftProductTemplate>();
        private Dictionary<ushort, List<CraftProductTemplate>> _byType = new Dictionary<ushort, List<CraftProductTemplate>>();
        private static readonly List<CraftProductTemplate> EMPTY = new List<CraftProductTemplate>();

        public static CraftProductData Instance()
        {
            if (_instance == null)
            {
                _instance = new CraftProductData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Craft_Product.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, CraftProductTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _byType.Clear();
            foreach (CraftProductTemplate template in _datasheet.Values)
            {
                List<CraftProductTemplate> list;
                if (!_byType.TryGetValue(template.ProductType, out list))
                {
                    list = new List<CraftProductTemplate>();
                    _byType[template.ProductType] = list;
                }
                list.Add(template);
            }
        }

        /// <summary>
        /// The recipes of a product type in table order; empty when none. Uses the index built by Init.
        /// </summary>
        public List<CraftProductTemplate> GetCraftProductTemplates(ushort productType)
        {
            List<CraftProductTemplate> list;
            if (!_byType.TryGetValue(productType, out list))
            {
                return EMPTY;
            }
            return list;
        }

        /// <summary>
        /// A missing recipe returns null, logging an error when showError is set: the callers that
        /// leave it out read a missing recipe as their answer (no such remake, the highest level).
        /// </summary>
        public CraftProductTemplate GetCraftProductTemplate(ushort productType, ushort id, bool showError = false)
        {
            CraftProductTemplate template;
            _datasheet.TryGetValue(CraftProductTemplate.CalKey(productType, id), out template);
            if (template == null && showError)
            {
                Module.Log.Error("CraftProductData.GetCraftProductTemplate can't find the template:" + productType + "," + id);
            }
            return template;
        }
    }

    public class CraftProductTemplate : CraftProductTemplata, IProductTemplateListener
    {
        private List<CraftProductConsume> _consume;

        public static uint CalKey(ushort productType, ushort id)
        {
            return ((uint)productType << 16) | id;
        }

        public uint key
        {
            get { return CalKey(ProductType, ID); }
        }

        /// <summary>
        /// The material slots that name an item, built on first call and shared afterwards.
        /// </summary>
        public List<CraftProductConsume> GetConsume()
        {
            if (_consume == null)
            {
                _consume = new List<CraftProductConsume>();
                AddConsume(ReqItemID1, ReqItemCount1);
                AddConsume(ReqItemID2, ReqItemCount2);
                AddConsume(ReqItemID3, ReqItemCount3);
            }
            return _consume;
        }

        private void AddConsume(ushort reqItemID, ushort reqItemCount)
        {
            if (reqItemID == 0)
            {
                return;
            }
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
            return ReqSMoney;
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
            return ReqItemLevel;
        }

        public ushort GetReqStarLevel()
        {
            return ReqStarLevel;
        }
    }

    /// <summary>
    /// One material of a recipe: the item and how many.
    /// </summary>
    public class CraftProductConsume
    {
        public uint ReqItemID;
        public int ReqItemCount;
    }
}
