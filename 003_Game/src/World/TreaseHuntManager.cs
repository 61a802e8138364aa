/*
 * Holds the current treasure hunt sent by the server: map, level, refresh count, random seed, and
 * the treasure entries, which are pooled TreasureHuntInst objects. Both randomized steps reseed
 * their generator from the stored seed on every call, so repeated calls start from the same random
 * sequence. RefreshTreasurePos picks a spread-out layout point for each treasure. DigTreasure and
 * RefreshRemainReward mark entries as dug and give them client slot indices. Setters that change
 * state notify one ITreasureHuntListener.
 */
using System;
using System.Collections.Generic;
using Engine;
using Module;
using Data;
using TELNERIO.Common.TreasureHuntDef;
using UnityEngine;


namespace World
{
    public class TreasureHuntManager
    {
        /// <summary>
        /// Highest level for which GetMaxDigCount reads the dig-count table.
        /// </summary>
        private const int MAXLEVEL = 4;
        /// <summary>
        /// Minimum scaled separation between two chosen positions. Two points clash only when both
        /// the X and the Z gap are under it.
        /// </summary>
        private const float SAMEDISTANCE = 15;

        /// <summary>
        /// Created lazily by Instance(), not through WorldSingleton.
        /// </summary>
        static private TreasureHuntManager m_pInstance;

        private ITreasureHuntListener m_pListener;

        private UInt16 m_MapID;                                                   //寻宝地图
        private bool m_bSpecialTreasure;                                           //是否为特殊寻宝
        private int m_Level;                                                     //寻宝等级
        private int m_RefreshCount;                                              //刷新次数
        private UInt32 m_Srand;                                                  //随机种子
        private bool m_bHasReuqest;                                              //判断是否请求地图地表信息
        private RandomGenerator m_Random = new RandomGenerator();                 //随机采样
        private RandomGenerator m_RandomReward = new RandomGenerator();           //随机奖励
        /// <summary>
        /// Multipliers applied to layout coordinate gaps before they are compared with
        /// SAMEDISTANCE; both default to 1. SetScaleY sets the Z multiplier.
        /// </summary>
        private float m_NormalScaleX = 1;
        private float m_NormalScaleZ = 1;
        /// <summary>
        /// Eight click flags, all cleared whenever the layout is cleared.
        /// </summary>
        private bool[] m_IsClick = new bool[8];

        private List<Data.Layout> m_NormalTreasurePos = new List<Layout>();         //普通宝藏坐标位置
        private List<TreasureHuntInst> m_RemainReward = new List<TreasureHuntInst>();         //剩余奖励
        private List<TreasureHuntInst> m_Treasures = new List<TreasureHuntInst>();             //本次寻宝物件列表
        /// <summary>
        /// Scratch list of free client slot indices, rebuilt on each RefreshRemainReward call.
        /// </summary>
        private List<UInt16> m_RandomIndex = new List<ushort>();                     //随机器物

        public TreasureHuntManager()
        {
            
        }

        static public TreasureHuntManager Instance()
        {
            if (m_pInstance == null)
            {
                m_pInstance = new TreasureHuntManager();
            }
            return m_pInstance;
        }

        public void SetListener(ITreasureHuntListener listener)
        {
            m_pListener = listener;
        }

        public List<Layout> NormalTreasurePos
        {
            get { return m_NormalTreasurePos; }
        }

        public List<TreasureHuntInst> TreasureList
        {
            get { return m_Treasures; }
        }

        public List<TreasureHuntInst> RemainRewardList
        {
            get { return m_RemainReward; }
        }

        public int GetRefreshCount()
        {
            return m_RefreshCount;
        }

        public int GetLevel()
        {
            return m_Level;
        }

        public bool HasRequest()
        {
            return m_bHasReuqest;
        }

        public void SetHasRequest(bool bReq)
        {
            m_bHasReuqest = bReq;
        }

        public void SetScaleX(float scale)
        {
            m_NormalScaleX = scale;
        }

        public void SetScaleY(float scaleY)
        {
            m_NormalScaleZ = scaleY;
        }

        public bool IsSpecialTreasure()
        {
            return m_bSpecialTreasure;
        }

