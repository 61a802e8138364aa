/*
 * Owns every LootObject on the ground, keyed by a client-side object ID, and recycles them by
 * entity file. AddLootObject takes a cached object for the file or instantiates one, sets it up
 * and registers it under the next ID. The Remove methods and RemoveAllLoot only mark objects dead.
 * Update later moves dead objects from mLootObjects into mLeavingLoots, where they wait hidden for
 * 30 seconds so CreateLootObject can reuse them, and disposes those whose wait has expired.
 * mTempList is scratch space for both passes of Update and is empty between calls.
 */
using Engine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace World.Loot
{
    /// <summary>
    /// 掉落物管理.孩子已经投到地上的掉落物管理....
    /// </summary>
    public class LootObjectManager : WorldSingleton<LootObjectManager>
    {
        // 掉落物对象的位置指针
        private GameObject mRootLoot;

        /// <summary>
        /// The seed is incremented before use, so the first ID is 1. The seed only grows.
        /// </summary>
        private uint mObjectIDSeed = 0;
        // LootObject缓存
        private Dictionary<string, List<LootObject>> mLeavingLoots = new Dictionary<string, List<LootObject>>();
        // 掉落物对象
        private Dictionary<uint, LootObject> mLootObjects = new Dictionary<uint, LootObject>();
        public Dictionary<uint, LootObject> LootObjects { get { return mLootObjects; } }
        private List<LootObject> mTempList = new List<LootObject>();

        public LootObjectManager()
        {
            mRootLoot = GameObject.Find("Loot");
        }

        /// <summary>
		/// 添加一个掉落物
		/// </summary>
        public uint AddLootObject(UInt64 containerAoIID, UInt16 lootSerialID, string fileName, bool
            renter, float startX, float startZ, float endX, string roleName, string fxResource,
            UInt64 lootBelongRoleID)
        {
            // CreateLootObject also uses this new seed in the name of any new instance.
            mObjectIDSeed++;
            LootObject lootObject = CreateLootObject(fileName);
            lootObject.SetEntityFile(fileName);
            lootObject.PlayAttachFX(fxResource);
            // SetLootInfo takes the start position from the container and starts the jump. If the
            // container is missing, the object marks itself leaving, but this ID is still
            // registered and returned.
            lootObject.SetLootInfo(containerAoIID, lootSerialID, startX, startZ, endX, roleName, lootBelongRoleID);
            lootObject.SetObjectID(mObjectIDSeed);
            mLootObjects.Add(mObjectIDSeed, lootObject);
            // Cached objects come back hidden by Leave, so they are shown again here.
            lootObject.gameObject.SetActive(true);
            if (renter) 
            {
                // Re-entering loot is set pickable at once. Update then does no jump or movement
                // for it.
                lootObject.SetCanPick();
            }
            return mObjectIDSeed;
        }

        /// <summary>
        /// get loot object
        /// </summary>
        public LootObject GetLootObject(UInt64 containerAoIID, UInt16 serialID)
        {
            // A linear scan over all objects; the first match is returned.
            foreach (KeyValuePair<uint, LootObject> lootObjectItem in mLootObjects)
            {
                LootObject lootObject = lootObjectItem.Value;
                if (lootObject.GetLootAoIID() == containerAoIID && lootObject.GetLootSerialID() == serialID)
                {
                    return lootObject;
                }
            }

            return null;
        }

        public void RemoveLootObject(UInt64 containerAoIID)
        {
            foreach (KeyValuePair<uint, LootObject> lootObjectItem in mLootObjects)
            {
                LootObject lootObject = lootObjectItem.Value;
                if (lootObject.GetLootAoIID() == containerAoIID)
                {
                    // Marks every object from this container. They leave mLootObjects on the next
                    // Update.
                    lootObject.SetDead();
                }
            }
        }

        public void RemoveLootObject(LootObject lootObject)
        {
            if (lootObject == null)
            {
                return;
            }
            lootObject.SetDead();
        }

        public void RemoveLootObject(UInt64 containerAoIID, UInt16 serialID)
        {
            foreach (KeyValuePair<uint, LootObject> lootObjectItem in mLootObjects)
            {
                LootObject lootObject = lootObjectItem.Value;
                // Marks every match, whereas GetLootObject stops at the first.
                if (lootObject.GetLootAoIID() == containerAoIID && lootObject.GetLootSerialID() == serialID)
                {
                    lootObject.SetDead();
                }
            }
        }

        /// <summary>
        /// 创建一个掉落物
        /// </summary>
        /// <param name="fileName">实体文件名</param>
        private LootObject CreateLootObject(string fileName)
        {
            List<LootObject> lootObjectList;
            mLeavingLoots.TryGetValue(fileName, out lootObjectList);
            // The cache is keyed by entity file, so a reused object already has that model loaded.
            // Once it is taken off the list, its leave countdown stops, because Update no longer
            // visits it.
            if (lootObjectList != null && lootObjectList.Count > 0)
            {
                LootObject cachedLootObject = lootObjectList[lootObjectList.Count - 1];
                lootObjectList.RemoveAt(lootObjectList.Count - 1);
                return cachedLootObject;
            }

            GameObject lootObjectPrefab = ResourceManager.Instance().InstantiateLoad("Model/LootObjectRoot", "LootObject " + mObjectIDSeed);
            if (lootObjectPrefab == null)
            {
                Module.Log.Error("LootObjectManager.CreateLootObject create failed");
                return null;
            }

            // New instances go under the "Loot" root with the "FlyObject" tag.
            lootObjectPrefab.transform.parent = mRootLoot.transform;
            lootObjectPrefab.tag = "FlyObject";
            LootObject lootObject = lootObjectPrefab.AddComponent<LootObject>();
            // AddLootObject calls SetEntityFile again with the same name, and that second call
            // returns early.
            lootObject.SetEntityFile(fileName);
            return lootObject;
        }

        public void RemoveAllLoot()
        {
            foreach (KeyValuePair<uint, LootObject> lootObjectItem in mLootObjects)
            {
                LootObject lootObject = lootObjectItem.Value;
                lootObject.SetDead();
            }
        }

        public override void Update(float elapseTime)
        {
            // 清理掉需要下线的动画
            foreach (KeyValuePair<string, List<LootObject>> kvp in mLeavingLoots)
            {
                // Pass one advances the countdown of each cached object. Expired objects are
                // gathered in mTempList because the lists cannot change during enumeration.
                List<LootObject> lootObjects = kvp.Value;
                foreach (LootObject lootObject in lootObjects)
                {
                    lootObject.UpdateLeaving(elapseTime);
                    if (lootObject.GetLeaveTime() < 0)
                    {
                        mTempList.Add(lootObject);
                    }
                }
            }
            foreach (LootObject lootObject in mTempList)
            {
                string lootObjectFileName = lootObject.GetEntityFile();
                List<LootObject> lootObjectList;
                mLeavingLoots.TryGetValue(lootObjectFileName, out lootObjectList);
                if (lootObjectList != null)
                {
                    // Disposed objects leave the cache. A per-file list that becomes empty is
                    // removed from the map.
                    lootObject.Dispose();
                    lootObjectList.Remove(lootObject);
                }
                if (lootObjectList.Count == 0)
                {
                    mLeavingLoots.Remove(lootObjectFileName);

                }

            }
            mTempList.Clear();

            // 清理掉需要下线的掉落物
            foreach (KeyValuePair<uint, LootObject> lootObjectItem in mLootObjects)
            {
                LootObject lootObject = lootObjectItem.Value;
                // Pass two collects dead live objects and then moves them into the per-file cache.
                if (lootObject.IsDead())
                {
                    mTempList.Add(lootObject);
                }
            }

            foreach (LootObject lootObject in mTempList)
            {
                // After this, the ID no longer finds the object. Leave starts a 30 second
                // countdown that pass one begins advancing on the next Update; at 60 frames per
                // second that is about 1800 frames before Dispose.
                mLootObjects.Remove(lootObject.GetObjectID());
                List<LootObject> lootObjectList;
                //存储正在下线的掉落物
                mLeavingLoots.TryGetValue(lootObject.GetEntityFile(), out lootObjectList);
                if (lootObjectList == null)
                {
                    lootObjectList = new List<LootObject>();
                    mLeavingLoots.Add(lootObject.GetEntityFile(), lootObjectList);
                }
                lootObjectList.Add(lootObject);
                lootObject.Leave();
            }
            mTempList.Clear();
        }
    }
}
