/*
 * Tracks the current map and its load cycle, and answers ground-height, walkability and
 * navigation-path queries for the main player. LoadMap starts a load, and Update polls scene
 * progress through UpdateLoadProgressLogic and reports it to the IMapListener. EndLoading rebuilds
 * a collision mesh from the baked NavMesh and then arms a check that waits for the main player's
 * nav agent. GetHeight raycasts against that mesh collider, and IsWalkable, the stepping
 * connectivity checks and CheckConnective all build on GetHeight. FindPath fills one shared
 * NavMeshPath whose corners are read back with GetPathFirst and GetNextPath.
 */
using System;
using System.Collections;
using Engine;
using Engine.Pool;
using UnityEngine;
using Module;
using Data;
using System.Collections.Generic;

namespace World
{
    public class MapManager : WorldSingleton<MapManager>, ILoadPercentListener
    {
        /// <summary>
        /// Seconds between polls of the main player's nav agent while m_bNeedCheckCharacter is set.
        /// </summary>
        private const float CHECK_CONNECT_INTERVAL = 0.1f;
        /// <summary>
        /// Seconds that EndLoading allows before Update forces the load to finish, even if the nav
        /// agent never reports valid.
        /// </summary>
        private const float CHECK_CHARACTER_INTERVAL = 2.0f;
        /// <summary>
        /// Height that GetHeight reports when the fast ray misses and the slow method is not used.
        /// </summary>
        private const float RAYCAST_GAP_Y = 0.1f;
        private const float CHECK_OFFSET = 0.5f;
        //碰撞区域偏差
        private const float RAYCAST_ERROR_OFFSET = 0.5f;
        private const float PLAYER_HEIGHT = 0.0f;

        //角色导航区域
        private const float PLAYER_RADIUS = 2.0f;

        /// <summary>
        /// Step length, in world units, used by the walkability stepping checks.
        /// </summary>
        public const float CHECK_CONNECT_DISTANCE = 0.2f;

        private struct ErrorOffset
        {
            public float x;
            public float z;
        }
        /// <summary>
        /// Height sample for one grid cell; Assign copies only height and isValid and leaves the
        /// receiver's x and z as they were.
        /// </summary>
        private class TerrainHeightHelper : SimplePool<TerrainHeightHelper>, IPool<TerrainHeightHelper>
        {
            public int x;
            public int z;
            public float height;
            public bool isValid;

            public TerrainHeightHelper()
            {
            }
            public TerrainHeightHelper(int _x, int _z)
            {
                this.x = _x;
                this.z = _z;
            }
            public void Assign(TerrainHeightHelper config)
            {
                height = config.height;
                isValid = config.isValid;
            }
            public TerrainHeightHelper Reset()
            {
                x = 0;
                z = 0;
                height = 0;
                isValid = false;

                return this;
            }
        }

        private LoadWatcher listenerKeeper = new LoadWatcher();

        private IMapListener listener = null;

        /// <summary>
        /// Four probe offsets that GetErrorHeight tries in order: -x, +z, +x and -z, each
        /// RAYCAST_ERROR_OFFSET away on a single axis.
        /// </summary>
        private ErrorOffset[] m_errOffset = new ErrorOffset[]
        {
            new ErrorOffset(){x = -RAYCAST_ERROR_OFFSET, z = 0.0f},
            new ErrorOffset(){x = 0.0f, z = RAYCAST_ERROR_OFFSET},
            new ErrorOffset(){x = RAYCAST_ERROR_OFFSET, z = 0.0f},
            new ErrorOffset(){x = 0.0f, z = -RAYCAST_ERROR_OFFSET}
        };


        //double check point for character
        private bool m_bNeedCheckCharacter = false;
        /// <summary>
        /// Countdown to the next nav-agent poll; it keeps decreasing every frame, even when no
        /// check is pending.
        /// </summary>
        private float m_fCheckConnectTime = 0.0f;
        /// <summary>
        /// Holds the last progress value sent through OnLoadingProgress; GetProgress scales it by
        /// 100.
        /// </summary>
        private float m_fCheckBGMTime = 0.0f;
        /// <summary>
        /// Fallback countdown; EndLoading resets it to CHECK_CHARACTER_INTERVAL each time it arms
        /// the check.
        /// </summary>
        private float m_fCheckCharacterTimeNew = 3.0f;

