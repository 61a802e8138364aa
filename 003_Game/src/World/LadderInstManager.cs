/*
 * Keeps the client's ladder state: three king slots for the top ranks, the challenge targets, the
 * player's rank, a data version and the cooldown before the next match. It tells one listener when
 * the rank, cooldown or targets change. LadderInst objects come from a static pool. Init fills the
 * king slots with NPC placeholders, UpdateKing overwrites them from server data, and Clear and
 * ClearTargetData hand them back to the pool. Targets are added one at a time, then SortTargetRank
 * orders them and notifies the listener, while Update counts the cooldown down each frame.
 */
using System.Collections.Generic;
using Exchange;
using TELNERIO.Common;
using Data;

namespace World
{
    public class LadderInstManager : WorldSingleton<LadderInstManager>
    {
        public const int KING_COUNT = 3;

        ILadderInstListener m_listener;

        uint m_version_code;
        ushort m_myRank;
        float m_matchCD;
        /// <summary>
        /// Both flags start true and Clear sets them back to true; the manager only stores them,
        /// and callers decide when to request target data.
        /// </summary>
        bool m_bRequestTargetData = true;
        bool m_bFirstRequestTargetData = true;

        List<LadderInst> m_kingInstData = new List<LadderInst>(); // 星王数据
        List<LadderInst> m_targetInstData = new List<LadderInst>(); // 目标数据

        #region **Manager Methods** Init, Update, Clear, Listen

        public LadderInstManager()
        {
        }

        /// <summary>
        /// Must run before UpdateKing or GetKing, which index the king list but check only against
        /// KING_COUNT. It must run again after Clear empties the list. Slot i becomes the NPC
        /// placeholder for rank i + 1.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < KING_COUNT; i++)
            {
                LadderInst inst = LadderInst.FromPool();
                inst.Assign((ushort)i);
                m_kingInstData.Add(inst);
            }
        }

