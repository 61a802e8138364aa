/*
 * Drives the big map dialog. A lazily created singleton owns one MapHelper, which converts between
 * scene coordinates and dialog positions, and fills a BigMapDialog loaded from "MapPanel.dat".
 * Opening sets the helper's scene first and, once the panel asset has loaded, creates the dialog a
 * single time and hooks its open, close and dispose callbacks. While the dialog shows, Update runs
 * two independent 0.15-second timers. One redraws the map image, layout list, path and player
 * pointer when the helper's flags ask for it; the other refreshes unit icons from the inherited
 * containers. Path requests go through MainPlayerController, and the resulting points are
 * projected onto the dialog and trimmed as the player walks past them.
 */
using Data;
using Engine.Pool;
using Engine.UI;
using Game.Control;
using Game.UI;
using Module;
using System.Collections.Generic;
using UnityEngine;
using VFS;
using World;
using World.AoI;

namespace Game.GameLogic
{
    /// <summary>
    /// Implements IUsingTextureListener so that, while the dialog exists, the shown map image is
    /// reported as a texture in use.
    /// </summary>
    public class BigMapLogic : MapPointLogic, IUsingTextureListener
    {
        //大地图地图图标刷新时间
        private const float BIG_MAP_POINT_REFRESH_TIME = 0.15f;

        //自身移动刷新时间
        private const float SELF_MOVE_UPDATE_TIME = 0.15f;

        /// <summary>
        /// Created on the first Instance() call. No locking is done, so creation relies on calls
        /// coming from one thread.
        /// </summary>
        private static BigMapLogic mInstance;

        /// <summary>
        /// Coordinate converter shared by every method here. Its mSceneID decides which map is
        /// displayed. It is created in the constructor and never set to null afterwards.
        /// </summary>
        private MapHelper mBigMapHelper;

        //刷新地图上点信息计时
        private float mBigMapPointUpdateTimer = 0;
        
        /// <summary>
        /// Counts down to the next unit icon refresh. It runs apart from mBigMapPointUpdateTimer
        /// even though both use 0.15 seconds.
        /// </summary>
        private float mSelfMoveUpdateTimer = 0;


        /// <summary>
        /// Scratch vector reused by UpdateOccupy so that no new vector is needed on each call.
        /// </summary>
        private static Vector3 ms_helper_vector = Vector3.zero;

        /// <summary>
        /// Null until the panel has loaded and the dialog is created, and set back to null when the
        /// dialog is disposed, so most methods check it or IsShowBigMapDialog before use.
        /// </summary>
        private BigMapDialog mBigMapDialog;

        //存储的路径点
        private List<Vector3> _pathPointList = new List<Vector3>();

        /// <summary>
        /// Layouts of the shown scene with a nonzero SiteType, sorted by SortLayout. A dialog list
        /// item's index is its position in this list, which OnClickLayoutOfBigMap uses to look the
        /// layout up.
        /// </summary>
        private List<Layout> _layoutList = new List<Layout>();



        /// <summary>
        /// Private, so Instance() is the only way to build one. Registering with SceneManager lets
        /// it ask this object for textures in use.
        /// </summary>
        private BigMapLogic()
        {
            WorldSingleton<SceneManager>.Instance().AppendUsingTexuterListener(this);

			if (null == mBigMapHelper)
			{
				mBigMapHelper = new MapHelper();
			}

            _isAddReplaceUpdate = true;
        }

        

        public static BigMapLogic Instance()
        {
            if (null == mInstance)
            {
                mInstance = new BigMapLogic();
            }

            return mInstance;
        }

        /// <summary>
        /// Resetting the scene id to 0 goes through the mSceneID setter. If the id was not already
        /// 0, this reloads the display data for id 0 and raises the refresh flags, so the next open
        /// redraws.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            
            if(mBigMapHelper != null)
            {
                mBigMapHelper.mSceneID = 0;
            }
        }

