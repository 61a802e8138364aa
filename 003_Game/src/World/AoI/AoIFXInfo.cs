/*
 * Keeps a free list of effect records, each holding an effect name, an AoI ID, a lifetime and a
 * permanent flag. FromPool reuses the most recently returned record or builds a cleared one.
 * ToPool clears a record before storing it, so reused records come out cleared.
 */
using System;
using System.Collections.Generic;

namespace World.AoI
{
    internal class AoIFXInfo
    {
        public ulong aoiID;
        public string fxName;
        public bool permanent;
        public float lifeTime;

        public AoIFXInfo() { }

        private static List<AoIFXInfo> poolCache = new List<AoIFXInfo>();

        public static AoIFXInfo FromPool()
        {
            AoIFXInfo obj;
            if (poolCache.Count > 0)
            {
                obj = poolCache[poolCache.Count - 1];
                poolCache.RemoveAt(poolCache.Count - 1);
            }
            else
            {
                obj = new AoIFXInfo();
                obj.Reset();
            }
            return obj;
        }

        public static void ToPool(AoIFXInfo fx)
        {
            if (fx == null)
                return;

            fx.Reset();
            // A linear search keeps a record from being pooled twice, which would hand the same
            // instance to two callers.
            if (poolCache.IndexOf(fx) != -1)
                return;

            poolCache.Add(fx);
        }

        public AoIFXInfo Reset()
        {
            this.aoiID = 0;
            this.fxName = string.Empty;
            this.permanent = false;
            this.lifeTime = 0.0f;
            return this;
        }
    }
}
