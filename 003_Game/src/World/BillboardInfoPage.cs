/*
 * One page of a billboard, holding up to five BillboardInfo rows keyed by rank, along with the
 * page number, board ID, period type and last update time. Rows are pooled. Adding a row under a
 * rank that is already filled returns the old row to the pool first, and Reset returns every row.
 * The constructor calls Reset, so a new page and a page taken from the pool start in the same
 * state.
 */
using System.Collections.Generic;
using Engine.Pool;

namespace World
{
    /// <summary>
    /// 排行榜每一页信息
    /// </summary>
    public class BillboardInfoPage : SimplePool<BillboardInfoPage>, IPool<BillboardInfoPage>
    {
        public const int BILLBOARD_INFO_COUNT_PAGE = 5;//5条一页
        IBillboardListener _listener;

        ushort _periodType;//榜单周期类型
        ushort _btID;//排行榜（区分了排行榜精细版本）
        int _page;//第几页
        int _updataTime;//最近更新时间（1970年1月1日08:00已经过去的秒数）
        Dictionary<int, BillboardInfo> _billboardInfo= new Dictionary<int, BillboardInfo>();

        public BillboardInfoPage()
        {
            Reset();
        }

        public Dictionary<int, BillboardInfo> billboardInfo
        {
            get { return _billboardInfo; }
        }

        public void SetListener(IBillboardListener a)
        {
            _listener = a;
        }
        /// <summary>
        /// 榜单周期类型
        /// </summary>
        public ushort periodType
        {
            get { return _periodType; }
            set { _periodType = value; }
        }
        /// <summary>
        /// 排行榜（区分了排行榜精细版本）
        /// </summary>
        public ushort btID
        {
            get { return _btID; }
            set { _btID = value; }
        }
        /// <summary>
        /// 第几页
        /// </summary>
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }
        /// <summary>
        /// 最近更新时间（1970年1月1日08:00已经过去的秒数）
        /// </summary>
        public int updataTime
        {
            get { return _updataTime; }
            set { _updataTime = value; }
        }

        /// <summary>
        /// 添加排行榜信息
        /// </summary>
        public void AddBillboardInfo(int rank, BillboardInfo info)
        {
            // Negative ranks are dropped. The info passed in is then not returned to the pool, so
            // the caller still owns it.
            if (rank < 0)
                return;

            BillboardInfo temp;
            if (_billboardInfo.TryGetValue(rank, out temp))
            {
                // The replaced row goes back to the pool, so callers must not keep using a row
                // after adding another under the same rank.
                SimplePool<BillboardInfo>.ToPool(temp);
                _billboardInfo.Remove(rank);
                _billboardInfo.Add(rank, info);
            }
            else
            {
                _billboardInfo.Add(rank, info);
            }
        }
        /// <summary>
        /// 获取排行榜信息（排行等级1-5）
        /// </summary>
        /// <param name="rank">排行等级1-5，实际只有5项，死值</param>
        /// <returns></returns>
        public BillboardInfo GetBillboardInfo(int rank)
        {
            BillboardInfo info;
            // A missing rank returns null.
            _billboardInfo.TryGetValue(rank, out info);
            return info;
        }

        public BillboardInfoPage Reset()
        {
            periodType = 0;
            btID = 0;
            page = 0;
            // Starts at -1, below any non-negative seconds value.
            updataTime = -1;


            foreach (var item in _billboardInfo)
            {
                BillboardInfo temp = item.Value;
                // Null values are skipped so that Reset never hands null to the pool.
                if (temp == null)
                    continue;
                SimplePool<BillboardInfo>.ToPool(temp);
            }

            _billboardInfo.Clear();

            return this;
        }
    } 
}
