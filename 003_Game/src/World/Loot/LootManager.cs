/*
 * Keeps the client's record of the loot lying in each AoI container. The record is a two-level map
 * from container aoiID to item serialID to a pooled LootInst. An optional ILootListener is told
 * when items appear or go. AddLootInst ignores a pair it already holds, fills a pooled record and
 * reports it as either an add or a re-enter. The two RemoveLootInst overloads drop a whole
 * container's items or a single item and notify the listener. RemoveAllRoot returns every record
 * to the pool with no notification. Records handed back to the pool are zeroed, so references kept
 * after removal read as zero.
 */
using Engine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace World.Loot
{
    /// <summary>
    /// 掉落物管理，它不是一个一直存在的对象.
    /// </summary>
    public class LootManager : WorldSingleton<LootManager>
    {
        /// <summary> 掉落物的监听 </summary>
        private ILootListener mListener;
        /// <summary> aoiLoots掉落物列表</summary>
        private Dictionary<ulong, Dictionary<ushort, LootInst>> mAoiLoots = new Dictionary<ulong, Dictionary<ushort, LootInst>>();
        /// <summary> aoiLoots 只读掉落物列表</summary>
        public Dictionary<ulong, Dictionary<ushort, LootInst>> AoiLoots
        {
            // Callers get this manager's own map, not a copy, so changes made through it affect
            // GetLootInst and the removals.
            get { return mAoiLoots; }
        }

        public LootManager()
        {

        }

        /// <summary>
        /// 设置侦听对象
        /// </summary>
        public void SetListener(ILootListener listener)
        {
            mListener = listener;
        }

        /// <summary>
        /// add a loot item
        /// </summary>
        public void AddLootInst(bool isReEnter, UInt64 lootAoIID, UInt16 lootSerialID, UInt16 lootType, UInt32 lootTemplateID, int lootCount, UInt16 bindType, UInt64 belongRoleID)
        {
            // A duplicate (container, serial) pair returns before a pooled record is taken, so no
            // listener callback fires for it.
            LootInst loot = GetLootInst(lootAoIID, lootSerialID);
            if (loot != null)
            {
                return;
            }

            loot = LootInst.FromPool();
            loot.aoiID = lootAoIID;
            loot.serialID = lootSerialID;
            loot.lootType = lootType;
            loot.templateID = lootTemplateID;
            loot.lootCount = (int)lootCount;
            loot.bindType = bindType;
            loot.belongRoleID = belongRoleID;
            AddLootInst(loot);

            if (mListener != null)
            {
                // isReEnter only chooses which callback fires. The stored record is the same in
                // both cases.
                if (isReEnter)
                {
                    mListener.OnLootInstReEnter(loot);
                }
                else
                {
                    mListener.OnLootInstAdd(loot);
                }
            }
        }

		/// <summary> 移除一个aoi容器内的所有掉落物品 </summary>
        public void RemoveLootInst(UInt64 containerAoIID)
        {
            Dictionary<UInt16, LootInst> lootInstContainer;
            mAoiLoots.TryGetValue(containerAoIID, out lootInstContainer);
            // A missing container is ignored silently, unlike the single-item overload, which logs
            // an error.
            if (lootInstContainer == null)
            {
                return;
            }
            foreach (KeyValuePair<UInt16, LootInst> kvp in lootInstContainer)
            {
                LootInst inst = kvp.Value;
                if (mListener != null)
                {
                    // The listener receives ids read before ToPool zeroes the record.
                    mListener.OnLootInstRemove(inst.aoiID, inst.serialID);
                }
                LootInst.ToPool(inst);
            }
            // The inner map is emptied, but its key stays in mAoiLoots, so a later item for the
            // same container reuses this map.
            lootInstContainer.Clear();
        }

        public void RemoveLootInst(UInt64 containerAoIID, UInt16 serialID)
        {
            Dictionary<UInt16, LootInst> lootInstContainer;
            mAoiLoots.TryGetValue(containerAoIID, out lootInstContainer);
            if (lootInstContainer == null)
            {
                Module.Log.Error("LootManager.RemoveLootInst no container:" + containerAoIID + " " + serialID);
                return;
            }

            LootInst lootInst;
            lootInstContainer.TryGetValue(serialID, out lootInst);
            if (lootInst == null)
            {
                Module.Log.Error("LootManager.RemoveLootInst no loot:" + containerAoIID + " " + serialID);
                return;
            }

            // The record is zeroed before the listener is called. The listener therefore gets the
            // ids from the parameters, not from the record.
            LootInst.ToPool(lootInst);
            lootInstContainer.Remove(serialID);
            if (mListener != null)
            {
                mListener.OnLootInstRemove(containerAoIID, serialID);
            }
        }


        public void RemoveAllRoot()
        {
            // No listener callbacks fire here, so listeners are not told about these removals.
            foreach (KeyValuePair<UInt64, Dictionary<UInt16, LootInst>> kvp in mAoiLoots)
            {
                Dictionary<UInt16, LootInst> instContainer = kvp.Value;
                foreach (KeyValuePair<UInt16, LootInst> aoiKvp in instContainer)
                {
                    LootInst inst = aoiKvp.Value;
                    LootInst.ToPool(inst);
                }
            }
            mAoiLoots.Clear();
        }

        private void AddLootInst(LootInst lootInst)
        {
            if (lootInst == null)
            {
                return;
            }
            Dictionary<UInt16, LootInst> instContainer;
            mAoiLoots.TryGetValue(lootInst.aoiID, out instContainer);
            // An inner map is created when the first item for a container arrives.
            if (instContainer == null)
            {
                instContainer = new Dictionary<UInt16, LootInst>();
                mAoiLoots.Add(lootInst.aoiID, instContainer);
            }
            // An existing entry for this serial is kept, and the passed record is not stored.
            if (instContainer.ContainsKey(lootInst.serialID))
            {
                return;
            }
            instContainer.Add(lootInst.serialID, lootInst);
        }

        public LootInst GetLootInst(UInt64 containerAoIID, UInt16 index)
        {
            LootInst loot;
            Dictionary<UInt16, LootInst> instContainer;
            mAoiLoots.TryGetValue(containerAoIID, out instContainer);
            // Returns null when either the container or the serial is missing.
            if (instContainer == null)
            {
                return null;
            }
            instContainer.TryGetValue(index, out loot);
            return loot;
        }
    }
}
