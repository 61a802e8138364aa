/*
 * Holds one player's rank, name and score from a ranking message. Instances are recycled through a
 * static last-in-first-out pool: FromPool hands one out, Assign fills it, and ToPool wipes it with
 * Reset and keeps it for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace World
{
    public class PKPlayerScoreInst
    {
        public PKPlayerScoreInst()
        {
        }

        public void Assign(int rank, TELNERIO.Proto.SS2C_Common.PKKingRankData rankData)
        {
            m_rank = rank;
            m_name = rankData.name;
            m_score = rankData.score;
        }

        public int GetRank()
        {
            return m_rank;
        }

        public string GetName()
        {
            return m_name;
        }

        public int GetScore()
        {
            return m_score;
        }

        public void Reset()
        {
            m_rank = 0;
            m_name = string.Empty;
            m_score = 0;
        }

        /// <summary>
        /// The most recently returned instance is reused first. A new instance is Reset, so its
        /// name starts as string.Empty rather than null.
        /// </summary>
        public static PKPlayerScoreInst FromPool()
        {
            PKPlayerScoreInst inst;
            if (s_pool.Count > 0)
            {
                inst = s_pool[s_pool.Count - 1];
                s_pool.RemoveAt(s_pool.Count - 1);
            }
            else
            {
                inst = new PKPlayerScoreInst();
                inst.Reset();
            }

            return inst;
        }

        /// <summary>
        /// Reset runs before the duplicate check, so a second return of the same object still wipes
        /// it. The linear IndexOf scan keeps the pool free of duplicate references.
        /// </summary>
        public static void ToPool(PKPlayerScoreInst inst)
        {
            if(inst == null)
            {
                return;
            }
            inst.Reset();
            if(s_pool.IndexOf(inst) != -1)
            {
                return;//可能为重复放回池子的Inst
            }
            s_pool.Add(inst);
        }

        int m_rank;
        string m_name;
        int m_score;

        static System.Collections.Generic.List<PKPlayerScoreInst> s_pool = new System.Collections.Generic.List<PKPlayerScoreInst>();
    }

}//namespace World
