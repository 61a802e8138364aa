//------------------------------------------------------------------------------
//  简易点路径搜索算法
//    1.考虑到地图复杂寻路算法暂时采用dijkstra对复杂图进路径扫描
//      如果有需要可以改造成a*,但需自行修改path dest点的寻找
//    2.使用简单的优先级队列对图进行寻路
//------------------------------------------------------------------------------

using System;
using System.Collections.Generic;
using Engine;

namespace World
{
    public sealed class SPathFinder
    {
        /// <summary>
        /// Directed edge stored on its source node: the destination node and the cost of the edge.
        /// </summary>
        private class Adjacency
        {
            public SPathFinder.Node node;
            public float cost;

            public Adjacency()
            {
                node = null;
                cost = float.MaxValue;
            }

            /// <summary>
            /// Free list shared by every SPathFinder instance, since it is static; FromPool reuses
            /// the entry returned last.
            /// </summary>
            private static List<SPathFinder.Adjacency> m_pPool = new List<SPathFinder.Adjacency>();
            public void Assign(SPathFinder.Node pNode, float fDist)
            {
                node = pNode;
                cost = fDist;
            }
            public static SPathFinder.Adjacency FromPool()
            {
                SPathFinder.Adjacency pAdj;
                if (m_pPool.Count > 0)
                {
                    pAdj = m_pPool[m_pPool.Count - 1];
                    m_pPool.RemoveAt(m_pPool.Count - 1);
                }
                else
                {
                    pAdj = new SPathFinder.Adjacency();
                    pAdj.Reset();
                }
                return pAdj;
            }
            /// <summary>
            /// Resets the adjacency before pooling it; the IndexOf check keeps it from being listed
            /// twice when it is returned more than once.
            /// </summary>
            public static void ToPool(SPathFinder.Adjacency pAdj)
            {
                if (pAdj == null)
                {
                    return;
                }
                pAdj.Reset();
                if (m_pPool.IndexOf(pAdj) != -1)
                {
                    return;
                }
                m_pPool.Add(pAdj);
            }

            public SPathFinder.Adjacency Reset()
            {
                node = null;
                cost = 0.0f;
                return this;
            }
        }
        /// <summary>
        /// Graph vertex, keyed by id, that holds its outgoing edges by destination id. It also
        /// holds per-search state: visited, the best known cost from the start and the predecessor
        /// on that best route.
        /// </summary>
        private class Node : IComparer<SPathFinder.Node>
        {
            public int id;
            private Dictionary<int, SPathFinder.Adjacency> m_Adjacencies = new Dictionary<int, SPathFinder.Adjacency>();
            public bool visited;
            public float resultCost;
            public SPathFinder.Node preNode;

            public Node(int nID = -1)
            {
                this.id = nID;
                this.Reset();
            }

            private static List<SPathFinder.Node> m_pPool = new List<Node>();

            public Dictionary<int, SPathFinder.Adjacency> Adjacencies
            {
                get
                {
                    return this.m_Adjacencies;
                }
            }

            /// <summary>
            /// Inverted ordering: the node with the smaller resultCost compares as greater.
            /// Example: x at 2 and y at 5 gives 1, and equal costs give 0. SPathFinder's
            /// constructor passes one instance to the PriorityQueue as its comparer.
            /// </summary>
            public int Compare(SPathFinder.Node x, SPathFinder.Node y)
            {
                float fDelta = y.resultCost - x.resultCost;
                int nComp;
                if (fDelta > 0.0f)
                {
                    nComp = 1;
                }
                else if (fDelta == 0.0f)
                {
                    nComp = 0;
                }
                else
                {
                    nComp = -1;
                }
                return nComp;
            }

            /// <summary>
            /// A second edge to the same destination overwrites the cost of the first instead of
            /// adding another edge.
            /// </summary>
            public void AddAdjacency(int nNodeID, SPathFinder.Node pNode, float fDist)
            {
                SPathFinder.Adjacency pAdj;
                m_Adjacencies.TryGetValue(nNodeID, out pAdj);
                if (pAdj == null)
                {
                    pAdj = SPathFinder.Adjacency.FromPool();
                    m_Adjacencies.Add(nNodeID, pAdj);
                }
                pAdj.Assign(pNode, fDist);
            }

            /// <summary>
            /// Returns every outgoing edge to the pool and empties the map; edges on other nodes
            /// that point here are left in place.
            /// </summary>
            public void ClearAllAdjacency()
            {
                foreach (KeyValuePair<int, SPathFinder.Adjacency> pSingleAdj in m_Adjacencies)
                {
                    SPathFinder.Adjacency pAdj = pSingleAdj.Value;
                    SPathFinder.Adjacency.ToPool(pAdj);
                }
                m_Adjacencies.Clear();
            }