        public override void Update(float fDeltaT)
        {
            base.Update(fDeltaT);

            // After an open, OnOpenBigMapDialog zeroes this timer, so the map refresh runs on the
            // very next Update.
            if (IsShowBigMapDialog())
            {
                mBigMapPointUpdateTimer -= fDeltaT;
                if (mBigMapPointUpdateTimer <= 0)
                {
                    mBigMapPointUpdateTimer = BIG_MAP_POINT_REFRESH_TIME;

                    UpdateMapPoint();
                }
            }

            if (IsShowBigMapDialog())
            {
                mSelfMoveUpdateTimer -= fDeltaT;
                if (mSelfMoveUpdateTimer <= 0)
                {
                    mSelfMoveUpdateTimer = SELF_MOVE_UPDATE_TIME;
                    //玩家位置发生变化，重新选取记录玩家的视窗
                    bool bMainPlayerPosChange = RefreshMainPlayerPos(_myMapPoint);
                    // Each of the four unit containers is refreshed under its own container id.
                    // The same moved flag is passed to all of them.
                    RefreshMapPoint(GetAoIUnitContainer(), mBigMapHelper, mBigMapDialog, bMainPlayerPosChange, MapPoint.CONTAINER_AOI);
                    RefreshMapPoint(GetRoleUnitContainer(), mBigMapHelper, mBigMapDialog, bMainPlayerPosChange, MapPoint.CONTAINER_ROLE);
                    RefreshMapPoint(GetFactionUnitContainer(), mBigMapHelper, mBigMapDialog, bMainPlayerPosChange, MapPoint.CONTAINER_FACTION);
                    RefreshMapPoint(GetFactionNpcContainer(), mBigMapHelper, mBigMapDialog, bMainPlayerPosChange, MapPoint.CONTAINER_FACTION_NPC);
                }
            }
        }

        /// <summary>
        /// 场景切换
        /// </summary>
        /// <param name="sceneId"></param>
        public void OnSceneChange(ushort sceneId)
        {
            if (null != mBigMapHelper)
            {
                mBigMapHelper.mSceneID = sceneId;
            }
        }

        /// <summary>
        /// Compares only against the helper's scene id, so the result is true exactly when sceneId
        /// is the map currently displayed.
        /// </summary>
        public override bool IsShowMap(ushort sceneId)
        {
            return mBigMapHelper.mSceneID == sceneId;
        }

        /// <summary>
        /// A sceneId of 0 means the player's current map. The id is set before the dialog exists,
        /// so its refresh flags are already raised when the first UpdateMapPoint runs.
        /// </summary>
        public void OpenBigMapDialog(ushort sceneId = 0)
        {
            mBigMapHelper.mSceneID = sceneId == 0 ? WorldSingleton<MapManager>.Instance().GetCurrentMap() : sceneId;

            if (null == mBigMapDialog)
            {
                UIAssets.LoadUIPanel("MapPanel.dat", LoadOpenBigMapDialogHandler);
            }
            else
            {
                OpenBigMapDialog();
            }
        }


        /// <summary>
        /// The loader reports a float. Only a value of 1 or more opens the dialog; smaller reports
        /// do nothing.
        /// </summary>
        private void LoadOpenBigMapDialogHandler(float obj)
		{
            if(obj >= 1)
            {
                OpenBigMapDialog();
            }
		}

        /// <summary>
        /// The dialog and its handler subscriptions are made only once, so repeated opens do not
        /// stack handlers. If creation returns null, the method exits quietly and a later call
        /// tries again.
        /// </summary>
        private void OpenBigMapDialog()
        {
            if (null == mBigMapDialog)
            {
                mBigMapDialog = UIAssets.CreateDialog<BigMapDialog>("MapPanel.dat", "BigMapDialog");
                if (null == mBigMapDialog)
                {
                    return;
                }

                AddDialog(mBigMapDialog);

                mBigMapDialog.openDialogHandle += new Dialog.DialogOpenDelegate(OnOpenBigMapDialog);
                mBigMapDialog.closeDialogHandle += new Dialog.DialogCloseDeleate(OnCloseBigMapDialog);
                mBigMapDialog.disposeHandle += new Callback(OnDisposeHandler);
            }

            mBigMapDialog.Show();
        }

        /// <summary>
        /// The listener is cleared only if it is this dialog, so a listener set to another object
        /// is kept. Nulling mBigMapDialog makes the next open create a fresh dialog.
        /// </summary>
        private void OnDisposeHandler()
        {
            if(mBigMapDialog == _mapPointListener as BigMapDialog)
            {
                _mapPointListener = null;
            }

            mBigMapDialog = null;
        }


        /// <summary>
        /// Clip scales of 1 make the helper skip UV cropping and map the whole image. The UI size
        /// comes from the dialog, and setting it raises mLocationIsChange.
        /// </summary>
        private void RefreshMapInfo()
        {
            mBigMapHelper.mRightClipScale = 1.0f;
            mBigMapHelper.mBottomClipScale = 1.0f;

            mBigMapHelper.mCenterWidth = mBigMapDialog.GetBigMapWidth();
            mBigMapHelper.mCenterHeight = mBigMapDialog.GetBigMapHeight();
        }

