/*
 * Keeps the client-side stock of each random shop, keyed by shop id, together with a per-shop flag
 * recording whether data for it has been requested. RefreshShopData replaces a shop's whole list
 * with pooled RandomShopInst objects built from incoming records. UpdateShopInst changes the
 * remaining stock of one entry by position. Both notify the listener afterwards if one is set.
 * Every path that drops entries returns them to the RandomShopInst pool before clearing the list.
 */
using System;
using System.Collections.Generic;

using TELNERIO.Common;

using Module;
using Data;
using Engine.Utility;

namespace World
{
    public class RandomShopManager : WorldSingleton<RandomShopManager>
    {
        private IRandomShopListener m_listener;

        // shopID -> hasRequestData
        private Dictionary<ushort, bool> m_requestDataSignList = new Dictionary<ushort, bool>();

        // example:random_shop.xml: example: shopID, 请求该shop中所有template时返回list
        private Dictionary<ushort, List<RandomShopInst>>    m_randomShopDataList = new Dictionary<ushort, List<RandomShopInst>>();

        public RandomShopManager()
        {
        }

        /// <summary>
        /// Empties the shop lists first, returning their instances to the pool, and then forgets
        /// every request flag.
        /// </summary>
        public void Clear()
        {
            ClearAllShopData();
            m_requestDataSignList.Clear();
        }

        public void SetListener(IRandomShopListener listener)
        {
            m_listener = listener;
        }

        /// <summary>
        /// A shop never flagged reads as false, because TryGetValue leaves the out value at its
        /// default on a miss.
        /// </summary>
        public bool HasRequestData(ushort shopID)
        {
            bool flag;
            m_requestDataSignList.TryGetValue(shopID, out flag);
            return flag;
        }

        public void SetRequestDataSign(ushort shopID, bool flag)
        {
            if (m_requestDataSignList.ContainsKey(shopID))
            {
                m_requestDataSignList[shopID] = flag;
            }
            else
            {
                m_requestDataSignList.Add(shopID, flag);
            }
        }

        /// <summary>
        /// Creates and stores an empty list on first access, so callers always receive a list
        /// object and the map gains an entry even for a plain read.
        /// </summary>
        public List<RandomShopInst> GetShopData(ushort shopID)
        {
            List<RandomShopInst> data;
            if (!m_randomShopDataList.TryGetValue(shopID, out data))
            {
                data = new List<RandomShopInst>();
                m_randomShopDataList.Add(shopID, data);
            }
            return data;
        }

        public void RefreshShopData(ushort shopID, List<ShopDef.RandomShopBinData> baseInfoList)
        {
            List<RandomShopInst> data = GetShopData(shopID);
            if (data == null)
            {
                return;
            }

            // Old instances go back to the pool before new ones are taken, so the ones just
            // returned can be reused for the incoming records in the same call.
            foreach (RandomShopInst inst in data)
            {
                RandomShopInst.ToPool(inst);
            }
            data.Clear();

            foreach (ShopDef.RandomShopBinData binData in baseInfoList)
            {
                // Null records are skipped, so list positions follow the order of the non-null
                // records. UpdateShopInst addresses entries by these positions.
                if (binData == null)
                {
                    continue;
                }

                RandomShopInst inst = RandomShopInst.FromPool();
                inst.Assign(shopID, binData);
                data.Add(inst);
            }

            if (m_listener != null)
            {
                m_listener.OnRefreshRandomShop(shopID);
            }
        }

        public void UpdateShopInst(ushort shopID, int index, int leftCount)
        {
            List<RandomShopInst> data = GetShopData(shopID);
            if (data == null)
            {
                return;
            }

            // An index outside the current list is ignored without notifying the listener. For
            // example, with three entries only 0, 1 and 2 are accepted.
            if (index < 0 || index >= data.Count)
            {
                return;
            }

            RandomShopInst inst = data[index];
            inst.SetRemainStockCount(leftCount);

            if (m_listener != null)
            {
                m_listener.OnUpdateLeftCount(index, inst);
            }
        }

        private void ClearShopData(ushort shopID)
        {
            List<RandomShopInst> data = GetShopData(shopID);
            if (data == null)
            {
                return;
            }

            foreach (RandomShopInst inst in data)
            {
                RandomShopInst.ToPool(inst);
            }
            data.Clear();
        }

        public void ClearAllShopData()
        {
            // Each list is emptied in place before the map itself is cleared, so every pooled
            // instance is released and no list still refers to it.
            foreach (KeyValuePair<ushort, List<RandomShopInst>> pair in m_randomShopDataList)
            {
                List<RandomShopInst> data = pair.Value;
                if (data == null)
                {
                    continue;
                }

                foreach (RandomShopInst inst in data)
                {
                    RandomShopInst.ToPool(inst);
                }
                data.Clear();
            }

            m_randomShopDataList.Clear();
        }
    }
}