        public void SetTreasureHuntData(TELNERIO.Common.TreasureHuntDef.TreasureHuntData data)
        {
            m_MapID = data.map_id;
            m_Level = data.level;
            m_RefreshCount = data.refresh_count;
            m_Srand = data.srand;
            // A treasure_type of 1 marks a special hunt.
            m_bSpecialTreasure = (data.treasure_type == 1); 
            // Only the old treasures and their places go; the fields just set stay.
            ClearLayout();
            // Positions are not recomputed here. m_NormalTreasurePos stays empty until
            // RefreshTreasurePos runs.
            foreach (TreasureNode node in data.treasures)
            {
                TreasureHuntInst inst = TreasureHuntInst.FromPool();
                inst.Assign(node);
                m_Treasures.Add(inst);
            }
            if (m_pListener != null)
            {
                m_pListener.OnHuntDataChange();
            }
        }

        public UInt16 GetTreasureMapID()
        {
            return m_MapID;
        }

        public void SetTreasureHuntMap(UInt16 mapID)
        {
            if (m_MapID == mapID)
            {
                return;
            }
            m_MapID = mapID;
            if (m_pListener != null)
            {
                m_pListener.OnHuntMapChange(m_MapID);
            }
        }

        public void SetRefreshCount(int val)
        {
            if (m_RefreshCount == val)
            {
                return;
            }
            m_RefreshCount = val;
            if (m_pListener != null)
            {
                m_pListener.OnRefreshCountChange(m_RefreshCount);
            }
        }

        /// <summary>
        /// 获取剩余寻宝次数
        /// </summary>
        public int GetRemainHuntCount(bool bSpecial)
        {
            // A special hunt reads the gold-based limit; otherwise the normal limit is read.
            int type = bSpecial ? GameDefine_Globe.RoleLimit_Treasure_Count_ByGold : GameDefine_Globe.RoleLimit_Treasure_Count;
            return RoleLimitManager.Instance().GetRoleLimitData(type);
        }

        public int GetRemainDigCount()
        {
            // While the level is within the table, the result cannot go below zero, because
            // GetDigCount caps at the same table entry.
            return GetMaxDigCount() - GetDigCount();
        }

        public int GetDigCount()
        {
            int count = 0;
            foreach (TreasureHuntInst inst in m_Treasures)
            {
                if(inst.IsHunted())
                {
                    count++;
                }
            }
            // Example: the table allows 3 for the current level and 5 entries are dug, so the
            // count returned is 3.
            if (count > GlobalValueData.TREASUREHUNT_DIG_COUNT[m_Level])
            {
                count = GlobalValueData.TREASUREHUNT_DIG_COUNT[m_Level];
            }
            return count;
        }

        public int GetTreasureLevel()
        {
            return m_Level;
        }

        /// <summary>
        /// 获取可挖取数量
        /// </summary>
        public int GetMaxDigCount()
        {
            if (m_Level > MAXLEVEL)
            {
                // Levels above MAXLEVEL yield zero instead of reading the table.
                return 0;
            }
            return GlobalValueData.TREASUREHUNT_DIG_COUNT[m_Level];
        }

        public void Clear()
        {
            // Also resets the request flag, which ClearTreasureData leaves alone.
            m_bHasReuqest = false;
            ClearTreasureData();
        }

        public void ClearTreasureData()
        {
            m_MapID = 0;
            m_Level = 0;
            m_RefreshCount = 0;
            m_Srand = 0;
            m_bSpecialTreasure = false;
            ClearLayout();
        }

        private void ClearLayout()
        {
            m_NormalTreasurePos.Clear();
            m_RemainReward.Clear();
            // Every entry goes back to the pool before the list is cleared. References to them
            // held elsewhere may later point at reused objects.
            foreach (TreasureHuntInst inst in m_Treasures)
            {
                TreasureHuntInst.ToPool(inst);
            }
            m_Treasures.Clear();
            ClearClick();
        }

        public TreasureHuntInst GetTreasureHuntInst(int index)
        {
            // Returns null for an index at or past the end of the list.
            if (index >= m_Treasures.Count)
            {
               return null;
            }
            return m_Treasures[index];
        }

        public TreasureHuntInst GetTreasureHuntInstByClientIndex(int clientIndex)
        {
            foreach (TreasureHuntInst inst in m_Treasures)
            {
                // Only dug entries carry a meaningful clientIndex, so undug ones are skipped.
                if (inst.IsHunted() == false)
                {
                    continue;
                }
                if (inst.clientIndex == clientIndex)
                {
                   return inst;
                }
            }
            return null;
        }

