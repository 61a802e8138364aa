/*
 * One billboard for a given billboard type and period type. It holds the local player's rank and
 * score, the total page count, and up to 20 pages of rows created on first request. Pages come
 * from the BillboardInfoPage pool and are stamped with this board's type, period and listener, and
 * Reset returns them all. A rank change is reported to the listener with the period and billboard
 * type.
 */
using System.Collections.Generic;
using Engine.Pool;
using World;
namespace World
{
    /// <summary>
    /// 排行榜数据
    /// </summary>
    public class BillboardInst : SimplePool<BillboardInst>, IPool<BillboardInst>
    {
        public const int BILLBOARD_PAGE_COUNT = 20;//最大页数
        IBillboardListener _listener;
        ushort _billboardType;//排行类型
        ushort _periodType;//榜单周期类型
        uint _billboardKey;//公式计算 后面构造排行榜的时候使用
        uint _myRank;//我的排名
        int _updateTime;//排行榜最近更新时间
        uint _botRunNum;//机器人的排行
        Dictionary<int, BillboardInfoPage> _billboardInfoPage = new Dictionary<int, BillboardInfoPage>();

        public BillboardInst()
        {
            Reset();
        }

        public void SetListener(IBillboardListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// 排行类型
        /// </summary>
        public ushort billboardType
        {
            get { return _billboardType; }
            set { _billboardType = value; }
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
        /// 排行榜单ID（通过（排行类型|周期类型）计算而来） 传个10进制给服务器
        /// </summary>
        public uint billboardKey
        {
            get { return _billboardKey; }
            set { _billboardKey = value; }
        }
        /// <summary>
        /// 排行榜最近更新时间
        /// </summary>
        public int updateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }

        public uint myRank
        {
            get
            {
                return _myRank;
            }
        }
        /// <summary>
        /// 机器人的排行
        /// </summary>
        public uint botRunNum
        {
            get { return _botRunNum; }
            set { _botRunNum = value; }
        }
        /// <summary>
        /// 我的分数
        /// </summary>
        public uint ownScore;
        /// <summary>
        /// 总页数（最近一次分页回复给出）
        /// </summary>
        public uint total_page;
        /// <summary>
        /// 设置排行榜单我的排名
        /// </summary>
        /// <param name="rank"></param>
        public void SetMayRank(uint rank)
        {
            // Reports only real changes, so setting the same rank again fires no OnChangeMyRank.
            if (_myRank == rank)
            {
                return;
            }
            _myRank = rank;
            if (_listener != null)
                _listener.OnChangeMyRank(_periodType, _billboardType, myRank);
        }
        /// <summary>
        /// 获取某一页数据
        /// </summary>
        /// <param name="page"></param>
        public BillboardInfoPage GetBillboardInfoPage(int page)
        {
            // Pages are 1-based. Zero, negative values and anything above 20 return null without
            // creating a page.
            if (page < 1 || page > BILLBOARD_PAGE_COUNT)
                return null;
            BillboardInfoPage _infoPage;
            if (!_billboardInfoPage.TryGetValue(page, out _infoPage))
            {
                _infoPage = SimplePool<BillboardInfoPage>.FromPool();
                // The page copies the board's values when it is created. Later changes to
                // billboardType, periodType or the listener do not reach pages that already exist.
                _infoPage.btID = _billboardType;
                _infoPage.periodType = _periodType;
                _infoPage.page = page;
                _infoPage.SetListener(_listener);
                _billboardInfoPage.Add(page, _infoPage);
            }
            return _infoPage;
        }

        /// <summary>
        /// Clears the rank, score, key and update time, and pools every page. billboardType,
        /// periodType and the listener are kept; BillboardInstManager sets them again after
        /// FromPool.
        /// </summary>
        public BillboardInst Reset()
        {
            billboardKey = 0;
            _myRank = 0;
            botRunNum = 0;
            ownScore = 0;
            _updateTime = -1;
            foreach (var item in _billboardInfoPage)
            {
                BillboardInfoPage page = item.Value;
                if (page == null)
                    continue;
                SimplePool<BillboardInfoPage>.ToPool(page);
            }
            _billboardInfoPage.Clear();
            return this;
        }
    } 
}
