/*
 * A cooldown record that copies the four fields of its protocol type and recycles itself through
 * one static list-based pool shared by all callers. FromPool hands back the most recently returned
 * record, or a fresh reset one when the pool is empty. ToPool resets a record and stores it at
 * most once.
 */
using System;
using System.Collections.Generic;
using Engine;
using Engine.Utility;
using Data;
using TELNERIO.Common;

namespace World
{
    /// <summary>
    /// CD对象
    /// </summary>
    public class UnitCD : UnitCDDef.ProtoUnitCD
    {
        public UnitCD()
        {
        }       

        private static List<UnitCD> s_cdPool = new List<UnitCD>();
        /// <summary>
        /// 拷贝
        /// </summary>       
        public void Assign(UnitCDDef.ProtoUnitCD item)
        {
            // Copies only type, id, remain_cd and max_cd.
            type = item.type;
            id = item.id;
            remain_cd = item.remain_cd;
            max_cd = item.max_cd;
        }

        /// <summary>
        /// 从对象池中获取
        /// </summary>        
        public static UnitCD FromPool()
        {
            UnitCD UnitCD = null;
            if (s_cdPool.Count > 0)
            {
                // Taking from the end of the list means removal does not shift the other entries.
                UnitCD = s_cdPool[s_cdPool.Count - 1];
                s_cdPool.RemoveAt(s_cdPool.Count - 1);
            }
            else
            {
                UnitCD = new UnitCD();
                UnitCD.Reset();
            }
            return UnitCD;
        }

        /// <summary>
        /// 回收
        /// </summary>
        public static void ToPool(UnitCD data)
        {
            if (data == null)
            {
                return;
            }
            data.Reset();
            // The reset comes before the duplicate check. A record already in the pool, found by a
            // linear scan, is not added twice.
            if (s_cdPool.IndexOf(data) != -1)
            {
                return;
            }
            s_cdPool.Add(data);
        }

        /// <summary>
        /// 重置
        /// </summary>
        public UnitCD Reset()
        {
            type = 0;
            id = 0;
            remain_cd = 0;
            max_cd = 0;
            return this;
        }       
    }
}
