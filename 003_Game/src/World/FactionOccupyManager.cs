/*
 * Tracks which faction occupies each map and how long its occupation protection lasts. Every
 * occupied map has one pooled FactionOccupyInst in mOccupyPools, and UpdateOccupyInst also indexes
 * that same instance in the justice or the evil dictionary by the sign of its faction ID (positive
 * is justice, negative is evil). UpdateOccupyInst adds entries, moves them between the side
 * dictionaries, or removes them, and reports each outcome to the IFactionOccupyListener. Update
 * must be called every frame so each instance can count down its protection and report when it
 * runs out.
 */
using System.Collections.Generic;

namespace World
{
    public class FactionOccupyManager : WorldSingleton<FactionOccupyManager>
    {
        private IFactionOccupyListener mListener;

        /// <summary>
        ///  key:mapid,  value:FactionOccupyInst
        /// </summary>
        Dictionary<ushort, FactionOccupyInst> mOccupyPools = new Dictionary<ushort, FactionOccupyInst>();
        /// <summary>
        ///  key:mapid,  value:FactionOccupyInst 
        /// </summary>
        Dictionary<ushort, FactionOccupyInst> mJusticeOccupyPools = new Dictionary<ushort, FactionOccupyInst>();
        /// <summary>
        ///  key:mapid,  value:FactionOccupyInst 
        /// </summary>
        Dictionary<ushort, FactionOccupyInst> mEvilOccupyPools = new Dictionary<ushort, FactionOccupyInst>();

        /// <summary>
        /// These properties expose the live dictionaries, not copies, so writing to them puts them
        /// out of step with the pool and the side indexes.
        /// </summary>
        public Dictionary<ushort, FactionOccupyInst> occupyPools
        {
            get { return mOccupyPools; }
        }
        public Dictionary<ushort, FactionOccupyInst> justiceOccupyPools
        {
            get { return mJusticeOccupyPools; }
        }
        public Dictionary<ushort, FactionOccupyInst> evilOccupyPools
        {
            get { return mEvilOccupyPools; }
        }

        public FactionOccupyManager()
        {
          
        }

        public void SetListener(IFactionOccupyListener listener)
        {
            mListener = listener;
        }

        /// <summary>
        /// The side dictionaries are cleared first because they hold the same instances, and then
        /// every instance goes back to SimplePool. No listener callbacks are fired.
        /// </summary>
        public void Clear()
        {
            mJusticeOccupyPools.Clear();
            mEvilOccupyPools.Clear();
            foreach (var pair in mOccupyPools)
            {
                Engine.Pool.SimplePool<FactionOccupyInst>.ToPool(pair.Value);
            }
            mOccupyPools.Clear();
        }

        public override void Update(float ts)
        {
            foreach (var pair in mOccupyPools)
            {
                var inst = pair.Value;
                if (inst != null)
                {
                    inst.Update(ts);
                }
            }
        }

        public FactionOccupyInst GetOccupyInst(ushort mapID)
        {
            FactionOccupyInst inst = null;
            mOccupyPools.TryGetValue(mapID, out inst);
            return inst;
        }

        /// <summary>
        /// An equal faction and end time means nothing changed, so no callback fires. Faction ID 0
        /// means the map lost its occupier: the entry is removed and OnFactionOccupyRemove is sent
        /// instead of an update.
        /// </summary>
        public void UpdateOccupyInst(ushort mapID, short factionID, int protectEndTime)
        {
            FactionOccupyInst inst;
            mOccupyPools.TryGetValue(mapID, out inst);
            if (inst != null)
            {
                if (inst.IsEqual(factionID, protectEndTime))
                {
                    return;
                }

                if (factionID == 0)//死军
                {
                    RemoveOccupyInstEx(mapID);//先从database主动移除，再通知监听类
                    return;
                }

                inst.factionID = factionID;
                inst.SetProtectEndTime(protectEndTime);
                // Removing the map from the opposite side's dictionary keeps it in only one side
                // index. For example, faction -2 changing to 5 takes the map out of
                // mEvilOccupyPools and adds it to mJusticeOccupyPools.
                if (factionID > 0)//添加到正军池
                {
                    if (mEvilOccupyPools.ContainsKey(mapID))
                    {
                        mEvilOccupyPools.Remove(mapID);
                    }
                    mJusticeOccupyPools[mapID] = inst;
                }
                else if (factionID < 0)
                {
                    if (mJusticeOccupyPools.ContainsKey(mapID))
                    {
                        mJusticeOccupyPools.Remove(mapID);
                    }
                    mEvilOccupyPools[mapID] = inst;
                }

                if (mListener != null)
                {
                    mListener.OnFactionOccupyUpdate(inst);
                }
            }
            else
            {
                // A map with no occupier and no existing entry is not stored at all.
                if (factionID == 0)
                {
                    return;
                }

                inst = Engine.Pool.SimplePool<FactionOccupyInst>.FromPool();
                // Each new instance gets the manager's current listener so it can report the end
                // of its own protection.
                inst.SetListener(mListener);
                inst.mapID = mapID;
                inst.factionID = factionID;
                inst.SetProtectEndTime(protectEndTime);
                mOccupyPools.Add(mapID, inst);

                if (factionID > 0)
                {
                    mJusticeOccupyPools[mapID] = inst;
                }
                else
                {
                    mEvilOccupyPools[mapID] = inst;
                }


                if (mListener != null)
                {
                    mListener.OnFactionOccupyAdd(inst);
                }

            }
        }