        /// <summary>
        /// Set when raw scene progress first reaches 1, so OnSceneLoadCompleteOnly fires once per
        /// load.
        /// </summary>
        private bool m_bProgressEnd = false;
        private float m_fCurrentProgress = 0.0f;
        private uint m_nSceneObjID;
        private ushort m_nCurrentMap = 0;
        private ulong m_nBelongGuildID;
        private String m_bstrBelongGuildName;
        private int m_nSceneSeqID;
        private float m_fRemainTime;
        private bool m_bStartLoading = false;

        /// <summary>
        /// Holder object for the collider built from the NavMesh. It stays null until EndLoading
        /// first runs, and GetHeight fails until then.
        /// </summary>
        private GameObject m_pHitNavigateObject;
        private Mesh m_HitNavigateMesh;
        private MeshCollider m_collider;
        private Ray m_ray = new Ray();

        /// <summary>
        /// Nav area mask, computed lazily; -1 means it has not been initialised yet.
        /// </summary>
        private int m_nNavMask = -1;
        private GameObject m_pScene = null;
        private NavMeshPath m_pPath = null;
        /// <summary>
        /// Cursor into the corners of m_pPath. FindPath sets it to -1, so the first GetNextPath
        /// after a search yields corner 0.
        /// </summary>
        private int m_nNextPath = -1;

        public MapManager()
        {
            m_pPath = new UnityEngine.NavMeshPath();
            // Looked up once here; ReGenerateNavigateMesh parents the collider object under it.
            m_pScene = GameObject.Find("Scene");
        }

        /// <summary>
        /// Shared scratch vectors, reused to avoid allocation. The overloaded CheckConnective
        /// passes m_ConnectCache by ref, so these calls must not be interleaved.
        /// </summary>
        static private Vector3 m_pCache = Vector3.zero;
        static private Vector3 m_ConnectCache = Vector3.zero;

