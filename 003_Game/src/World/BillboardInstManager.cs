/*
 * Keeps one BillboardInst per pair of billboard type and period type, keyed by
 * Data.BillboardTemplate.CalTypeKey(periodType, billboardType). Lookups create missing boards from
 * the pool, so GetBillboardInst and GetBillboardInfoPage add entries as a side effect. Boards go
 * back to the pool all at once through Clear, or per period type through
 * RemoveBillboardByPeriodType.
 */
using System.Collections.Generic;
using Engine.Pool;

namespace World
{
    /// <summary>
    /// 排行信息管理类
    /// </summary>
    public class BillboardInstManager : WorldSingleton<BillboardInstManager>
    {
        /// <summary>
        /// Bllb的监听器
        /// </summary>
        private IBillboardListener _listener;
        /// <summary>
        /// 排行榜维护
        /// </summary>
        Dictionary<uint, BillboardInst> _billboardInst = new Dictionary<uint, BillboardInst>();
        /// <summary>
        /// 临时变量
        /// </summary>
        List<uint> _removeBillboardTemp = new List<uint>();

        public BillboardInstManager() { }

        public void Clear()
        {
            foreach (var item in _billboardInst)
            {
                BillboardInst billboardInst = item.Value;
                if (billboardInst == null)
                    continue;
                SimplePool<BillboardInst>.ToPool(billboardInst);
            }
            _billboardInst.Clear();
        }
        /// <summary>
        /// 设置监听器
        /// </summary>
        /// <param name="listener"></param>
        public void SetListener(IBillboardListener listener)
        {
            // Only boards created after this call get the new listener. Existing boards keep the
            // listener they were given.
            _listener = listener;
        }
        /// <summary>
        /// 获取排行榜
        /// </summary>
        /// <param name="billboardType"></param>
        /// <param name="periodType"></param>
        /// <returns></returns>
        public BillboardInst GetBillboardInst(ushort billboardType, ushort periodType)
        {
            // The key is computed from both types, so the same pair always maps to the same board.
            uint key = Data.BillboardTemplate.CalTypeKey(periodType, billboardType);

            BillboardInst inst;
            if (!_billboardInst.TryGetValue(key, out inst))
            {
                inst = SimplePool<BillboardInst>.FromPool();
                inst.billboardType = billboardType;
                inst.periodType = periodType;
                inst.SetListener(_listener);
                _billboardInst.Add(key, inst);
            }
            return inst;
        }
        /// <summary>
        /// 获取排行榜内容
        /// </summary>
        /// <param name="billboardType">排行里类型</param>
        /// <param name="periodType">排行类型（每天，每周，总榜）</param>
        /// <param name="page">页</param>
        /// <returns></returns>
        public BillboardInfoPage GetBillboardInfoPage(ushort billboardType, ushort periodType, int page)
        {
            BillboardInst inst = GetBillboardInst(billboardType, periodType);
            if (inst == null)
                return null;
            // BillboardInst checks the page bounds, so an out-of-range page returns null here
            // while the board itself is still created.
            return inst.GetBillboardInfoPage(page);
        }

        public void RemoveBillboardByPeriodType(ushort periodType)
        {
            _removeBillboardTemp.Clear();
            // Keys are collected first and removed in a second loop, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            foreach (var kv in _billboardInst)
            {
                if (kv.Value == null)
                    continue;
                // This compares the instance's periodType with the periodType argument, so an
                // instance is removed when its period matches that value.
                if (kv.Value.periodType != periodType)
                    continue;
                _removeBillboardTemp.Add(kv.Key);
            }
            foreach (uint key in _removeBillboardTemp)
            {
                BillboardInst instance;
                _billboardInst.TryGetValue(key, out instance);
                if (instance == null)
                    continue;
                // Each matching board is pooled before its key is removed.
                SimplePool<BillboardInst>.ToPool(instance);
                _billboardInst.Remove(key);
            }
            _removeBillboardTemp.Clear();
        }
    }

}
