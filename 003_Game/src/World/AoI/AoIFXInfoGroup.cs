/*
 * Tracks the effects attached to one owner and keeps AoIFXManager's per-name counts in step. Each
 * add increases the count for that name, and each removal path decreases it once before the record
 * goes back to the AoIFXInfo pool. Timed effects expire through Update, while permanent ones leave
 * only through RemoveFX or RemoveAll. Groups are pooled as well, and returning one through ToPool
 * releases all of its effects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace World.AoI
{
    internal class AoIFXInfoGroup
    {
        private List<AoIFXInfo> fxInfoList = new List<AoIFXInfo>();

        public AoIFXInfoGroup(){}

        private static List<AoIFXInfoGroup> poolCache = new List<AoIFXInfoGroup>();

        public bool IsEmpty()
        {
            return fxInfoList.Count == 0;
        }

        public void Update(float realDeltaTime)
        {
            AoIFXInfo resInfo = null;
            // Walks backward so that RemoveAt does not shift entries that are still to be visited.
            for (int i = fxInfoList.Count - 1; i >= 0; i--)
            {
                resInfo = fxInfoList[i];
                if (resInfo == null)
                    continue;

                if(!resInfo.permanent)
                {
                    resInfo.lifeTime = resInfo.lifeTime - realDeltaTime;
                    // The test is strictly below zero, so a timed effect read with lifetime 0
                    // lasts until an Update with a positive delta: 0 - 0.016 < 0 removes it on the
                    // next frame.
                    if(resInfo.lifeTime < 0)
                    {
                        WorldSingleton<AoIFXManager>.Instance().DecreaseFXCount(resInfo.fxName);
                        AoIFXInfo.ToPool(resInfo);
                        fxInfoList.RemoveAt(i);
                    }
                }
            }
        }

        public void AddFX(string strFxName, bool bPermanent) 
        {
            AoIFXInfo fxInfo = AoIFXInfo.FromPool();
            fxInfo.fxName = strFxName;
            fxInfo.permanent = bPermanent;
            float fLifeTime = Engine.Entity.GetLifeTimeFromFile(strFxName);
            // Permanent effects keep lifetime 0 and are never counted down.
            if (!fxInfo.permanent) 
            {
                // 证明非常态特效读不到生命周期把自己删了.
                if (fLifeTime == 0)
                {
                    Module.Log.Info("AoIFXInfoGroup.AddFX autorelease life time = 0");
                }
                fxInfo.lifeTime = fLifeTime;
            }
            WorldSingleton<AoIFXManager>.Instance().IncreaseFXCount(strFxName);
            fxInfoList.Add(fxInfo);
        }

        public void RemoveFX(string fxName) 
        {
            if (string.IsNullOrEmpty(fxName)) 
                return;

            AoIFXInfo fxInfo = null;
            // Only a permanent record with a matching name is removed, and only one. Scanning from
            // the end picks the most recently added one, so an effect added twice needs two calls.
            for (int i = fxInfoList.Count - 1; i >= 0; i--)
            {
                fxInfo = fxInfoList[i];
                if (fxInfo == null)
                    continue;

                if (fxInfo.permanent && fxInfo.fxName == fxName) 
                {
                    WorldSingleton<AoIFXManager>.Instance().DecreaseFXCount(fxInfo.fxName);
                    AoIFXInfo.ToPool(fxInfo);
                    fxInfoList.RemoveAt(i);
                    break;
                }
            }
        }

        public void RemoveAll()
        {
            foreach (AoIFXInfo fx in fxInfoList)
            {
                if (fx == null)
                    continue;

                WorldSingleton<AoIFXManager>.Instance().DecreaseFXCount(fx.fxName);
                AoIFXInfo.ToPool(fx);
            }
            // Cleared once after the loop, since removing inside the foreach would invalidate its
            // enumerator.
            fxInfoList.Clear();
        }

        public static AoIFXInfoGroup FromPool()
        {
            AoIFXInfoGroup obj;
            if (poolCache.Count > 0)
            {
                obj = poolCache[poolCache.Count - 1];
                poolCache.RemoveAt(poolCache.Count - 1);
            }
            else
            {
                obj = new AoIFXInfoGroup();
                obj.Reset();
            }
            return obj;
        }

        public static void ToPool(AoIFXInfoGroup FxGroup)
        {
            if (FxGroup == null)
                return;

            FxGroup.Reset();
            if (poolCache.IndexOf(FxGroup) != -1)
                return;

            poolCache.Add(FxGroup);
        }

        public AoIFXInfoGroup Reset()
        {
            // Releases every held effect, so a pooled group holds no manager counts.
            RemoveAll();
            return this;
        }
    }
}
