/*
 * Tracks the player's recharge state: which goods ids have been paid, a payment cooldown per goods
 * id kept in pooled PayInfo entries, the first-pay reward bit flags and the investment plan
 * purchase time. Update counts every cooldown down by the frame delta, and IsInPayCD reads it. The
 * investment plan check turns the seconds since purchase into whole days, rounding up, and
 * compares that with the reward id. Clear resets the flags, purchase time and both collections,
 * returning PayInfo entries to their pool.
 */
using System.Collections.Generic;
using Effect;
using Engine.Pool;
using Engine.Utility;
using Utils;

namespace World
{
    /// <summary>
    /// 充值相关数据
    /// </summary>
    public class PayDataManager : WorldSingleton<PayDataManager>
    {
        private List<ushort> m_payInstIDList = new List<ushort>();		//已经充值的商品id表
        private Dictionary<ushort, PayInfo> m_payInfoMap = new Dictionary<ushort, PayInfo>();		//购买商品的充值信息表

        private IPayDataListener m_listener;
        public ulong _firstPayFlag;	//首充全部奖励领取标志
        private int m_buyInvestPlanTime;	//购买投资计划的时间戳
        private int m_zeroTime;				//购买投资计划的0点时间戳

        public PayDataManager()
        {
			
        }

        public void SetListener(IPayDataListener listener)
        {
            m_listener = listener;
        }

        public void SetFirstPayFlag(ulong a_payFlag)
        {
            _firstPayFlag = a_payFlag;
        }

        /// <summary>
        /// Sets bit id - 1, so id 1 maps to bit 0 and id 3 maps to bit 2.
        /// </summary>
        public void SetFirstPayFlag(ushort id)
        {
            BitHelper.SetBitIndex(ref _firstPayFlag, id - 1);
        }

        public ulong GetFirstPayFlag()
        {
            return _firstPayFlag;
        }

        public void Clear()
        {
            _firstPayFlag = 0;
            ClearMapInfo();
            m_buyInvestPlanTime = 0;
        }

        private void ClearMapInfo()
        {
            // Entries go back to SimplePool before the map is cleared, and the paid id list is
            // emptied as well.
            foreach (KeyValuePair<ushort, PayInfo> item in m_payInfoMap)
            {
                SimplePool<PayInfo>.ToPool(item.Value);
            }
            m_payInfoMap.Clear();
            m_payInstIDList.Clear();
        }

        public void AddPayInstID(ushort ID)
        {
            // Only a newly added id reaches the listener, so repeated reports for the same goods
            // stay silent.
            if (m_payInstIDList.Contains(ID))
                return;
            m_payInstIDList.Add(ID);

            if (m_listener != null)
                m_listener.OnPay(ID);
        }

        public bool HasBuyGoods(ushort ID)
        {
            return m_payInstIDList.Contains(ID);
        }

        public bool HasBuyGrowthFund()
        {
            return HasBuyGoods(Data.PayData.Instance().GetGrowthFund());
        }

        /// <summary>
        /// The inverse of HasBuyGoods: true while the id is not yet in the paid list.
        /// </summary>
        public bool IsFirstPay(ushort ID)
        {
            foreach (ushort payID in m_payInstIDList)
            {
                if (payID == ID)
                    return false;
            }
            return true;
        }

		public override void Update(float dt)
        {
            base.Update(dt);
            // Cooldowns are only decremented while positive and may end slightly below zero.
            // IsInPayCD treats any value at or below 0 as expired.
            foreach (KeyValuePair<ushort, PayInfo> item in m_payInfoMap)
            {
                PayInfo payInfo = item.Value;
                if (payInfo == null)
                    continue;
                if (payInfo.payCD > 0)
                    payInfo.payCD -= dt;
            }
        }

        /// <summary>
        /// Creates a pooled entry on first use. Later calls overwrite the cooldown, so a new time
        /// replaces whatever was left.
        /// </summary>
        public void AddPayCD(ushort ID, float time)
        {
            PayInfo payInfo;
            m_payInfoMap.TryGetValue(ID, out payInfo);
            if (payInfo == null)
            {
                payInfo = SimplePool<PayInfo>.FromPool();
                payInfo.goodsID = ID;
                m_payInfoMap.Add(ID, payInfo);
            }
            payInfo.payCD = time;
        }

        /// <summary>
        /// 充值后移除该CD
        /// </summary>
        public void ClearPayCD(ushort ID)
        {
            // The cooldown is zeroed and the entry removed, so IsInPayCD returns false until
            // AddPayCD runs again.
            PayInfo payInfo;
            m_payInfoMap.TryGetValue(ID, out payInfo);
            if (payInfo != null)
            {
                payInfo.payCD = 0;
            }
            m_payInfoMap.Remove(ID);
        }
        
        /// <summary>
        /// 充值CD未结束
        /// </summary>
        public bool IsInPayCD(ushort goodsID)
        {
            PayInfo payInfo = null;
            m_payInfoMap.TryGetValue(goodsID, out payInfo);
            if (payInfo == null)
                return false;
            if (payInfo.payCD > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 购买投资计划
        /// </summary>
        public void SetBuyInvestPlanTime(int time)
        {
            // Only a changed value recomputes the day start and notifies the listener. A value of
            // 0 means not bought and also clears the day start.
            if (m_buyInvestPlanTime != time)
            {
                m_buyInvestPlanTime = time;
                if (m_buyInvestPlanTime == 0)
                {
                    m_zeroTime = 0;
                }
                else
                {
                    m_zeroTime = ServerTime.Instance().GetDayZeroTime(m_buyInvestPlanTime);
                }
				if (m_listener != null)
					m_listener.OnInvestPlanTimeChange(time);
            }
        }

        /// <summary>
        /// 是否已购买投资计划
        /// </summary>
        public bool HasBuyInvestPlan()
        {
            return m_buyInvestPlanTime != 0;
        }

        /// <summary>
        /// 判断投资计划是否可领取
        /// </summary>
        public bool CanGetInvestPlanGift(int a_id)
        {
            if (HasBuyInvestPlan() == false)
                return false;
            // Example: a purchase 100000 s ago gives (100000 + 86399) / 86400 = 2 days, so ids up
            // to 2 can be claimed. A purchase 5 s ago is raised to 10 and gives day 1.
            int pastTime = ServerTime.Instance().GetRealTime() - m_buyInvestPlanTime;   //现在的时间戳减去购买时的时间戳
            if (pastTime < 10)  //若购买之后时间还不到10秒，则按上线后购买计算，延时10秒
                pastTime = 10;
            //向上取能整除一天的值
            int pastDays = (pastTime + 86400 - 1) / 86400;
            return pastDays >= a_id;
        }
    }
}
