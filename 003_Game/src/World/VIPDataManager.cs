/*
 * Holds the player's VIP level, total recharge amount and level-gift flag. Each is set from
 * outside and reported to an optional listener only when the value actually changes. Privilege
 * queries look up a template for the current VIP level and a privilege id in VIPPrivilegeData, and
 * treat a missing template as no privilege.
 */
using Data;
using Engine.Utility;

namespace World
{
    /// <summary>
    /// 充值相关数据
    /// </summary>
    public class VIPDataManager : WorldSingleton<VIPDataManager>
    {
        private ushort m_vipLevel;
        private int m_totalRecharge;	//充值总额度
        private uint m_giftFlag;		//领取等级礼包标志

        private IVIPDataListener m_listener;
        public VIPDataManager()
        {

        }

        /// <summary>
        /// 监听充值数据的改动
        /// </summary>
        public void SetListener(IVIPDataListener listener)
        {
            m_listener = listener;
        }

        public void SetVIPLevel(ushort a_vipLevel)
        {
            // Equal values return early, so repeated server updates do not fire OnVIPLevelChange.
            if (m_vipLevel == a_vipLevel)
                return;
            m_vipLevel = a_vipLevel;

            if(m_listener != null)
                m_listener.OnVIPLevelChange(a_vipLevel);
        }

        public void SetTotalExchangeValue(int a_value)
        {
            if (m_totalRecharge == a_value)
                return;
            m_totalRecharge = a_value;

            if (m_listener != null)
                m_listener.OnTotalExchangeChange(a_value);
        }

        public void SetGiftGetFlag(uint a_giftFlag)
        {
            if (m_giftFlag == a_giftFlag)
                return;
            m_giftFlag = a_giftFlag;

            if (m_listener != null)
                m_listener.OnGiftGetFlagChange(a_giftFlag);
        }

        public void Clear()
        {
            // Fields are reset directly, without notifying the listener the way the setters do.
            m_vipLevel = 0;
            m_totalRecharge = 0;
            m_giftFlag = 0;
        }

        public VIPPrivilegeTemplate GetVIPPrivilegeTemplate(ushort smid)
        {
            return VIPPrivilegeData.Instance().GetVIPPrivilege(m_vipLevel, smid);
        }

        public bool HasPrivilege(ushort privilegeID)
        {
            // A privilege counts as held whenever any template exists for the current VIP level
            // and this id.
            return GetVIPPrivilegeTemplate(privilegeID) != null;
        }

        public int GetVIPPrivilegeCount(ushort vipPrivilege)
        {
            VIPPrivilegeTemplate privilege = GetVIPPrivilegeTemplate(vipPrivilege);
            // Returns 0 when the current level has no template for this privilege, otherwise its
            // PrivilegeValue.
            if (privilege == null)
                return 0;
            return privilege.PrivilegeValue;
        }

        public ushort GetVIPLevel()
        {
            return m_vipLevel;
        }

        public int GetVIPTotalRechargeValue()
        {
            return m_totalRecharge;
        }

        public uint GetVIPGiftGetFlag()
        {
            return m_giftFlag;
        }
    }
}
