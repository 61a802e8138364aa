/*
 * Batches the main player's movement into throttled sync messages for the server. Callers invoke
 * Request to snapshot the player's current move data into a queue. Update then calls Sync once the
 * 0.1 s cooldown has run out, so several requests in one window produce a single message. Sync
 * appends one final snapshot and chooses a stop, move-to or directional-move message from that
 * snapshot's move op. ProcessMoveDataQueue flattens all queued positions into the message's 2D
 * path, and the queue is then cleared. SyncNewSpeed sends a speed change and then queues a
 * position sync.
 */
using UnityEngine;
using System.Collections.Generic;
using World;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Common.Define;
using AoI = World.AoI;

namespace Game.Control
{
	/// <summary>
	/// Scene singleton: Instance() returns whichever component ran Awake last, and returns null
	/// before any has.
	/// </summary>
	public class MoveRequestController : MonoBehaviour
	{
		static MoveRequestController mInstance;
		bool mNeedSync;                 //是否有新的请求
		/// <summary>
		/// Seconds left before another throttled Sync may fire; it goes negative while idle, so the
		/// first Request after a quiet period syncs on the next Update.
		/// </summary>
		float mSyncCD;
		Engine.GameTime mGameTime;
		List<AoI.MoveDataEx> mMoveDataQueue = new List<AoI.MoveDataEx>();
		Vector2 mLastSync = new Vector2();

		static float SYNC_CD_TIME = 0.1f;

		public static MoveRequestController Instance()
		{
			return mInstance;
		}

		void Awake()
		{
			mInstance = this;
			mGameTime = new Engine.GameTime();
		}


		void Update()
		{
			mGameTime.Update();
			// Uses its own GameTime delta rather than Unity's Time, so throttling follows that
			// clock.
			mSyncCD -= mGameTime.deltaTime;
			if (mNeedSync && mSyncCD <= 0.0f) {
				Sync();
			}
		}

		/// <summary>
		/// With the cooldown at zero, the next Request is sent on the following Update instead of
		/// waiting out a previous window.
		/// </summary>
		public void Reset()
		{
			mNeedSync = false;
			mSyncCD = 0.0f;
			mMoveDataQueue.Clear();
		}

		/// <summary>
		/// Does nothing when no main player exists, so no empty sync is scheduled.
		/// </summary>
		public void Request()
		{
			if (AoI.MainPlayer.Instance() == null) {
				return;
			}

			mNeedSync = true;
			mMoveDataQueue.Add(AoI.MainPlayer.Instance().GetMoveDataEx());

		}

		/// <summary>
		/// Public callers bypass the cooldown: only Update checks it, so a direct call sends
		/// immediately if data is queued.
		/// </summary>
		public void Sync()
		{
			if (!mNeedSync) {
				return;
			}
			if (mMoveDataQueue.Count == 0) {                 //没有必要同步
				return;
			}
			if (!AoI.MainPlayer.isValid) {
                return;
			}

			// The latest snapshot goes last in the queue, so the path ends at the current position
			// and its move op selects the message.
			AoI.MoveDataEx lastData = AoI.MainPlayer.Instance().GetMoveDataEx();
			mMoveDataQueue.Add(lastData);

            // Speed goes over the wire in hundredths; the +0.1 guards against float error before
            // truncation, e.g. 3.4999 * 100 + 0.1 = 350.09, which becomes 350 rather than 349.
            int speed = (int)(AoI.MainPlayer.Instance().GetSpeed() * 100 + 0.1f);
			uint serTick = World.WorldSingleton<World.ServerTime>.Instance().GetTickCount();
			switch (lastData.moveOp) {
            case 0:
				{
					RequestStop data = new RequestStop();
					ProcessMoveDataQueue(ref data.across_pos);
					data.dir = MathLib.GetServerYaw(lastData.location.dir);
					data.cur_speed = speed;
					data.client_tick = serTick;
					World.CommManager.Instance().Send(data);
                }
                break;
            case 2:
				{
					RequestMoveTo data = new RequestMoveTo();
					data.target_pos = new TELNERIO.Common.Define.Vector2D();
					ProcessMoveDataQueue(ref data.across_pos);
					data.target_pos.x = lastData.targetPos.x;
					// The server plane uses (x, y), so the world z coordinate is sent as y.
					data.target_pos.y = lastData.targetPos.z;
					data.cur_speed = speed;
					data.client_tick = serTick;
					World.CommManager.Instance().Send(data);
                }
                break;
            case 1:
                {
					RequestMove data = new RequestMove();
					ProcessMoveDataQueue(ref data.across_pos);
					data.dir = MathLib.GetServerYaw(lastData.location.dir);
					data.cur_speed = speed;
					data.client_tick = serTick;
					World.CommManager.Instance().Send(data);
                }
                break;
            // An unknown op sends nothing, but the queue and cooldown are still reset below.
            default:
                Module.Log.Error("MoveRequestController.Sync invalide op" + lastData.moveOp);
                break;
            }

			mNeedSync = false;
			mSyncCD = SYNC_CD_TIME;
			mMoveDataQueue.Clear();
		}

		/// <summary>
		/// Sends the new speed together with the current position, speed index and scene object id.
		/// Request then queues a position sync for the next eligible Update.
		/// </summary>
		public void SyncNewSpeed()
		{
			ReplySpeedChange body = new ReplySpeedChange();
            body.speed = (int)(World.AoI.MainPlayer.Instance().GetSpeed() * 100 + 0.1f);
            body.client_tick = World.WorldSingleton<World.ServerTime>.Instance().GetTickCount();
			AoI.LocationEx location = AoI.MainPlayer.Instance().GetLocationEx();
			body.pos = new TELNERIO.Common.Define.Vector2D();
			body.pos.x = location.pos.x;
			body.pos.y = location.pos.z;
			body.index = AoI.MainPlayer.Instance().GetSpeedIndex();
			body.scene_obj_id = WorldSingleton<MapManager>.Instance().GetSceneObjID();
			World.CommManager.Instance().Send(body);
			Request();          //进行服务器同步
		}


		/// <summary>
		/// Builds the path from x/z pairs in queue order and skips a point identical to the one
		/// added just before it. For example, the positions (1,1), (1,1), (2,3) yield (1,1), (2,3).
		/// </summary>
		void ProcessMoveDataQueue(ref List<Vector2D> queue)
		{
			if (queue == null) {
				queue = new List<Vector2D>();
			}
			if (mMoveDataQueue.Count <= 0) {
				Module.Log.Error("MoveRequestController.ProcessMoveDataQueue error:" + mMoveDataQueue.Count);
			}
			// Sentinel far outside any map, so the first queued point is never treated as a
			// duplicate.
			mLastSync.Set(-999999.0f, -9999999.0f);
            for (int i = mMoveDataQueue.Count, j = 0; j < i; ++j) {
                AoI.LocationEx location = mMoveDataQueue[j].location;
				// float.Epsilon is the smallest positive float, so this effectively requires exact
				// equality.
				if (System.Math.Abs(mLastSync.x - location.pos.x) < float.Epsilon &&
					System.Math.Abs(mLastSync.y - location.pos.z) < float.Epsilon) {
					continue;
				}
				Vector2D pos = new Vector2D();
				pos.x = location.pos.x;
				pos.y = location.pos.z;
				mLastSync.x = pos.x;
				mLastSync.y = pos.y;
				queue.Add(pos);
			}
		}


	}
}