        /// <summary>
        /// Updates load progress, then counts down the remaining time and the poll timer. While a
        /// nav check is pending it polls every 0.1 s: it finishes the load if the main player's
        /// agent is valid, or only clears the check if there is no valid main player. Separately,
        /// once the fallback countdown runs out and a listener is set, it finishes the load anyway.
        /// </summary>
        public override void Update(float deltaTime)
        {
            float fDeltaTime = deltaTime;

            UpdateLoadProgressLogic(fDeltaTime);
            
            m_fRemainTime -= fDeltaTime;

            m_fCheckConnectTime -= fDeltaTime;

            if (m_bNeedCheckCharacter)
            {
                if (m_fCheckConnectTime < 0.0f)
                {
                    m_fCheckConnectTime = CHECK_CONNECT_INTERVAL;
                    
                    // Any exception from the player checks is caught and dropped, so the check
                    // stays pending until the next poll.
                    try
                    {
                        if (World.AoI.MainPlayer.isValid)
                        {
                            if (World.AoI.MainPlayer.Instance().IsValidNavAgent())
                            {
                                m_bNeedCheckCharacter = false;
                                AoI.MainPlayer.isNavValid = true;
                                OnFinishLoading();
                            }
                        }
                        else
                        {
                            // Without a main player the check ends without calling
                            // OnFinishLoading, so this branch sends the listener no
                            // OnMapLoadFinish.
                            m_bNeedCheckCharacter = false;
                            AoI.MainPlayer.isNavValid = true;
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                m_fCheckCharacterTimeNew -= fDeltaTime;
                // Fallback: with CHECK_CHARACTER_INTERVAL at 2 s, a load whose agent never becomes
                // valid still finishes about 2 s after EndLoading, provided a listener is set.
                if (m_fCheckCharacterTimeNew < 0.0f && m_bNeedCheckCharacter && listener != null)
                {
                    m_bNeedCheckCharacter = false;
                    AoI.MainPlayer.isNavValid = true;
                    OnFinishLoading();
                }
            }
        }

        /// <summary>
        /// Notifies the listener, removes every registered load-percent listener including this
        /// object (LoadMap adds it back), clears the loading flag and has the scene manager look up
        /// weather effects.
        /// </summary>
        void OnFinishLoading()
        {
            if (listener != null)
            {
                listener.OnMapLoadFinish();
            }
            
            RemoveAllLoadPercentListener();

            m_bStartLoading = false;

            WorldSingleton<SceneManager>.Instance().FindWeatherFX();
        }

        public void SetListener(IMapListener inter)
        {
            listener = inter;
        }

        public void PluginLoadPercentListener(ILoadPercentListener listener)
        {
            listenerKeeper.PluginLoader(listener);
        }

        public void RemoveAllLoadPercentListener()
        {
            listenerKeeper.Clear();
        }



        /// <summary>
        /// Acts only while loading. A change in raw progress is recorded, and the first raw value
        /// of 1 or more fires OnSceneLoadCompleteOnly. Separately, the value from listenerKeeper
        /// goes to OnLoadingProgress whenever it differs from the value sent last.
        /// </summary>
        private void UpdateLoadProgressLogic(float deltaTime)
        {
            if (m_bStartLoading)
            {
                float fLoadProgress = WorldSingleton<SceneManager>.Instance().GetLoadProgress();

                //如果服务器端已经完成加载操作，置标记为true，下次UpdateGame时不再进行以下操作
                if (Mathf.Abs(fLoadProgress - m_fCurrentProgress) > float.Epsilon)
                {
                    if (fLoadProgress >= 1.0f && !m_bProgressEnd)
                    {
                        m_bProgressEnd = true;
                        if (listener != null)
                        {
                            listener.OnSceneLoadCompleteOnly();
                        }
                    }
                    m_fCurrentProgress = fLoadProgress;
                }

                //假同步
                fLoadProgress = GetFakeSyncProgress(fLoadProgress);
                if (Mathf.Abs(fLoadProgress - m_fCheckBGMTime) > float.Epsilon)
                {
                    m_fCheckBGMTime = fLoadProgress;
                    if (listener != null)
                    {
                        listener.OnLoadingProgress(fLoadProgress);
                    }
                }
            }               
        }

        /// <summary>
        /// Stores the raw progress as this object's own loadPercent, since the object is registered
        /// in listenerKeeper, and then returns the progress that listenerKeeper reports.
        /// </summary>
        private float GetFakeSyncProgress(float progress)
        {
            loadPercent = progress;
            return listenerKeeper.GetProgress();
        }

        /// <summary>
        /// Resets the map id, guild, timer and progress state; the loading flag, listener, nav data
        /// and path keep their values.
        /// </summary>
        public void Clear()
        {
            m_nSceneObjID = 0;
            m_nSceneSeqID = 0;
            m_nCurrentMap = 0;
            m_nBelongGuildID = 0;
            m_bstrBelongGuildName = String.Empty;
            m_fRemainTime = 0.0f;

            m_bNeedCheckCharacter = false;
            m_fCheckBGMTime = 0.0f;
            m_fCurrentProgress = 0.0f;
            m_bProgressEnd = false;
        }

        public void SetSceneObjID(uint nSceneObjID)
        {
            m_nSceneObjID = nSceneObjID;
        }

        public uint GetSceneObjID()
        {
            return m_nSceneObjID;
        }

        /// <summary>
        /// The id is narrowed to ushort, so values above 65535 wrap; for example 65537 becomes 1.
        /// </summary>
        public void SetCurrentMap(uint nMapID)
        {
            m_nCurrentMap = (ushort)nMapID;
        }

        public ushort GetCurrentMap()
        {
            return m_nCurrentMap;
        }

        public void SetBelongGuildID(ulong nBelongGuildID)
        {
            m_nBelongGuildID = nBelongGuildID;
        }

        public ulong GetBelongGuildID()
        {
            return m_nBelongGuildID;
        }

        public void SetBelongGuildName(String bstrBelongGuildName)
        {
            m_bstrBelongGuildName = bstrBelongGuildName;
        }

        public String GetBelongGuildName()
        {
            return m_bstrBelongGuildName;
        }

        public void SetSceneSeqID(int nSceneSeqID)
        {
            m_nSceneSeqID = nSceneSeqID;
        }

        public int GetSceneSeqID()
        {
            return m_nSceneSeqID;
        }

        public void SetRemainTime(float fRemainTime)
        {
            m_fRemainTime = fRemainTime;
        }

        public float GetReaminTime()
        {
            return m_fRemainTime;
        }


        /// <summary>
        /// Casts a ray straight down from y = 500 against the NavMesh-derived collider, reaching y
        /// = -500 at most; on a hit, height is the hit point's y and the result is true. On a miss,
        /// height stays at RAYCAST_GAP_Y unless useSlowMethod is set and GetErrorHeight finds a
        /// nearby hit. Before EndLoading has built the collider it returns false.
        /// </summary>
        public bool GetHeight(float x, float z, out float height, bool useSlowMethod = false)
        {
            height = RAYCAST_GAP_Y;

            if (m_pHitNavigateObject == null)
            {
                return false;
            }
            m_pCache.Set(x, 500.0f, z);
            m_ray.origin = m_pCache;
            // Unity normalises a ray's direction, so only the downward sign of this vector
            // matters.
            m_pCache.Set(0.0f, -10.0f, 0.0f);
            m_ray.direction = m_pCache;
            RaycastHit hit;
            if (m_collider.Raycast(m_ray, out hit, 1000.0f))
            {
                height = hit.point.y;
                return true;
            }
            if (useSlowMethod)
            {
                return GetErrorHeight(x, z, out height);
            }
            return false;
        }

        /// <summary>
        /// Retries the downward ray at the four m_errOffset points around (fX, fZ) and takes the
        /// first hit; the 600 range reaches y = -100. Example: (10, 20) tries (9.5, 20), (10,
        /// 20.5), (10.5, 20) and then (10, 19.5). If all four miss, fHeight is 0.
        /// </summary>
        private bool GetErrorHeight(float fX, float fZ, out float fHeight)
        {
            fHeight = 0.0f;
            if (m_pHitNavigateObject == null)
            {
                return false;
            }
            float tmpOffsetX = 0.0f;
            float tmpOffsetZ = 0.0f;
            foreach (ErrorOffset offset in m_errOffset)
            {
                tmpOffsetX = fX + offset.x;
                tmpOffsetZ = fZ + offset.z;
                m_pCache.Set(tmpOffsetX, 500.0f, tmpOffsetZ);
                m_ray.origin = m_pCache;
                m_pCache.Set(0.0f, -10.0f, 0.0f);
                m_ray.direction = m_pCache;
                RaycastHit hit;
                if (m_collider.Raycast(m_ray, out hit, 600.0f))
                {
                    fHeight = hit.point.y;
                    return true;
                }
            }
            return false;
        }

        public bool IsLoading()
        {
            return m_bStartLoading;
        }

        //0 - 100
        public int GetProgress()
        {
            // Returns -1 when no load is running. Otherwise it returns the last reported progress
            // times 100, truncated, so 0.456 gives 45.
            if (!m_bStartLoading)
            {
                return -1;
            }

            return (int)(m_fCheckBGMTime * 100);
        }

        /// <summary>
        /// Map 0 unloads the current scene and returns without touching the progress state. Any
        /// other map resets progress, marks the player's navigation invalid and disables its nav
        /// agent. It then registers this object once as a load-percent listener starting at 0 and
        /// asks the scene manager to load the map.
        /// </summary>
        public void LoadMap(uint nMapID)
        {
            m_nCurrentMap = (ushort)nMapID;
            if (m_nCurrentMap == 0)
            {
                // unload current map
                WorldSingleton<SceneManager>.Instance().UnloadScene();
                return;
            }
            m_fRemainTime = 0.0f;
            m_bStartLoading = true;
            
            AoI.MainPlayer.isNavValid = false;

            m_fCurrentProgress = 0.0f;
            m_fCheckBGMTime = 0.0f;
            m_bProgressEnd = false;

            if (listener != null)
            {
                listener.OnStartLoading();
            }

            if (AoI.MainPlayer.isValid)
            {
                AoI.MainPlayer.isNavValid = false;
                AoI.MainPlayer.Instance().RefreshCanMove();
                
                AoI.MainPlayer.Instance().DisableNavAgent();
            }

            loadPercent = 0.0f;

            // Guarded because OnFinishLoading clears all listeners, so this object must be added
            // again on each load but not twice within one load.
            if(!listenerKeeper.Contains(this as ILoadPercentListener))
            {
                listenerKeeper.PluginLoader(this as ILoadPercentListener);
            }

            WorldSingleton<SceneManager>.Instance().LoadScene(nMapID);
        }

        /// <summary>
        /// Rebuilds the height collider from the new NavMesh, re-enables the player's nav agent and
        /// arms the polled check in Update with its 2 s fallback. With no valid main player, no
        /// check is armed.
        /// </summary>
        public void EndLoading()
        {
            m_bStartLoading = false;

            Log.Info("Loading 结束:" + m_nCurrentMap);

            ReGenerateNavigateMesh();

            if (AoI.MainPlayer.isValid)
            {
                AoI.MainPlayer.Instance().EnableNavAgent();
                AoI.MainPlayer.Instance().RefreshCanMove();

                m_bNeedCheckCharacter = true;
                m_fCheckCharacterTimeNew = CHECK_CHARACTER_INTERVAL;
            }
        }

        /// <summary>
        /// Coroutine that waits 0.03 s, enables the main player's nav agent and then notifies the
        /// listener.
        /// </summary>
        IEnumerator ActiveNavMesh()
        {
            yield return new WaitForSeconds(0.03f);
            AoI.MainPlayer.Instance().EnableNavAgent();

            if (listener != null)
            {
                listener.OnMapLoadFinish();
            }
        }

        /// <summary>
        /// Replaces the height mesh with the current NavMesh triangulation, destroying the old mesh
        /// first. The holder object and its MeshCollider are created once under the Scene object,
        /// at world origin with identity rotation, and later calls only swap sharedMesh.
        /// </summary>
        void ReGenerateNavigateMesh()
        {
            if (m_HitNavigateMesh != null)
            {
                ResourceManager.Instance().DestroyObject(m_HitNavigateMesh, false);
                m_HitNavigateMesh = null;
            }
            NavMeshTriangulation triangles = NavMesh.CalculateTriangulation();
            m_HitNavigateMesh = new Mesh();
            m_HitNavigateMesh.vertices = triangles.vertices;
            m_HitNavigateMesh.SetTriangles(triangles.indices, 0);

            if (m_pHitNavigateObject == null)
            {
                m_pHitNavigateObject = new GameObject();
                m_pHitNavigateObject.name = "HitNavMesh";
                m_pHitNavigateObject.transform.parent = m_pScene.transform;
                m_pHitNavigateObject.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                m_pHitNavigateObject.transform.localRotation = Quaternion.identity;
                m_collider = m_pHitNavigateObject.AddComponent<MeshCollider>();
            }
            m_collider.sharedMesh = m_HitNavigateMesh;
            m_collider.convex = false;
        }

        //判断目标点可行走
        public bool IsWalkable(float fDestX, float fDestZ)
        {
            // A point counts as walkable exactly when the fast downward ray hits the NavMesh
            // collider; the slow offsets are never tried here.
            float hegit = 0;
            return GetHeight(fDestX, fDestZ, out hegit);
        }

        /// <summary>
        /// 碰撞检测
        /// </summary>
        public bool CheckConnective(ref Vector3 source, ref Vector3 target, out float fFixedX, out float fFixedZ)
        {
            if (m_nNavMask < 0)
                InitializeMask();

            bool connective = false;

            // Both heights use the slow method and are written back through the refs, so the
            // caller's vectors change; a point with no hit ends up with y = 0.
            GetHeight(source.x, source.z, out source.y, true);
            GetHeight(target.x, target.z, out target.y, true);

            fFixedX = source.x;
            fFixedZ = source.z;

            NavMeshHit re;
            // NavMesh.Raycast returns true when it meets a NavMesh edge before reaching target. In
            // that case the fixed point is the hit position; otherwise it is the target itself.
            // The method returns true only when the line is unblocked.
            bool gotSide = NavMesh.Raycast(source, target, out re, m_nNavMask);
            if (gotSide)
            {
                fFixedX = re.position.x;
                fFixedZ = re.position.z;
            }
            else
            {
                fFixedX = target.x;
                fFixedZ = target.z;
            }
            connective = !gotSide;
            return connective;
        }

        /// <summary>
        /// Heights found here with the fast method only seed the vectors, because the ref overload
        /// recomputes both with the slow method. The target is held in the static m_ConnectCache,
        /// which that call overwrites.
        /// </summary>
        public bool CheckConnective(float fSourceX, float fSourceZ, float fTargetX, float fTargetZ, out float fFixedX, out float fFixedZ)
        {
            float sourceheight = 0;
            float targetheight = 0;
            GetHeight(fSourceX, fSourceZ, out sourceheight);
            GetHeight(fTargetX, fTargetZ, out targetheight);
            Vector3 source = new Vector3(fSourceX, sourceheight, fSourceZ);
            m_ConnectCache.Set(fTargetX, targetheight, fTargetZ);
            return CheckConnective(ref source, ref m_ConnectCache, out fFixedX, out fFixedZ);
        }

        /// <summary>
        /// Walks from start toward dst in CHECK_CONNECT_DISTANCE steps, clamping each axis so the
        /// walk never passes dst, and stops at the first unwalkable step. The out values hold the
        /// last walkable point, or the start if the first step fails. Example: (0,0) to (0.5,0)
        /// checks x = 0.2, then 0.4, then 0.6 clamped to 0.5.
        /// </summary>
        public bool CheckConnectiveByWalkable(float startX, float startZ, float dstX, float dstZ, out float outX, out float outZ)
        {
            outX = startX;
            outZ = startZ;
            m_pCache.Set(dstX - startX, 0, dstZ - startZ);
            if (m_pCache.x == 0 && m_pCache.z == 0)
            {
                return true;
            }
            float fLength = m_pCache.magnitude;
            m_pCache.Normalize();
            // The step is copied out of m_pCache because IsWalkable, through GetHeight, overwrites
            // that shared vector inside the loop.
            float fX = m_pCache.x * CHECK_CONNECT_DISTANCE;
            float fZ = m_pCache.z * CHECK_CONNECT_DISTANCE;
            for (float fMove = 0; fMove < fLength; fMove += CHECK_CONNECT_DISTANCE)
            {
                startX += fX;
                startZ += fZ;
                if (fX < 0.0f)
                {
                    if (startX < dstX)
                    {
                        startX = dstX;
                    }
                }
                else if (fX > 0.0f)
                {
                    if (startX > dstX)
                    {
                        startX = dstX;
                    }
                }
                if (fZ < 0.0f)
                {
                    if (startZ < dstZ)
                    {
                        startZ = dstZ;
                    }
                }
                else if (fZ > 0.0f)
                {
                    if (startZ > dstZ)
                    {
                        startZ = dstZ;
                    }
                }
                if (!IsWalkable(startX, startZ))
                {
                    return false;
                }
                outX = startX;
                outZ = startZ;
            }
            return true;
        }

        /// <summary>
        /// 顺方向检查距离
        /// </summary>
        public bool CheckMoveDirDistance(Vector3 pos, Vector3 dir, ref float fDis)
        {
            return CheckMoveDirDistance(pos.x, pos.z, dir.x, dir.z, ref fDis);
        }

        /// <summary>
        /// 顺方向检查距离
        /// </summary>
        public bool CheckMoveDirDistance(float posX, float posZ, float dirX, float dirZ, ref float fDis)
        {
            // A distance of zero or less is clamped to 0 and counts as clear.
            if (fDis <= 0.0f)
            {
                fDis = 0.0f;
                return true;
            }
            m_pCache.Set(dirX, 0.0f, dirZ);
            m_pCache.Normalize();
            float fX = m_pCache.x * CHECK_CONNECT_DISTANCE;
            float fZ = m_pCache.z * CHECK_CONNECT_DISTANCE;
            // Steps along the normalised direction; at the first unwalkable step, fDis becomes the
            // distance of the last walkable step. Example: fDis 1.0 with an unwalkable point 0.6
            // along checks 0.2, 0.4 and 0.6, then returns false with fDis 0.4. A zero direction
            // normalises to zero, so the loop probes the start point again and again.
            for (float fMove = 0.0f; fMove < fDis; fMove += CHECK_CONNECT_DISTANCE)
            {
                posX += fX;
                posZ += fZ;
                if (!IsWalkable(posX, posZ))
                {
                    fDis = fMove;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Mask bit for the area named Default; callers check m_nNavMask &lt; 0, so this runs on
        /// first use.
        /// </summary>
        private void InitializeMask()
        {
            m_nNavMask = 1 << NavMesh.GetNavMeshLayerFromName("Default");
        }

        //获得导航网格mask
        public int GetWalkableMask()
        {
            if (m_nNavMask < 0)
                InitializeMask();

            return m_nNavMask;
        }

        /// <summary>
        /// Needs a valid main player. The destination's height is taken from GetHeight before
        /// m_pCache is reused for the target point, and the player's agent fills the shared
        /// m_pPath.
        /// </summary>
        public bool FindPath(float destX, float destZ)
        {
            if (m_nNavMask < 0)
                InitializeMask();

            if(!AoI.MainPlayer.isValid)
            {
                return false;
            }

            float hegit = 0;
            GetHeight(destX, destZ, out hegit);
            m_pCache.Set(destX, hegit, destZ);

            m_nNextPath = -1;

            bool ret = AoI.MainPlayer.Instance().CalculatePath(m_pCache, m_pPath);
            return ret;
        }

        /// <summary>
        /// Starts iteration at corner 0, so a following GetNextPath returns corner 1.
        /// </summary>
        public bool GetPathFirst(out float x, out float z)
        {
            if (m_pPath.corners.Length == 0)
            {
                x = z = 0f;
                return false;
            }
            x = m_pPath.corners[0].x;
            z = m_pPath.corners[0].z;
            m_nNextPath = 0;
            return true;
        }

        /// <summary>
        /// Advances the cursor before reading; called right after FindPath, without GetPathFirst,
        /// it returns corner 0.
        /// </summary>
        public bool GetNextPath(out float x, out float z)
        {
            ++m_nNextPath;
            if (m_nNextPath >= m_pPath.corners.Length)
            {
                x = z = 0f;
                return false;
            }
            x = m_pPath.corners[m_nNextPath].x;
            z = m_pPath.corners[m_nNextPath].z;
            return true;
        }

        /// <summary>
        /// Returns the corners of the shared path, which the next FindPath refills.
        /// </summary>
        public Vector3[] GetAllCornerPoint()
        {
            return m_pPath.corners;
        }

        public void ClearPath()
        {
            if (m_pPath == null)
            {
                return;
            }
            m_pPath.ClearCorners();
        }

        public bool IsProectedMap()
        {
            // Returns false when the current map has no logic template.
            MapLogicTemplate mapinfo = MapLogicData.Instance().GetMapTemplate(GetCurrentMap());
            if (mapinfo == null)
            {
                return false;
            }
            return mapinfo.IsCombatProtected();
        }

        public bool IsAncientMap()
        {
            MapLogicTemplate mapinfo = MapLogicData.Instance().GetMapTemplate(GetCurrentMap());
            if (mapinfo == null)
            {
                return false;
            }
            return mapinfo.IsAncientBattleField();
        }

        public bool IsGuildManor()
        {
            return m_nCurrentMap == GlobalValueData.GUILD_MANOR_MAP_ID;
        }

        public bool IsLightMoutain()
        {
            return m_nCurrentMap == GlobalValueData.LIGHT_MOUNTAIN_MAP_ID;
        }

        public bool IsGuildDomain()
        {
            return GuildDomainData.Instance().IsDomainMap(m_nCurrentMap);
        }

        /// <summary>
        /// 关闭背景音乐
        /// </summary>
        public void DisableBGM()
        {
            // AudioListener.volume is global, so this silences all audio, not only background
            // music.
            AudioListener.volume = 0.0f;
        }

        #region ILoadPercentListener

        /// <summary>
        /// ILoadPercentListener state for this object: GetFakeSyncProgress writes raw scene
        /// progress here, and loadWeight always reports 1.
        /// </summary>
        float m_fLoadProgress = 0.0f;
        public float loadPercent
        {
            get { return m_fLoadProgress; }
            set { m_fLoadProgress = value; }
        }

        public float loadWeight
        {
            get { return 1.0f; }
        }
        #endregion
    }
}
