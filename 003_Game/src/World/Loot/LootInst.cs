/*
 * Describes one loot item in an AoI container, keyed by the container's aoiID and the item's
 * serialID, with a static free list for reusing records. FromPool pops the last pooled record or
 * creates a new one. ToPool zeroes a record and stores it unless it is already pooled.
 */
using System;
using System.Collections.Generic;

namespace World.Loot
{
    /// <summary>
    /// 场景掉落物品的定义
    /// </summary>
    public class LootInst
    {
        /// <summary> aoiID </summary>
        public UInt64 aoiID = 0;
        /// <summary> 物品序列号 </summary>
        public UInt16 serialID = 0;
        /// <summary> 物品类型 </summary>
        public UInt16 lootType = 0;
        /// <summary> 模板ID </summary>
        public UInt32 templateID = 0;
        /// <summary> 叠加数量 </summary>
        public int lootCount = 0;
        /// <summary> 绑定类型 </summary>
        public UInt16 bindType = 0;
        /// <summary> 所属角色 </summary>
        public UInt64 belongRoleID = 0;

        private static List<LootInst> sPool = new List<LootInst>();
        /// <summary>
        /// Pooled records were reset when they were returned, so every field reads 0 whichever
        /// branch runs.
        /// </summary>
        public static LootInst FromPool()
        {
            LootInst loot;
            if (sPool.Count > 0)
            {
                loot = sPool[sPool.Count - 1];
                sPool.RemoveAt(sPool.Count - 1);
                return loot;
            }
            loot = new LootInst();
            loot.Reset();
            return loot;
        }

        public static void ToPool(LootInst loot)
        {
            if (loot == null)
            {
                return;
            }
            loot.Reset();
            // Reset runs before the duplicate check. Returning the same record twice still zeroes
            // it but stores it once. IndexOf scans the whole pool linearly.
            if (sPool.IndexOf(loot) != -1)
            {
                return;
            }
            sPool.Add(loot);

        }

        public LootInst()
        {
            
        }

		/// <summary> 回收状态 </summary>
		public LootInst Reset()
        {
            // Returns this so a caller can chain it.
            aoiID = 0;
            serialID = 0;
            lootType = 0;
            templateID = 0;
            lootCount = 0;
            bindType = 0;
            belongRoleID = 0;
            return this;
        }
    }
}