        /// <summary>
        /// Counts the cooldown down by frame time and fires OnMatchCDEnd once, on the frame it
        /// reaches zero. Clamping to 0 makes later frames do nothing.
        /// </summary>
        public override void Update(float fDeltaT)
        {
            if (m_matchCD > 0)
            {
                m_matchCD -= fDeltaT;
                if (m_matchCD <= 0)
                {
                    m_matchCD = 0;
                    if (m_listener != null)
                    {
                        m_listener.OnMatchCDEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Returns every king and target to the pool and restores the request flags; the king list
        /// stays empty until Init runs again.
        /// </summary>
        public void Clear()
        {
            m_version_code = 0;
            foreach (var iter in m_kingInstData)
            {
                LadderInst.ToPool(iter);
            }
            m_kingInstData.Clear();
            m_matchCD = 0;
            m_bRequestTargetData = true;
            m_bFirstRequestTargetData = true;
            ClearTargetData();
        }

        public void ClearTargetData() // 重新挑战之后
        {
            foreach(var iter in m_targetInstData)
            {
                LadderInst.ToPool(iter);
            }
            m_targetInstData.Clear();
        }

        public void SetListener(ILadderInstListener listener)
        {
            m_listener = listener;
        }
        #endregion

        #region base info

        // 我的排名
        public ushort GetMyRank()
        {
            return m_myRank;
        }

        /// <summary>
        /// Notifies only when the rank actually changes, so repeating the same value is silent.
        /// </summary>
        public void SetMyRank(ushort my_rank)
        {
            if (m_myRank == my_rank)
            {
                return;
            }
            m_myRank = my_rank;
            if (m_listener != null)
            {
                m_listener.OnMyRankChange(m_myRank);
            }
        }

        // PK倒计时
        public int GetMatchCD()
        {
            // Truncates toward zero: 2.7 seconds left reads as 2.
            return (int) m_matchCD;
        }

        /// <summary>
        /// cd_time is a server time point, which ServerTime turns into seconds remaining before it
        /// is stored. The listener hears only of a changed value.
        /// </summary>
        public void SetMatchCD(uint cd_time)
        {
            float fCD = WorldSingleton<ServerTime>.Instance().GetRemainTime((int) cd_time);
            if (fCD == m_matchCD)
            {
                return;
            }
            m_matchCD = fCD;
            if (m_listener != null)
            {
                m_listener.OnMatchCDChange();
            }
        }

        // 版本
        public uint GetVersionCode()
        {
            return m_version_code;
        }

        public void SetVersionCode(uint version_code)
        {
            m_version_code = version_code;
        }

        /// <summary>
        /// Entries with array_idx of KING_COUNT or more are ignored. When the slot being written
        /// still holds an NPC, any slot holding a player with the same role_name is first turned
        /// back into its own NPC placeholder. When the slot already holds a player, no such scan
        /// runs. The slot object is then reset and filled in place, so references from GetKingData
        /// stay valid.
        /// </summary>
        public void UpdateKing(TELNERIO.Common.LadderInst.LadderInstForClient inst)
        {
            if (inst == null || inst.array_idx >= KING_COUNT)
            {
                return;
            }
            // 删除重复的玩家类型     因为会被更低排名的玩家抢走,这之前是你的星王的位置
            LadderInst king = m_kingInstData[(int)inst.array_idx];
            if (!king.IsPlayer())
            {
                for (int i = 0; i < m_kingInstData.Count; ++i)
                {
                    LadderInst tempInst = m_kingInstData[i];
                    if (null == tempInst)
                        continue;
                    if (tempInst.IsPlayer() && tempInst.GetName() == inst.role_name)
                    {
                        tempInst.Reset();
                        tempInst.Assign((ushort)i);
                    }
                }
            }
            king.Reset();
            king.Assign(inst);
        }

        public List<LadderInst> GetKingData()
        {
            return m_kingInstData;
        }

        /// <summary>
        /// Out-of-range indexes give null, logged unless bLog is false.
        /// </summary>
        public LadderInst GetKing(int idx, bool bLog = true)
        {
            if (idx < 0 || idx >= KING_COUNT)
            {
                if (bLog)
                {
                    Module.Log.Error("LadderInstManager.GetKing() no find inst" + idx);
                }
                return null;
            }
            return m_kingInstData[idx];
        }

        #endregion

        #region target

        // 第一次请求目标数据
        public bool IsFirstRequestTargetData()
        {
            return m_bFirstRequestTargetData;
        }

        public void SetFirstRequestTargetData(bool bFirst)
        {
            m_bFirstRequestTargetData = bFirst;
        }

        public bool IsRequestTargetData()
        {
            return m_bRequestTargetData;
        }

        public void SetRequestTargetData(bool b)
        {
            m_bRequestTargetData = b;
        }

        // 玩家挑战目标
        public void AddPlayerTarget(TELNERIO.Common.LadderInst.LadderInstForClient inst)
        {
            if (null == inst)
            {
                return;
            }
            LadderInst target = LadderInst.FromPool();
            target.Assign(inst);
            m_targetInstData.Add(target);
        }
        // npc挑战目标
        public void AddNPCTarget(ushort rank)
        {
            LadderInst target = LadderInst.FromPool();
            target.Assign(rank);
            m_targetInstData.Add(target);
        }

        /// <summary>
        /// Orders targets by descending rank, so ranks 5, 12 and 8 become 12, 8, 5. Call it after
        /// all AddPlayerTarget and AddNPCTarget calls, since it is also what tells the listener to
        /// refresh.
        /// </summary>
        public void SortTargetRank()
        {
            m_targetInstData.Sort(ItemRankSort);
            if (null != m_listener)
            {
                m_listener.OnRefreshTarget();
            }
        }

        /// <summary>
        /// Ranks are ushort and are promoted to int before subtracting, so the difference cannot
        /// overflow.
        /// </summary>
        int ItemRankSort(LadderInst x, LadderInst y)
        {
            return y.GetRank() - x.GetRank();
        }

        public List<LadderInst> GetTargetData()
        {
            return m_targetInstData;
        }

        /// <summary>
        /// Overloaded with GetTarget(ushort rank): an int argument looks up by list position and a
        /// ushort argument by rank, so the argument's type picks the meaning.
        /// </summary>
        public LadderInst GetTarget(int idx, bool bLog = true)
        {
            if (idx < 0 || idx >= m_targetInstData.Count)
            {
                if (bLog)
                {
                    Module.Log.Error("LadderInstManager.GetTarget() no find target-index:" + idx);
                }
                return null;
            }
            return m_targetInstData[idx];
        }

        /// <summary>
        /// Linear scan returning the first target with that rank.
        /// </summary>
        public LadderInst GetTarget(ushort rank, bool bLog = true)
        {
            foreach(var iter in m_targetInstData)
            {
                if (null == iter)
                    continue;
                if (iter.GetRank() == rank)
                {
                    return iter;
                }
            }
            if (bLog)
            {
                Module.Log.Error("LadderInstManager.GetTarget() no find target-rank" + rank);
            }
            return null;
        }
        #endregion

    }
    
    /// <summary>
    /// A ladder entry with client-side extras: the avatar resource name and the ladder template for
    /// its rank. A nonzero job marks a player and job 0 an NPC guard.
    /// </summary>
    public class LadderInst : TELNERIO.Common.LadderInst.LadderInstForClient
    {
        /// <summary>
        /// Pool shared by every LadderInst user; FromPool takes instances out and ToPool gives them
        /// back.
        /// </summary>
        static List<LadderInst> s_reportInstPool = new List<LadderInst>();

        string mAvatarUrl;
        LadderTemplate mLadderTemplate;

        public LadderInst()
        {
        }

        /// <summary>
        /// Copies a server entry. For players, job indexes GlobalValueData.LADDER_PLAYER_AVATAR to
        /// find the avatar. The avatar field keeps its old value when no display is found, so
        /// callers reset first.
        /// </summary>
        public void Assign(TELNERIO.Common.LadderInst.LadderInstForClient other)
        {
            role_name = other.role_name;
            job = other.job;
            array_idx = other.array_idx;
            combat_value = other.combat_value;
            wing_level = other.wing_level;
            equip_disp_info = other.equip_disp_info;

            if (IsPlayer())
            {
                ushort avatarId = GlobalValueData.LADDER_PLAYER_AVATAR[job];
                Data.NPCDisplay avatarTemplate = Data.NPCDisplayData.Instance().GetNPCDisplay(avatarId);
                if (null != avatarTemplate)
                {
                    mAvatarUrl = avatarTemplate.ResourceName;
                }
            }
            mLadderTemplate = LadderTemplateData.Instance().GetLadderTemplate((ushort)(GetRank()), true);
        }

        /// <summary>
        /// Turns the entry into the NPC guard for rank idx + 1, taking combat value, name and
        /// avatar from the ladder template and its GuardNPC. job is left alone, so the entry counts
        /// as an NPC only when job is already 0, as after Reset.
        /// </summary>
        public void Assign(ushort idx)
        {
            array_idx = idx;
            mLadderTemplate = LadderTemplateData.Instance().GetLadderTemplate((ushort)(GetRank()), true);
            if (mLadderTemplate != null)
            {
                // combat_value
                combat_value = (int)mLadderTemplate.NPCCombatValue;
                // role_name
                NPCTemplate nameTemplate = NPCTemplateData.Instance().GetNPCTemplate((ushort) mLadderTemplate.GuardNPC);
                if (null != nameTemplate)
                {
                    role_name = nameTemplate.Name;
                }
                // avata
                NPCDisplay avatarTemplate = NPCDisplayData.Instance().GetNPCDisplay((ushort) mLadderTemplate.GuardNPC);
                if (avatarTemplate != null)
                {
                    mAvatarUrl = avatarTemplate.ResourceName;
                }
            }
        }

        public string GetName()
        {
            return role_name;
        }

        public ushort GetRank() // 因 为 存储的是数值,显示的是位置,所以rank=存储位置+1
        {
            return (ushort)(array_idx + 1);
        }

        public int GetCombatValue()
        {
            return combat_value;
        }

        public bool IsPlayer()
        {
            return job != 0;
        }

        public ushort GetRoleJob()
        {
            return job;
        }

        public string GetAvatarUrl()
        {
            return mAvatarUrl;
        }

        public ushort GetWingLevel()
        {
            return wing_level;
        }

        public TELNERIO.Common.ItemDataDef.EquipDisplayInfo GetEquipDisplayInfo()
        {
            return equip_disp_info;
        }

        public List<ushort> GetEquipItemID()
        {
            return equip_disp_info != null ? equip_disp_info.disp_item_ids : null;
        }

        public LadderInst Reset()
        {
            role_name = string.Empty;
            job = 0;
            array_idx = 0;
            combat_value = 0;
            wing_level = 0;
            mAvatarUrl = string.Empty;
            mLadderTemplate = null;
            equip_disp_info = null;
            return this;
        }

        /// <summary>
        /// Takes the most recently returned instance; both paths give an entry that has already
        /// been reset.
        /// </summary>
        public static LadderInst FromPool()
        {
            LadderInst inst;
            if (s_reportInstPool.Count > 0)
            {
                inst = s_reportInstPool[s_reportInstPool.Count - 1];
                s_reportInstPool.RemoveAt(s_reportInstPool.Count - 1);
            }
            else
            {
                inst = new LadderInst();
                inst.Reset();
            }
            return inst;
        }

        /// <summary>
        /// Resets before the duplicate check, so even a duplicate is cleared. The IndexOf scan
        /// keeps FromPool from handing one instance out twice.
        /// </summary>
        public static void ToPool(LadderInst inst)
        {
            if (null == inst)
            {
                return;
            }
            inst.Reset();

            if (s_reportInstPool.IndexOf(inst) != -1)
            {// 对象池中已存在，不重复添加
                return;
            }
            s_reportInstPool.Add(inst);
        }
    }
}
