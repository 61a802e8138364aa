/*
 * Runs the small-map dialog through a singleton built on MapPointLogic. Init records the current
 * scene, then loads the UI panel and creates the dialog, which becomes the point listener. While
 * the dialog is shown, each Update drives two 0.15 s timers. The first re-centres the map on the
 * main player and applies pending scene, scale and location changes flagged on the MapHelper; the
 * second redraws the AoI, role and faction NPC containers. It also keeps a short list of minimap
 * textures, which the constructor registers with the SceneManager and AppendUsingTexture hands
 * out.
 */
using System;
using System.Collections.Generic;
using Engine.Utility;
using UnityEngine;
using Game.UI;
using Data;
using Engine;
using World.BattleField;
using World.AoI;
using World;
using Module;
using Sheath;

namespace Game.GameLogic
{
    /// <summary>
    /// 小地图逻辑
    /// </summary>
    public class SmallMapLogic : MapPointLogic,
        Engine.UI.IUsingTextureListener
    {
        #region const values

        /// <summary>
        /// 更新目标缓存，让目标不至于走出小地图
        /// 更新玩家队员，让队员及时出现在小地图上
        /// 缓存间隔
        /// </summary>
        private const float UPDATE_CACHE_TIME = 0.15f;

        /// <summary>
        /// 逻辑UPDATE的间隔时间
        /// </summary>
        private const float UPDATE_LOGIC_TIME = 0.15f;

        #endregion

        #region field

        /// <summary>
        /// 静态单例
        /// </summary>
        private static SmallMapLogic _instance;

        /// <summary>
        /// 小地图辅助
        /// </summary>
        private MapHelper _smallMapHelper;

        /// <summary>
        /// 小地图对话框
        /// </summary>
        private SmallMapDialog _smallMapDialog;

        /// <summary>
        /// 缓存间隔
        /// </summary>
        private float _updateCacheTime;

        /// <summary>
        /// 逻辑UPDATE的间隔时间
        /// </summary>
        private float _updateLogicTime;

        /// <summary>
        /// 使用的资源
        /// </summary>
        private List<string> m_Resources = new List<string>();
        #endregion

        #region Method

        /// <summary>
        /// 私有构造函数
        /// </summary>
        private SmallMapLogic()
        {
            // Registration happens once, because the constructor is private and Instance creates
            // only one object. _smallMapHelper is always null at this point.
            WorldSingleton<SceneManager>.Instance().AppendUsingTexuterListener(this);

            if (_smallMapHelper == null)
            {
                _smallMapHelper = new MapHelper();
            }
        }

        /// <summary>
        /// 单例
        /// </summary>
        public static SmallMapLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new SmallMapLogic();
            }
            return _instance;
        }

        #region logic base interface
        public override void Init()
        {
            base.Init();

            // The scene id must be set before GetMapPath is used to record the texture.
            _smallMapHelper.mSceneID = WorldSingleton<MapManager>.Instance().GetCurrentMap();

            _AddUsingTexture(_smallMapHelper.GetMapPath());

            OpenSmallMapDialog();
        }

        public override void Clear()
        {
            base.Clear();

            if (_smallMapHelper != null)
            {
                // Resetting mSceneID to 0 makes IsShowMap false for every non-zero map id until
                // Init or OnSceneChange sets it again.
                _smallMapHelper.mSceneID = 0;
            }
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            if (_IsDialogValid())
            {
                // Each timer counts down and reloads to 0.15, so its work runs about every 0.15 s.
                // The cache timer runs first, so the helper's centre and flags are current before
                // points are projected. After OnOpenMapUIHandle zeroes both timers, the next shown
                // frame runs both at once.
                _updateCacheTime -= deltaTime;
                if(_updateCacheTime <= 0.0f)
                {
                    _updateCacheTime = UPDATE_CACHE_TIME;
                    _UpdateCache();
                }
            }

            if (_IsDialogValid())
            {
                _updateLogicTime -= deltaTime;
                if (_updateLogicTime <= 0.0f)
                {
                    _updateLogicTime = UPDATE_LOGIC_TIME;

                    // _myMapPoint的refresh要先于GetAoIUnitContainer(),GetRoleUnitContainer(),GetFactionNpcContainer()
                    bool isForceRefresh = RefreshMainPlayerPos(_myMapPoint);
                    RefreshMapPoint(GetAoIUnitContainer(), _smallMapHelper, _smallMapDialog, isForceRefresh, MapPoint.CONTAINER_AOI);
                    RefreshMapPoint(GetRoleUnitContainer(), _smallMapHelper, _smallMapDialog, isForceRefresh, MapPoint.CONTAINER_ROLE);
                    // The faction NPC container is drawn under the CONTAINER_FACTION_NPC listener
                    // type, the one RemoveFactionNpc removes its markers from.
                    RefreshMapPoint(GetFactionNpcContainer(), _smallMapHelper, _smallMapDialog, isForceRefresh, MapPoint.CONTAINER_FACTION_NPC);

                    //! 光明山不显示自己坐标
                    bool isNeedMainPlayer = _smallMapHelper.mSceneID != GlobalValueData.LIGHT_MOUNTAIN_MAP_ID;

                    // On that map the pointer is hidden and the coordinate text is blanked on
                    // every logic tick, which overwrites what _UpdateCache wrote.
                    _smallMapDialog.SetMainPointerVisible(isNeedMainPlayer);
                    if(!isNeedMainPlayer)
                    {
                        _smallMapDialog.SetSceneLocation(string.Empty);
                    }
                }
            }
        }
        #endregion

        #region Open/Close Smallmap Dialog

        /// <summary>
        /// 设置邮件数量
        /// </summary>
        /// <param name="mailCount">邮件数量</param>
        public void SetMailCount(string mailCount)
        {
            if (_smallMapDialog != null)
            {
                _smallMapDialog.SetMailCount(mailCount);
            }
        }

        /// <summary>
        /// 设置邮件红点
        /// </summary>
        /// <param name="visible">邮件红点</param>
        public void ShowMailRedPoint(bool visible)
        {
            if (_smallMapDialog != null)
            {
                _smallMapDialog.ShowMailRedPoint(visible);
            }
        }

        /// <summary>
        /// 当场景变化的时候
        /// </summary>
        /// <param name="newMapID">新地图ID</param>
        public void OnSceneChange(ushort newMapID)
        {
            // 更新地图信息
            if (_smallMapHelper != null)
            {
                _smallMapHelper.mSceneID = newMapID;
                _AddUsingTexture(_smallMapHelper.GetMapPath());
            }
        }

        /// <summary>
        /// 阵营变化的时候
        /// </summary>
        public void OnFactionChange()
        {
            //! 刷新小地图上npc点
            Dictionary<ulong, MapPoint> container = GetAoIUnitContainer();
            // Each AoI point whose object still exists and is an NPC is passed to
            // MapLogic.AddNpcMapPoint again.
            foreach (KeyValuePair<ulong, MapPoint> kv in container)
            {
                MapPoint MapPoint = kv.Value;
                if (MapPoint == null)
                    continue;
                AoIObject target = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(MapPoint.id);
                if (target == null || !target.IsNPC())
                    continue;

                MapLogic.Instance().AddNpcMapPoint(target as NPC);
            }
        }

        /// <summary>
        /// 判断改地图是否需要显示
        /// </summary>
        /// <returns>true-显示，false-隐藏</returns>
        public override bool IsShowMap(ushort mapID)
        {
            // True only for the helper's current scene, so team members on other maps get no
            // point.
            return _smallMapHelper.mSceneID == mapID;
        }

        /// <summary>
        /// 打开或创建小地图
        /// </summary>
        public void OpenSmallMapDialog()
        {
            if (_smallMapDialog == null)
            {
                // The panel loads asynchronously, and the dialog is created only once
                // _OnLoadPanelProgress reports 1.0.
                UIAssets.LoadUIPanel("MainUIPanel.dat", _OnLoadPanelProgress);
                return;
            }

            _OpenSmallMapDialogImp();
        }

        /// <summary>
        /// load progress callback
        /// </summary>
        private void _OnLoadPanelProgress(float progress)
        {
            if (progress >= 1.0f)
            {
                _OpenSmallMapDialogImp();
            }
        }

        private void _OpenSmallMapDialogImp()
        {
            bool isInitBefore = false;
            // isInitBefore becomes true only when the dialog is created in this call, so helper
            // setup, listener hookup and the open-handle subscription happen once per dialog
            // instance.
            if (_smallMapDialog == null)
            {
                _smallMapDialog = UIAssets.CreateDialog<SmallMapDialog>("MainUIPanel.dat",
                                                                    "SmallMapDialog");
                if (_smallMapDialog == null)
                {
                    return;
                }
                AddDialog(_smallMapDialog);
                isInitBefore = true;
                _smallMapDialog.disposeHandle += OnSmallMapDisposeCallback;
            }

            _smallMapDialog.Show();

            if (isInitBefore)
            {
                _UpdateMapHelperParams();
                _mapPointListener = _smallMapDialog;
                // This is called directly for the first open and through openDialogHandle for
                // later opens.
                OnOpenMapUIHandle();
                _smallMapDialog.openDialogHandle += OnOpenMapUIHandle;
            }
        }

        private void OnSmallMapDisposeCallback()
        {
            // Clearing both fields makes _IsDialogValid false and stops listener calls, and the
            // next OpenSmallMapDialog loads and creates a new dialog.
            _mapPointListener = null;
            _smallMapDialog = null;
        }

        private void _UpdateMapHelperParams()
        {
            // The clip scales and the centre size from the dialog feed the helper's scene-to-UI
            // conversion used by RefreshMapPoint.
            _smallMapHelper.mRightClipScale = GlobalValueData.SMALLMAP_UI_SCALE;
            _smallMapHelper.mBottomClipScale = GlobalValueData.SMALLMAP_UI_SCALE;
            _smallMapHelper.mCenterWidth = _smallMapDialog.GetMapWidth();
            _smallMapHelper.mCenterHeight = _smallMapDialog.GetMapHeight();
        }

        private bool _IsDialogValid()
        {
            return _smallMapDialog != null && _smallMapDialog.IsShow();
        }

        /// <summary>
        /// 当打开地图UI界面
        /// </summary>
        private void OnOpenMapUIHandle()
        {
            // Raising the three helper flags and zeroing both timers makes the next Update rebuild
            // the map image, name, UV, pointer and every point.
            ChekMapOccupyButton();

            _updateCacheTime = 0;

            // 刷新地图信息
            _smallMapHelper.mSceneNeedRefresh = true;
            _smallMapHelper.mScaleChange = true;

            // 刷新人物坐标
            _smallMapHelper.mLocationIsChange = true;

            // 刷新逻辑
            _updateLogicTime = 0.0f;

            // 刷新邮件
            MailLogic.Instance().UpdateMailCount();
        }

        /// <summary>
        /// 刷新阵营占领按钮
        /// </summary>
        public void ChekMapOccupyButton()
        {
            if (!_IsDialogValid())
            {
                return;
            }

            ushort mapID = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            // The button is shown only when an occupy template exists for the current map.
            _smallMapDialog.ShowOccupyInfoButton(FactionOccupyData.Instance().GetOccupyTemplate(mapID, false) != null);
        }
        #endregion

        /// <summary>
        /// 更新缓存
        /// </summary>
        private void _UpdateCache()
        {
            if (_smallMapDialog == null)
            {
                return;
            }

            if (!MainPlayer.isValid)
            {
                return;
            }

            // The centre follows the player's X and Z on every cache tick, even when no flag is
            // raised.
            LocationEx locEx = MainPlayer.Instance().GetLocationEx();
            _smallMapHelper.mCenterCurrentX = locEx.pos.x;
            _smallMapHelper.mCenterCurrentY = locEx.pos.z;

            if (_smallMapHelper.mSceneNeedRefresh)
            {
                _smallMapHelper.mSceneNeedRefresh = false;
                _smallMapDialog.SetMapImage(_smallMapHelper.GetMapPath());
                int seqID = WorldSingleton<MapManager>.Instance().GetSceneSeqID();
                // A non-zero sequence id is added to the name through the SCENE_NAME_SEQ format
                // string; zero shows the plain map name.
                if (seqID != 0)
                {
                    string mapDesc = string.Format(GlobalStringData.SCENE_NAME_SEQ, _smallMapHelper.GetMapName(), seqID);
                    _smallMapDialog.SetMapName(mapDesc);
                }
                else
                {
                    _smallMapDialog.SetMapName(_smallMapHelper.GetMapName());
                }
                // After the image and name change, OnShowMapChange rebuilds the points for the new
                // scene.
                OnShowMapChange();
            }

            if (_smallMapHelper.mScaleChange)
            {
                _smallMapHelper.mScaleChange = false;
                _smallMapDialog.SetMapImageUV(_smallMapHelper.GetUIMapUV());
            }

            if (_smallMapHelper.mLocationIsChange)
            {
                _smallMapHelper.mLocationIsChange = false;
                _smallMapHelper.CalUIPosFromScenePos(ref _locationHelper, _smallMapHelper.mCenterCurrentX, _smallMapHelper.mCenterCurrentY, 0, 0);
                _smallMapDialog.SetLocationPointer(_locationHelper);

                // "{0:0.}" rounds to a whole number, so X 12.6 and Z 40.2 produce "(13,40)".
                string posX = string.Format("{0:0.}", _smallMapHelper.mCenterCurrentX);
                string posY = string.Format("{0:0.}", _smallMapHelper.mCenterCurrentY);
                string position = String.Format("({0},{1})", posX, posY);
                _smallMapDialog.SetSceneLocation(position);
            }
        }

        #endregion

        #region Using Textures
        private void _AddUsingTexture(ushort mapID)
        {
            // Maps without a MapDisplay entry record no texture.
            MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(mapID);
            if (mapDisplay == null)
            {
                return;
            }

            _AddUsingTexture(mapDisplay.MiniMapResource);
        }

        private void _AddUsingTexture(string resource)
        {
            // At most five distinct resources are kept, in insertion order. Adding a sixth new one
            // drops the oldest, and re-adding one already listed changes nothing, so it does not
            // move to the end.
            if (m_Resources.Contains(resource))
                return;

            m_Resources.Add(resource);

            if (m_Resources.Count > 5)
            {
                m_Resources.RemoveAt(0);
            }
        }

        public void AppendUsingTexture(HashSet<string> set)
        {
            // HashSet.Add ignores entries already in the caller's set.
            foreach (var item in m_Resources)
            {
                set.Add(item);
            }
        }
        #endregion

        /// <summary>
        /// 删除所有阵营码监
        /// </summary>
        public void RemoveAllFactionNpcPoint()
        {
            if( null != _smallMapDialog )
            {
                // The dialog removes every drawn marker, not just faction NPCs, and the faction
                // NPC dictionary is emptied without handing its points back to the pool.
                _smallMapDialog.RemoveAllMapPoint();
            }

            _allMapUnit[MapPoint.CONTAINER_FACTION_NPC].Clear();
        }
    }
}
