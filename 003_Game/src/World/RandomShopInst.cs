/*
 * Holds one stock entry of a random shop, built from a binary record: the shop and template ids,
 * the remaining stock, and the shop and item templates looked up from them. Instances are recycled
 * through a static free list. Callers take one with FromPool, fill it with Assign, and hand it
 * back with ToPool, which resets it and does not store the same object twice.
 */
using System.Collections.Generic;

using TELNERIO.Common;

using Module;
using Data;

namespace World
{
    public class RandomShopInst
    {
        private ushort m_shopID;
        private ushort m_templateID;
        private int m_leftCount;

        private RandomShopTemplate m_template;
        private ItemTemplate m_itemTemplate;

        public void Assign(ushort shopID, ShopDef.RandomShopBinData binData)
        {
            m_shopID = shopID;
            m_templateID = binData.template_id;
            m_leftCount = binData.left_count;
            // When the shop template lookup returns null, the item template lookup is skipped and
            // m_itemTemplate keeps its previous value.
            m_template = RandomShopData.Instance().GetTemplate(m_templateID, true);
            if (m_template != null)
            {
                m_itemTemplate = ItemTemplateData.Instance().GetItemTemplate(m_template.ItemTemplateID, true);
            }
        }

        public ushort GetShopID()
        {
            return m_shopID;
        }

        /// <summary>
        /// Returns the template id taken from the record, under the name sequence id.
        /// </summary>
        public ushort GetSequenceID()
        {
            return m_templateID;
        }

        public int GetRemainStockCount()
        {
            return m_leftCount;
        }

        public void SetRemainStockCount(int left)
        {
            m_leftCount = left;
        }

        public RandomShopTemplate GetRandomShopTemplate()
        {
            return m_template;
        }

        public ItemTemplate GetItemTemplate()
        {
            return m_itemTemplate;
        }

        public void Reset()
        {
            m_shopID = 0;
            m_templateID = 0;
            m_leftCount = 0;
            m_template = null;
        }

        #region CacheManagement

        private static List<RandomShopInst> s_List = new List<RandomShopInst>();
        /// <summary>
        /// Takes the most recently returned instance from the end of the list, which makes removal
        /// cheap. A new instance is built only when the list is empty.
        /// </summary>
        public static RandomShopInst FromPool()
        {
            RandomShopInst obj = null;
            if (s_List.Count > 0)
            {
                obj = s_List[s_List.Count - 1];
                s_List.RemoveAt(s_List.Count - 1);
            }
            else
            {
                obj = new RandomShopInst();
                obj.Reset();
            }

            return obj;
        }

        public static void ToPool(RandomShopInst obj)
        {
            if (obj == null)
            {
                return;
            }

            obj.Reset();

            // IndexOf is a linear scan, so returning an object already in the list leaves the list
            // unchanged but costs time in proportion to its size.
            if (s_List.IndexOf(obj) != -1)
            {
                return;
            }

            s_List.Add(obj);
        }

        #endregion
    }
}
