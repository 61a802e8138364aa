/*
 * Connects map loading, the world map dialog, paid map transfers and faction battlefield minimap
 * markers to the rest of the game, reached through the lazily created singleton. The constructor
 * subscribes to server messages and to the map and scene managers, so later events flow in as
 * callbacks. A transfer either goes straight to the server or passes client-side checks and a cost
 * confirmation first, with the chosen map kept in a field until the player confirms. Battlefield
 * NPC messages update FactionBattleFieldManager, which calls back into this object as its listener
 * to draw the matching points on the small and big maps.
 */
using System.Collections.Generic;
using Data;
using UnityEngine;
using World;
using World.AoI;
using VFS;
using Engine.Pool;
using PKit;
using Game.Control;
using Game.UI;
using TELNERIO.Common.Define;
using TELNERIO.Proto.C2SS_Common;
using World.BattleField;
using TELNERIO.Proto.SS2C_Common;

namespace Game.GameLogic
{
	public class MapLogic : LogicBase, IFactionNPCListener, IMapListener, SceneListener
    {
		/// <summary>
		/// Multiplied by a map's MiniMapWidth to get the spacing between sampled path points, e.g.
		/// a width of 200 gives 0.05 * 200 = 10 units.
		/// </summary>
		private const float MAP_SCALE_FACTOR = 0.05f;
		/// <summary>
		/// Added to an NPC's AoI id to form a second id for that NPC's route marker, so the NPC
		/// point and its route image are stored under different keys in FactionBattleFieldManager.
		/// </summary>
		public const ulong AOI_ID_INCR = 1366UL;

		private static MapLogic s_inst;
		/// <summary>
		/// Listener passed to AutoBuyLogic.CanConsume so a finished purchase can resume the pending
		/// transfer.
		/// </summary>
		private AutoBuyTransfer mAutoBuy;
		/// <summary>
		/// Facing for the offline start position; half a turn is added to it when the player is
		/// placed.
		/// </summary>
		private float offline_dir;
		/// <summary>
		/// Counter that picks the "OFFLINE" + n scene object for the next offline jump; reset to 0
		/// by ReturnOfflineStartPos.
		/// </summary>
		private int offlineTime;
		private WorldMapDialog _mapDialog;
		/// <summary>
		/// Map chosen in OnClickedAreaTransfer, held until the player confirms the cost prompt;
		/// transferNextMap sends whatever is stored here.
		/// </summary>
		private ushort m_transferMapID;
		/// <summary>
		/// One-shot flag: when true, the next CheckClick clears it and skips clearing the area
		/// selection.
		/// </summary>
		private bool m_bPreventClickEventClose;
		/// <summary>
		/// Distance walked past the last sampled path point, carried from one segment to the next
		/// by getPointInpath.
		/// </summary>
		private float mTempPath;
		/// <summary>
		/// Built on the first GetRoadmap call and reused afterwards.
		/// </summary>
		private Dictionary<ushort, string> _npcToRoadmapFlag;
		/// <summary>
		/// Reused scratch vector; because Vector3 is a struct, assigning it to each item's location
		/// copies the current value.
		/// </summary>
		private Vector3 _pos = new Vector3(0f, 0f, 0f);
		/// <summary>
		/// A value of zero or below on either axis means no offline position is known, and
		/// OnMapLoadFinish then looks one up.
		/// </summary>
		private float offline_posX = -1f;
		private float offline_posZ = -1f;
		/// <summary>
		/// Reused for each map's preload list and cleared before it is refilled.
		/// </summary>
		private List<string> preLoadList = new List<string>();
		/// <summary>
		/// Spacing between sampled path points. It starts at 6 and GetAllPathPoint recomputes it,
		/// so GetRecoverDistance depends on the most recent path query.
		/// </summary>
		private float _mapDistance = 6f;

		private class AutoBuyTransfer : IAutoBuyListener
		{
			private MapLogic logic;

			public AutoBuyTransfer(MapLogic l)
			{
				logic = l;
			}

			/// <summary>
			/// Called when the auto-buy finishes; it re-enters transferNextMap so the cost check
			/// runs again before the request is sent.
			/// </summary>
			public void OnBuyFinish()
			{
				if (logic != null)
				{
					logic.transferNextMap();
				}
			}
		}

		/// <summary>
		/// Handlers are registered here and never removed, so creating more than one instance would
		/// register every handler again; Instance() keeps to a single object.
		/// </summary>
		public MapLogic()
		{
			MessageCenter.Instance().Register<ReplyWorldTransfer>(OnNetReplyWorldTransfer);
            MessageCenter.Instance().Register<NotifyMapNpcPos>(onNotifyMapNpcPos);
            MessageCenter.Instance().Register<NotifyMapNpcAttack>(onNotifyMapNpcAttack);
            MessageCenter.Instance().Register<NotifyMapNpc>(onNotifyMapNpcList);
            MessageCenter.Instance().Register<NotifyMapNpcDestroy>(onNotifyMapNpcDestroy);
            MapManager.Instance().SetListener(this);
            SceneManager.Instance().AddListener(this);
            mAutoBuy = new AutoBuyTransfer(this);
		}

		/// <summary>
		/// 单例
		/// </summary>
		/// <returns></returns>
		public static MapLogic Instance()
		{
			// Created on first access. Nothing is done to make this safe from multiple threads.
			if (s_inst == null)
			{
				s_inst = new MapLogic();
			}
			return s_inst;
		}

