/*
 * Holds client-side faction state as a world singleton: the weak faction, the liveness of the
 * justice and evil sides, and three king slots. Each setter compares the new value with the stored
 * one and calls the registered IFactionListener only when something changed, so repeated identical
 * updates produce no callbacks. King data lives in preallocated FactionKingInst objects that are
 * overwritten in place and never replaced. Clear writes the fields and slots directly, so it sends
 * no callbacks.
 */
using System;
using System.Collections.Generic;
using Common;
using TELNERIO.Common.Group;


namespace World
{


    class FactionManager : WorldSingleton<FactionManager>
    {
        public const int KING_COUNT = 3;
        IFactionListener mListener;

        int mJusticeLiveness;

        int mEvilLiveness;

        short mWeakFaction;//弱方阵营，负数是邪，0无效，大于0为正

        /// <summary>
        /// The slots are created once in the constructor and kept for the manager's lifetime, so
        /// references returned by GetKingInst stay valid across SetKingData and Clear.
        /// </summary>
        FactionKingInst[] mKingInsts = new FactionKingInst[KING_COUNT];

        public FactionManager()
        {
            for (int i = 0; i < KING_COUNT; ++i)
            {
                mKingInsts[i] = new FactionKingInst();
                mKingInsts[i].kingIndex = i;
            }

        }

        public void SetListener(IFactionListener listener)
        {
            mListener = listener;
        }

        public void Clear()
        {
            mJusticeLiveness = 0;
            mEvilLiveness = 0;
            mWeakFaction = 0;
            foreach (var pair in mKingInsts)
            {
                pair.Reset();
            }
        }
  

        /// <summary>
        /// True only when the main player is valid, a weak faction is set, and the player's faction
        /// level has the same sign as mWeakFaction. For example, weak faction -1 with player level
        /// -3 gives 3 &gt; 0, which is true. A player level of 0 always gives false.
        /// </summary>
        public bool IsWeakFaction()
        {
            if (!AoI.MainPlayer.isValid)
            {
                return false;
            }
            return HasWeakFaction() && AoI.MainPlayer.Instance().GetFactionLevel() * mWeakFaction > 0;
        }


        public bool HasWeakFaction()
        {
            return mWeakFaction != 0;
        }

        public void SetWeakFaction(short val)
        {
            if (mWeakFaction == val)
            {
                return;
            }
            mWeakFaction = val;
            if (mListener != null)
            {
                mListener.OnWeakFactionChange(val);
            }
        }

        public short GetWeakFaction()
        {
            return mWeakFaction;
        }

        public bool IsJusticeWeakFaction()
        {
            return mWeakFaction > 0;
        }

        public bool IsEvilWeakFaction()
        {
            return mWeakFaction < 0;
        }

        public void SetJusticeLiveness(int val)
        {
            if (mJusticeLiveness == val)
            {
                return; ;
            }
            mJusticeLiveness = val;
            if (mListener != null)
            {
                mListener.OnJusticeLivenessChange(val);
            }

        }


        public int GetJusticeLiveness()
        {
            return mJusticeLiveness;
        }

        public void SetEvilLiveness(int val)
        {
            if (mEvilLiveness == val)
            {
                return;
            }
            mEvilLiveness = val;
            if (mListener != null)
            {
                mListener.OnEvilLivenessChange(val);
            }
        }

        public int GetEvilLiveness()
        {
            return mEvilLiveness;
        }
        /// <summary>
        /// Indices outside 0..KING_COUNT-1 return null instead of throwing, and SetKingData relies
        /// on this to ignore bad indices.
        /// </summary>
        public FactionKingInst GetKingInst(int index)
        {
            if (index < 0 || index >= KING_COUNT)
            {
                return null;
            }
            return mKingInsts[index];
        }

        public void SetKingData(int kingIndex, ushort grade, string roleName,short factionLevel,ushort wingLevel, List<ushort> kingEquips)
        {

            FactionKingInst kingInst = GetKingInst(kingIndex);
            if (kingInst == null)
            {
                return;
            }
            // Skipping identical data keeps OnKingDataChange from firing on repeated updates with
            // the same content.
            if (kingInst.IsEqual(grade,roleName,factionLevel,wingLevel,kingEquips))
            {
                return;
            }

            kingInst.job = grade;
            kingInst.roleName = roleName;
            kingInst.factionLevel = factionLevel;
            kingInst.wingLevel = wingLevel;
            // The elements are copied into the slot's own list, so later changes the caller makes
            // to kingEquips do not reach the slot.
            kingInst.equips.Clear();
            kingInst.equips.AddRange(kingEquips);


            if (mListener != null)
            {
                mListener.OnKingDataChange(kingInst);
            }

        }
    }


    public class FactionKingInst
    {
        public int kingIndex;
        
        public string roleName;

        public List<ushort> equips;

        public ushort wingLevel;

        public ushort job;

        public short factionLevel;

        public FactionKingInst()
        {
            equips = new List<ushort>();
        }

        /// <summary>
        /// Empties the name so IsEmpty reports the slot as vacant; kingIndex is kept, so the slot
        /// keeps its position.
        /// </summary>
        public void Reset()
        {
            roleName = string.Empty;
            equips.Clear();
            wingLevel = 0;
            job = 0;
        }

        /// <summary>
        /// The comparison depends on order: the equips match only when the lengths are equal and
        /// each element matches at the same index. Job, name, wing level and faction level must
        /// then all match as well. The equips argument must not be null.
        /// </summary>
        public bool IsEqual(ushort newJob, string roleName, short factionLevel,ushort wingLevel,List<ushort> equips)
        {
            if (this.equips.Count != equips.Count)
            {
                return false;
            }

            for (int i = 0; i < equips.Count; ++i)
            {
                if (this.equips[i] != equips[i])
                {
                    return false;
                }
            }
            return job == newJob && this.roleName == roleName && this.wingLevel == wingLevel && this.factionLevel == factionLevel;

        }

        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(roleName);
        }
    }
}