        public bool IsShowBigMapDialog()
        {
            return null != mBigMapDialog && mBigMapDialog.IsShow();
        }

        /// <summary>
        /// 打开大地图界面
        /// </summary>
        private void OnOpenBigMapDialog()
        {
            // The size capture and listener hookup happen only on the first open. Forcing both
            // helper flags makes the next UpdateMapPoint redraw everything, even when the scene is
            // unchanged.
            GUIDialogManager.Instance().AddDialog(mBigMapDialog, true);

            if (mBigMapDialog.IsFirstOpen)
            {
                RefreshMapInfo();

                _mapPointListener = mBigMapDialog;
            }

            mBigMapPointUpdateTimer = 0;

            mBigMapHelper.mSceneNeedRefresh = true;
            mBigMapHelper.mLocationIsChange = true;

            UpdateOccupy();
        }

        /// <summary>
        /// The sign of factionID picks the occupy icon: above 0 gives justice, below 0 gives evil,
        /// and 0 or no instance gives neutral. A scene without a template clears the icon.
        /// </summary>
        public void UpdateOccupy()
        {
            if (!IsShowBigMapDialog())
            {
                return;
            }

            ushort sceneId = mBigMapHelper.mSceneID;
            FactionOccupyTemplate template = FactionOccupyData.Instance().GetOccupyTemplate(sceneId, false);
            if(template == null)
            {
                mBigMapDialog.SetOccupyIcon(string.Empty, 0f, 0f);
                return;
            }

            string sprite = GlobalStringData.MAP_OCCUPY_ICON_NEUTRAL;
            FactionOccupyInst inst = WorldSingleton<FactionOccupyManager>.Instance().GetOccupyInst(sceneId);
            if (inst != null)
            {
                if(inst.factionID > 0)
                {
                    sprite = GlobalStringData.MAP_OCCUPY_ICON_JUSTICE;
                }
                else if(inst.factionID < 0)
                {
                    sprite = GlobalStringData.MAP_OCCUPY_ICON_EVIL;
                }
            }

            // The bool result is ignored. If the location falls outside the map area, the vector
            // is left at (0,0) and the icon sits at the map centre.
            mBigMapHelper.CalUIPosFromScenePos(ref ms_helper_vector, template.LocationX, template.LocationY, 0, 0);
            mBigMapDialog.SetOccupyIcon(sprite, ms_helper_vector.x, ms_helper_vector.y);
        }

        /// <summary>
        /// 关闭大地图界面
        /// </summary>
        private void OnCloseBigMapDialog()
        {
            // Dropping the stored path is harmless, because the next open raises mSceneNeedRefresh
            // and RefreshFindPathInfo reloads the path from MapLogic.
            _pathPointList.Clear();
            mBigMapDialog.SetTargetVisible(false);
            mBigMapDialog.SetMouseVisible(false);
            mBigMapDialog.RemoveAllPathPoint();
            mBigMapDialog.RemoveAllMapPoint();
        }