		public void OnSceneLoaded()
		{
		}

   		public void OnScenePreUnload()
   		{
			// Lets cutscene logic release its scene resources before the scene goes away.
			CutSceneLogic.Instance().PreUnloadScene();
   		}

		public override void Clear()
		{
			// Base cleanup runs first, then the current scene is unloaded.
			base.Clear();
			SceneManager.Instance().UnloadScene();
		}

		#region 地图加载事件

		public void OnMapLoadFinish()
		{
			// Marks loading as complete before the dependent systems react to the new map.
			LoadingLogic.Instance().SetLoadingValue(1);

			// Resumes a path that crosses maps, now that the next map is loaded.
			PathController.Instance().DoNextMapLink();

			GuildManorLogic.Instance().OnMapLoadFinish();
			GuildDomainLogic.Instance().OnMapLoadFinish();
            GoldBossLogic.Instance().CheckGoldBossMap();
            
            MapDisplay mDisplay = MapDisplayData.Instance().GetMapDisplay(MapManager.Instance().GetCurrentMap());
            // Preloading is skipped when the map has no display data, or when its PreLoad entry is
            // empty or reads "NULL" in any letter case. Otherwise the ';'-separated asset names
            // are queued, e.g. "a;b" loads a and b.
            if (mDisplay != null && !string.IsNullOrEmpty(mDisplay.PreLoad) && mDisplay.PreLoad.ToUpperInvariant() != "NULL")
            {
                string[] preloadArrays = mDisplay.PreLoad.Split(';');
                preLoadList.Clear();
                foreach(string name in preloadArrays)
                {
                    preLoadList.Add(name);
                }
                if (preloadArrays.Length > 0)
                {
                    AssetLoadManager.Instance().LoadAssets(preLoadList, null, 500, false);
                }
            }
			// 需求：离线地图打开就开始离线运营，直接传送到起始位置
			if (GameConfig.Offline && GameConfig.OfflineMapID == MapManager.Instance().GetCurrentMap()) 
			{
				// A stored position is reused on every later load; a lookup happens only while
				// either coordinate is still zero or below. The scene object named "OFFLINE" is
				// tried first, then the first layout entry of the offline map.
				if (offline_posX <= 0f || offline_posZ <= 0f) 
				{
					GameObject obj = GameObject.Find("OFFLINE");
					if (null != obj) {
						Vector3 pos = obj.transform.position;
						offline_posX = pos.x;
						offline_posZ = pos.z;
						offline_dir = 0f;
					}
					else 
					{
						List<Layout> layout = LayoutData.Instance().GetLayoutGroup((ushort)GameConfig.OfflineMapID);
						if (null != layout && layout.Count > 0) 
						{
							offline_posX = layout[0].PosX;
							offline_posZ = layout[0].PosZ;
							offline_dir = 0f;
						}
					}
				}

				if (null != MainPlayer.Instance())
				{
					Location local = new Location();
					local.pos = new Vector2D();
					local.pos.x = offline_posX;
					local.pos.y = offline_posZ;
					// Adds about pi radians to the stored facing, turning the player half a turn.
					local.dir = offline_dir + 3.1415926f;

					// The location is set and then the position and camera are forced to update,
					// so the player and view jump at once instead of waiting for the next regular
					// update.
					MainPlayer.Instance().SetLocation(local);
					MainPlayer.Instance().ForceUpdatePos();
					
					if (null != CameraController.Instance())
					{
						CameraController.Instance().ForceUpdateCamera();
					}
				}
			} 
		}

		public void OnLoadingProgress(float progress)
		{
			LoadingLogic.Instance().SetLoadingValue(progress);
		}

		public void OnStartLoading()
		{
			// show loading
			LoadingLogic.Instance().OpenLoading();
		}

		public void OnSceneLoadCompleteOnly()
		{

		}

		// 需求：离线地图进去，进行跳转到离线开始的位置，但地形、怪物没刷新
		public void ReturnOfflineStartPos()
		{
			// The counter is reset after the jump, so the following JumpToOfflineNextPos targets
			// "OFFLINE1".
			jumpOfflinePos("OFFLINE");
			offlineTime = 0;
		}

		public void JumpToOfflineNextPos()
		{
			// Increments before building the name: the first call looks for "OFFLINE1", then
			// "OFFLINE2", and so on. The counter advances even when the object is not found.
			offlineTime++;
			jumpOfflinePos("OFFLINE" + offlineTime);
		}

		private void jumpOfflinePos(string objName)
		{
			if (string.IsNullOrEmpty(objName)) {
				return;
			}
			// If no scene object has this name, the player stays where it is.
			GameObject obj = GameObject.Find(objName);
			if (null == obj)
			{
				return ;
			}

			Vector3 posVec = obj.transform.position;

			if (null != MainPlayer.Instance())
			{
				// Only x and z are taken from the scene object; its height is not used.
				MainPlayer.Instance().SetPosition(posVec.x, posVec.z);
				MainPlayer.Instance().ForceUpdatePos();
				
				if (null != CameraController.Instance())
				{
					CameraController.Instance().ForceUpdateCamera();
				}
			}
		}

		/// <summary>
		/// Values above zero on both axes are used as-is by the next OnMapLoadFinish on the offline
		/// map instead of being looked up.
		/// </summary>
		public void SetOfflinePosition(float x, float z, float dir)
		{
			offline_posX = x;
			offline_posZ = z;
			offline_dir = dir;
		}



