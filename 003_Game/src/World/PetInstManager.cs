/*
 * Holds the list of owned pet instances and keeps them in sync with server records. AddPetInst
 * either reassigns an existing pet with the same instance ID or takes one from the PetInst pool,
 * wires up both listeners and assigns it. Removal returns pets to the pool. A dirty flag makes the
 * next Update recount the fight-capable pets, and every Update also ticks each pet's expiry
 * countdown.
 */
using UnityEngine;
using TY.SocketIO.Message;
using Data;
using Module;

namespace World
{
    /// <summary>
    /// 宠物管理模块
    /// </summary>
    public class PetInstManager : WorldBaseManager
    {
        public PetInstManager()
        {
        }

        public System.Collections.Generic.List<PetInst> pet_inst_list
        {
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// Stored for pets added later only; pets already in the list keep whichever listener they
        /// were given.
        /// </summary>
        public void SetPetInstListener(IPetInstListener l)
        {
            m_listener = l;
        }

        /// <summary>
        /// Unlike the pet listener, this one is pushed to every pet already held, and new pets
        /// receive it in AddPetInst.
        /// </summary>
        public void SetRideRemakeListener(IRideRemakeListener l)
        {
            if(m_rlistener == l)
            {
                return;
            }
            m_rlistener = l;

            foreach (PetInst inst in _data)
            {
                inst.SetRideRemakeListener(m_rlistener);
            }
        }

        public bool GetHasRequest()
        {
            return m_hasRequest;
        }

        public void SetHasRequest(bool hasRequest)
        {
            m_hasRequest = hasRequest;
        }

        public void AddPetInst(TELNERIO.Common.PetInstDef.PetInst entry)
        {
            // The template and display lookups at star level 0 only validate the template ID. The
            // pet reloads its own at its real star level in Assign.
            Data.PetTemplate tPetTemplate = Data.PetTemplateData.Instance().GetPetTemplate(entry.PetTemplateID, 0);
            if (tPetTemplate == null)
            {
                Log.Error("PetInstManager.AddPetInst can't find the pet" + entry.PetTemplateID);
                return;
            }
            PetDisplay tPetDisplay = PetDisplayData.Instance().GetPetDisplay(entry.PetTemplateID, 0);
            if (tPetDisplay == null)
            {
                Log.Error("PetInstManager.AddPetInst can't find the pet:" + entry.PetTemplateID);
                return;
            }

            PetInst inst = GetPetInst(entry.PetInstID);
            if (inst != null)
            {
                // A known instance ID is updated in place and raises OnPetUpdate. This does not
                // mark the list dirty.
                inst.Assign(entry);

                if (m_listener != null)
                {
                    m_listener.OnPetUpdate(inst);
                }
            }
            else
            {
                inst = PetInst.FromPool();
                // The listeners are attached before Assign so the change events Assign raises
                // reach them.
                inst.SetPetInstListener(m_listener);
                inst.SetRideRemakeListener(m_rlistener);
                inst.Assign(entry);
                _data.Add(inst);

                if (m_listener != null)
                {
                    m_listener.OnPetAdd(inst);
                }

                m_dirty = true;
            }
        }

        public PetInst GetPetInst(ulong instID)
        {
            // Linear scan that returns the first match and skips null entries; returns null when
            // the ID is unknown.
            foreach (PetInst pet in _data)
            {
                if (pet == null)
                {
                }
                else if (pet.PetInstID == instID)
                {
                    return pet;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取宠物的实例对象
        /// </summary>
        /// <param name="petID">宠物的模板ID号</param>
        public PetInst GetPetInstByTemplateID(ushort petID)
        {
            ushort temp_petID = petID;
            // Returns the first pet with that template ID, or null.
            return _data.Find(v => v.PetTemplateID == temp_petID);
        }

        public int GetRemainSlotCount()
        {
            // Example: 5 open slots and 7 counted pets give -2, which is reported as 0.
            int remain = (int)m_openSlotCount - (int)m_ownPetCount;
            if (remain < 0)
            {
                return 0;
            }
            return remain;
        }

        /// <summary>
        /// Only pets whose template allows fighting are counted. That number is what SetPetCount
        /// stores as the owned pet count.
        /// </summary>
        private void _CountCanFightPet()
        {
            int num = 0;
            foreach (PetInst inst in _data)
            {
                if (inst == null)
                {
                }
                else if (inst.CanFight())
                {
                    num++;
                }
            }
            SetPetCount(num);
        }

        public void SetOpenSlotCount(int openSlotCount)
        {
            if (m_openSlotCount == openSlotCount)
            {
                return;
            }
            m_openSlotCount = openSlotCount;
            if (m_listener != null)
            {
                m_listener.OnOpenSlotCountChange(openSlotCount);
            }
        }

        public void SetPetCount(int petCount)
        {
            if (m_ownPetCount == petCount)
            {
                return;
            }
            m_ownPetCount = petCount;
            if (m_listener != null)
            {
                m_listener.OnPetCountChange(petCount);
            }
        }

        public int GetPetCount()
        {
            return m_ownPetCount;
        }

        // 将指定的宠物实例从列表中移除
        public void RemovePetInst(ulong instID)
        {
            PetInst inst = GetPetInst(instID);
            if (inst == null)
            {
                Log.Error("PetInstManager.RemovePetInst can't find the pet");
                return;
            }
            // Captured before ToPool, because Reset zeroes PetTemplateID while the remove event
            // still needs it.
            ushort pet_template_id = inst.PetTemplateID;
            _data.Remove(inst);

            PetInst.ToPool(inst);

            if (m_listener != null)
            {
                m_listener.OnPetRemove(instID, pet_template_id);
            }
            m_dirty = true;
        }

        public void RemoveAllPet()
        {
            // Every pet goes back to the pool and no per-pet OnPetRemove is sent; only the dirty
            // flag signals the change.
            foreach (PetInst inst in _data)//清空对象池
            {
                PetInst.ToPool(inst);
            }
            _data.Clear();
            m_dirty = true;
        }

        // 清除所有的宠物
        public virtual void Clear()
        {
            RemoveAllPet();
            m_hasRequest = false;
        }

        /// <summary>
        /// m_dirty starts true, so the first Update always counts fight-capable pets once.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (m_dirty)
            {
                m_dirty = false;
                //刷新出战统计
                _CountCanFightPet();
            }

            foreach (PetInst pet in _data)
            {
                if (pet == null)
                {
                    continue;
                }
                pet.Update(deltaTime);
            }
        }

        /// <summary>
        /// 刷新所有骑乘某种原因的骑乘状态
        /// </summary>
        /// <param name="cause"></param>
        public void RefreshAllRideRemake(uint cause)
        {
            foreach (PetInst inst in _data)
            {
                if (inst.CanRide())
                {
                    inst.RefreshAllRideRemake(cause);
                }
            }
        }

        /// <summary>
        /// 是否有至少一只坐骑
        /// </summary>
        /// <returns></returns>
        public bool HasAnyRide()
        {
            foreach (PetInst inst in _data)
            {
                if (inst.CanRide())
                {
                    return true;
                }
            }
            return false;
        }

        protected System.Collections.Generic.List<PetInst> _data = new System.Collections.Generic.List<PetInst>();

        IPetInstListener m_listener;
        IRideRemakeListener m_rlistener;

        int m_openSlotCount;//开放的栏位数量
        int m_ownPetCount;//拥有的宠物出战数量

        bool m_hasRequest = false;//是否请求过从服务器获取宼物

        //更新脏
        bool m_dirty = true;
    }//class PetInstManager
}//namespace World