        /// <summary>
        /// Removes the map from both side dictionaries without checking which one holds it, then
        /// returns the instance to the pool. OnFactionOccupyRemove is sent only if an instance
        /// existed.
        /// </summary>
        void RemoveOccupyInstEx(ushort mapID)
        {
            if (mJusticeOccupyPools.ContainsKey(mapID))
            {
                mJusticeOccupyPools.Remove(mapID);
            }

            if (mEvilOccupyPools.ContainsKey(mapID))
            {
                mEvilOccupyPools.Remove(mapID);
            }

            FactionOccupyInst inst;
            mOccupyPools.TryGetValue(mapID, out inst);

            if (inst != null)
            {
                Engine.Pool.SimplePool<FactionOccupyInst>.ToPool(inst);

                mOccupyPools.Remove(mapID);

                if (mListener != null)
                {
                    mListener.OnFactionOccupyRemove(mapID);
                }

            }
        }



    }

    /// <summary>
    /// One map's occupation record, recycled through SimplePool. protectEndTime is the server time
    /// at which protection ends, and protectRemainTime is a local countdown derived from it and
    /// reduced in Update.
    /// </summary>
    public class FactionOccupyInst : Engine.Pool.SimplePool<FactionOccupyInst>, Engine.Pool.IPool<FactionOccupyInst>
    {
        public ushort mapID;
        public short factionID;
        public int protectEndTime;
        public float protectRemainTime;

        IFactionOccupyListener mListener;

        public FactionOccupyInst()
        {

        }

        public void SetListener(IFactionOccupyListener listener)
        {
            mListener = listener;
        }


        /// <summary>
        /// The countdown is recomputed only when the end time changes, so passing the same value
        /// keeps the current countdown.
        /// </summary>
        public void SetProtectEndTime(int val)
        {
            if (protectEndTime == val)
            {
                return;
            }

            protectEndTime = val;
            protectRemainTime = WorldSingleton<ServerTime>.Instance().GetRemainTime(protectEndTime);
        }

        /// <summary>
        /// OnProtectTimeEnd fires once, on the tick where the countdown crosses zero. For example,
        /// 0.5 remaining and ts 0.7 leaves -0.2 and sends the notice; later ticks skip it because
        /// the value is no longer positive.
        /// </summary>
        public void Update(float ts)
        {
            if (protectRemainTime > 0)
            {
                protectRemainTime -= ts;

                if (protectRemainTime <= 0 && mListener != null)
                {
                    mListener.OnProtectTimeEnd(this);
                }
            }

        }


        public bool IsEqual(short factionID, int protectEndTime)
        {
            return this.factionID == factionID && this.protectEndTime == protectEndTime;
        }

        /// <summary>
        /// 是否占领保护中
        /// </summary>
        /// <returns></returns>
        public bool IsProtect()
        {
            // This compares against server time directly, so it does not depend on Update having
            // run.
            return protectEndTime > WorldSingleton<ServerTime>.Instance().GetRealTime();
        }

        /// <summary>
        /// 是否有占领方
        /// </summary>
        /// <returns></returns>
        public bool HasOccupy()
        {
            return factionID != 0;
        }

        /// <summary>
        /// Rounds up so a partial unit still counts as remaining; for example, 1.2 becomes 2.
        /// </summary>
        public int GetProtectRemainTime()
        {
            return UnityEngine.Mathf.CeilToInt(protectRemainTime);
        }

        public FactionOccupyInst Reset()
        {
            mapID = 0;
            factionID = 0;
            protectEndTime = 0;
            return this;
        }

    }
}
