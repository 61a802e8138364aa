/*
 * Tracks one soul slot of a pet: its level and whether it can currently level up.
 * RefreshCantLevelUp rebuilds part of a cause bitmask from PetRemakeHelper, and a zero mask
 * enables the level-up flag. A change of that flag is sent to the pet listener together with the
 * owning PetInst.
 */
using UnityEngine;
using TELNERIO.Common.Protocol;
using TY.SocketIO.Message;
using Data;

namespace World
{
    public class PetSoulInst
    {
        /// <summary>
        /// These public fields are written by the PetInst constructor and by SetPetSoul.
        /// </summary>
        public int soulIndex;
        public ushort level;
        public PetInst petInst;

        bool m_canLevelUp;//可升级

        /// <summary>
        /// Zero means nothing blocks a level-up.
        /// </summary>
        uint m_cantLevelUpCause = 0;

        IPetInstListener m_listener;

        public PetSoulInst()
        {
        }

        public void Reset()
        {
            level = 0;

            m_canLevelUp = false;//可升级

            m_cantLevelUpCause = 0;
            m_listener = null;
        }

        public void SetRemakeListener(IPetInstListener l)
        {
            m_listener = l;
        }

        //刷新某项原因(升级)
        public void RefreshCantLevelUp(uint cause = 291u)
        {
            // Works on a copy: the bits named by cause are passed to BitHelper.ClearBit, then what
            // PetRemakeHelper reports for the same mask is ORed in. Bits outside cause keep their
            // earlier value.
            uint value = m_cantLevelUpCause;

            BitHelper.ClearBit(ref value, cause);
            uint thisValue = PetRemakeHelper.CantSoulLevelUp(this, cause);
            value |= thisValue;//增加原因

            m_cantLevelUpCause = value;
            SetCanLevelUp(value == 0);
        }

        //设置是否可以升级
        public void SetCanLevelUp(bool canUp)
        {
            // Notifies only when the flag flips, passing the owning pet along so the receiver
            // knows which pet's soul changed.
            if (m_canLevelUp == canUp)
            {
                return;
            }
            m_canLevelUp = canUp;

            if (m_listener != null)
            {
                m_listener.OnSoulCanLevelUp(petInst, this, m_canLevelUp);
            }
        }

        public bool GetCanLevelUp()
        {
            return m_canLevelUp;
        }

        public uint GetCantLevelUpCause()
        {
            return m_cantLevelUpCause;
        }
    }

}//namespace World