        /// <summary>
        /// Feeds the player's x and z into the helper as the map centre. A real move raises
        /// mLocationIsChange through the setters. The scene block runs once per open or scene
        /// change. The location block trims passed path points and moves the pointer, but only
        /// while the current map is the one shown.
        /// </summary>
        private void UpdateMapPoint()
        {
            if (null == mBigMapDialog)
            {
                return;
            }

            if (!MainPlayer.isValid)
            {
                return;
            }
            var mainRole = MainPlayer.Instance().GetLocationEx();
            mBigMapHelper.mCenterCurrentX = mainRole.pos.x;
            mBigMapHelper.mCenterCurrentY = mainRole.pos.z;

            if (mBigMapHelper.mSceneNeedRefresh)
            {
                mBigMapHelper.mSceneNeedRefresh = false;
                RefreshLayout();
                RefreshMapItemList();
                OnShowMapChange();
                if (IsShowMap(WorldSingleton<MapManager>.Instance().GetCurrentMap()))
                {
                    RefreshFindPathInfo();
                }
                else
                {
                    mBigMapDialog.RemoveAllPathPoint();
                    mBigMapDialog.SetTargetVisible(false);
                    mBigMapDialog.SetMouseVisible(false);
                }

                mBigMapDialog.SetBigMapImg(mBigMapHelper.GetMapPath());
                mBigMapDialog.SetMapName(mBigMapHelper.GetMapName());

                // The player pointer is hidden on LIGHT_MOUNTAIN_MAP_ID and on any map other than
                // the player's current one.
                bool mainPointerVisible = mBigMapHelper.mSceneID == GlobalValueData.LIGHT_MOUNTAIN_MAP_ID ? false
                                            : mBigMapHelper.mSceneID == WorldSingleton<MapManager>.Instance().GetCurrentMap();

                mBigMapDialog.SetMainPointerVisible(mainPointerVisible);
            }

            if (mBigMapHelper.mLocationIsChange && IsShowMap(WorldSingleton<MapManager>.Instance().GetCurrentMap()))
            {
                mBigMapHelper.mLocationIsChange = false;

                RemovePathPoint();

                mBigMapHelper.CalUIPosFromScenePos(ref _locationHelper, mBigMapHelper.mCenterCurrentX, mBigMapHelper.mCenterCurrentY, 0, 0);
                mBigMapDialog.SetMainPointer(_locationHelper);
                // The coordinates are shown as whole numbers through the "#0." format, for example
                // 123.6 becomes 124.
                mBigMapDialog.SetMainRoleLocation(string.Format(GlobalStringData.TARGET_LOCATION, mBigMapHelper.mCenterCurrentX.ToString("#0."), mBigMapHelper.mCenterCurrentY.ToString("#0.")));
            }
        }

        /// <summary>
        /// Needs RefreshLayout to run first. SiteType 0 is filtered out there, so index = SiteType
        /// - 1 is at least 0 when it indexes the title, colour and background tables. Item data is
        /// taken from SimplePool.
        /// </summary>
        private void RefreshMapItemList()
        {
            if (null == mBigMapDialog)
            {
                return;
            }

            mBigMapDialog.RemoveAllMapItem();

            for (int i = 0; i < _layoutList.Count; i++)
            {
                Layout layout = _layoutList[i];
                if (null == layout)
                {
                    continue;
                }

                int index = layout.SiteType - 1;

                BigMapListItemData tmpData = SimplePool<BigMapListItemData>.FromPool();
                tmpData.index = i;
                tmpData.title = GlobalStringData.FormatColorText(GlobalStringData.BIG_MAP_LAYOUT_TITLE[index], GlobalStringData.BIG_MAP_LAYOUT_TITLE_COLOR[index]);
                tmpData.titleBg = GlobalStringData.BIG_MAP_LAYOUT_TITLE_BG[index];
                tmpData.name = GlobalStringData.FormatColorText(GetNpcName(layout.TemplateID), GlobalStringData.BIG_MAP_LAYOUT_TITLE_COLOR[index]);

                mBigMapDialog.AddMapItem(tmpData);
            }
        }

