/*
 * Holds the player's seal level, strengthen level and remaining seconds, updated from received
 * seal data and counted down by Update. SetSealInfo compares each incoming field with the stored
 * one and notifies the listener only for fields that differ. Update notifies the listener when the
 * countdown reaches zero.
 */
using TELNERIO.Common;
using UnityEngine;

namespace World
{
    /// <summary>
    /// 魔印管理类
    /// </summary>
    public class SealManager : WorldSingleton<SealManager>
    {
        private ushort m_sSeallevel;
        private ushort m_sSub_leval;
        private int m_dExpired;
        private ISealListener mSealListener;
        private float mDeltaTime;

        public SealManager()
        {
            
        }
        public void SetSealListemer( ISealListener listenner)
        {
            mSealListener = listenner;
        }


        /// <summary>
        /// Accumulates frame time and removes one second from the countdown once more than a second
        /// has built up, keeping the remainder. Only one second is taken per call. Once the
        /// countdown reaches zero, HasExpired stops further ticks, so OnSealExpired fires once per
        /// countdown.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (HasExpired())
            {
                return;
            }
            mDeltaTime += deltaTime;
            if (mDeltaTime > 1)
            {
                mDeltaTime--;
                m_dExpired--;
                if (m_dExpired <= 0)
                {
                    if(mSealListener != null)
                        mSealListener.OnSealExpired();
                }
              
                
            }
        }

        //更新魔印数据
        public void SetSealInfo(SealDef.SealData data)
        {
            if (data == null)
            {
                return;
            }
           
            if (data.level != m_sSeallevel)
            {
                this.m_sSeallevel = data.level;
                if(mSealListener != null)
                    mSealListener.OnSealLevelChange(this.m_sSeallevel);
            }
            if (m_sSub_leval != data.sub_level )
            {
                this.m_sSub_leval = data.sub_level;
                if(mSealListener != null)
                     mSealListener.OnSealStrengthenLevel( data.sub_level);
            }
            if (m_dExpired != data.expire_time)
            {
                // The remaining time is the expiry minus the current server time, set only while
                // the expiry lies in the future; for example, an expiry of 1000 at server time 940
                // gives 60. Otherwise the previous value stays and is still reported to the
                // listener.
                if (WorldSingleton<ServerTime>.Instance().GetRealTime() < data.expire_time)
                    m_dExpired = (int)data.expire_time - WorldSingleton<ServerTime>.Instance().GetRealTime();

                if (mSealListener != null)
                    mSealListener.OnSealExpiredTimeChange(m_dExpired);
            }
        }
        //是否拥有魔印
        public bool HasActionSeal()
        {
            // Either level being nonzero counts as having a seal.
            return m_sSeallevel != 0 || m_sSub_leval != 0;
        }
        //是否过期
        public bool HasExpired()
        {
            return m_dExpired <= 0;
        }
        //获取魔印等级
        public ushort GetSealLevel()
        {
            return m_sSeallevel;
        }
        //获取强化等级
        public ushort GetStrengthenLevel()
        {
            return m_sSub_leval;
        }
        //获取剩餘时间
        public int GetRemianTime()
        {
            return (int)m_dExpired;
            
        }
        /// <summary>
        /// 清除数据
        /// </summary>
        public void Clear()
        {
            // Zeroing the countdown also marks the seal as expired, which halts Update. No
            // listener is notified.
            m_dExpired = 0;
            m_sSeallevel = 0;
            m_sSub_leval = 0;

        }
    }
}
