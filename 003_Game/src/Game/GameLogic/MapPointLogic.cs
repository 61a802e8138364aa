/*
 * Keeps map markers in five dictionaries indexed by container type, each keyed by unit id and
 * holding MapPoint records taken from SimplePool. Subclasses add and remove units with AddMapUnit
 * and RemoveMapUnit. On each refresh, RefreshMapPoint reads current positions from the AoI, team
 * and battlefield managers, converts them through a MapHelper, and tells an IMapPointListener to
 * add, update or remove the drawn marker. Each MapPoint holds two status bits, one for whether it
 * is drawn and one for whether its image needs redrawing, and RefreshMapPoint uses them to choose
 * the listener call. When the shown map changes, OnShowMapChange empties the containers and
 * rebuilds them from the live sources.
 */
using System;
using System.Collections.Generic;
using Sheath;
using Engine.Pool;
using World;
using World.AoI;
using Module;
using VFS;
using Data;
using Engine.State;
using Engine.Utility;
using Engine.Graphic.UI;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// 地图上的点逻辑（包括小地图和场景地图）
    /// </summary>
    public abstract class MapPointLogic : LogicBase
    {
        /// <summary>
        /// Map elements by the MapPoint container they are kept in; the team and its lineup share
        /// the role container.
        /// </summary>
        public enum EnumMapElement
        {
            /// <summary>
            /// Only the underlying numbers matter here: NPC is 1, TEAM and LINEUP are both 2, FIELD
            /// is 3 and BATTLE_NPC is 4, so TEAM and LINEUP compare equal.
            /// </summary>
            NPC = MapPoint.CONTAINER_AOI,
            TEAM = MapPoint.CONTAINER_ROLE,
            LINEUP = MapPoint.CONTAINER_ROLE,
            FIELD = MapPoint.CONTAINER_FACTION,
            BATTLE_NPC = MapPoint.CONTAINER_FACTION_NPC,
        }

        /// <summary>
        /// MapPoint types of the map elements.
        /// </summary>
        public static class MapUnitLayer
        {
            /// <summary>
            /// These are the values that RefreshMapPoint's switch compares with MapPoint.type: NPC
            /// 1, FIELD 2, TEAMMEMBER 3, BATTLE_NPC 4.
            /// </summary>
            public const ushort NPC = MapPoint.TYPE_NPC;
            public const ushort FIELD = MapPoint.TYPE_FACTION;
            public const ushort TEAMMEMBER = MapPoint.TYPE_TEAM;
            public const ushort BATTLE_NPC = MapPoint.TYPE_FACTION_NPC;
        }

        /// <summary>
        /// 辅助计算
        /// </summary>
        protected UnityEngine.Vector3 _locationHelper = new UnityEngine.Vector3(0, 0, 0);

        /// <summary>
        /// 是否需要在地图更新点的时候，特殊处理，使用add代替update，主要用于NPC半径问题，小地图刷新NPC半径不正常的现象
        /// </summary>
        protected bool _isAddReplaceUpdate = false;

        /// <summary>
        /// 主角自己信息
        /// </summary>
        protected MapPoint _myMapPoint = SimplePool<MapPoint>.FromPool();

        /// <summary>
        /// 所有数据
        /// 1-AoI对象
        /// 2-组队成员
        /// 3-阵营成员
        /// 4-阵营的NPC
        /// </summary>
        protected Dictionary<ulong, MapPoint>[] _allMapUnit = new Dictionary<ulong, MapPoint>[MapPoint.CONTAINER_COUNT];

        /// <summary>
        /// UI绘制监听接口
        /// </summary>
        protected IMapPointListener _mapPointListener = null;

        /// <summary>
        /// 用于容器循环删除的容器
        /// </summary>
        private List<MapPoint> _tempMapPointStack = new List<MapPoint>();

        public MapPointLogic()
        {
            // One dictionary is allocated per index from 0 to 4, including index 0
            // (CONTAINER_ALL), so every index that GetMapUnitContainer accepts has a non-null
            // container.
            for (int i = 0; i < MapPoint.CONTAINER_COUNT; ++i)
            {
                _allMapUnit[i] = new Dictionary<ulong, MapPoint>();
            }
        }

        #region implent logic base interface
        public override void Clear()
        {
            // The base cleanup runs first. Then every point except the faction NPC points goes
            // back to the pool, and the listener, if there is one, is told to drop all markers.
            base.Clear();

            RemoveAllMapPoint();
        }
        #endregion

        #region

        /// <summary>
        /// 判断两个浮点数是否相等
        /// </summary>
        /// <param name="value1">浮点数1</param>
        /// <param name="value2">浮点数2</param>
        /// <returns>true-相同，false-不同</returns>
        public bool IsEqualFloat(float value1, float value2)
        {
            // Single.Epsilon is the smallest positive float, so this is true only for values that
            // are equal or differ by that tiny amount; for example, 1.0f and 1.0001f compare
            // unequal.
            return UnityEngine.Mathf.Abs(value1 - value2) <= Single.Epsilon;
        }

        /// <summary>
        /// 判断MapPoint的坐标和参数坐标是否相等
        /// </summary>
        /// <param name="mapPoint">MapPoint</param>
        /// <param name="pos">Pos</param>
        /// <returns>true-不相等，false-相等</returns>
        private bool NotEqualPos(MapPoint mapPoint, UnityEngine.Vector3 pos)
        {
            // Only X and Z are compared, so a change in height alone never counts as a move.
            return !(IsEqualFloat(pos.x, mapPoint.scenePosX) && IsEqualFloat(pos.z, mapPoint.scenePosZ));
        }

        /// <summary>
        /// 判断MapPoint的坐标和参数坐标是否相等
        /// </summary>
        /// <param name="MapPoint">MapPoint</param>
        /// <param name="pos">Pos</param>
        /// <returns>true-不相等，false-相等</returns>
        private bool NotEqualPos(MapPoint MapPoint, UnityEngine.Vector2 pos)
        {
            // For a 2D position, its y component is compared with scene Z, which matches callers
            // that store a Vector2's y into scenePosZ.
            return !(IsEqualFloat(pos.x, MapPoint.scenePosX) && IsEqualFloat(pos.y, MapPoint.scenePosZ));
        }
        #endregion

        #region policy
        /// <summary>
        /// 刷新自己的坐标
        /// </summary>
        /// <param name="mapPoint">自己的坐标</param>
        /// <returns>true-刷新成功，false-刷新失败</returns>
        public bool RefreshMainPlayerPos(MapPoint mapPoint)
        {
            if (!MainPlayer.isValid)
            {
                return false;
            }

            if (mapPoint == null)
            {
                return false;
            }

            LocationEx loc = MainPlayer.Instance().GetLocationEx();
            // X and Z are copied only when they differ, and the true result is used by the caller
            // as a force-redraw signal. For example, if the stored position is (10, 20) and the
            // player is at (10, 21), this returns true and stores (10, 21); a second call with no
            // movement returns false.
            if (NotEqualPos(mapPoint, loc.pos))
            {
                mapPoint.scenePosX = loc.pos.x;
                mapPoint.scenePosZ = loc.pos.z;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 刷新mappoint
        /// </summary>
        /// <param name="container">容器</param>
        /// <param name="mapHelper">地图辅助</param>
        /// <param name="listener">地图UI接口</param>
        /// <param name="isForceRefresh">是否强制刷新（比如换图或者玩家坐标变换）</param>
        /// <param name="containerType">容器类型</param>
        public void RefreshMapPoint(
            Dictionary<ulong, MapPoint> container,
            MapHelper mapHelper,
            IMapPointListener listener,
            bool isForceRefresh,
            ushort containerType)
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (container == null || mapHelper == null || listener == null)
            {
                return;
            }

            bool isUpdatePos = false;
            bool isNeedDraw = false;
            // For each point, the switch looks up the live source object for its type and copies a
            // changed position into the point. A continue inside a case skips the whole point, so
            // a point whose source is gone is not moved, redrawn or removed.
            foreach (KeyValuePair<ulong, MapPoint> kv in container)
            {
                MapPoint mapPoint = kv.Value;
                if (mapPoint == null)
                {
                    continue;
                }

                if (mapPoint.type == MapPoint.TYPE_INVAILD)
                {
                    continue;
                }

                isUpdatePos = false;
                switch (mapPoint.type)
                {
                    case MapPoint.TYPE_FACTION_NPC:
                        {
                            World.BattleField.BattleFiledMapNPC npc = World.BattleField.FactionBattleFieldManager.Instance().GetNpcInfo(mapPoint.id);
                            if (npc == null)
                                continue;

                            // This type clears its pending image flag first, so for faction NPCs
                            // only a forced refresh or a move triggers a draw. A move also copies
                            // size and rotation from the NPC info.
                            mapPoint.IsRefreshImage = false;
                            isUpdatePos = NotEqualPos(mapPoint, new UnityEngine.Vector3(npc.x, npc.y));
                            if (isUpdatePos)
                            {
                                mapPoint.scenePosX = npc.x;
                                mapPoint.scenePosZ = npc.y;
                                mapPoint.sizeX = npc.sizeX;
                                mapPoint.sizeY = npc.sizeY;
                                mapPoint.rotateZ = npc.rotate;
                            }
                        }
                        break;
                    case MapPoint.TYPE_NPC:
                        {
                            AoIObject aoi = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(mapPoint.id);
                            if (aoi == null)
                            {
                                continue;
                            }
                            LocationEx loc = aoi.GetLocationEx();
                            if (NotEqualPos(mapPoint, loc.pos))
                            {
                                isUpdatePos = true;
                                mapPoint.scenePosX = loc.pos.x;
                                mapPoint.scenePosZ = loc.pos.z;
                            }
                        }
                        break;
                    case MapPoint.TYPE_FACTION:
                        {
                            int teamIndex;
                            // The call needs teamIndex, but it is not used here. The member
                            // position's y component is stored as scene Z.
                            World.BattleField.BattleFieldMember member = World.BattleField.FactionBattleFieldManager.Instance().GetMember(mapPoint.id, out teamIndex);
                            if (member == null)
                            {
                                continue;
                            }
                            if (NotEqualPos(mapPoint, member.pos))
                            {
                                isUpdatePos = true;
                                mapPoint.scenePosX = member.pos.x;
                                mapPoint.scenePosZ = member.pos.y;
                            }
                        }
                        break;
                    case MapPoint.TYPE_TEAM:
                        {
                            TeamMember member = WorldSingleton<TeamDataManager>.Instance().GetTeamMember(mapPoint.id, true);
                            if (member == null)
                            {
                                continue;
                            }
                            if (NotEqualPos(mapPoint, member.pos))
                            {
                                isUpdatePos = true;
                                mapPoint.scenePosX = member.pos.x;
                                mapPoint.scenePosZ = member.pos.y;
                            }
                        }
                        break;
                    default:
                        // Unknown types are logged but still reach the draw step below, with
                        // isUpdatePos false.
                        Log.Error("MapPointLogic.RefreshMapPoint unhandle type:" + mapPoint.type);
                        break;
                }

                // A point is redrawn on a forced refresh, after it moved, or when its
                // ImageResource changed while it was drawn.
                isNeedDraw = isForceRefresh || isUpdatePos || mapPoint.IsRefreshImage;
                if (isNeedDraw)
                {
                    // Scene X/Z is converted into the shared _locationHelper, and the return value
                    // says whether the point lies inside the visible map. The same scratch vector
                    // is reused for every point in the loop.
                    bool isInsideMap = mapHelper.CalUIPosFromScenePos(ref _locationHelper, mapPoint.scenePosX, mapPoint.scenePosZ, 0, 0);
                    // The three branches handle a point entering, staying inside and leaving the
                    // visible area. A point that is outside and not drawn gets no listener call.
                    if (isInsideMap && !mapPoint.IsInUIMap)
                    {
                        // Marking the point as drawn sends later refreshes to the update branch
                        // and makes RemoveMapUnit notify the listener.
                        mapPoint.IsInUIMap = true;
                        listener.AddMapPoint(mapPoint.id, containerType, mapPoint.ImageResource, _locationHelper, mapPoint.sizeX, mapPoint.sizeY, mapPoint.rotateZ);
                    }
                    else if (isInsideMap && mapPoint.IsInUIMap)
                    {
                        // Clearing the flag here means one pending image change produces exactly
                        // one listener call.
                        mapPoint.IsRefreshImage = false;
                        //! 半径特殊处理，使用add
                        if (mapPoint.type == MapPoint.TYPE_FACTION_NPC && _isAddReplaceUpdate)
                        {
                            listener.AddMapPoint(mapPoint.id, containerType, mapPoint.ImageResource, _locationHelper, mapPoint.sizeX, mapPoint.sizeY, mapPoint.rotateZ);
                        }
                        else
                        {
                            // This branch also applies a pending image refresh while the point is
                            // inside the map.
                            listener.UpdateMapPoint(mapPoint.id, containerType, mapPoint.ImageResource, _locationHelper, mapPoint.sizeX, mapPoint.sizeY, mapPoint.rotateZ);
                        }
                    }
                    else if (!isInsideMap && mapPoint.IsInUIMap)
                    {
                        // Both flags are cleared, so a later re-entry goes through AddMapPoint
                        // with the current image.
                        mapPoint.IsInUIMap = false;
                        mapPoint.IsRefreshImage = false;
                        listener.RemoveMapPoint(mapPoint.id, containerType);
                    }
                }
            }
        }

        /// <summary>
        /// 判断改地图是否需要显示
        /// </summary>
        /// <returns>true-显示，false-隐藏</returns>
        public virtual bool IsShowMap(ushort mapID)
        {
            // The base version shows no map, so RefreshFactionMapPoint and RefreshTeamMapPoint add
            // nothing unless a subclass overrides this.
            return false;
        }

        /// <summary>
        /// 当地图变化的时候
        /// </summary>
        public virtual void OnShowMapChange()
        {
            // Clearing first drops the old map's points (except faction NPC points) and all drawn
            // markers before the three sources fill the containers again.
            RemoveAllMapPoint();

            RefreshNpcMapPoint();

            RefreshFactionMapPoint();

            RefreshTeamMapPoint();
        }
        #endregion

        /// <summary>
        /// 刷新NPC点
        /// </summary>
        protected void RefreshNpcMapPoint()
        {
            Dictionary<ulong, AoIObject> aoiContainer = WorldSingleton<AoIObjectManager>.Instance().AoIObjects;
            if( aoiContainer != null )
            {
                // Every AoI object that reports IsNPC is passed to MapLogic.AddNpcMapPoint; this
                // method puts nothing into this class's containers directly.
                foreach(var pair in aoiContainer)
                {
                    AoIObject val = pair.Value as AoIObject;
                    if( val == null )
                        continue;

                    if( val.IsNPC() )
                    {
                        NPC npc = val as NPC;
                        MapLogic.Instance().AddNpcMapPoint(npc);
                    }
                }
            }
        }

        /// <summary>
        /// 刷新阵营队员的点
        /// </summary>
        protected void RefreshFactionMapPoint()
        {
            // Faction members are added only when the current map is the shown one. Team indices 0
            // and 1 are visited, and teams or member lists that are missing are skipped.
            if (IsShowMap(WorldSingleton<MapManager>.Instance().GetCurrentMap()))
            {
                World.BattleField.BattleFieldTeamInst team;
                for (int i = 0; i < 2; ++i)
                {
                    team = World.BattleField.FactionBattleFieldManager.Instance().GetTeam(i);
                    if (team == null)
                    {
                        continue;
                    }

                    Dictionary<ulong, World.BattleField.BattleFieldMember> container = team.members;
                    if (container == null)
                    {
                        continue;
                    }

                    foreach (KeyValuePair<ulong, World.BattleField.BattleFieldMember> kv in container)
                    {
                        World.BattleField.BattleFieldMember member = kv.Value;
                        if (member == null)
                        {
                            continue;
                        }

                        // The sprite is chosen by team index, so PVP_SMALLMAP_SPRITE is read at
                        // indices 0 and 1.
                        AddMapUnit(MapPoint.CONTAINER_FACTION, member.roleID, GlobalStringData.PVP_SMALLMAP_SPRITE[i], MapPoint.TYPE_FACTION);
                    }
                }
            }
        }

        /// <summary>
        /// 刷新组队队友的点
        /// </summary>
        protected void RefreshTeamMapPoint()
        {
            List<TeamMember> teamMembers = WorldSingleton<TeamDataManager>.Instance().TeamMemberList;
            if (teamMembers != null)
            {
                foreach (TeamMember member in teamMembers)
                {
                    if (member == null)
                    {
                        continue;
                    }

                    // The main player is skipped here, and AddMapUnit would reject that id anyway.
                    if (member.roleID == MainPlayer.Instance().GetRoleID())
                    {
                        continue;
                    }

                    // Only members whose mapID is the shown map get a point.
                    if (IsShowMap(member.mapID))
                    {
                        AddMapUnit(MapPoint.CONTAINER_ROLE, member.roleID, GlobalStringData.MAP_POINT_TEAM, MapPoint.TYPE_TEAM);
                    }
                }
            }
        }

        #region unit container manage
        protected Dictionary<ulong, MapPoint> GetMapUnitContainer(ushort index)
        {
            // Valid indices run from 0 to CONTAINER_COUNT-1. For example, index 5 logs an error
            // and returns null, which the add and remove methods treat as a no-op.
            if (index >= MapPoint.CONTAINER_COUNT)
            {
                Log.Error("MapPointLogic.GetMapUnitContainer index out of range:" + index);
                return null;
            }
            return _allMapUnit[index];
        }

        /// <summary>
        /// 获取AoI怪物显示容器
        /// </summary>
        /// <returns>容器</returns>
        protected Dictionary<ulong, MapPoint> GetAoIUnitContainer()
        {
            return GetMapUnitContainer(MapPoint.CONTAINER_AOI);
        }

        /// <summary>
        /// 获取玩家显示容器
        /// </summary>
        /// <returns>容器</returns>
        protected Dictionary<ulong, MapPoint> GetRoleUnitContainer()
        {
            return GetMapUnitContainer(MapPoint.CONTAINER_ROLE);
        }

        /// <summary>
        /// 获取阵营镇守相关NPC容器
        /// </summary>
        /// <returns>容器</returns>
        protected Dictionary<ulong, MapPoint> GetFactionNpcContainer()
        {
            return GetMapUnitContainer(MapPoint.CONTAINER_FACTION_NPC);
        }

        /// <summary>
        /// 获取阵营玩家容器
        /// </summary>
        /// <returns>容器</returns>
        protected Dictionary<ulong, MapPoint> GetFactionUnitContainer()
        {
            return GetMapUnitContainer(MapPoint.CONTAINER_FACTION);
        }



        /// <summary>
        /// 增加unit
        /// </summary>
        /// <param name="container">容器类型</param>
        /// <param name="id">唯一id，ulong</param>
        /// <param name="image">图片路径</param>
        /// <param name="type">unit是哪种类型，TYPE_NPC表示aoi怪物，TYPE_TEAM比如组队</param>
        public void AddMapUnit(
            ushort container, 
            ulong id, 
            string image, 
            ushort type,
            float sizeX = 28.0f,
            float sizeY = 28.0f,
            float rotateZ = 0)
        {
            // This adds or updates the point for id. With a duplicate id, the existing point keeps
            // its position and drawn state, and only image, type, size and rotation are
            // overwritten; the ImageResource setter raises a refresh if the image changed while
            // the point was drawn.
            if (!MainPlayer.isValid)
            {
                return;
            }

            // A point must have an image, so null or empty image paths are logged and rejected.
            if (string.IsNullOrEmpty(image))
            {
                Log.Error("MapPointLogic.AddMapUnit empty image:" + image);
                return;
            }

            Dictionary<ulong, MapPoint> unitContainer = GetMapUnitContainer(container);
            if (unitContainer == null)
            {
                return;
            }

            // The main player never gets a point in these containers; its own position is kept in
            // _myMapPoint.
            if (MainPlayer.Instance().GetRoleID() == id)
            {
                return;
            }

            MapPoint mapPoint;
            if (!unitContainer.TryGetValue(id, out mapPoint))
            {
                // A new point comes from the pool and gets only its id here. Its position is
                // filled in by the next RefreshMapPoint that finds the source object.
                mapPoint = SimplePool<MapPoint>.FromPool();
                mapPoint.id = id;
                unitContainer.Add(id, mapPoint);
            }

            mapPoint.ImageResource = image;
            mapPoint.type = type;
            mapPoint.sizeX = sizeX;
            mapPoint.sizeY = sizeY;
            mapPoint.rotateZ = rotateZ;
        }

        /// <summary>
        /// 移除指定unit
        /// </summary>
        /// <param name="id">唯一ID</param>
        public void RemoveMapUnit(ushort container, ulong id)
        {
            // The entry is removed from the dictionary before the point is pooled. The listener is
            // told to drop the marker only if it was drawn, and an unknown id does nothing.
            Dictionary<ulong, MapPoint> unitContainer = GetMapUnitContainer(container);
            if (unitContainer == null)
            {
                return;
            }

            MapPoint MapPoint;
            if (unitContainer.TryGetValue(id, out MapPoint))
            {
                unitContainer.Remove(id);

                if (MapPoint.IsInUIMap && _mapPointListener != null)
                {
                    _mapPointListener.RemoveMapPoint(id, container);
                }

                SimplePool<MapPoint>.ToPool(MapPoint);
            }
        }

        /// <summary>
        /// 移除所有unit
        /// </summary>
        public void RemoveAllMapUnit(ushort container, ushort mapPointType = MapPoint.TYPE_INVAILD)
        {
            //! MapPoint.CONTAINER_ALL等于0
            for (ushort count = MapPoint.CONTAINER_ALL; count < MapPoint.CONTAINER_COUNT; ++count)
            {
                // With CONTAINER_ALL, every index from 0 to 4 is cleared; otherwise only the
                // matching index is, so container 3 clears only the faction container. A
                // mapPointType of TYPE_INVAILD removes any type; any other value removes only
                // points of that type.
                if(container == MapPoint.CONTAINER_ALL || container == count)
                {
                    _RemoveAllMapUnit(count, mapPointType);
                }
            }
        }

        /// <summary>
        /// 移除所有unit
        /// </summary>
        private void _RemoveAllMapUnit(ushort container, ushort type = MapPoint.TYPE_INVAILD)
        {
            // Matching points are collected into a list first, because removing Dictionary entries
            // during enumeration throws. The list is cleared on entry so it never carries points
            // over from an earlier call.
            _tempMapPointStack.Clear();

            Dictionary<ulong, MapPoint> unitContainer = GetMapUnitContainer(container);
            if (unitContainer == null)
            {
                return;
            }

            //! 老版本，由于该容器可能是小地图容器或者是场景地图容器，这两者的点数量不一样
            //! 由于使用不频繁，所以就没做相关的优化

            foreach (KeyValuePair<ulong, MapPoint> kv in unitContainer)
            {
                MapPoint mapPoint = kv.Value;
                if (mapPoint == null)
                    continue;

                // TYPE_INVAILD acts as a wildcard here.
                if (type == MapPoint.TYPE_INVAILD || type == mapPoint.type)
                {
                    _tempMapPointStack.Add(mapPoint);
                }
            }

            foreach (MapPoint MapPoint in _tempMapPointStack)
            {
                unitContainer.Remove(MapPoint.id);
                // A drawn marker is removed under this container's index, which is the value
                // SmallMapLogic passes to RefreshMapPoint as containerType for the same container.
                if (MapPoint.IsInUIMap && _mapPointListener != null)
                {
                    _mapPointListener.RemoveMapPoint(MapPoint.id, container);
                }
                SimplePool<MapPoint>.ToPool(MapPoint);
            }
        }

        /// <summary>
        /// 移除所有的MapPoint
        /// </summary>
        public void RemoveAllMapPoint()
        {
            // Unlike _RemoveAllMapUnit, this clears whole dictionaries without calling the
            // listener per point, then sends a single RemoveAllMapPoint to the listener.
            for (int index = 0; index < _allMapUnit.Length; ++index)
            {
                Dictionary<ulong, MapPoint> unitContainer = _allMapUnit[index];

                // Faction NPC points stay in their dictionary.
                if( index == MapPoint.CONTAINER_FACTION_NPC )
                {
                    continue;
                }

                // Pooling points during enumeration is allowed, because the dictionary is not
                // changed until Clear runs after the loop.
                foreach (KeyValuePair<ulong, MapPoint> kv in unitContainer)
                {
                    MapPoint MapPoint = kv.Value;
                    SimplePool<MapPoint>.ToPool(MapPoint);
                }

                unitContainer.Clear();
            }

            //! 删除所有点
            if( _mapPointListener != null )
            {
                _mapPointListener.RemoveAllMapPoint();
            }
        }

        /// <summary>
        /// 删除阵营NPC相关显示
        /// </summary>
        /// <param name="id">唯一ID</param>
        public void RemoveFactionNpc(ulong id, ushort container)
        {
            // The faction NPC dictionary is always the one used; the container argument only picks
            // the listener's marker type. The listener is told to remove the marker whether or not
            // the point was drawn.
            Dictionary<ulong, MapPoint> unitContainer = GetMapUnitContainer(Game.GameLogic.MapPoint.CONTAINER_FACTION_NPC);
            if (unitContainer == null)
            {
                return;
            }

            MapPoint MapPoint;
            if (unitContainer.TryGetValue(id, out MapPoint))
            {
                unitContainer.Remove(id);

                if( _mapPointListener != null )
                {
                    _mapPointListener.RemoveMapPoint(id, container);
                }

                SimplePool<MapPoint>.ToPool(MapPoint);
            }
        }

        #endregion
    }

    /// <summary>
    /// 地图上的一个点
    /// </summary>
    public class MapPoint : SimplePool<MapPoint>, IPool<MapPoint>
    {
        #region const values

        ///
        /// TYPE_INVAILD：表示无效点，无效点不会刷新到地图
        /// TYPE_NPC：场景上的npc，怪物
        /// TYPE_FACTION：阵营玩家
        /// TYPE_TEAM：队伍玩家
        /// 
        public const ushort TYPE_INVAILD = 0;
        /// <summary>
        /// TYPE_INVAILD (0) marks an unused point: RefreshMapPoint skips such points, and the
        /// remove methods treat it as any type.
        /// </summary>
        public const ushort TYPE_NPC = 1;
        public const ushort TYPE_FACTION = 2;
        public const ushort TYPE_TEAM = 3;
        public const ushort TYPE_FACTION_NPC = 4;

        /// <summary>
        /// 容器类型
        /// 所有数据
        /// AoI对象显示
        /// 玩家单位显示
        /// 阵营
        /// 阵营NPC
        /// </summary>
        public const ushort CONTAINER_ALL = 0;
        /// <summary>
        /// These are indices into _allMapUnit. CONTAINER_ALL is index 0 and also selects every
        /// container in RemoveAllMapUnit, and CONTAINER_COUNT is the array length.
        /// </summary>
        public const ushort CONTAINER_AOI = 1;
        public const ushort CONTAINER_ROLE = 2;
        public const ushort CONTAINER_FACTION = 3;
        public const ushort CONTAINER_FACTION_NPC = 4;
        public const ushort CONTAINER_COUNT = 5;

        // 需要刷新图片标志
        public const int STATUS_REFRESH_IMAGE = 1;

        // 是否在地图UI中
        public const int STATUS_IN_UI_MAP = 11;

        #endregion

        #region public field

        // 唯一ID
        public ulong id;

        // 图片资源
        private string _imageResource;

        // 地图坐标
        public float scenePosX;
        public float scenePosZ;

        // 图片大小
        public float sizeX;
        public float sizeY;

        // 图片旋转角度
        public float rotateZ;

        // 类型
        public ushort type;

        // 状态
        private int _status;
        #endregion

        #region Method
        // 重置
        public MapPoint Reset()
        {
            id = 0;
            // ImageResource is set through its setter before _status is zeroed, so any refresh
            // flag the setter raises for a drawn point is wiped by the final step. Size goes back
            // to the same 28 default that AddMapUnit uses, and the method returns this.
            ImageResource = string.Empty;
            scenePosX = 0;
            scenePosZ = 0;
            sizeX = 28.0f;
            sizeY = 28.0f;
            rotateZ = 0;
            type = TYPE_INVAILD;

            _status = 0;

            return this;
        }

        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="_statusIndex">状态索引</param>
        /// <param name="_enabled">true-与（赋值），false-或（重置）</param>
        private void SetStatus(int _statusIndex, bool _enabled)
        {
            // _statusIndex is a bit position, not a mask: STATUS_REFRESH_IMAGE is bit 1 and
            // STATUS_IN_UI_MAP is bit 11, and both live in the one _status int.
            if (_enabled)
            {
                BitHelper.SetBitIndex(ref _status, _statusIndex);
            }
            else
            {
                BitHelper.ClearBitIndex(ref _status, _statusIndex);
            }
        }

        /// <summary>
        /// 查看状态位
        /// </summary>
        /// <param name="statusIndex">状态索引</param>
        /// <returns>true-为1，false-为0</returns>
        private bool CheckStatus(int statusIndex)
        {
            // Any non-zero result from BitHelper counts as set.
            return BitHelper.CheckBitIndex(_status, statusIndex) != 0;
        }
        #endregion

        #region Property

        /// <summary>
        /// 图片资源
        /// </summary>
        public string ImageResource
        {
            get { return _imageResource; }
            set
            {
                // Only a real change counts, and it raises the refresh flag only while the point
                // is drawn. An undrawn point picks up the new image when RefreshMapPoint later
                // calls AddMapPoint.
                if(_imageResource != value)
                {
                    _imageResource = value;

                    if (IsInUIMap)
                    {
                        IsRefreshImage = true;
                    }
                }
            }
        }

        /// <summary>
        /// 是否在UI地图上
        /// </summary>
        public bool IsInUIMap
        {
            // RefreshMapPoint sets this when the marker is added and clears it when the marker
            // leaves the visible area.
            get { return CheckStatus(STATUS_IN_UI_MAP); }
            set { SetStatus(STATUS_IN_UI_MAP, value); }
        }

        /// <summary>
        /// 是否需要刷新资源
        /// </summary>
        public bool IsRefreshImage
        {
            get { return CheckStatus(STATUS_REFRESH_IMAGE); }
            set { SetStatus(STATUS_REFRESH_IMAGE, value); }
        }

        #endregion
    }
}