            /// <summary>
            /// Removes only this node's edge to nNodeID, if there is one.
            /// </summary>
            public void Isolate(int nNodeID)
            {
                SPathFinder.Adjacency pAdj;
                if (m_Adjacencies.TryGetValue(nNodeID, out pAdj))
                {
                    SPathFinder.Adjacency.ToPool(pAdj);
                    m_Adjacencies.Remove(nNodeID);
                }
            }

            /// <summary>
            /// Per-search state; a resultCost of float.MaxValue marks a node that has not been
            /// reached yet.
            /// </summary>
            public void InitPathFind()
            {
                visited = false;
                resultCost = float.MaxValue;
                preNode = null;
            }

            /// <summary>
            /// Also sets id to 0; FromMap assigns the real id after it takes a node from the pool.
            /// </summary>
            public void Reset()
            {
                id = 0;
                InitPathFind();
                ClearAllAdjacency();
            }

            public static Node FromPool()
            {
                Node pAdj;
                if (m_pPool.Count > 0)
                {
                    pAdj = m_pPool[m_pPool.Count - 1];
                    m_pPool.RemoveAt(m_pPool.Count - 1);
                }
                else
                {
                    pAdj = new Node();
                    pAdj.Reset();
                }
                return pAdj;
            }
            public static void ToPool(Node pAdj)
            {
                if (pAdj == null)
                {
                    return;
                }
                pAdj.Reset();
                if (m_pPool.IndexOf(pAdj) != -1)
                {
                    return;
                }
                m_pPool.Add(pAdj);
            }
        }


        /// <summary>
        /// Default cost cap used by the three-argument FindPath.
        /// </summary>
        private const float SUSPICIOUS_MAX_DIST = 1e10f;

        /// <summary>
        /// Open set of the search; a node may be queued more than once as cheaper costs are found.
        /// </summary>
        private PriorityQueue<Node> m_pQueue;
        private Dictionary<int, SPathFinder.Node> m_vtSearch = new Dictionary<int, SPathFinder.Node>();

        public SPathFinder()
        {
            Node pCompare = new Node(-1);
            this.m_pQueue = new PriorityQueue<Node>(pCompare);
        }

        /// <summary>
        /// Pools the queued nodes first and then all mapped nodes; a node in both is pooled once,
        /// because ToPool skips duplicates.
        /// </summary>
        public void Clear()
        {
            this.m_pQueue.Clear(this.OnDequeue);
            foreach (KeyValuePair<int, SPathFinder.Node> pSingleAdj in m_vtSearch)
            {
                SPathFinder.Node pAdj = pSingleAdj.Value;
                SPathFinder.Node.ToPool(pAdj);
            }
            m_vtSearch.Clear();
        }

        private void OnDequeue(SPathFinder.Node pNode)
        {
            SPathFinder.Node.ToPool(pNode);
        }

        /// <summary>
        /// Creates the node if it is absent; returns true for any non-negative id.
        /// </summary>
        public bool InsertNode(int nNodeID)
        {
            if (nNodeID < 0)
            {
                return false;
            }
            return FromMap(nNodeID) != null;
        }

        /// <summary>
        /// Missing endpoints are created on the fly. Zero and negative costs are rejected, so
        /// points at the same spot cannot be linked. bReverse also adds the opposite edge with the
        /// same cost.
        /// </summary>
        public bool InsertAdjacency(int nSrcNodeID, int nDestNodeID, float fDist, bool bReverse)
        {
            if (nSrcNodeID < 0 || nDestNodeID < 0)
            {
                return false;
            }
            if (fDist <= 0.0f)
            {
                return false;
            }
            SPathFinder.Node srcNode = FromMap(nSrcNodeID);
            SPathFinder.Node destNode = FromMap(nDestNodeID);
            if (srcNode == null || destNode == null)
            {
                return false;
            }
            srcNode.AddAdjacency(nDestNodeID, destNode, fDist);
            if (bReverse)
            {
                destNode.AddAdjacency(nSrcNodeID, srcNode, fDist);
            }
            return true;
        }

        private SPathFinder.Node FromMap(int nNodeID)
        {
            if (nNodeID < 0)
            {
                return null;
            }
            SPathFinder.Node pAdj;
            m_vtSearch.TryGetValue(nNodeID, out pAdj);
            if (pAdj == null)
            {
                pAdj = SPathFinder.Node.FromPool();
                m_vtSearch.Add(nNodeID, pAdj);
            }
            pAdj.id = nNodeID;
            return pAdj;
        }

        /// <summary>
        /// Unlike FromMap, this never creates a node and returns null for an unknown id.
        /// </summary>
        private SPathFinder.Node FetchFromMap(int nNodeID)
        {
            if (nNodeID < 0)
            {
                return null;
            }
            SPathFinder.Node pAdj;
            m_vtSearch.TryGetValue(nNodeID, out pAdj);
            return pAdj;
        }

