/*
 * One mall item. Assign copies a server record, remembers the record's position in its page's list
 * and looks up the item template once. The price helpers apply a percentage of the original price.
 * Instances are recycled through a static free list.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.MallDef;

namespace World.Mall
{
    //商城道具
    public class MallInst
    {
        /// <summary>
        /// Position of the record in the server's item list for the page, or -1 after Reset.
        /// </summary>
        int _mallItemIndex;

        uint _itemTemplateID;

        ushort _itemCount;

        int _oriPrice;

        /// <summary>
        /// The percentage of the original price that is charged, so a value below 100 means a
        /// discount.
        /// </summary>
        int _discountPercent;

        ushort _consumeType;

        Data.ItemTemplate _itemTemplate;

        public MallInst(){
            
        }

        public void Assign(int mallItemIndex, MallItemData data)
        {
            _mallItemIndex = mallItemIndex;
            _itemTemplateID = data.item_template_id;
            _itemCount = data.stack_count;
            _oriPrice = data.ori_price;
            _discountPercent = data.discount_percent;
            _consumeType = data.consume_type;

            // Looked up once here, so GetItemTemplate needs no further lookup.
            _itemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(_itemTemplateID, true);
        }

        public int GetMallItemIndex()
        {
            return _mallItemIndex;
        }

        public uint GetItemTemplateID()
        {
            return _itemTemplateID;
        }

        public Data.ItemTemplate GetItemTemplate()
        {
            return _itemTemplate;
        }

        public ushort GetItemCount()
        {
            return _itemCount;
        }

        public int GetItemOriPrice()
        {
            return _oriPrice;
        }

        public int GetItemPrice()
        {
            // Integer arithmetic truncates. An original price of 199 at 85 percent gives 199 * 85
            // / 100 = 16915 / 100 = 169.
            return _oriPrice * _discountPercent / 100;
        }

        public bool HasDiscount()
        {
            // A value of 100 means full price.
            return _discountPercent < 100;
        }

        public int GetItemDiscountPercent()
        {
            return _discountPercent;
        }

        public ushort GetItemConsumeType()
        {
            return _consumeType;
        }

        public MallInst Reset()
        {
            _mallItemIndex = -1;
            _itemTemplateID = 0;
            _itemCount = 0;
            _oriPrice = 0;
            _discountPercent = 0;
            _consumeType = 0;
            _itemTemplate = null;

            return this;
        }

        static List<MallInst> _frees = new List<MallInst>();

        public static MallInst FromPool()
        {
            MallInst result;

            if (_frees.Count > 0)
            {
                result = _frees[_frees.Count - 1];
                _frees.RemoveAt(_frees.Count - 1);
            }
            else
            {
                result = new MallInst();
                result.Reset();
            }

            return result;
        }

        public static void ToPool(MallInst item)
        {
            if (null == item)
            {
                return;
            }

            item.Reset();

            // Keeps one free-list entry per item.
            if (_frees.IndexOf(item) != -1)
            {
                return;
            }

            _frees.Add(item);
        }
    }
}