        /// <summary>
        /// 刷新普通宝藏的位置
        /// </summary>
        public void RefreshTreasurePos()
        {
            m_NormalTreasurePos.Clear();
            if (m_MapID == 0)
            {
                // With no map set, the position list stays empty.
                return;
            }
            // Reseeding here makes each call repeat the same sequence of picks.
            m_Random.Srand((int)m_Srand);
            List<Layout> layouts = LayoutData.Instance().GetLayoutGroup(m_MapID);
            if (layouts == null)
            {
                return;
            }
            MapDisplay map = MapDisplayData.Instance().GetMapDisplay(m_MapID);
            if (map == null)
            {
                return;
            }
            // One position is chosen per treasure, in treasure order. If there are fewer layouts
            // than treasures, the loop stops with an error and the list ends up shorter.
            int count = m_Treasures.Count;
            bool isFind = false;
            for (int i = 0; i < count; ++i)
            {
                isFind = false;
                if (i >= layouts.Count)
                {
                    Log.Error("TreasureHuntManager.RefreshTreasurePos too much treasure");
                    break;
                }
                int index = 0;
                int loopCount = 0;
                while(true)
                {
                    // The candidate is drawn from index i to the end: with 10 layouts and i = 3, a
                    // non-negative Rand value gives 3 + r % 7, which is 3 to 9.
                    index = i + m_Random.Rand() % (layouts.Count - i);
                    Layout temp = layouts[index];
                    bool isSame = true;
                    // A candidate is rejected if it is close to any earlier pick on both axes. An
                    // X gap of 10 at scale 2 becomes 20, which is not under 15, so there is no
                    // clash whatever the Z gap. Picking the same layout again gives a gap of 0 and
                    // is always rejected.
                    for (int j = 0; j < i; ++j)
                    {
                        Layout founded = m_NormalTreasurePos[j];
                        float lengthX = Mathf.Abs(founded.PosX - temp.PosX) * m_NormalScaleX;
                        float lengthY = Mathf.Abs(founded.PosZ - temp.PosZ) * m_NormalScaleZ;

                        if (lengthX < SAMEDISTANCE && lengthY < SAMEDISTANCE)
                        {
                            isSame = false;
                            break;
                        }
                    }
                    loopCount++;
                    if (isSame)
                    {
                        break;
                    }
                    if (loopCount > 500)
                    {
                        // After 501 rejected tries the random search gives up, and isFind marks
                        // that it failed.
                        isFind = true;
                        break;
                    }
                }

                if (isFind)
                {
                    // Falls back to an ordered scan. If that also returns null, the last random
                    // candidate is used even though it clashes.
                    Layout temp = GetFirstFitLayout(layouts);
                    if (temp != null)
                    {
                        m_NormalTreasurePos.Add(temp);
                    }
                    else
                    {
                        Log.Error("TreasureHuntManager.RefreshTreasurePos not found:" + i);
                        m_NormalTreasurePos.Add(layouts[index]);
                    }
                    continue;
                }
                m_NormalTreasurePos.Add(layouts[index]);
            }
        }

        private Layout GetFirstFitLayout(List<Layout> layouts)
        {
            // Scans the layouts in order and returns the first one that does not clash with any
            // chosen position. If none fits, it returns perfectLayout: the first layout for which
            // the scan did not meet an identical earlier pick, or null if there is none.
            Layout retLayout = null;
            Layout perfectLayout = null;
            foreach (Layout layout in layouts)
            {
                int count = m_NormalTreasurePos.Count;
                bool bNotFit = false;
                bool bIsUsed = true;
                for (int i = 0; i < count; ++i)
                {
                    Layout preTreasure = m_NormalTreasurePos[i];
                    if (preTreasure == layout)
                    {
                        bIsUsed = false;
                    }
                    float lengthX = Mathf.Abs(preTreasure.PosX - layout.PosX) * m_NormalScaleX;
                    float lengthY = Mathf.Abs(preTreasure.PosZ - layout.PosZ) * m_NormalScaleZ;
                    if (lengthX < SAMEDISTANCE && lengthY < SAMEDISTANCE)
                    {
                        bNotFit = true;
                        break;
                    }
                }
                if (bIsUsed && perfectLayout == null)
                {
                    perfectLayout = layout;
                }
                if (!bNotFit)
                {
                    retLayout = layout;
                    break;
                }
            }
            if (retLayout == null)
            {
                Log.Info("TreasureHuntManager.GetFirstFitLayout map is too small");
                retLayout = perfectLayout;
            }
            return retLayout;
        }

        /// <summary>
        /// 挖取宝藏
        /// </summary>
        /// <param name="index">宝藏索引</param>
        public void DigTreasure(int index, UInt16 clientIndex)
        {
            TreasureHuntInst inst = GetTreasureHuntInst(index);
            if (inst == null)
            {
                return;
            }
            // Sets the dug bit and records which client slot was dug.
            inst.SetHunted();
            inst.clientIndex = clientIndex;
            if (m_pListener != null)
            {
                m_pListener.OnTreasureDig(index, clientIndex);
            }
        }