        /// <summary>
        /// Removes every edge into the node from all nodes, then removes its own outgoing edges,
        /// leaving the node itself in the map; the cost grows with the number of nodes.
        /// </summary>
        public bool IsolateNode(int nNodeID)
        {
            if (nNodeID < 0)
            {
                return false;
            }
            Node pNoseload = FetchFromMap(nNodeID);
            if (pNoseload == null)
            {
                return false;
            }
            foreach (KeyValuePair<int, SPathFinder.Node> pSingleAdj in m_vtSearch)
            {
                SPathFinder.Node pAdj = pSingleAdj.Value;
                pAdj.Isolate(nNodeID);
            }
            pNoseload.ClearAllAdjacency();
            return true;
        }

        /// <summary>
        /// Clears search state left by the previous query. The queue is emptied without pooling
        /// because every node it holds is also in m_vtSearch.
        /// </summary>
        public void ResetAllNodes()
        {
            foreach (KeyValuePair<int, SPathFinder.Node> pSingleAdj in m_vtSearch)
            {
                SPathFinder.Node pAdj = pSingleAdj.Value;
                pAdj.InitPathFind();
            }
            this.m_pQueue.Clear(null);
        }

        /// <summary>
        /// Relaxes each outgoing edge to an unvisited node, queuing the neighbour whenever its cost
        /// drops, then marks this node visited. A node can therefore sit in the queue several
        /// times; later copies are ignored, because expanding a visited node returns at once.
        /// </summary>
        private void TryNodeExpand(SPathFinder.Node pAdj)
        {
            if (pAdj == null)
            {
                return;
            }
            if (pAdj.visited)
            {
                return;
            }
            Dictionary<int, SPathFinder.Adjacency> vtAdjacencies = pAdj.Adjacencies;
            SPathFinder.Node node = null;
            float fCost = 0.0f;
            foreach (KeyValuePair<int, SPathFinder.Adjacency> pSingleAdj in vtAdjacencies)
            {
                SPathFinder.Adjacency pMyAdj = pSingleAdj.Value;
                node = pMyAdj.node;
                if (node == null)
                {
                    continue;
                }
                if (node.visited)
                {
                    continue;
                }

                fCost = pAdj.resultCost + pMyAdj.cost;
                if (fCost < node.resultCost)
                {
                    node.preNode = pAdj;
                    node.resultCost = fCost;
                    this.m_pQueue.Enqueue(node);
                }
            }
            pAdj.visited = true;
        }

        /// <summary>
        /// Dijkstra search from nFromNode to nToNode that gives up if the cheapest queued cost
        /// exceeds fMaxDist. Example: edges 1→101 at cost 3, 101→102 at 0.1 and 102→2 at 4 give the
        /// path [1, 101, 102, 2] at cost 7.1.
        /// </summary>
        public bool FindPath(int nFromNode, int nToNode, ref List<int> path, float fMaxDist)
        {
            // path is cleared first, so it is empty on every false return.
            path.Clear();
            if (fMaxDist <= 0.0f)
            {
                return false;
            }
            SPathFinder.Node from = this.FetchFromMap(nFromNode);
            SPathFinder.Node to = this.FetchFromMap(nToNode);
            // Either id missing from the map means there is no route.
            if (from == null || to == null)
            {
                return false;
            }
            // The same start and target yield a one-element path.
            if (from == to)
            {
                path.Add(to.id);
                return true;
            }
            this.ResetAllNodes();
            from.resultCost = 0.0f;
            this.TryNodeExpand(from);
            while (!this.m_pQueue.IsEmpty())
            {
                SPathFinder.Node pNode = this.m_pQueue.Dequeue();
                if (pNode == null)
                {
                    return false;
                }
                if (pNode.resultCost > fMaxDist)
                {
                    return false;
                }
                // Stops when the target is dequeued, since its cost is final at that point.
                if (pNode == to)
                {
                    break;
                }
                this.TryNodeExpand(pNode);
            }
            // A target that was never reached has no predecessor, so there is no route.
            if (to.preNode == null)
            {
                return false;
            }
            // Walks predecessors back from the target and inserts each one at the front, so path
            // runs from start to target.
            for (SPathFinder.Node pCur = to; pCur != null; pCur = pCur.preNode)
            {
                path.Insert(0, pCur.id);
            }
            return true;
        }

        public bool FindPath(int nFromNode, int nToNode, ref List<int> path)
        {
            return this.FindPath(nFromNode, nToNode, ref path, SPathFinder.SUSPICIOUS_MAX_DIST);
        }
    }
}