		#endregion 地图加载事件

		/// <summary>
		/// 是否正副本地图
		/// </summary>
		/// <returns></returns>
		public bool IsShowExitGameLevel()
		{
		    // Gives the same result as IsGameLevelMap(): true only when the current map has a
		    // template and that template is not a normal map.
		    ushort mapID = MapManager.Instance().GetCurrentMap();
		    MapLogicTemplate t = MapLogicData.Instance().GetMapTemplate(mapID);
            if (t == null)
            {
                return false;
            }
            return !t.IsNormalMap();
		}

		/// <summary>
		/// 是否正副本地图
		/// </summary>
		/// <returns></returns>
		public bool IsGameLevelMap()
		{
            ushort mapID = MapManager.Instance().GetCurrentMap();
            return IsGameLevelMap(mapID);
		}

		/// <summary>
		/// 是否正副本地图
		/// </summary>
		/// <returns></returns>
		public bool IsGameLevelMap(ushort mapID)
		{
            // A map with no template counts as a normal map and returns false.
            MapLogicTemplate t = MapLogicData.Instance().GetMapTemplate(mapID);
            if (t == null)
            {
                return false;
            }
            return !t.IsNormalMap();
		}

		/// <summary>
		/// Checks run in a fixed order: forbidden map type (only when funcMapType is not 0), dead,
		/// PK combat, prison. Only the first failing reason is shown, and only when showInfo is
		/// true. Example: a dead player inside a PK fight sees just the death message.
		/// </summary>
		public bool CheckTransferCondition(ushort funcMapType = 0, bool showInfo = true)
		{
            if (funcMapType != 0)
            {
                ushort mapID = MapManager.Instance().GetCurrentMap();
                MapLogicTemplate t = MapLogicData.Instance().GetMapTemplate(mapID);
                if (t != null)
                {
                    if (t.MapType == funcMapType)
                    {
                        if (showInfo)
                        {
                            SystemInfoManager.Instance().ShowSystemInfo((int)SystemInfoDefine.TEXT_CANNOT_NEWTASK_TRANSER);
                        }
                        return false;
                    }
                }
            } 
            
            if (MainPlayer.Instance().IsDead())
			{
				if (showInfo)
				{
					SystemInfoManager.Instance().ShowSystemInfo((int)SystemInfoDefine.TEXT_CANNOT_DEAD_TRANSFER);
				}
				return false;
			}

			if (MainPlayer.Instance().IsPKCombat())
			{
				if (showInfo)
				{
					SystemInfoManager.Instance().ShowSystemInfo((int)SystemInfoDefine.TEXT_CANNOT_PK_TRANSFER);
				}
				return false;
			}			
			// 监狱地图不能传送
			if (MainPlayer.Instance().IsInPrison())
			{
				if (showInfo)
				{
					SystemInfoManager.Instance().ShowSystemInfo((int)SystemInfoDefine.SYS_TEAM_ENTER_PRISON_NO_CAN_FUNC);
				}
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// 跳转场景
		/// </summary>
		public void UpdateScene()
		{
			// Both the small map and the big map are told the current map id after a scene switch.
			ushort new_id = MapManager.Instance().GetCurrentMap();
			SmallMapLogic.Instance().OnSceneChange(new_id);
			BigMapLogic.Instance().OnSceneChange(new_id);
		}

		/// <summary>
		/// 场景改变
		/// </summary>
		public void OnSceneLeave()
		{
			// Clears the TEAM points from both maps when leaving a scene.
			SmallMapLogic.Instance().RemoveAllMapUnit((int)SmallMapLogic.EnumMapElement.TEAM);
			BigMapLogic.Instance().RemoveAllMapUnit((int)BigMapLogic.EnumMapElement.TEAM);
		}

		/// <summary>
		/// 从场景移走
		/// </summary>
		/// <param name="obj"></param>
		public void OnAoIObjectLeave(AoIObject obj)
		{
			// The object's AoI id is the key under which its TEAM point was added.
			SmallMapLogic.Instance().RemoveMapUnit((int)SmallMapLogic.EnumMapElement.TEAM, obj.GetAoIID());
			BigMapLogic.Instance().RemoveMapUnit((int)BigMapLogic.EnumMapElement.TEAM, obj.GetAoIID());
		}

		public void OnNpcEnter(NPC npc)
		{
			AddNpcMapPoint(npc);	// NPC需要显示到小地图
		}

		public void AddNpcMapPoint(NPC npc)
		{
			// Only boss NPCs that are friendly or hostile get a small-map point. The three special
			// boss templates below are left out, and nothing is added when the small map is not
			// shown for the current map.
			if (npc == null)
			{
				return;
			}

			if (!npc.IsBossNpc())
			{
				return;
			}

			string path = string.Empty;

			if (npc.IsFriendly())
			{
				path = GlobalStringData.MAP_POINT_FRIENDLY_BOSS;
			}
			// 要显示敌对NPC？
			else if (npc.IsHostile())
			{
				path = GlobalStringData.MAP_POINT_HOSTILE_BOSS; 
			}

			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			if (npc.GetTemplateID() == GlobalValueData.GOD_BEAST_ID || npc.GetTemplateID() == GlobalValueData.YUAN_BOSS || npc.GetTemplateID() == GlobalValueData.MING_BOSS)
			{
				return;
			}

			if (SmallMapLogic.Instance().IsShowMap(MapManager.Instance().GetCurrentMap()))
			{
                SmallMapLogic.Instance().AddMapUnit((int)SmallMapLogic.EnumMapElement.NPC, npc.GetAoIID(), path, SmallMapLogic.MapUnitLayer.NPC, 28, 28, 0);
			}
		}

		/// <summary>
		/// 取消寻路
		/// </summary>
		public void OnCancelPath()
		{
			BigMapLogic.Instance().OnCancelPath();
		}

		#region 阵营战功能
		// 阵营变动
		public void OnFactionChange()
		{
			SmallMapLogic.Instance().OnFactionChange();
		}

		// 离开阵营战
		public void OnBattleFieldLeave()
		{
			SmallMapLogic.Instance().RemoveAllMapUnit((int)SmallMapLogic.EnumMapElement.FIELD, SmallMapLogic.MapUnitLayer.FIELD);
			BigMapLogic.Instance().RemoveAllFactionMapPoint();
		}
		#endregion

		#region 组队功能

		/// <summary>
		/// 离开队伍
		/// </summary>
		public void LeaveTeam()
		{
			SmallMapLogic.Instance().RemoveAllMapUnit((int)SmallMapLogic.EnumMapElement.LINEUP, SmallMapLogic.MapUnitLayer.TEAMMEMBER);
            BigMapLogic.Instance().RemoveAllMapUnit((int)BigMapLogic.EnumMapElement.LINEUP, BigMapLogic.MapUnitLayer.TEAMMEMBER);
		}

		/// <summary>
		/// 添加队友点
		/// </summary>
		/// <param name="mem"></param>
		public void AddTeamMapPoint(TeamMember mem)
		{
			// Each map is checked separately against the member's map id, so a member may appear
			// on just one of the two.
			if (SmallMapLogic.Instance().IsShowMap(mem.mapID))
			{
				SmallMapLogic.Instance().AddMapUnit((int)SmallMapLogic.EnumMapElement.LINEUP, mem.roleID, GlobalStringData.MAP_POINT_TEAM, SmallMapLogic.MapUnitLayer.TEAMMEMBER, 28, 28, 0);
			}
            if (BigMapLogic.Instance().IsShowMap(mem.mapID))
            {
                BigMapLogic.Instance().AddMapUnit((int)BigMapLogic.EnumMapElement.LINEUP, mem.roleID, GlobalStringData.MAP_POINT_TEAM, BigMapLogic.MapUnitLayer.TEAMMEMBER, 28, 28, 0);
            }
		}

		/// <summary>
		/// 移除队友点
		/// </summary>
		/// <param name="roleid"></param>
		public void RemoveTeamMapPoint(ulong roleid)
		{
			SmallMapLogic.Instance().RemoveMapUnit((int)SmallMapLogic.EnumMapElement.LINEUP, roleid);
			BigMapLogic.Instance().RemoveMapUnit((int)BigMapLogic.EnumMapElement.LINEUP, roleid);
		}

		#endregion

		public void OpenWorldMapDialog()
        {
            // The panel asset is loaded only the first time; after that the dialog is reused.
            // onMapDialogDispose resets the reference, so the next open loads the panel again.
            if (_mapDialog == null)
            {
                UIAssets.LoadUIPanel("MapPanel.dat", OnLoadMapPanelProcess);
            }
            else
            {
                InitShowMapArea();
            }
		}

		// 加载地图面板
		private void OnLoadMapPanelProcess(float fProgress)
		{
			// Progress callbacks below 1 are ignored; the dialog is built only when loading has
			// finished.
			if (fProgress >= 1.0f)
			{
				InitShowMapArea();
			}
		}

		// 初始化
		private void InitShowMapArea()
		{
			bool bInit = false;

			if (_mapDialog == null)
			{
				_mapDialog = UIAssets.CreateDialog<WorldMapDialog>("MapPanel.dat", "WorldMapDialog");
				if (_mapDialog == null)
				{
					return;
				}

				AddDialog(_mapDialog);
				_mapDialog.disposeHandle += onMapDialogDispose;
				bInit = true;
			}			

			_mapDialog.Show();

			// Area data is filled in only when the dialog has just been created. The first open is
			// handled directly, and later opens arrive through openDialogHandle.
			if (bInit)
			{
				InitMapAreaData();
				OnMapDialogOpen();
				_mapDialog.openDialogHandle += OnMapDialogOpen;
			}
		}

		private void onMapDialogDispose()
		{
			// Dropping the reference makes the next OpenWorldMapDialog load and build the panel
			// again.
			_mapDialog = null;
		}

		private void InitMapAreaData()
		{
			// Each world map template adds one area item taken from the pool. Maps that also have
			// display data add a transfer item as well.
			Dictionary<ushort, WorldMapTemplate> datas = MapWorldData.Instance().GetData();
			foreach(KeyValuePair<ushort,WorldMapTemplate> item in datas)
			{
				WorldMapTemplate temp = item.Value;
				if (temp == null)
				{
					continue;
				}

				AreaMapItemData data = SimplePool<AreaMapItemData>.FromPool();
				data.mapID = temp.MapID;
				data.map = temp.NameResource;
				data.isShowArea = temp.IsAreaMap();
				_pos.x = temp.PosX;
				_pos.y = temp.PosY;
				_pos.z = 0;
				data.location = _pos;

				_mapDialog.AddAreaMapItem(data);

				// 攻略列表的传送数据
				MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(temp.MapID);
				if(mapDisplay != null)
				{
					AreaMapTransferItemData transferData = SimplePool<AreaMapTransferItemData>.FromPool();
					transferData.mapID = mapDisplay.LogicMapID;
					transferData.areaName = mapDisplay.LogicMapName;
					_mapDialog.AddAreaTransferItem(transferData);
				}
			}
		}

		private void OnMapDialogOpen()
		{
			GUIDialogManager.Instance().AddDialog(_mapDialog, false);

			ushort currMapID;

			// In a level map the player's marker goes on the last normal map they were on, because
			// the level map itself is not an area of the world map.
			if (IsGameLevelMap())
			{
                currMapID = MainPlayer.Instance().lastNormalMapID;
			}
			else
			{
				currMapID = MapManager.Instance().GetCurrentMap();
			}
			// 当前区域
			_mapDialog.SetSelfFlag(currMapID);
            // 清除区域选择
            ClearAreaSelect();
		}

		private void ClearAreaSelect(int areaId = -1)
		{
			if (_mapDialog != null)
			{
				// -1 is the default value used to clear the selection.
				_mapDialog.SetAreaSelect(areaId);
			}
		}

		private bool IsMapDialogValid()
		{
			return _mapDialog != null && _mapDialog.IsShow();
		}

        #region 公共逻辑定义

        /// <summary>
        /// 点击了世界区域
        /// </summary>
        /// <param name="mapID">区域ID</param>
        public void OnClickedAreaMapItem(ushort mapID)
        {
            // Only maps with display data react; the world map closes and the big map of that area
            // opens.
            MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(mapID);
            if (mapDisplay != null)
            {
                if (_mapDialog != null)
                {
                    _mapDialog.Close();
                }
                BigMapLogic.Instance().OpenBigMapDialog(mapID);
            }
        }

        /// <summary>
        /// 点击传送点
        /// </summary>
        /// <param name="mapID"></param>
        public void OnClickedAreaTransfer(ushort mapID)
        {
            MapLogicTemplate t = MapLogicData.Instance().GetMapTemplate(mapID);
            if (t == null)
            {
                return;
            }

            // When the client pre-check is off, the condition, level and cost checks are all
            // skipped and the request goes straight to the server.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!CheckTransferCondition())
                {
                    return;
                }

                // A single argument slot holds the level text for either the minimum or the
                // maximum message.
                SystemInfoArgs args = new SystemInfoArgs(1);
                // 前置条件检查：是否满足地图要求等级
                ushort level = MainPlayer.Instance().GetLevel();
                if (level < t.ReqLevelMin)
                {
                    args.SetValue(0, RoleDataLogic.GetLevelText(t.ReqLevelMin));
                    SystemInfoManager.Instance().ShowSystemInfo((int)SystemInfoDefine.MSG_ID_MAP_TRANSFER_NOT_ENOUGH_LEVEL_MIN, args);
                    return;
                }

                if (level > t.ReqLevelMax)
                {
                    args.SetValue(0, RoleDataLogic.GetLevelText(t.ReqLevelMax));
                    SystemInfoManager.Instance().ShowSystemInfo((int)SystemInfoDefine.MSG_ID_MAP_TRANSFER_NOT_ENOUGH_LEVEL_MAX, args);
                    return;
                }

                // 前置条件检查：是否消耗传送券
                ConsumeTemplate consumeTemp = ConsumeTemplateData.Instance().GetConsumeTemplate((ushort)ConsumeTemplateData.CONSUME_MAP_TRANSFER, MainPlayer.Instance().GetLevel());
                if (consumeTemp != null)
                {
                    // Stored before the prompt because the confirm callback, transferNextMap,
                    // takes no map id.
                    m_transferMapID = mapID;
                    List<PublicConsumeInfo> infos = consumeTemp.GetAllConsume();
                    if (infos != null && infos.Count > 0)
                    {
                        // Only the first cost entry is shown. If the list is empty or that entry
                        // is null, the code falls through and sends the request with no prompt.
                        PublicConsumeInfo consume = infos[0];
                        if (consume != null)
                        {
                            // 显示消耗提示框
                            MapDisplay targetMap = MapDisplayData.Instance().GetMapDisplay(mapID);
                            SystemInfoArgs args2 = new SystemInfoArgs(3);
                            args2.SetValue(0, targetMap == null ? string.Empty : targetMap.LogicMapName);
                            args2.SetValue(1, getPublicInfoName(consume));
                            args2.SetValue(2, consume.ConsumeCount);
                            SystemInfoManager.Instance().ShowSystemInfo((int)SystemInfoDefine.MSG_ID_MAP_TRANSFER, args2, transferNextMap);
                            return;
                        }
                    }
                }
            }

            // 消耗检查已经通过了或者不需要消耗，通知服务器传送
            RequestTransferMap(mapID);
        }

        /// <summary>
        /// 确定传送
        /// </summary>
        private void transferNextMap()
        {
            // The cost is looked up again from the player's current level at confirm time. If it
            // cannot be paid yet, CanConsume is given mAutoBuy, which calls this method again
            // after a purchase.
            ConsumeTemplate ct = ConsumeTemplateData.Instance().GetConsumeTemplate((ushort)ConsumeTemplateData.CONSUME_MAP_TRANSFER, MainPlayer.Instance().GetLevel());
            if (ct != null && !AutoBuyLogic.Instance().CanConsume(ct, mAutoBuy))
            {
                return;
            }
            RequestTransferMap(m_transferMapID);
        }

        private string getPublicInfoName(PublicConsumeInfo info)
        {
            // Currency types use ConsumeType as an index into MALL_CONSUME_TYPE_TEXT. Item costs
            // use the item template's name. Any other type, or an unknown item, gives an empty
            // string.
            switch (info.ConsumeType)
            {
                case (int)CurrencyResData.CURRENCY_RES_TYAEL:
                case (int)CurrencyResData.CURRENCY_RES_BOUND_TYAEL:
                case (int)CurrencyResData.CURRENCY_RES_GOLD:
                case (int)CurrencyResData.CURRENCY_RES_BOUND_GOLD:
                case (int)CurrencyResData.CURRENCY_RES_PET_MATERIAL:
                case (int)CurrencyResData.CURRENCY_RES_MULTI_MATERIAL:
                    {
                        return GlobalStringData.MALL_CONSUME_TYPE_TEXT[info.ConsumeType];
                    }
                case (int)CurrencyResData.CURRENCY_RES_ITEM:
                    {
                        ItemTemplate t = ItemTemplateData.Instance().GetItemTemplate(info.ConsumeTemplateID, true);
                        if (t != null)
                        {
                            return t.Name;
                        }
                    }
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// 请求传送
        /// </summary>
        /// <param name="mapID"></param>
        private void RequestTransferMap(ushort mapID)
        {
            // Only the map id is sent; the result arrives in OnNetReplyWorldTransfer.
            RequestWorldTransfer pbmsg = new RequestWorldTransfer();
            pbmsg.map_id = mapID;
            CommManager.Instance().Send(pbmsg);
        }

		private void OnNetReplyWorldTransfer(ReplyWorldTransfer msg)
		{
			// Every reply is logged, including ones that carry no error.
			Module.Log.Info("MapLogic.OnNetReplyWorldTransfer() fail code" + msg.err_code);	

			// Only the map-type limit error shows a message; other codes are ignored here.
			switch (msg.err_code)
			{
				case (int)SSToCErrorDefine.CANNT_TRANSFER_MAP_BECAUSE_CURRETN_MAP_TYPE:
					{
                        SystemInfoManager.Instance().ShowSystemInfo((int)SystemInfoDefine.MSG_ID_MAP_TRANSFER_MAP_TYPE_LIMIT);
					}
					break;
				case (int)SSToCErrorDefine.ERR_TRANSFER_MAP_NOT_EXIST:
					{
						return;
					}
			}
        }

        #endregion 公共逻辑定义

        #region 鼠标点击事件

        /// <summary>
        /// 设置防止点击事件
        /// </summary>
        public void SetPreventClickClose(bool Clear)
		{
			m_bPreventClickEventClose = Clear;
		}

		/// <summary>
		/// 检查点击事件
		/// </summary>
		public void CheckClick()
		{
			// Lets an earlier click handler stop this click from clearing the area selection
			// exactly once.
			if (m_bPreventClickEventClose)
			{
				m_bPreventClickEventClose = false;
				return;
			}

            if (!IsMapDialogValid())
            {
                return;
            }

            ClearAreaSelect();
		}
        #endregion 鼠标点击事件

        public void DebugRolePoint(int type, int icon, ulong id, string icon_image = "", float sX = 0, float sY = 0)
		{
		}

		/// <summary>
		/// 阵营战 道具车回血距离
		/// </summary>
		/// <returns></returns>
		public float GetRecoverDistance()
		{
			// One third of the current sampling spacing, e.g. 6 / 3 = 2 with the default spacing.
			return _mapDistance / 3;
		}

		/// <summary>
		/// 按固定间距取路径上的点
		/// </summary>
		/// <param name="pathPoints"></param>
		public void GetAllPathPoint(ref List<Vector3> pathPoints)
		{
			// The list is filled in place: samples at even spacing from the player along the
			// current path, ending with the final corner. Fewer than two corners leaves it empty.
			pathPoints.Clear();

			mTempPath = 0;
			Vector3[] points = MapManager.Instance().GetAllCornerPoint();
			
			if (points.Length < 2)
			{
				return ;
			}

			//每个点相隔的距离
			_mapDistance = 6f;
			
			
			MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(MapManager.Instance().GetCurrentMap());
			
			if (mapDisplay != null)
			{
				_mapDistance = MAP_SCALE_FACTOR * mapDisplay.MiniMapWidth;
			}
			
			Vector3 point1;
			Vector3 point2;
			
			int startPoint = 0;
			
			//离玩家最近的拐点
			Vector3 playerPos = MainPlayer.Instance().GetLocationEx().pos;

			// Looks for the first segment whose x range and z range both contain the player, and
			// starts from that segment's end corner. If none matches, sampling starts from corner
			// 0.
			for (int i=1; i<points.Length; i++)
			{
				point1 = points[i-1];
				point2 = points[i];
				
				//取得可使用的拐点
				if ( point1.x <= playerPos.x && point2.x > playerPos.x ||
				    point1.x >= playerPos.x && point2.x < playerPos.x)
				{
					if ( point1.z <= playerPos.z && point2.z > playerPos.z ||
					    point1.z >= playerPos.z && point2.z < playerPos.z)
					{
						startPoint = i;
						break;
					}
				}
			}

			// The first segment runs from the player's own position, so already-passed corners are
			// not sampled.
			point1 = playerPos;
			for (int i=startPoint; i<points.Length; i++)
			{
				point2 = points[i];

				getPointInpath(ref point1, ref point2, ref pathPoints);
				
				//获取拐点内的全部坐标点
				point1 = point2;
			}

			// If less than a third of the spacing remains after the last sample, that sample is
			// dropped so it does not sit right next to the endpoint. Example: spacing 6, leftover
			// 1.5 ≤ 2, so the last sample is removed.
			if (pathPoints.Count > 0 && mTempPath <= _mapDistance / 3)
			{
				pathPoints.RemoveAt(pathPoints.Count - 1);
			}

			// point1 now holds the last corner, so the list always ends at the path's end.
			pathPoints.Add(point1);
		}
		
		/// <summary>
		/// 每一段拆成相等的间距的点
		/// </summary>
		/// <param name="mapPoints"></param>
		private void getPointInpath(ref Vector3 src, ref Vector3 dest, ref List<Vector3> mapPoints)
		{
			// Heights are zeroed through the refs, so distances are measured on the ground plane
			// only.
			src.y = 0;
			dest.y = 0;

			float dis = Vector3.Distance(src, dest);
			dis += mTempPath;
			
			// A segment too short to reach the next sample only adds its length to the carried
			// distance.
			if (dis < _mapDistance)
			{
				mTempPath = dis;
			}
			else
			{				
				float wayPointDir = Mathf.Atan2((dest - src).z, (dest - src).x);
				// Example: spacing 6, carried 2 and segment length 13 give dis = 15 and count = 2.
				// Points go 4 and 10 along the segment, and 3 is carried on to the next segment.
				int count = (int)(dis / _mapDistance);
				
				for (int i=1; i<=count; i++)
				{
					float distance = i * _mapDistance - mTempPath;
					
					Vector3 wayPoint2;
					wayPoint2 = new Vector3();
					wayPoint2.x = src.x + distance * Mathf.Cos(wayPointDir);
					wayPoint2.z = src.z + distance * Mathf.Sin(wayPointDir);
					
					mapPoints.Add(wayPoint2);
				}
				
				mTempPath = dis - count * _mapDistance;
			}
		}

		/// <summary>
		/// The god beast and the two hay cart templates get fixed icons before the template lookup,
		/// so they get an icon even with no template. For other NPCs the sign of NPCFaction picks
		/// the icon, and zero gives an empty string.
		/// </summary>
		private string GetNpcFlag(ushort templateId)
		{
			NPCTemplate template = NPCTemplateData.Instance().GetNPCTemplate(templateId);

			if (GlobalValueData.GOD_BEAST_ID == templateId)
			{
				return GlobalStringData.FACTION_MINI_MAP_MONSTER_ICON;
			}

			if (GlobalValueData.YUAN_HAY_CAR == templateId || GlobalValueData.MING_HAY_CAR == templateId)
			{
				return GlobalStringData.FACTION_MINI_MAP_PROVISIONS_CAR_ICON;
			}

			if (template == null)
			{
				return string.Empty;
			}

			if (template.NPCFaction > 0)
			{
				return GlobalStringData.FACTION_MINI_MAP_MING_ICON;
			}
			else if (template.NPCFaction < 0)
			{
				return GlobalStringData.FACTION_MINI_MAP_YI_ICON;
			}

			return string.Empty;
		}

		private void onNotifyMapNpcDestroy(NotifyMapNpcDestroy response)
		{
			// Removes the NPC point and, under the offset id, its route marker.
			FactionBattleFieldManager.Instance().RemoveNpc(response.npc_aoi_id);
            FactionBattleFieldManager.Instance().RemoveNpc(response.npc_aoi_id + AOI_ID_INCR);
		}

        private void onNotifyMapNpcPos(NotifyMapNpcPos response)
        {
			// NPCs filtered out by CanShowInMap get neither a point nor a route update.
			if (!CanShowInMap(response.npc_tp_id))
			{
				return;
			}

			string image = GetNpcFlag(response.npc_tp_id);

			FactionBattleFieldManager.Instance().UpdateNpc(response.npc_aoi_id, image, response.x, response.y, response.npc_tp_id, true, 28, 28, 0);
            UpdateRoadMap(response.npc_tp_id, response.x, response.y, response.npc_aoi_id);
        }

        private void onNotifyMapNpcAttack(NotifyMapNpcAttack reposnse)
        {
            string img = string.Empty;

            if (reposnse.is_attack)
            {
                // Under attack the attack icon is shown; otherwise the NPC's normal faction icon
                // comes back.
                img = GlobalStringData.FACTION_MINI_MAP_BE_ATTACK_ICON;
            }
            else if (!reposnse.is_attack)
            {
                img = GetNpcFlag(reposnse.npc_tp_id);
            }

            FactionBattleFieldManager.Instance().UpdateNpc(reposnse.npc_aoi_id, img);
        }

        private void onNotifyMapNpcList(NotifyMapNpc response)
        {
            // Registers this object so FactionBattleFieldManager's add, update and remove events
            // come back as OnNPCAdd, OnNpcUpdate and OnNpcRemove.
            FactionBattleFieldManager.Instance().npcListner = this;
            for (int i = 0; i < response.npcs.Count; ++i)
            {
				TELNERIO.Common.InstFightDef.MapNpcInfo info = response.npcs[i];

				if (!CanShowInMap(info.npc_tp_id))
				{
					continue;
				}
                BattleFiledMapNPC npc = SimplePool<BattleFiledMapNPC>.FromPool();
                // Each NPC is taken from the pool, and NPCs already under attack start with the
                // attack icon.
                npc.Assign(info, info.is_attack ? GlobalStringData.FACTION_MINI_MAP_BE_ATTACK_ICON : GetNpcFlag(info.npc_tp_id));
                FactionBattleFieldManager.Instance().AddNpc(npc);
				AddRoadMap(info.npc_tp_id, info.x, info.y, info.npc_aoi_id);
            }
        }

		/// <summary>
		/// 是否能显示到小地图
		/// </summary>
		/// <returns></returns>
		public bool CanShowInMap(ushort templateId)
		{
			// NPCs with no template are never shown. A hay cart is hidden when the player's
			// faction level has the sign tied to the other side: YUAN_HAY_CAR when it is below 0,
			// MING_HAY_CAR when it is above 0. A level of 0 shows both.
			NPCTemplate template = NPCTemplateData.Instance().GetNPCTemplate(templateId);

			if (template == null)
			{
				return false;
			}

			if (GlobalValueData.YUAN_HAY_CAR == templateId && MainPlayer.Instance().GetFactionLevel() < 0 || 
			    GlobalValueData.MING_HAY_CAR == templateId && MainPlayer.Instance().GetFactionLevel() > 0)
			{
				return false;
			}

			return true;
		}

		public void AddRoadMap(ushort npc_tp_id, int x, int y, ulong npc_aoi_id)
		{
			// A route marker is added only when the template has a route with a resource name. It
			// sits at the NPC position plus the route offset, under the offset id.
			FactionBattleRoute route = FactionBattleRouteData.Instance().GetFactionBattleRoute(npc_tp_id);	
			
			if(route != null && !string.IsNullOrEmpty(route.ResourceName))
			{
				BattleFiledMapNPC npc = SimplePool<BattleFiledMapNPC>.FromPool();
				npc.x = x + (int)route.PosX;
				npc.y = y + (int)route.PosY;
				npc.id = npc_aoi_id + AOI_ID_INCR;
				npc.image = route.ResourceName;
				npc.sizeX = route.ScaleX;
				npc.sizeY = route.ScaleY;
				npc.rotate = route.RotateAngle;
				
				FactionBattleFieldManager.Instance().AddNpc(npc);
			}
		}

		public void UpdateRoadMap(ushort npc_tp_id, int x, int y, ulong npc_aoi_id)
		{
			FactionBattleRoute route = FactionBattleRouteData.Instance().GetFactionBattleRoute(npc_tp_id);	
			
			// A route with no resource name is still updated here. If the template has no route,
			// any marker under the offset id is removed.
			if(route != null)
			{
				FactionBattleFieldManager.Instance().UpdateNpc(npc_aoi_id + AOI_ID_INCR, route.ResourceName, x + (int)route.PosX, y + (int)route.PosY,0,true,route.ScaleX,route.ScaleY,route.RotateAngle);
			}
			else
			{
				FactionBattleFieldManager.Instance().RemoveNpc(npc_aoi_id + AOI_ID_INCR);
			}
		}

		public void OnFactionNpcLeave(ulong id)
		{
			SmallMapLogic.Instance().RemoveFactionNpc(id, (int)SmallMapLogic.EnumMapElement.BATTLE_NPC);
			BigMapLogic.Instance().RemoveFactionNpc(id, (int)BigMapLogic.EnumMapElement.BATTLE_NPC);
		}

		public void ClearAllFactionNpc()
		{
			BigMapLogic.Instance().RemoveAllFactionNpcPoint();
			SmallMapLogic.Instance().RemoveAllFactionNpcPoint();
		}

		/// <summary>
		/// The same id and image go to both the small map and the big map.
		/// </summary>
		public void OnNPCAdd(BattleFiledMapNPC o)
		{
            SmallMapLogic.Instance().AddMapUnit((int)SmallMapLogic.EnumMapElement.BATTLE_NPC, o.id, o.image, SmallMapLogic.MapUnitLayer.BATTLE_NPC, 28, 28, 0);
			BigMapLogic.Instance().AddMapUnit((int)BigMapLogic.EnumMapElement.BATTLE_NPC, o.id, o.image, BigMapLogic.MapUnitLayer.BATTLE_NPC, 28, 28, 0);
		}

		public void OnNpcUpdate(BattleFiledMapNPC o)
		{
			// An update re-adds the unit with its current image.
			OnNPCAdd(o);
		}

		public void OnNpcRemove(ulong id)
		{
			OnFactionNpcLeave(id);
		}

		public string GetRoadmap(ushort factionId)
		{
			// FACTION_FLAG_ID[i] is mapped to FACTION_ROADMAP[i], so the roadmap array must be at
			// least as long as the id array. If an id repeats, the later entry wins.
			if (_npcToRoadmapFlag == null)
			{
				_npcToRoadmapFlag = new Dictionary<ushort, string>();
				for (int i = 0; i < GlobalValueData.FACTION_FLAG_ID.Length; ++i)
				{
					_npcToRoadmapFlag[GlobalValueData.FACTION_FLAG_ID[i]] = GlobalStringData.FACTION_ROADMAP[i];
				}
			}

			string path = string.Empty;
			// For an unknown id TryGetValue sets path to null, so null is returned, not an empty
			// string.
			_npcToRoadmapFlag.TryGetValue(factionId, out path);

			return path;
		}

    }
}
