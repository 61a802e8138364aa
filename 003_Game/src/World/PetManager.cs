/*
 * Specialises the pet list into a lazily created singleton that also records which pet instance is
 * ridden and which is fighting. A value of 0 means none. The Set methods notify
 * IPetManagerListener with old and new IDs, while the Init methods store silently. PetInst.IsRide
 * and IsFight read these IDs.
 */
using UnityEngine;

namespace World
{
    public class PetManager : PetInstManager
    {
        public PetManager()
        {
        }

        public static PetManager Instance()
        {
            // Created on the first call and reused afterwards.
            return s_instance ?? (s_instance = new PetManager());
        }

        public void SetPetManagerListener(IPetManagerListener l)
        {
            // This field is separate from the base class's pet listener, which is private there.
            m_listener = l;
        }

        /// <summary>
        /// Both IDs are reset through the Set methods, so the listener hears the change to 0 unless
        /// the ID was already 0.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            //对骑乘和出战设为0
            SetRidePetID(0);
            SetFightPetID(0);
        }

        public PetInst GetFightPetInst()
        {
            // An ID of 0 means no fighting pet. An ID that is no longer in the list also gives
            // null.
            if (m_fightPetID == 0)
            {
                return null;
            }
            foreach (PetInst inst in _data)
            {
                if (inst == null)
                {
                }
                else if (inst.PetInstID == m_fightPetID)
                {
                    return inst;
                }
            }
            return null;
        }

        public PetInst GetRidePetInst()
        {
            if (m_ridePetID == 0)
            {
                return null;
            }
            foreach (PetInst inst in _data)
            {
                if (inst == null)
                {
                }
                else if (inst.PetInstID == m_ridePetID)
                {
                    return inst;
                }
            }
            return null;
        }

        /// <summary>
        /// Stores the ID without notifying, unlike SetRidePetID.
        /// </summary>
        public void InitRidePetID(ulong instID)
        {
            m_ridePetID = instID;
        }

        // 设置骑乘的宠物ID
        public void SetRidePetID(ulong instID)
        {
            if (m_ridePetID == instID)
            {
                return;
            }
            // The old ID is kept so the listener gets both the previous and the new pet.
            ulong tOldPetInstID = m_ridePetID;
            m_ridePetID = instID;
            if (m_listener != null)
            {
                m_listener.OnPetRideChange(tOldPetInstID, instID);
            }
        }

        public ulong GetRidePetID()
        {
            return m_ridePetID;
        }

        // 设置出战的宠物ID
        public void InitFightPetID(ulong instID)
        {
            // Stores the ID without notifying, unlike SetFightPetID.
            m_fightPetID = instID;
        }

        // 设置出战的宠物ID
        public void SetFightPetID(ulong instID)
        {
            if(m_fightPetID == instID)
            {
                return;
            }
            ulong tOldPetInstID = m_fightPetID;
            m_fightPetID = instID;
            if (m_listener != null)
            {
                m_listener.OnPetFightChange(tOldPetInstID, instID);
            }
        }

        public ulong GetFightPetID()
        {
            return m_fightPetID;
        }

        ulong m_ridePetID;//骑乘的宠物
        ulong m_fightPetID;//出战的宠物

        static PetManager s_instance;

        IPetManagerListener m_listener;
    }//class PetManager
}//namespace World