        /// <summary>
        /// The template id is narrowed to ushort before lookup. A missing template gives an empty
        /// name.
        /// </summary>
        private string GetNpcName(uint npcTemplateId)
        {
            Data.NPCTemplate npcTemp = NPCTemplateData.Instance().GetNPCTemplate((ushort)npcTemplateId);
            if (null != npcTemp)
            {
                return npcTemp.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// 刷新布局
        /// </summary>
        public void RefreshLayout()
        {
            _layoutList.Clear();
            var layoutList = LayoutData.Instance().GetLayoutGroup(mBigMapHelper.mSceneID);
            if (null == layoutList)
            {
                return;
            }

            foreach (Layout layout in layoutList)
            {
                if (null == layout || layout.SiteType == 0)
                {
                    continue;
                }
                

                _layoutList.Add(layout);
            }

            _layoutList.Sort(SortLayout);
        }

        /// <summary>
        /// Sorts ascending by weight, so SiteType 5 comes first, then 1, 2, 3 and 4; any other type
        /// has weight 0 and comes before all of them. For example, types [1,5,3] become [5,1,3].
        /// List.Sort is not stable, so equal types may reorder.
        /// </summary>
        public int SortLayout(Layout x, Layout y)
        {
            return GetLayoutWeight(x.SiteType) - GetLayoutWeight(y.SiteType);
        }

        private int GetLayoutWeight(ushort siteType)
        {
            switch (siteType)
            {
                case 1:
                    return 2;
                case 2:
                    return 3;
                case 3:
                    return 4;
                case 4:
                    return 5;
                case 5:
                    return 1;
                default:
                    return 0;
            }
        }


        /// <summary>
        /// 获取寻路信息
        /// </summary>
        private void RefreshFindPathInfo()
        {
            if (null == mBigMapDialog)
            {
                return;
            }

            if (!PathController.Instance().IsPathFinding())
            {
                return;
            }





            //是否需要继续走
            uint targetMapID = PathController.Instance().GetTargetMapID();
            if (targetMapID == 0)
            {
                targetMapID = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            }
            bool bIsConti = mBigMapHelper.mSceneID == targetMapID;
            if (bIsConti)
            {
                float targetX = PathController.Instance().GetTargetPosX();
                float targetY = PathController.Instance().GetTargetPosZ();
                mBigMapDialog.SetMouseLocationInMap(string.Format(GlobalStringData.LOCATION_FORMAT, targetX.ToString("#0."), targetY.ToString("#0.")));
                //终点
                mBigMapHelper.CalUIPosFromScenePos(ref _locationHelper, targetX, targetY, 0, 0);
                mBigMapDialog.SetMouseLocation(_locationHelper);
                mBigMapDialog.SetMouseVisible(true);
                mBigMapDialog.SetTargetLocation(_locationHelper);
                mBigMapDialog.SetTargetVisible(true);
            }

            if (mBigMapHelper.mSceneID != WorldSingleton<MapManager>.Instance().GetCurrentMap())
            {
                return;
            }

            if (null != mBigMapDialog)
            {
                mBigMapDialog.RemoveAllPathPoint();
            }
            // Fills _pathPointList through ref. Point index i becomes the dialog's id for that
            // point, which keeps the two lists aligned for later removal.
            MapLogic.Instance().GetAllPathPoint(ref _pathPointList);
            if (_pathPointList.Count < 1)
            {
                return;
            }

            for (int i = 0; i < _pathPointList.Count; i++)
            {
                Vector3 tmp = _pathPointList[i];
                // The path z coordinate is used as the map's second axis, matching how the player
                // position is fed in.
                mBigMapHelper.CalUIPosFromScenePos(ref _locationHelper, tmp.x, tmp.z, 0, 0);
                mBigMapDialog.AddPathPoint(i, GlobalStringData.PATH_POINT_SPRITE, _locationHelper);
            }
        }

        /// <summary>
        /// Finds the first segment that moves past the player on both axes: on each axis the
        /// segment start lies within the recover distance of the player and its end lies beyond the
        /// player in the direction of travel. Every point before that segment's end is removed.
        /// With fewer than 2 points or no match, nothing changes.
        /// </summary>
        private void RemovePathPoint()
        {
            if (_pathPointList.Count < 2)
            {
                return;
            }

            //移除冗余点
            var mainRole = MainPlayer.Instance().GetLocationEx();
            var mainPos = mainRole.pos;

            int targetIdx = 0;   //新的路径点位置
            Vector3 prePoint = _pathPointList[0];
            for (int i = 1; i < _pathPointList.Count; i++)
            {
                Vector3 curPoint = _pathPointList[i];
                if (prePoint.x <= (mainPos.x + MapLogic.Instance().GetRecoverDistance()) && curPoint.x > mainPos.x
                    || prePoint.x >= (mainPos.x - MapLogic.Instance().GetRecoverDistance()) && curPoint.x < mainPos.x)
                {
                    if (prePoint.z <= (mainPos.z + MapLogic.Instance().GetRecoverDistance()) && curPoint.z > mainPos.z
                        || prePoint.z >= (mainPos.z - MapLogic.Instance().GetRecoverDistance()) && curPoint.z < mainPos.z)
                    {
                        targetIdx = i;
                        break;
                    }
                }

                prePoint = curPoint;
            }

            // targetIdx stays 0 only when no segment matched, because the search starts at index
            // 1.
            if (0 == targetIdx)
            {
                return;
            }

            // Removing from the highest index down keeps the lower indices valid, so the same i
            // works for the list and the dialog. For example, with the player between points 1 and
            // 2, targetIdx is 2, points 1 and 0 are removed, and point 2 becomes the first point.
            for (int i = (targetIdx - 1); i >= 0; i--)
            {
                _pathPointList.RemoveAt(i);
                if (null != mBigMapDialog)
                {
                    mBigMapDialog.RemovePathPoint(i);
                }
            }
        }

        /// <summary>
        /// Converts the cursor's dialog position to scene coordinates and shows them. This happens
        /// only while the dialog is showing.
        /// </summary>
        public void SetMouseLocationInBigMap(ref Vector3 locationInMap)
        {
            if (!IsShowBigMapDialog())
            {
                return;
            }

            float invalueX;
            float invalueZ;
            mBigMapHelper.CalScenePosFromUIPos(ref locationInMap, out invalueX, out invalueZ);
            mBigMapDialog.SetMouseLocationInMap(string.Format(GlobalStringData.LOCATION_FORMAT, invalueX.ToString("#0."), invalueZ.ToString("#0.")));
        }
        
        public void OnCancelPath()
        {
            _pathPointList.Clear();

            if (IsShowBigMapDialog())
            {
                mBigMapDialog.RemoveAllPathPoint();
                mBigMapDialog.SetTargetVisible(false);
                mBigMapDialog.SetMouseVisible(false);
            }
        }

        /// <summary>
        /// Paths to the clicked point in the shown scene (mSceneID), which can differ from the
        /// player's current map.
        /// </summary>
        public void OnFindPathOfClickMap(ref Vector3 mouseUIPos)
        {
            float invalueX;
            float invalueZ;
            mBigMapHelper.CalScenePosFromUIPos(ref mouseUIPos, out invalueX, out invalueZ);
            FindPath(invalueX, invalueZ);
        }

        /// <summary>
        /// If the controller rejects the path, the failure is logged and any drawn path and markers
        /// are cleared. On success, the new path is drawn at once rather than waiting for a scene
        /// refresh.
        /// </summary>
        public void FindPath(float posX, float posZ)
        {
            if (!MainPlayerController.Instance().FindPathOfBigMap(mBigMapHelper.mSceneID, posX, posZ))
            {
                Log.Info("该点无法寻路到！");
                OnCancelPath();
                return;
            }

            MainPlayerController.Instance().CheckAutoRide();

            RefreshFindPathInfo();
        }

        /// <summary>
        /// 点击大地图出的基地
        /// </summary>
        /// <param name="index"></param>
        public void OnClickLayoutOfBigMap(int index)
        {
            if(index < 0 || index >= _layoutList.Count)
            {
                return;
            }

            Layout item = _layoutList[index];
            if (null == item)
            {
                return;
            }

            FindPath(item.PosX, item.PosZ);
        }

        public override void OnShowMapChange()
        {
            RemoveAllMapPoint();

            RefreshTeamMapPoint();
        }

        /// <summary>
        /// Faction icons are 28x28. The conversion result is ignored, so a point outside the map is
        /// drawn at the centre.
        /// </summary>
        public void AddFactionMapPoint(ulong roleID, string iconName, float posX, float posZ)
        {
            if (null != mBigMapDialog)
            {
                mBigMapHelper.CalUIPosFromScenePos(ref _locationHelper, posX, posZ, 0, 0);
                mBigMapDialog.AddMapPoint(roleID, MapPoint.CONTAINER_FACTION, iconName, _locationHelper, 28, 28, 0);
            }
        }

        public void RemoveAllFactionMapPoint()
        {
            if (null != mBigMapDialog)
            {
                mBigMapDialog.RemoveAllMapPoint(MapPoint.CONTAINER_FACTION);
            }
        }

        /// <summary>
        /// Also clears the inherited faction NPC unit store, so HasFactionNpcInfo returns false
        /// afterwards.
        /// </summary>
        public void RemoveAllFactionNpcPoint()
        {
            _allMapUnit[MapPoint.CONTAINER_FACTION_NPC].Clear();

            if (null != mBigMapDialog)
            {
                mBigMapDialog.RemoveAllMapPoint(MapPoint.CONTAINER_FACTION_NPC);
            }
        }

        /// <summary>
        /// Adds the shown map's image path to the set, but only while the dialog exists.
        /// </summary>
        public void AppendUsingTexture(System.Collections.Generic.HashSet<string> usingMapPic)
        {
            if (null == mBigMapDialog)
            {
                return;
            }

            if (null == mBigMapHelper)
            {
                return;
            }

            string path = mBigMapHelper.GetMapPath();

            usingMapPic.Add(path);
        }

        public bool HasFactionNpcInfo()
        {
            return _allMapUnit[MapPoint.CONTAINER_FACTION_NPC].Count > 0;
        }
    }
}
