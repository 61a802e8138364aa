/*
 * Pools and drives flying loot effects. AddLootFlyObject takes a LootFlyObject from the recycle
 * list or instantiates a new one, aims it at the object with targetID, and keeps it in mUsingList.
 * Each Update moves objects that report dead out of the using list. Those that allow recycling go
 * through Leave into mRecycleList; the others are disposed and dropped. RemoveAll only marks
 * objects dead, so they are moved on the next Update. An object moves from using to dead to
 * recycle, and mDeadList is empty between Update calls.
 */
using Data;
using Engine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace World.Loot
{
    /// <summary>
    /// 掉落物飞行物管理，为掉落物建立一个飞行物对象
    /// </summary>
    public class LootFlyObjectManager : WorldSingleton<LootFlyObjectManager>
    {
        // 掉落物飞行对象的位置指针
        private GameObject mRootLoot;
        /// <summary>
        /// 正在使用的掉落物飞行对象
        /// </summary>
        private List<LootFlyObject> mUsingList = new List<LootFlyObject>();
        /// <summary>
        /// 可以被回收的掉落物飞行对象
        /// </summary>
        private List<LootFlyObject> mRecycleList = new List<LootFlyObject>();
        /// <summary>
        /// 应该被回收的掉落物飞行对象
        /// </summary>
        private List<LootFlyObject> mDeadList = new List<LootFlyObject>();

        public LootFlyObjectManager()
        {
            // The "Loot" scene object is looked up once, here, and every newly instantiated fly
            // object is parented under it.
            mRootLoot = GameObject.Find("Loot");
        }

        /// <summary>
        /// add a loot fly item
        /// </summary>
        /// <param name="startX">起始坐标X </param>
        /// <param name="startZ">起始坐标Z </param>
        /// <param name="targetID">目标对象的编号</param>
        /// <param name="listener"></param>
        public void AddLootFlyObject(float startX, float startZ, UInt64 targetID, ILootFlyListener listener)
        {
            // A null result means the prefab failed to load. The request is then dropped, and the
            // only trace is the error logged in CreateLootFlyObject.
            LootFlyObject e = CreateLootFlyObject();

            if (e == null)
            {
                return;
            }
            e.SetLocation(startX, startZ);
            e.SetTarget(targetID, "Bip01 Spine1");
            e.SetSeed(GlobalValueData.LOOT_FLY_SPEED);
            e.AutoSetFlyTimeByTarget();
            e.SetListener(listener);
            // Only objects in mUsingList are seen by Update and RemoveAll.
            mUsingList.Add(e);
        }

        /// <summary>
        /// 创建一个掉落物飞行对象，建好的后缓存下来
        /// </summary>
        private LootFlyObject CreateLootFlyObject()
        {
            LootFlyObject lootFlyObject = null;
            // Pops from the end of the list, so RemoveAt shifts nothing. A reused object skips the
            // prefab load and CreateFlyObject.
            if (mRecycleList.Count > 0)
            {
                lootFlyObject = mRecycleList[mRecycleList.Count - 1];
                mRecycleList.RemoveAt(mRecycleList.Count - 1);
                lootFlyObject.gameObject.SetActive(true);
                return lootFlyObject;
            }

            GameObject lootFlyObjectPrefab = ResourceManager.Instance().InstantiateLoad("Model/FlyObjectRoot", "LootFlyObject");
            if (lootFlyObjectPrefab == null)
            {
                Module.Log.Error("LootFlyObjectManager.CreateLootFlyObject can't create lootFlyObject");
                return null;
            }

            // A new instance is parented under the Loot root and tagged "FlyObject".
            // CreateFlyObject runs once per instance, because recycled objects return before
            // reaching this point.
            lootFlyObjectPrefab.transform.parent = mRootLoot.transform;
            lootFlyObjectPrefab.tag = "FlyObject";
            lootFlyObject = lootFlyObjectPrefab.AddComponent<LootFlyObject>();
            lootFlyObject.CreateFlyObject();
            return lootFlyObject;
        }

        /// <summary>
        /// 删除所有的飞行对象
        /// </summary>
        public void RemoveAll()
        {
            foreach (LootFlyObject lootFlyObject in mUsingList)
            {
                if (lootFlyObject != null)
                {
                    // This only sets a flag. The object leaves mUsingList on the next Update.
                    lootFlyObject.SetDead();
                }
            }
        }

        public override void Update(float elapseTime)
        {
            foreach (LootFlyObject lootFlyObject in mUsingList)
            {
                if (lootFlyObject.IsDead())
                {
                    mDeadList.Add(lootFlyObject);
                }
            }

            LootFlyObject lfo = null;
            // Walks backwards, so RemoveAt(i) cannot shift entries that have not been visited yet.
            // Entries kept in mDeadList are moved to the recycle list after the loop.
            for (int i = mDeadList.Count - 1; i >= 0; i--)
            {
                lfo = mDeadList[i];
                // Unity's equality treats destroyed components as null. Such entries are dropped
                // from both lists without being disposed or recycled.
                if (lfo == null)
                {
                    mUsingList.Remove(lfo);
                    mDeadList.RemoveAt(i);
                    continue;
                }
                mUsingList.Remove(lfo);
                // A recyclable object has Leave called on it and stays in mDeadList to be
                // recycled. Any other object is disposed and removed, and is never handed out
                // again.
                if (lfo.CanBeRecycle())
                {
                    lfo.Leave();
                }
                else
                {
                    lfo.Dispose();
                    mDeadList.RemoveAt(i);
                } 
            }

            // Everything left in mDeadList has had Leave called on it. Null entries were removed
            // above.
            mRecycleList.AddRange(mDeadList);
            mDeadList.Clear();
        }
    }
}
