/*
 * Drives the main player along waypoint paths on the current map and across map links toward a
 * destination. StartPath validates a request and either stores it for retry while the player
 * cannot move, plans a cross-map route through CrossMapPathFinder, or calls StartPathImpl for a
 * same-map target. StartPathImpl asks MapManager for a path, aims the player at the first waypoint
 * and requests a movement sync. Movement callbacks (OnMoveToArrive, OnMoveToBlock) advance, retry
 * or finish the path, and DoPathFinished hands off to DoNextMapLink to continue a cross-map route.
 * An optional listener is told about finish, cancel and link arrival, and PathFXQueue pools the
 * path marker nodes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using World;
using Game.Control;
using AoI = World.AoI;

namespace Game.GameLogic
{
	/// <summary>
	/// Holds the marker nodes for the current path; Clear returns every held node to a static pool
	/// shared by all queues.
	/// </summary>
	class PathFXQueue
	{
		class PathFXNode
		{
			enum Status
			{
				STATUS_INVALID,
				STATUS_SHOW,
			}
			
			Status mStatus;
			int mFXID;
			float mYaw;
			Vector3 mCurPos;
			Engine.Entity mEntity;


			/// <summary>
			/// Static pool shared by all queues; FromPool takes from the front and ToPool ignores
			/// nodes already present.
			/// </summary>
			static List<PathFXNode> gPathFXNodePool = new List<PathFXNode>();

			public void SetShow(float X, float Z, float Yaw)
			{
				mStatus = Status.STATUS_SHOW;
				mCurPos.Set(X, 0, Z);
				mYaw = Yaw;
			}

			public void Clear()
			{
				mStatus = Status.STATUS_INVALID;
				if (mEntity != null)
				{
					Engine.EntityManager.Instance().RemoveEntity(mEntity);
					mEntity = null;
				}
			}
			
			public void LoadFX()
			{
				if (mEntity != null)
				{
					return;
				}

				// Places the marker on the ground: LoadFX replaces the zero height stored by
				// SetShow with the map height at x/z.
				WorldSingleton<MapManager>.Instance().GetHeight(mCurPos.x, mCurPos.z, out mCurPos.y, false);

				mEntity = Engine.EntityManager.Instance().CreateEntity("Model/EntityRoot");

				if (mEntity)
				{
					mEntity.SetTranslate(mCurPos);
					mEntity.SetScale(0.01f);
					mEntity.SetYaw(mYaw);
				}
			}

			public static PathFXNode FromPool()
			{
				PathFXNode node;
				if (PathFXNode.gPathFXNodePool.Count > 0)
				{
					node = PathFXNode.gPathFXNodePool[0];
					PathFXNode.gPathFXNodePool.RemoveAt(0);
				}
				else
				{
					node = new PathFXNode();
					node.Reset();
				}
				return node;
			}

			public static void ToPool(PathFXNode node)
			{
				if (node == null)
				{
					return;
				}
				node.Reset();
				if (PathFXNode.gPathFXNodePool.IndexOf(node) != -1)
				{
					return;
				}
				PathFXNode.gPathFXNodePool.Add(node);
			}

			/// <summary>
			/// Hides the entity but keeps it, so pooled nodes still own their entities; only Clear
			/// removes one.
			/// </summary>
			public PathFXNode Reset()
			{
				mStatus = Status.STATUS_INVALID;
				mFXID = -1;
				if (mEntity != null)
				{
					mEntity.SetVisible(false);
				}
				
				mCurPos.Set(0, 0, 0);
				return this;
			}
		}
		const float PATH_DISTANCE = 2.5f;
		const int CURRENT_PATHFX_NUM = 20;
		int mCurrentChainIndex = -1;

		List<PathFXNode> mPathFXNodes = new List<PathFXNode>();

		public PathFXQueue()
		{
		}

		public void ReInit()
		{
			mCurrentChainIndex = -1;
		}

		public void Clear()
		{			
			foreach (PathFXNode node in mPathFXNodes)
			{
				PathFXNode.ToPool(node);
			}
			mPathFXNodes.Clear();
			mCurrentChainIndex = -1;
		}

		public void Update()
		{
		}

		void ShowCurChainFXNode(uint fxID, float x, float z, float yaw, int index, bool show)
		{
		}

		public void ShowPath()
		{
		}

		public void HidePath()
		{
		}

		public void MoveToNextPathNode()
		{
		}
	}


	//路点寻路
	public class PathController : MonoBehaviour
	{
		/// <summary>
		/// Distances and update interval in world units and seconds.
		/// </summary>
		const float COST = 1.0f;
		const float DISTANCE_SQR_LIMIT = 1.0f;
		const float ARRIVE_RANGE = 0.25f;
		const float UPDATE_INTERVAL = 0.1f;
		static PathController mInstance;

		/// <summary>
		/// Same-map target currently being walked to; -1 after finishing or clearing.
		/// </summary>
		float mTargetPosX;
		float mTargetPosZ;
		/// <summary>
		/// Final map and position of a cross-map route; a map id of 0 means no cross-map route is
		/// active.
		/// </summary>
		uint mTargetMapId;
		float mDestMapX;
		float mDestMapZ;

		bool mPathFinding;

		/// <summary>
		/// Context of the active path (effect flag, listener, affair/task/path ids), passed back to
		/// the listener in its callbacks.
		/// </summary>
		uint mPendingStartTaskID;
		uint mPendingStartPathID;
		bool mPendingStartShowFx;
		ulong mPendingStartAffairID;
		IPathControllerListener mPendingStartListener;
		bool mHasPendingStart;
		/// <summary>
		/// A request made while the player could not move; Update retries it every frame until
		/// StartPath succeeds, then clears it.
		/// </summary>
		uint mPendingDestMapID;
		float mPendingDestMapX;
		float mPendingDestMapZ;
		bool mPendingShowFx;
		IPathControllerListener mPendingListener;
		ulong mPendingAffairID;
		uint mPendingTaskID;
		uint mPendingPathID;


		/// <summary>
		/// Snapshot written by SaveCurPathInfo and replayed by RestartPath.
		/// </summary>
		bool mPendingStartShowFxBackup;
		uint mDestMapIdBackup;
		float mDestMapXBackup;
		float mDestMapZBackup;
		IPathControllerListener mPendingStartListenerBackup;
		ulong mPendingStartAffairIDBackup;
		uint mPendingStartTaskIDBackup;
		uint mPendingStartPathIDBackup;

		/// <summary>
		/// Cross-map node ids from the current map toward the target map; DoNextMapLink consumes
		/// entries from the front.
		/// </summary>
		List<int> mCurMap2DestMapList = new List<int>();

		float mUpdateTime;

		Engine.Entity mEffectEntity;

		PathFXQueue mPathFXQueue;
		bool mDebugShowLog;

		static Vector3 mCheckDest = new Vector3();

		public static PathController Instance()
		{
			return mInstance;
		}

		void Awake()
		{
			mInstance = this;

			mPathFinding = false;
			mPendingStartListener = null;
			mPendingStartAffairID = 0;
			mPendingStartTaskID = 0;
			mPendingStartShowFx = false;
			mPendingStartPathID = 0;
			mTargetPosX = -1;
			mTargetPosZ = -1;
			mUpdateTime = 0.0f;
			mTargetMapId = 0;
			mDestMapX = -1;
			mDestMapZ = 1;

			mPathFXQueue = new PathFXQueue();
		}

		/// <summary>
		/// With a cross-map route it saves the final destination; otherwise it saves the current
		/// map with the same-map target, which is -1 if nothing is running.
		/// </summary>
		public void SaveCurPathInfo() 
		{
			if (mTargetMapId != 0)
			{
				mDestMapXBackup = mDestMapX;
				mDestMapZBackup = mDestMapZ;
				mDestMapIdBackup = mTargetMapId;
			}
			else
			{
				mDestMapIdBackup = WorldSingleton<MapManager>.Instance().GetCurrentMap();
				mDestMapXBackup = mTargetPosX;
				mDestMapZBackup = mTargetPosZ;
			}

			mPendingStartShowFxBackup = mPendingStartShowFx;
			mPendingStartListenerBackup = mPendingStartListener;
			mPendingStartAffairIDBackup = mPendingStartAffairID;
			mPendingStartTaskIDBackup  = mPendingStartTaskID;
			mPendingStartPathIDBackup = mPendingStartPathID;
		}

		public void Clear()
		{
			ClearPendingPath();
			mPathFXQueue.Clear();
			mTargetPosX = mTargetPosZ = -1;
			mPendingStartAffairID = 0;
			mPendingStartTaskID = 0;
			mPendingStartPathID = 0;
			mPendingStartShowFx = false;
			mUpdateTime = 0.0f;
			// Called while the listener is still set, so a running path reports OnCancelPath
			// before the listener is dropped.
			SetRunning(false);
			mPendingStartListener = null;
			mHasPendingStart = false;
			mTargetMapId = 0;
			mDestMapX = mDestMapZ = -1;
		}

		/// <summary>
		/// Called first by StartPath, so a new request replaces any cross-map route in progress.
		/// </summary>
		public void CancelMapPath()
		{
			mTargetMapId = 0;
			mDestMapX = mDestMapZ = -1;
		}

		bool HasValidAffairID()
		{
			return mPendingStartAffairID != 0;
		}

		public void ClearPendingPath()
		{
			mHasPendingStart = false;
			mPendingDestMapID = 0;
			mPendingDestMapX = 0;
			mPendingDestMapZ = 0;
			mPendingShowFx = false;
			mPendingListener = null;
			mPendingAffairID = 0;
			mPendingTaskID = 0;
			mPendingPathID = 0;
		}

		/// <summary>
		/// Zeroing the target means the near-same-target shortcut in StartPathImpl matches only a
		/// destination near (0,0), so a restart normally plans anew.
		/// </summary>
		public bool RestartPath()
		{
			mTargetPosX = 0;
			mTargetPosZ = 0;
			return StartPath(mDestMapIdBackup, mDestMapXBackup, mDestMapZBackup, mPendingStartShowFxBackup, mPendingStartListenerBackup, mPendingStartAffairIDBackup, mPendingStartTaskIDBackup, mPendingStartPathIDBackup);
		}

		/// <summary>
		/// Returns false without side effects if there is no player, the same-map destination is
		/// not walkable, or operations are forbidden. The effect entity is created once and reused.
		/// When the player cannot move, the request is saved only if pending is true.
		/// </summary>
		public bool StartPath(uint destMapID, float destMapX, float destMapZ, bool showFx = false, IPathControllerListener listener = null, ulong affairID = 0, uint taskID = 0, uint pathID = 0, bool pending = false)
		{
			if (!AoI.MainPlayer.isValid)
			{
				return false;
			}

			if (destMapID == WorldSingleton<MapManager>.Instance().GetCurrentMap())
			{
				if (!WorldSingleton<MapManager>.Instance().IsWalkable(destMapX, destMapZ))
				{
					return false;
				}
			}

			if (MainPlayerController.Instance().IsForbidOp())
			{
				return false;
			}
			
			if (showFx)
			{
				if (mEffectEntity == null)
				{
					mEffectEntity = Engine.EntityManager.Instance().CreateEntity("Model/EntityRoot");
					mEffectEntity.Load(Data.GlobalStringData.TOUCH_GROUND_ENTITY, 0);
				}
			}
			AoI.MainPlayer mainplayer = AoI.MainPlayer.Instance();
			if (!mainplayer.CanMove())
			{
				if (pending)
				{
					mHasPendingStart = true;
					mPendingDestMapID = destMapID;
					mPendingDestMapX = destMapX;
					mPendingDestMapZ = destMapZ;
					mPendingShowFx = showFx;
					mPendingListener = listener;
					mPendingAffairID = affairID;
					mPendingTaskID = taskID;
					mPendingPathID = pathID;
				}
				return false;
			}

			CancelMapPath();
			uint curMapID = WorldSingleton<MapManager>.Instance().GetCurrentMap();
			if (destMapID != curMapID)
			{
				Vector3 curpos = AoI.MainPlayer.Instance().GetLocationEx().pos;
				// Fills the node list; an empty result counts as failure just like a false return.
				bool success = CrossMapPathFinder.Instance().FindPath((int)curMapID, curpos.x, curpos.z, (int)destMapID, destMapX, destMapZ, ref mCurMap2DestMapList, false, AoI.MainPlayer.Instance().GetFactionLevel());
				if (!success || mCurMap2DestMapList.Count == 0)
				{
					Module.Log.Error("PathController.StartPath no find");
					return false;
				}

				if (destMapID != curMapID)
				{
					mTargetMapId = destMapID;
					mDestMapX = destMapX;
					mDestMapZ = destMapZ;
					mPendingStartShowFx = showFx;
					mPendingStartListener = listener;
					mPendingStartAffairID = affairID;
					mPendingStartTaskID = taskID;
					mPendingStartPathID = pathID;
				}
				return DoNextMapLink();
			}

			mPendingStartShowFx = showFx;
			mPendingStartListener = listener;
			mPendingStartAffairID = affairID;
			mPendingStartTaskID = taskID;
			mPendingStartPathID = pathID;
			return StartPathImpl(destMapX, destMapZ);
		}
		
		/// <summary>
		/// Returns true either when movement started or when the destination counts as already
		/// reached. Returns false when no usable path exists or the player is in move op 1.
		/// </summary>
		bool StartPathImpl(float destMapX, float destMapZ)
		{
			float move2destMapX = destMapX - mTargetPosX;
			float move2destMapZ = destMapZ - mTargetPosZ;
			// Repeated requests for the current target skip replanning. For example, with a target
			// of (10,10), a new request for (10.2,9.9) returns true and movement continues.
			if (mPathFinding && -0.25 < move2destMapX && move2destMapX < 0.25 && -0.25 < move2destMapZ && move2destMapZ < 0.25)
			{
				//move
				return true;
			}
			// Stops the previous walk and hides its effect before planning again.
			CancelPath();
			AoI.MoveDataEx curMoveData = AoI.MainPlayer.Instance().GetMoveDataEx();
			move2destMapX = destMapX - curMoveData.location.pos.x;
			move2destMapZ = destMapZ - curMoveData.location.pos.z;
			float distanceSQR = move2destMapX * move2destMapX + move2destMapZ * move2destMapZ;
			mCheckDest.Set(destMapX, 0, destMapZ);
			float unblockX;
			float unblockZ;
			// Full pathfinding is used for any affair, for a distance over 1 unit (squared
			// distance > 1), or when no direct connection exists. Otherwise the target is treated
			// as reached and the else branch reports it finished.
			if (HasValidAffairID() || distanceSQR > 1 || !WorldSingleton<MapManager>.Instance().CheckConnective(ref curMoveData.location.pos, ref mCheckDest, out unblockX, out unblockZ))
			{
				if (curMoveData.moveOp == 1)
				{
					return false; 
				}
				if (!WorldSingleton<MapManager>.Instance().FindPath(destMapX, destMapZ))
				{
					Module.Log.Error("PathController.StartPathImpl find path failed");
					return false;
				}

				if (!WorldSingleton<MapManager>.Instance().IsWalkable(destMapX, destMapZ))
				{
					return false;
				}

				mPathFXQueue.ShowPath();
				mPathFXQueue.MoveToNextPathNode();

				if (!WorldSingleton<MapManager>.Instance().GetPathFirst(out move2destMapX, out move2destMapZ))
				{
					SystemInfoManager.Instance().ShowSystemInfo(1002, null);
					return false;
				}

				// MapManager yields the first waypoint to walk to through GetNextPath;
				// GetPathFirst's output is overwritten here.
				if (!WorldSingleton<MapManager>.Instance().GetNextPath(out move2destMapX, out move2destMapZ))
				{
					//没找到路径，直接断开
					if (mPendingStartListener != null)
					{
						mPendingStartListener.OnPathFinished(mPendingStartAffairID, mPendingStartTaskID, mPendingStartPathID);
					}
					return false;
				}

				mTargetPosX = destMapX;
				mTargetPosZ = destMapZ;
				mUpdateTime = 0.0f;
				SetRunning(true);

				if (mPendingStartShowFx && mEffectEntity != null)
				{
					float height = 0.0f;
					WorldSingleton<MapManager>.Instance().GetHeight(destMapX, destMapZ, out height, false);
					// Raises the touch-ground effect slightly above the terrain at the
					// destination.
					mEffectEntity.SetTranslate(destMapX, height + 0.0625f, destMapZ);
					mEffectEntity.SetVisible(true);
				}
				// The player walks waypoint by waypoint; each arrival comes back through
				// OnMoveToArrive.
				AoI.MainPlayer.Instance().SetMoveByTarget(move2destMapX, move2destMapZ);
				MoveRequestController.Instance().Request();
			}
			else
			{
				if (mPendingStartListener != null)
				{
					mPendingStartListener.OnPathFinished(mPendingStartAffairID, mPendingStartTaskID, mPendingStartPathID);
				}
			}
			return true;
		}


		//清除（地面点之间）的移动移动
		//1)移动到达
		//2)被 阻挡
		public void CancelPath()
		{
			// SetRunning(false) notifies the listener through OnCancelPath only if a path was
			// running.
			CancelPathFX();
			mUpdateTime = 0;
			SetRunning(false);
			if (mDebugShowLog)
			{
				Module.Log.Info("PathController.CancelPath cancelPath");
			}
		} 

		void CancelPathFX()
		{
			if (mEffectEntity != null)
			{
				mEffectEntity.SetVisible(false);
			}
		}

		//到达一个转折点
		public void OnMoveToArrive()
		{
			if (mDebugShowLog)
			{
				Module.Log.Info("PathController.OnMoveToArrive");
			}
			float move2destMapX = 0;
			float move2destMapZ = 0;
			// Finishing with send=true lets an affair-bound listener veto completion in
			// DoPathFinished.
			if (WorldSingleton<MapManager>.Instance().GetNextPath(out move2destMapX, out move2destMapZ))
			{
				mPathFXQueue.MoveToNextPathNode();
				AoI.MainPlayer.Instance().SetMoveByTarget(move2destMapX, move2destMapZ);
				MoveRequestController.Instance().Request();
			}
			else
			{
				CancelPathFX();
				DoPathFinished(true);
			}
		}

		//移动阻挡
		public void OnMoveToBlock()
		{
			if (mDebugShowLog)
			{
				Module.Log.Info("PathController.OnMoveToBlock");
			}
			if (mPathFinding)
			{
				CancelPath();
				// CancelPath has already cleared mPathFinding, so StartPathImpl cannot take its
				// same-target shortcut and replans from the blocked position.
				if (!StartPathImpl(mTargetPosX, mTargetPosZ))
				{
					// Replanning failed: stop the player, sync the stop, and drop both the
					// same-map path and any cross-map route.
					AoI.MainPlayer.Instance().SetMoveByStop();
					MoveRequestController.Instance().Request();	//进行一次移动请求
					CancelPath();						//取消寻路
					CancelMapPath();
				}
			}
		}



		/// <summary>
		/// Polled from Update every 0.1 s; it lets the listener end the path early, for example
		/// when its goal is met before the last waypoint.
		/// </summary>
		public bool DoCheckPath()
		{
			if (!mPathFinding)
			{
				return false;
			}

			if (mPendingStartListener != null && mPendingStartListener.CheckPathFinished(mPendingStartAffairID, mPendingStartTaskID, mPendingStartPathID))
			{
				DoPathFinished(false);
				return true;
			}

			return false;
		}
		
		void DoPathFinished(bool send = false)
		{
			mTargetPosX = mTargetPosZ = -1;

			// The context is copied before CancelPath, and the listener calls below use these
			// copies.
			ulong oldAffairID = mPendingStartAffairID;
			uint oldTaskID = mPendingStartTaskID;
			uint oldPathID = mPendingStartPathID;
			IPathControllerListener oldListener = mPendingStartListener;
			// Completion holds unless send is true, a listener exists, the affair id is nonzero
			// and the listener's check returns false. In that case the path is neither cancelled
			// nor reported finished.
			bool gotoFinished = true;
			if (oldListener != null && send)
			{
				if (oldAffairID == 0)
				{
					gotoFinished = true;
				}
				else if (!oldListener.CheckPathFinished(oldAffairID, oldTaskID, oldPathID))
				{
					gotoFinished = false;
				}
			}
			
			if (gotoFinished)
			{
				CancelPath();
			}

			// The player is stopped and the stop synced whether or not completion was vetoed.
			AoI.MainPlayer.Instance().SetMoveByStop();
			MoveRequestController.Instance().Request();	//进行一次移动请求
			if (oldListener != null && gotoFinished)
			{
				mPendingStartListener.OnPathFinished(oldAffairID, oldTaskID, oldPathID);
			}

			if (MainPlayerController.Instance().NeedResetAuxbotPos())
			{
				MainPlayerController.Instance().SetNeedResetAuxbotPos(false);
				AuxBotLogic.Instance().ResetAuxbotPosition();
			}

			// Continues a cross-map route; it returns immediately when no target map is set.
			DoNextMapLink();
		}

		/// <summary>
		/// Returns true when there is nothing to continue or the next leg started, and false on an
		/// inconsistent route. The head of the list must be a node on the map the player is on now.
		/// </summary>
		public bool DoNextMapLink()
		{
			if (mTargetMapId == 0)
			{
				return true;
			}

			if (mCurMap2DestMapList.Count == 0)
			{
				//没有找到路径
				return true;
			}

			if (!AoI.MainPlayer.isValid)
			{
                return true;
            }

			//先取得目标地图上的npcid
			uint curmap = WorldSingleton<MapManager>.Instance().GetCurrentMap();
			CrossMapPathFinder.Node curLink = CrossMapPathFinder.Instance().GetNode(mCurMap2DestMapList[0]);
			if (curLink == null || curLink.mapID != curmap)
			{
				Module.Log.Error(string.Format("PathController.DoNextMapLink {0} not in currentmap {1} ", curLink != null ? (object)curLink.mapID : "null", curmap));
				return false;
			}
			ushort curnpcid = curLink.npcID;

			//如果下一段在目标地图，则进行最后一段移动
			if (curmap == mTargetMapId)
			{
				if (mPendingStartListener != null)
				{
					// The listener may rewrite the final destination by ref before the last leg
					// starts.
					mPendingStartListener.OnCrossMapLinkArrived(mPendingStartAffairID, mPendingStartTaskID, mPendingStartPathID, ref mDestMapX, ref mDestMapZ);
				}
				bool result = StartPathImpl(mDestMapX, mDestMapZ);
				// The route is dropped after the last leg so that finishing it does not reenter
				// this method.
				CancelMapPath();
				return result;
			}

			// The node on the current map is consumed; the new head is the next hop.
			mCurMap2DestMapList.RemoveAt(0);
			if (mCurMap2DestMapList.Count == 0)
			{
				Module.Log.Error("PathController.DoNextMapLink invalid count 0");
				return false;
			}

			
			CrossMapPathFinder.Node link = CrossMapPathFinder.Instance().GetNode(mCurMap2DestMapList[0]);
			if (link == null)
			{
				Module.Log.Error("PathController.DoNextMapLink failed to query next map node");
				return false;
			}
			ushort nextnpcid = link.npcID;

			float destx = link.x;
			float destz = link.z;

			if (nextnpcid != 0)
			{
				// When both nodes carry an npc id, only an error is logged, and execution falls
				// through to return true without moving.
				if (curnpcid != 0)
				{
					Module.Log.Error("PathController.DoNextMapLink not implement");
				}
				else
				{
					if (link.mapID == curmap)
					{
						return StartPathImpl(destx, destz);
					}
					Module.Log.Error("PathController.DoNextMapLink faild to move to station or other map");
					return false;
				}
			}
			else
			{
				if (link.mapID == curmap)
				{
					// If the hop after this one is on another map, this node is also consumed. The
					// head is then a node on the next map, which the check at the top of the next
					// call expects once the player is there.
					if (mCurMap2DestMapList.Count > 1)
					{
						CrossMapPathFinder.Node afterLink = CrossMapPathFinder.Instance().GetNode(mCurMap2DestMapList[1]);
						if (afterLink.mapID != link.mapID)
						{
							mCurMap2DestMapList.RemoveAt(0);
						}
					}
					return StartPathImpl(destx, destz);
				}
				Module.Log.Error("PathController.DoNextMapLink failed to move station to normal on other map");
				return false;
			}
			return true;
		}


		void Update()
		{
			// Retried every frame until it succeeds, for example once the player can move again.
			if (mHasPendingStart && 
				StartPath(mPendingDestMapID, mPendingDestMapX, mPendingDestMapZ, mPendingShowFx, mPendingListener, mPendingAffairID, mPendingTaskID, mPendingPathID))
			{
				ClearPendingPath();
			}

			if (!mPathFinding)
			{
				return;
			}

			// Path checks and marker updates run at most every 0.1 s while a path is active.
			mUpdateTime += Time.deltaTime;
			if (mUpdateTime < 0.1f)
			{
				return;
			}
			mUpdateTime = 0.0f;

			DoCheckPath();

			mPathFXQueue.Update();
		}

		public bool IsPathFinding()
		{
			return mPathFinding;
		}

		/// <summary>
		/// The listener's OnCancelPath runs only on a true-to-false change, never on repeated
		/// calls.
		/// </summary>
		public void SetRunning(bool pathFinding)
		{
			if (mPathFinding == pathFinding)
			{
				return;
			}

			mPathFinding = pathFinding;
			if (!mPathFinding)
			{
				if (mPendingStartListener != null)
				{
					mPendingStartListener.OnCancelPath();
				}
			}
		}

		public void StopPathFinding()
		{
			if (!mPathFinding)
			{
				return;
			}

			Clear();
		}

		/// <summary>
		/// Returns 0 when idle or when the path stays within the current map.
		/// </summary>
		public uint GetTargetMapID()
		{
			if (!mPathFinding) 
			{
				return 0;
			}

			if (mTargetMapId == 0)
			{
				return 0;
			}

			return mTargetMapId;
		}

		/// <summary>
		/// Returns the final cross-map destination when one is set, otherwise the same-map target,
		/// which is -1 after a finish or clear.
		/// </summary>
		public float GetTargetPosX()
		{
			float destmapx;
			if (mTargetMapId == 0)
			{
				destmapx = mTargetPosX;
			}
			else
			{
				destmapx = mDestMapX;
			} 
			return destmapx;
		}

		public float GetTargetPosZ()
		{
			float destmapz;
			if (mTargetMapId == 0)
			{
				destmapz = mTargetPosZ;
			}
			else
			{
				destmapz = mDestMapZ;
			}

			return destmapz;
		}
	}
}
