/*
 * Tracks special effects on area-of-interest objects and caps how many may play at once.
 * Per-object groups of effect info live in mFXInfoMap under the object key; AddFX takes a group
 * from the pool the first time, and every Update tick reaches each group. mFXCountMap is a
 * separate tally of counted effects per id, kept by IncreaseFXCount and DecreaseFXCount, and
 * CanPlayFX sums it against MAX_FX_COUNT. RemoveAll and Clear return every group to the pool and
 * empty both maps.
 */
using System;
using System.Collections.Generic;

namespace World.AoI
{
    public class AoIFXManager : WorldSingleton<AoIFXManager>
    {
        /// <summary>
        /// Cap on the summed count across all ids. It is a mutable static, so changing it affects
        /// every later CanPlayFX call.
        /// </summary>
        public static int MAX_FX_COUNT = 5;
        /// <summary>
        /// 是否显示日志
        /// </summary>
        private bool mShowLog = false;

        private Dictionary<String, Int32> mFXCountMap = new Dictionary<String, Int32>();
        //<aoiObjectKey, infos>
        private Dictionary<UInt64, AoIFXInfoGroup> mFXInfoMap = new Dictionary<UInt64, AoIFXInfoGroup>();


        public AoIFXManager()
        {
            
        }

        public bool CanPlayFX(String id)
        {
            // Sums the counts over every id and stops once the cap is reached. With the default
            // cap 5 and counts {a:3, b:2}, the running total reaches 5 on the second entry and the
            // call returns false. An empty map gives 0 and returns true.
            int totalCount = 0;
            foreach (KeyValuePair<String, int> kvp in mFXCountMap)
            {
                totalCount += kvp.Value;
                if (totalCount >= MAX_FX_COUNT)
                {
                    return false;
                }
            }

            return totalCount < MAX_FX_COUNT;
        }

        //更新FXInfo里的倒计时
        public override void Update(Single elapsedTime)
        {
            foreach (KeyValuePair<UInt64, AoIFXInfoGroup> pair in mFXInfoMap)
            {
                pair.Value.Update(elapsedTime);
            }
        }

        public void AddFX(UInt64 aoiKey, String id, bool isPersist)
        {
            AoIFXInfoGroup group = null;
            // A missing key leaves group null, so an object's first effect creates and registers a
            // pooled group.
            mFXInfoMap.TryGetValue(aoiKey, out group);
            if (group == null)
            {
                group = AoIFXInfoGroup.FromPool();
                mFXInfoMap.Add(aoiKey, group);
            }
            group.AddFX(id, isPersist);
        }

        public void RemoveFX(UInt64 aoiKey, String id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return;
            }
            AoIFXInfoGroup group;
            mFXInfoMap.TryGetValue(aoiKey, out group);
            if (group != null)
            {
                group.RemoveFX(id);
            }
        }

        public void RemoveAoIObject(UInt64 aoiKey)
        {
            AoIFXInfoGroup group;
            // Only the group's contents are removed. The group stays registered under aoiKey, so a
            // later AddFX for the same object reuses it.
            mFXInfoMap.TryGetValue(aoiKey, out group);
            if (group != null)
            {
                group.RemoveAll();
            }
        }

        public void RemoveAll()
        {
            foreach (KeyValuePair<UInt64, AoIFXInfoGroup> kvp in mFXInfoMap)
            {
                AoIFXInfoGroup group = kvp.Value;
                AoIFXInfoGroup.ToPool(group);
            }
            mFXInfoMap.Clear();
            mFXCountMap.Clear();
        }

        public void DecreaseFXCount(String id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return;
            }
            if (mShowLog)
            {
                Module.Log.Info("remove fx count:" + id);
            }
            int count;
            // An absent id reads as 0 through TryGetValue and lands in the error branch. That
            // branch still removes the key, so the map never holds a zero or negative entry.
            mFXCountMap.TryGetValue(id, out count);
            if (count > 0)
            {
                count--;
                if (count == 0)
                {
                    mFXCountMap.Remove(id);
                }
                else
                {
                    mFXCountMap[id] = count;
                }
            }
            else
            {
                Module.Log.Error("AoIFXManager.DecreaseFXCount count <= 0");
                mFXCountMap.Remove(id);
            }

        }

        public void IncreaseFXCount(String fxId)
        {
            if (mShowLog)
            {
                Module.Log.Info("add fx count:" + fxId);
            }
            int count;
            // An absent id starts from 0, so the first increase stores 1.
            mFXCountMap.TryGetValue(fxId, out count);
            count++;
            mFXCountMap[fxId] = count;
        }

        public void Clear()
        {
            RemoveAll();
        }
    }
}
