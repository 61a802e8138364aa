/*
 * Holds the local player's rank, score and combo count in a PK ranking, plus a list of other
 * players' rank entries. Each setter stores a value only when it differs and then notifies the
 * single IPKListener. Entries are taken from the PKPlayerScoreInst pool, filled from server rank
 * data, appended and announced. ClearPkPlayerScore returns every entry to that pool.
 */
using UnityEngine;
using Module;
using System.Collections.Generic;

namespace World
{
    public class PKManager : WorldSingleton<PKManager>
    {
        public PKManager()
        {
        }

        /// <summary>
        /// The three values are zeroed directly rather than through the setters, so the listener
        /// gets no change events for this reset. Only the score list is handed back to the pool.
        /// </summary>
        public void Clear()
        {
            m_myRank = 0;
            m_myScore = 0;
            m_myComboCount = 0;

            ClearPkPlayerScore();
        }

        public void SetListener(IPKListener l)
        {
            m_listener = l;
        }

        public int GetMyRank()
        {
            return m_myRank;
        }

        /// <summary>
        /// The equality check means the listener fires only on a real change; setting rank 3 twice
        /// produces one OnMyRankChange. SetMyScore and SetMyComboCount follow the same rule.
        /// </summary>
        public void SetMyRank(int rank)
        {
            if(m_myRank == rank)
            {
                return;
            }
            m_myRank = rank;
            if(m_listener != null)
            {
                m_listener.OnMyRankChange(m_myRank);
            }
        }

        public int GetMyScore()
        {
            return m_myScore;
        }

        public void SetMyScore(int score)
        {
            if (m_myScore == score)
            {
                return;
            }
            m_myScore = score;
            if (m_listener != null)
            {
                m_listener.OnMyScoreChange(m_myScore);
            }
        }

        public int GetMyComboCount()
        {
            return m_myComboCount;
        }

        public void SetMyComboCount(int comboCount)
        {
            if (m_myComboCount == comboCount)
            {
                return;
            }
            m_myComboCount = comboCount;
            if (m_listener != null)
            {
                m_listener.OnMyComboCountChange(m_myComboCount);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy. Its entries go back to the pool on ClearPkPlayerScore
        /// and can be handed out again, so callers should not keep them across a clear.
        /// </summary>
        public List<PKPlayerScoreInst> GetAllPlayerScore()
        {
            return m_allPlayerScore;
        }

        /// <summary>
        /// Entries are appended in call order with the rank passed in; the list is never sorted
        /// here.
        /// </summary>
        public void AddPKPlayerScore(int rank, TELNERIO.Proto.SS2C_Common.PKKingRankData rankData)
        {
            PKPlayerScoreInst inst = PKPlayerScoreInst.FromPool();
            inst.Assign(rank, rankData);
            m_allPlayerScore.Add(inst);

            if (m_listener != null)
            {
                m_listener.OnPKPLayerScoreAdd(inst);
            }
        }

        public void ClearPkPlayerScore()
        {
            foreach (PKPlayerScoreInst inst in m_allPlayerScore)
            {
                PKPlayerScoreInst.ToPool(inst);
            }
            m_allPlayerScore.Clear();
        }

        IPKListener m_listener;
        int m_myRank;
        int m_myScore;
        int m_myComboCount;

        System.Collections.Generic.List<PKPlayerScoreInst> m_allPlayerScore = new System.Collections.Generic.List<PKPlayerScoreInst>();
    }
}//namespace World