        public void RefreshRemainReward()
        {
            m_RemainReward.Clear();
            m_RandomIndex.Clear();
            // Starts with every slot from 0 to Count-1 free.
            for (UInt16 i = 0; i < m_Treasures.Count; ++i)
            {
                m_RandomIndex.Add(i);
            }
            TreasureHuntInst inst;
            for (int i = 0; i < m_Treasures.Count; ++i)
            {
                inst = m_Treasures[i];
                if (inst == null)
                {
                    continue;
                }
                if (inst.IsHunted())
                {
                    // Removes the first occurrence of the dug entry's slot from the free list.
                    m_RandomIndex.Remove(inst.clientIndex);
                    continue;
                }
                m_RemainReward.Add(inst);
            }

            // Reseeded so the reward shuffle repeats for the same seed.
            m_RandomReward.Srand((int)m_Srand);

            for (int i = 0; i < m_RandomIndex.Count; ++i)
            {
                // Swap step that picks a partner from position i onward; with 3 remaining rewards
                // and i = 0, this gives 0 + r % 3.
                int randomIndex = i + m_RandomReward.Rand() % (m_RemainReward.Count - i);
                UInt16 temp = m_RandomIndex[i];
                m_RandomIndex[i] = m_RandomIndex[randomIndex];
                m_RandomIndex[randomIndex] = temp;
            }
            // Each undug entry takes the next shuffled free slot and is marked dug, so after this
            // call every entry reports IsHunted. With 4 treasures and entry 1 dug at slot 2, the
            // free slots are {0,1,3}, and the other three entries take them in shuffled order.
            for (int i = 0; i < m_RemainReward.Count; ++i)
            {
                inst = m_RemainReward[i];
                inst.SetHunted();
                inst.clientIndex = m_RandomIndex[i];
            }
        }

        public void SetClick(int index, bool bClick)
        {
            // Indices at or past 8 are ignored.
            if (index >= m_IsClick.Length)
            {
                return;
            }
            if (m_IsClick[index] == bClick)
            {
                return;
            }
            m_IsClick[index] = bClick;
        }

        public bool IsClick(int index)
        {
            if (index >= m_IsClick.Length)
            {
                return false;
            }
            return m_IsClick[index];
        }

        private void ClearClick()
        {
            for (int i = 0; i < m_IsClick.Length; ++i)
            {
                m_IsClick[i] = false;
            }
        }

    }

    public class TreasureHuntInst
    {
        public UInt16 type;
        public UInt32 templateID;
        public int count;
        public UInt16 bindType;
        public UInt16 clientIndex;
        public UInt16 status;

        /// <summary>
        /// Static LIFO pool. Items in it were already reset, and ToPool ignores an item that is
        /// already stored.
        /// </summary>
        static private List<TreasureHuntInst> pl = new List<TreasureHuntInst>();


        public void Assign(TreasureNode node)
        {
            type = node.type;
            templateID = node.type_id;
            count = (int)node.count;
            bindType = node.bind_type;
            clientIndex = node.cli_hunt_idx;
            status = node.status;
        }

        public void SetHunted()
        {
            // The dug state is one bit in status; the other bits are untouched.
            BitHelper.SetBit(ref status, GameDefine_Globe.TreasureHuntStatus_Was_Dig);
        }

        public bool IsHunted()
        {
            // True when the dug bit is set.
            return BitHelper.CheckBit(status, GameDefine_Globe.TreasureHuntStatus_Was_Dig) != 0;
        }

        static public TreasureHuntInst FromPool()
        {
            TreasureHuntInst item = null;
            if (pl.Count > 0)
            {
                item = pl[pl.Count - 1];
                pl.RemoveAt(pl.Count - 1);
            }
            else
            {
                item = new TreasureHuntInst();
                item.Reset();
            }
            return item;
        }

        static public void ToPool(TreasureHuntInst item)
        {
            if (item == null)
            {
                return;
            }
            item.Reset();
            if (pl.IndexOf(item) != -1)
            {
                return;
            }
            pl.Add(item);
        }

        public TreasureHuntInst Reset()
        {
            type = 0;
            templateID = 0;
            count = 0;
            bindType = 0;
            bindType = 0;
            clientIndex = 0;
            status = 0;
            return this;
        }
    }
}
