/*
 * Holds one unit's active cooldowns, keyed by cooldown id, and reports changes to an optional
 * listener. AddCD inserts a pooled UnitCD or overwrites an existing one, and Update subtracts
 * elapsed time and removes expired entries. RemoveAllCD drops everything. Removed records go back
 * to the UnitCD pool, so references to them should not be kept after a removal.
 */
using System.Collections.Generic;
using Module;
using TELNERIO.Common;

namespace World
{
    /// <summary>
    /// 冷却管理器
    /// </summary>
    public class UnitCDGroup
    {
        /// <summary>
        /// cd变化事件
        /// </summary>
        private ICDListener m_listener;
        /// <summary>
        /// cd
        /// </summary>
        private Dictionary<ulong, UnitCD> m_cdMap = new Dictionary<ulong, UnitCD>();

        public UnitCDGroup()
        {
        }

        /// <summary>
        /// A static scratch list shared by all groups, used to collect expired entries because a
        /// Dictionary cannot be changed while it is being enumerated. It is emptied at the end of
        /// each Update.
        /// </summary>
        private static List<UnitCD> s_removeCDList = new List<UnitCD>();       

        /// <summary>
        /// 设置cd变化回调
        /// </summary>        
        public void SetListener(ICDListener listener)
        {
            m_listener = listener;
        }

        /// <summary>
        /// 添加cd
        /// </summary>    
        public void AddCD(UnitCDDef.ProtoUnitCD cdData)
        {
            if (cdData == null)
            {
                return;
            }
            UnitCD cd = null;
            // The key is the id alone, so two cooldowns with the same id but different types share
            // one entry.
            m_cdMap.TryGetValue(cdData.id, out cd);
            if (cd == null)
            {
                // A new id triggers OnCDAdd. A known id is overwritten in place and triggers
                // OnCDUpdate.
                cd = UnitCD.FromPool();
                cd.Assign(cdData);
                m_cdMap.Add(cdData.id, cd);
                if (m_listener != null)
                {
                    m_listener.OnCDAdd(cd);
                }
            }
            else
            {
                cd.Assign(cdData);
                if (m_listener != null)
                {
                    m_listener.OnCDUpdate(cd);
                }
            }
        }

        /// <summary>
        /// 刷新冷却状态
        /// </summary>       
        public void Update(uint delta)
        {                      
            // delta must be in the same units as remain_cd, since nothing here converts it.
            foreach (KeyValuePair<ulong, UnitCD> pair in m_cdMap)
            {
                UnitCD cd = pair.Value;
                if (cd == null)
                {
                    continue;
                }
                //冷却时间结束了
                if (cd.remain_cd < delta)
                {
                    // Expiry needs remain_cd to be strictly below delta, so an entry that reaches
                    // exactly 0 stays for one more tick. Example: 100 with delta 100 becomes 0 and
                    // stays, and the next Update(16) removes it. With delta 0 nothing expires.
                    cd.remain_cd = 0;
                    //加到待移除列表
                    s_removeCDList.Add(cd);
                    if (m_listener != null)
                    {
                        // The listener hears about the removal during enumeration, while the entry
                        // is still in the map, so GetUnitCD can still find it then.
                        m_listener.OnCDRemove(cd.type, cd.id);
                    }
                }
                else
                {
                    cd.remain_cd -= delta;
                }
            } 
            //移除列表
            if (s_removeCDList.Count > 0)
            {
                foreach (UnitCD removeCD in s_removeCDList)
                {
                    // Entries are removed by id after the enumeration has ended.
                    m_cdMap.Remove(removeCD.id);
                    //放回对象池
                    UnitCD.ToPool(removeCD);
                }
                s_removeCDList.Clear();
            }
        }

        /// <summary>
        /// 获取UnitCD
        /// </summary>            
        public UnitCD GetUnitCD(ulong id,bool showError = true)
        {
            UnitCD item = null;
            m_cdMap.TryGetValue(id, out item);
            // Passing false for showError lets callers check for an id without logging.
            if (item == null && showError)
            {
                Log.Error("UnitCDGroup.GetUnitCD can't find the cdData:" + id);
            }
            return item;
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        public bool IsEmpty()
        {
            return m_cdMap.Count == 0;
        }

        /// <summary>
        /// 获取第一个元素
        /// </summary>
        public UnitCD GetFirstCD()
        {
            // Returns whichever entry the dictionary enumerates first, or null when it is empty.
            // No particular cooldown is implied.
            foreach (KeyValuePair<ulong, UnitCD> pair in m_cdMap)
            {
                return pair.Value;
            }
            return null;
        }

        /// <summary>
        /// 移除所有CD
        /// </summary>
        public void RemoveAllCD()
        {
            foreach (KeyValuePair<ulong, UnitCD> pair in m_cdMap)
            {
                UnitCD unitCD = pair.Value;
                if (m_listener != null)
                {
                    // Every entry is reported to the listener and returned to the pool before the
                    // map is cleared.
                    m_listener.OnCDRemove(unitCD.type, unitCD.id);
                }
                //释放
                UnitCD.ToPool(unitCD);
            }
            m_cdMap.Clear();
        }
    }
}
