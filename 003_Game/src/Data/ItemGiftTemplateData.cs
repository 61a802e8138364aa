using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Item gift contents keyed by gift ID and job; a row with job 0 serves every job.
    /// </summary>
    public class ItemGiftTemplateData : DataSource
    {
        static ItemGiftTemplateData _instance = null;
        private Dictionary<ulong, ItemGiftTemplate> _datasheet = new Dictionary<ulong, ItemGiftTemplate>();

        public ItemGiftTemplateData()
        {

        }

        public static ItemGiftTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new ItemGiftTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Item_Gift.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ulong, ItemGiftTemplate>(_datasheet);
        }

        /// <summary>
        /// The row for the job comes first, then the row for every job (0). A miss logs an error
        /// and returns null.
        /// </summary>
        public ItemGiftTemplate GetItemGiftTemplate(uint giftID, ushort job)
        {
            ItemGiftTemplate template;
            if (!_datasheet.TryGetValue(ItemGiftTemplate.MakeKey(giftID, job), out template))
            {
                _datasheet.TryGetValue(ItemGiftTemplate.MakeKey(giftID, 0), out template);
            }
            if (template == null)
            {
                Module.Log.Error("ItemGiftTemplateData.GetItemGiftTemplate can't find the template:" + giftID + " job:" + job);
            }
            return template;
        }
    }

    public class ItemGiftTemplate : TELNERIO.Common.ItemGiftDef.ItemGiftTemplate
    {
        private List<ItemGiftDetail> _details;

        public ulong key
        {
            get { return MakeKey(GiftID, Job); }
        }

        public static ulong MakeKey(uint giftID, ushort job)
        {
            return ((ulong)giftID << 16) | job;
        }

        /// <summary>
        /// The used slots (Type not 0) in slot order, built on first call; the list is shared.
        /// </summary>
        public List<ItemGiftDetail> GetGiftDetail()
        {
            if (_details == null)
            {
                _details = new List<ItemGiftDetail>();
                AddDetail(Type1, ID1, Value1);
                AddDetail(Type2, ID2, Value2);
                AddDetail(Type3, ID3, Value3);
                AddDetail(Type4, ID4, Value4);
                AddDetail(Type5, ID5, Value5);
                AddDetail(Type6, ID6, Value6);
                AddDetail(Type7, ID7, Value7);
                AddDetail(Type8, ID8, Value8);
            }
            return _details;
        }

        /// <summary>
        /// The ID in the first slot of the given GiftType, or 0 when no slot has it.
        /// </summary>
        public uint GetGiftID(int giftType)
        {
            foreach (ItemGiftDetail detail in GetGiftDetail())
            {
                if (detail.giftType == giftType)
                {
                    return detail.giftID;
                }
            }
            return 0;
        }

        /// <summary>
        /// The value in slot index (0 to 7) of the gift, whatever its type; 0 out of range.
        /// </summary>
        public int GetGiftValue(uint index)
        {
            switch (index)
            {
                case 0: return Value1;
                case 1: return Value2;
                case 2: return Value3;
                case 3: return Value4;
                case 4: return Value5;
                case 5: return Value6;
                case 6: return Value7;
                case 7: return Value8;
            }
            return 0;
        }

        private void AddDetail(ushort type, uint id, int value)
        {
            if (type == 0)
            {
                return;
            }
            ItemGiftDetail detail = new ItemGiftDetail();
            detail.giftType = type;
            detail.giftID = id;
            detail.giftValue = value;
            _details.Add(detail);
        }
    }

    /// <summary>
    /// One slot of an item gift: a GiftType, the item (or other) ID and the amount.
    /// </summary>
    public class ItemGiftDetail
    {
        public ushort giftType;
        public uint giftID;
        public int giftValue;

        public bool IsEmpty()
        {
            return giftType == 0 && giftID == 0 && giftValue == 0;
        }

        public void Reset()
        {
            giftType = 0;
            giftID = 0;
            giftValue = 0;
        }
    }
}
