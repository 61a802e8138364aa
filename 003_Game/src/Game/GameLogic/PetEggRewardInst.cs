/*
 * Holds one reward entry from a pet-egg draw: either a pet id, or an item id with a stack count.
 * Entries are recycled through a shared static list. FromPool pops the last pooled entry or
 * creates a reset one. ToPool clears an entry and pushes it back unless it is already in the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SPacket;
using Engine;
using Engine.Utility;
using Engine.Pool;
using World;

namespace Game.GameLogic
{
    public class PetEggRewardInst
    {
        public const ushort TYPE_PET = 0;
        public const ushort TYPE_ITEM = 1;

        /// <summary>
        /// Holds the literal 0 or 1 set by AddPet and AddItem, matching TYPE_PET and TYPE_ITEM.
        /// Reset puts it back to 0, so a reset entry reads as a pet.
        /// </summary>
        private ushort m_rewardType;
        private ushort m_id;
        private ushort m_count;

        private static List<PetEggRewardInst> s_pool = new List<PetEggRewardInst>();

        public PetEggRewardInst() 
        {

        }

        public void AddPet(ushort nPetID)
        {
            m_rewardType = 0;
            m_id = nPetID;
        }

        public void AddItem(ushort nItemID, ushort nItemCount)
        {
            m_rewardType = 1;
            m_id = nItemID;
            m_count = nItemCount;
        }

        public ushort GetRewardType()
        {
            return m_rewardType;
        }

        public ushort GetID()
        {
            return m_id;
        }

        public ushort GetCount()
        {
            return m_count;
        }

        public void Reset()
        {
            m_rewardType = 0;
            m_id = 0;
            m_count = 0;
        }

        public static PetEggRewardInst FromPool()
        {
            PetEggRewardInst inst;
            if (s_pool.Count > 0)
            {
                inst = s_pool[s_pool.Count - 1];
                s_pool.RemoveAt(s_pool.Count - 1);
            }
            else
            {
                inst = new PetEggRewardInst();
                inst.Reset();
            }
            return inst;
        }

        public static void ToPool(PetEggRewardInst avatarInst)
        {
            if (avatarInst == null)
            {
                return;
            }

            avatarInst.Reset();
            // The linear search keeps an entry from being pooled twice, which would let two
            // FromPool calls hand out the same object.
            if (s_pool.IndexOf(avatarInst) != -1)
            {
                return;
            }
            s_pool.Add(avatarInst);
        }
    }
}
