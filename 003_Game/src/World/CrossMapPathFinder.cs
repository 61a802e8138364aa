/*
 * Builds a graph of teleport points across maps and answers shortest-route queries between two
 * positions on different maps. InitMapLink turns each map-link template into two graph nodes, one
 * at the start layout and one at the target position, joined one-way at cost 0.1. Every node is
 * also joined both ways, by straight-line distance, to each other node on the same map. Nodes and
 * edges are written into up to four SPathFinder graphs held in m_pFinder, and FindPath picks one
 * of them from the land flag and the sign of the faction. Ids 1 and 2 are reused for each query's
 * start and target, and portal nodes get ids from 101 upward.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine;
using Data;

namespace World
{
    /// <summary>
    /// 跨地图最短路径查找
    /// </summary>
    public sealed class CrossMapPathFinder
    {
        /// <summary>
        /// Position record for one graph node, keyed by id in m_Nodes; the id list that FindPath
        /// returns can be mapped back to these records through GetNode.
        /// </summary>
        public class Node
        {
            public int mapID;
            public float x;
            public float z;
            public ushort npcID;

            public Node()
            {
            }

            /// <summary>
            /// Free list shared by every Node; FromPool pops from the end, so the node returned
            /// most recently is the first one reused.
            /// </summary>
            private static List<CrossMapPathFinder.Node> m_pPool = new List<CrossMapPathFinder.Node>();
            public static CrossMapPathFinder.Node FromPool()
            {
                CrossMapPathFinder.Node pNode;
                if (m_pPool.Count > 0)
                {
                    pNode = m_pPool[m_pPool.Count - 1];
                    m_pPool.RemoveAt(m_pPool.Count - 1);
                }
                else
                {
                    pNode = new CrossMapPathFinder.Node();
                    pNode.Reset();
                }
                return pNode;
            }
            /// <summary>
            /// Resets the node before pooling it, and the linear IndexOf check keeps a node that is
            /// returned twice from being listed twice and handed out twice later.
            /// </summary>
            public static void ToPool(CrossMapPathFinder.Node pNode)
            {
                if (pNode == null)
                {
                    return;
                }
                pNode.Reset();
                if (m_pPool.IndexOf(pNode) != -1)
                {
                    return;
                }
                m_pPool.Add(pNode);
            }

            public Node Reset()
            {
                mapID = 0;
                x = z = 0.0f;
                npcID = 0;
                return this;
            }
        }

        /// <summary>
        /// Index into m_pFinder, one graph per mask. LANDONLY receives every node and edge. The
        /// other three receive only nodes with npcID 0 and edges with no npc end, filtered further
        /// by the sign of the block faction: ALL takes any faction, NPCONLY takes faction &gt;= 0
        /// and BLOCK_FACTION takes faction &lt;= 0.
        /// </summary>
        private const int ECPF_MASK_ALL = 0x00;
        private const int ECPF_MASK_LANDONLY = 0x01;
        private const int ECPF_MASK_NPCONLY = 0x02;
        private const int ECPF_MASK_BLOCK_FACTION = 0x03;
        private const int ECPF_MASK_COUNT = 0x04;

        /// <summary>
        /// Reserved ids for the start and target of each query; InsertNode hands out ids above
        /// FACTION_AUTO_GEN_ID, so the two ranges never collide.
        /// </summary>
        private const int START_NODE_ID = 1;
        private const int TARGET_NODE_ID = 2;

        private const int FACTION_AUTO_GEN_ID = 100;

        private static CrossMapPathFinder ms_pInstance;

        private Dictionary<int, Node> m_Nodes;
        private int m_nAutoGenId = FACTION_AUTO_GEN_ID;

        private SPathFinder[] m_pFinder = new SPathFinder[ECPF_MASK_COUNT];

        /// <summary>
        /// Each graph is created with the reserved start and target nodes already present.
        /// </summary>
        public CrossMapPathFinder()
        {
            for (int i = 0; i < ECPF_MASK_COUNT; ++i)
            {
                m_pFinder[i] = new SPathFinder();
                m_pFinder[i].InsertNode(START_NODE_ID);
                m_pFinder[i].InsertNode(TARGET_NODE_ID);
            }
            m_nAutoGenId = FACTION_AUTO_GEN_ID;
            m_Nodes = new Dictionary<int, Node>();
        }

        /// <summary>
        /// Lazily creates the single shared instance on its first call.
        /// </summary>
        public static CrossMapPathFinder Instance()
        {
            if (ms_pInstance == null)
            {
                ms_pInstance = new CrossMapPathFinder();
            }
            return ms_pInstance;
        }

        /// <summary>
        /// Rejects a map id &lt;= 0 and any negative coordinate by returning -1. Otherwise it
        /// pre-increments the counter, so the first accepted node gets id 101, the next 102, and so
        /// on.
        /// </summary>
        private int InsertNode(int nMapID, float fPosX, float fPosZ, ushort nNpcID, short nBlockFactionId)
        {
            if (nMapID <= 0 || fPosX < 0.0f || fPosZ < 0.0f)
            {
                return -1;
            }
            InsertSceneNode(++m_nAutoGenId, nMapID, fPosX, fPosZ, nNpcID, nBlockFactionId);
            return m_nAutoGenId;
        }

        /// <summary>
        /// Stores or overwrites the position under nNodeId and registers the node in the finders
        /// chosen by the same rules as edges. It then links the node to every other node on the
        /// same map by Euclidean distance in both directions. Example: a node at (0,0) and another
        /// at (3,4) on map 5 get an edge of cost 5 each way. Two nodes on the same spot get no
        /// edge, because SPathFinder.InsertAdjacency rejects a zero cost.
        /// </summary>
        private void InsertSceneNode(int nNodeId, int nMapID, float fPosX, float fPosZ, ushort nNpcID, short nBlockFactionId)
        {
            Node pCityNode;
            m_Nodes.TryGetValue(nNodeId, out pCityNode);
            if (pCityNode == null)
            {
                pCityNode = Node.FromPool();
                m_Nodes.Add(nNodeId, pCityNode);
            }
            pCityNode.mapID = nMapID;
            pCityNode.x = fPosX;
            pCityNode.z = fPosZ;
            pCityNode.npcID = nNpcID;
            InsertFinderNode(ECPF_MASK_LANDONLY, nNodeId);
            if (nNpcID == 0)
            {
                InsertFinderNode(ECPF_MASK_ALL, nNodeId);
                if (nBlockFactionId >= 0)
                {
                    InsertFinderNode(ECPF_MASK_NPCONLY, nNodeId);
                }
                if (nBlockFactionId <= 0)
                {
                    InsertFinderNode(ECPF_MASK_BLOCK_FACTION, nNodeId);
                }
            }

            foreach (KeyValuePair<int, Node> pSingleNode in m_Nodes)
            {
                int nAnotherNodeId = pSingleNode.Key;
                if (nAnotherNodeId == nNodeId)
                {
                    continue;
                }
                Node anotherNode = pSingleNode.Value;
                //得出连线
                if (nMapID == anotherNode.mapID)
                {
                    // Two npc nodes are never linked directly; an edge with one npc end goes only
                    // into the LANDONLY graph.
                    if (nNpcID > 0 && anotherNode.npcID > 0) { continue; }
                    float deltaX = fPosX - anotherNode.x;
                    float deltaZ = fPosZ - anotherNode.z;
                    float dis = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
                    // The new node's block faction decides which graphs get the edge, whatever the
                    // other node's faction is.
                    AddAdjByFinderId(nNodeId, nAnotherNodeId, dis, true, nNpcID > 0 || anotherNode.npcID > 0, nBlockFactionId);
                }
            }
        }

        /// <summary>
        /// A mask at or above ECPF_MASK_COUNT logs an error and yields null, and both callers then
        /// do nothing.
        /// </summary>
        private SPathFinder GetFinder(int nMask)
        {
            if (nMask >= ECPF_MASK_COUNT)
            {
                Module.Log.Error("CrossMapPathFinder.GetFinder index out of range:" + nMask);
                return null;
            }
            return m_pFinder[nMask];
        }

        private void InsertFinderNode(int nMask, int nNodeId)
        {
            SPathFinder pFinder = GetFinder(nMask);
            if (pFinder == null)
            {
                return;
            }
            pFinder.InsertNode(nNodeId);
        }

        private void InsertAdjByFinderId(int nFinderId, int nFromNodeId, int nToNodeId, float fDis, bool bReverse)
        {
            SPathFinder pFinder = GetFinder(nFinderId);
            if (pFinder == null)
            {
                return;
            }
            pFinder.InsertAdjacency(nFromNodeId, nToNodeId, fDis, bReverse);
        }

        /// <summary>
        /// Ignores negative ids, self-loops and negative distances, then fans the edge out to the
        /// graphs chosen by bNpc and the faction sign; bReverse adds the opposite direction too.
        /// </summary>
        private void AddAdjByFinderId(int nFromNodeId, int nToNodeId, float fDis, bool bReverse, bool bNpc, short nBlockFactionId)
        {
            if (nFromNodeId < 0 || nToNodeId < 0 || nFromNodeId == nToNodeId || fDis < 0.0f)
            {
                return;
            }
            InsertAdjByFinderId(ECPF_MASK_LANDONLY, nFromNodeId, nToNodeId, fDis, bReverse);
            if (!bNpc)
            {
                InsertAdjByFinderId(ECPF_MASK_ALL, nFromNodeId, nToNodeId, fDis, bReverse);
                if (nBlockFactionId >= 0)
                {
                    InsertAdjByFinderId(ECPF_MASK_NPCONLY, nFromNodeId, nToNodeId, fDis, bReverse);
                }
                if (nBlockFactionId <= 0)
                {
                    InsertAdjByFinderId(ECPF_MASK_BLOCK_FACTION, nFromNodeId, nToNodeId, fDis, bReverse);
                }
            }
        }

        /// <summary>
        /// 查询两个node之间的路径
        /// </summary>
        public bool FindPath(int nStartMapID, float nStartPosX, float nStartPosZ,
            int nTargetMapID, float nTargetPosX, float nTargetPosZ,
            ref List<int> path, bool bLand, short nFactionId)
        {
            // Only cross-map queries are answered. A start and target on the same map, an id <= 0
            // or a negative coordinate returns false and leaves path untouched.
            if (nStartMapID <= 0 || nStartPosX < 0.0f || nStartPosZ < 0.0f || 
                nTargetMapID <= 0 || nTargetPosX < 0.0f || nTargetPosZ < 0.0f || nStartMapID == nTargetMapID)
            {
                return false;
            }
            // Example: with bLand false, faction 3 searches NPCONLY, faction -2 searches
            // BLOCK_FACTION and faction 0 searches ALL; with bLand true the faction is ignored.
            int nFinderId = ECPF_MASK_ALL;
            if (bLand)
            {
                nFinderId = ECPF_MASK_LANDONLY;
            }
            else
            {
                if (nFactionId > 0)
                {
                    nFinderId = ECPF_MASK_NPCONLY;
                }
                else if (nFactionId < 0)
                {
                    nFinderId = ECPF_MASK_BLOCK_FACTION;
                }
                else
                { 
                    nFinderId = ECPF_MASK_ALL;
                }
            }

            SPathFinder pFinder = GetFinder(nFinderId);
            if (pFinder == null)
            {
                return false;
            }
            //先隔绝之前的两个起点
            pFinder.IsolateNode(1);
            pFinder.IsolateNode(2);
            // Resetting ids 1 and 2 sets their map to 0, which matches no valid map, so the
            // previous query's points cannot be linked while the new ones are inserted.
            ClearNode(1);
            ClearNode(2);

            //插入起点与终点
            InsertSceneNode(1, nStartMapID, nStartPosX, nStartPosZ, 0, 0);
            // Both nodes are inserted with npc 0 and faction 0, so their same-map edges go into
            // all four graphs, not only the one searched here.
            InsertSceneNode(2, nTargetMapID, nTargetPosX, nTargetPosZ, 0, 0);

            // On success path holds node ids running from 1 to 2, with portal ids in between.
            return pFinder.FindPath(1, 2, ref path);
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public Node GetNode(int nNode)
        {
            Node pCityNode = null;
            m_Nodes.TryGetValue(nNode, out pCityNode);
            return pCityNode;
        }

        private void ClearNode(int nNode)
        {
            Node node = GetNode(nNode);
            if (node != null)
            {
                node.Reset();
            }
        }

        //初始化傳送陣link
        public void InitMapLink()
        {
            // For each template whose start layout and target position both resolve, and whose
            // target position lies on TargetMapID, two fresh nodes are added; a template that
            // fails any lookup is skipped without notice.
            List<MapLinkTemplate> maplinklist = MapLinkData.Instance().TempLateList;
            foreach (MapLinkTemplate maplink in maplinklist)
            {
                Layout startlayout = LayoutData.Instance().GetLayout(maplink.StartMapID, maplink.LayoutInstID, true);
                if (startlayout == null)
                {
                    continue;
                }
                
                MapPositionTemplate targetlayout = MapPositionData.Instance().GetMapPosition(maplink.TargetPositionID);
                if (targetlayout == null || targetlayout.MapID != maplink.TargetMapID)
                {
                    continue;
                }

                // Each template adds new nodes even when another template already used the same
                // spot, and both nodes carry the template's faction.
                int beginindex = InsertNode(maplink.StartMapID, startlayout.PosX, startlayout.PosZ, 0, maplink.LayoutInstFaction);
                int endindex = InsertNode(targetlayout.MapID, targetlayout.PosX, targetlayout.PosZ, 0, maplink.LayoutInstFaction);
                // InsertNode returns -1 for invalid input, so a non-positive id means the pair was
                // rejected. A begin node inserted before its end node failed stays in the graph,
                // with only its same-map edges.
                if (beginindex <= 0 || endindex <= 0)
                {
                    continue;
                }

                // One-way edge of cost 0.1 from the start layout to the target position; nothing
                // links the target back to the start.
                AddAdjByFinderId(beginindex, endindex, 0.1f, false, false, maplink.LayoutInstFaction);
            }
        }
    }
}
