/*
 * Turns keyboard, mouse-click and direction input into movement orders for the main player, and
 * runs the click-to-interact and walk-to-NPC flows. Each frame Update reads the W/S/A/D keys into
 * a bit flag. When that flag differs from the last one acted on, opposing pairs are cancelled, the
 * rest becomes a camera-relative yaw set on MainPlayer, and MoveRequestController is asked for a
 * request; sprinting drains thew about every 0.1 seconds. Clicked targets are used at once when
 * close, or reached through PathController with this object as listener, whose CheckPathFinished
 * and OnPathFinished callbacks finish the click or hand off to the quest aux bot or auto collect.
 * ForbidOp, OnEnterForbidMove, OnLeaveForbidMove and OnLeaveScene reset or rebuild the shared key
 * flags around scene changes and movement bans.
 */
using System.Collections.Generic;
using UnityEngine;
using World;
using World.AoI;
using Engine;
using TELNERIO.Proto;
using Game.GameLogic;
using Data;

namespace Game.Control
{
    /// <summary>
    /// Implements both listener interfaces itself, so the StartPath calls and RegisterMoveListener
    /// can pass this object to receive callbacks.
    /// </summary>
    public class MainPlayerController : MonoBehaviour, Game.GameLogic.IPathControllerListener, World.AoI.IMainPlayerMoveLister
    {
        /// <summary>
        /// Bit values for the four move keys, combined by OR in _currentKeyFlag; for example W and
        /// A give 1|4 = 5. MKF_COUNT is not a bit but the number of keys, and it sizes
        /// _moveKeyMask.
        /// </summary>
        private enum MoveKeyFalg
        {
            MKF_NONE = 0,
            MKF_FOWARD = 1,
            MKF_BACKWARD = 2,
            MKF_LEFT = 4,
            MKF_RIGHT = 8,

            MKF_COUNT = 4,
        }
        /// <summary>
        /// Pairs one key code, stored as a short, with the bit that key sets.
        /// </summary>
        class KeyCodeMask
        {
            public short keyCode;
            public MoveKeyFalg flag;
        }
        /// <summary>
        /// Returns the copy registered in Awake; it is null before any Awake has run, and a later
        /// Awake replaces it.
        /// </summary>
        static public MainPlayerController Instance()
        {
            return s_instance;
        }

        /// <summary>
        /// Builds the key table in the order W, S, A, D. UpdateMoveData and OnLeaveForbidMove walk
        /// this table, so it must exist before the first Update.
        /// </summary>
        private void Awake()
        {
            s_instance = this;
            _moveKeyMask = new KeyCodeMask[(int)MoveKeyFalg.MKF_COUNT];
            for (int i = 0; i < (int)MoveKeyFalg.MKF_COUNT; i++)
            {
                _moveKeyMask[i] = new KeyCodeMask();
            }
            _moveKeyMask[0].keyCode = (int)KeyCode.W;
            _moveKeyMask[0].flag = MoveKeyFalg.MKF_FOWARD;
            _moveKeyMask[1].keyCode = (int)KeyCode.S;
            _moveKeyMask[1].flag = MoveKeyFalg.MKF_BACKWARD;
            _moveKeyMask[2].keyCode = (int)KeyCode.A;
            _moveKeyMask[2].flag = MoveKeyFalg.MKF_LEFT;
            _moveKeyMask[3].keyCode = (int)KeyCode.D;
            _moveKeyMask[3].flag = MoveKeyFalg.MKF_RIGHT;
        }

        /// <summary>
        /// Must run after a main player exists; otherwise it only logs an error and registers
        /// nothing.
        /// </summary>
        public void RegisterMoveListener()
        {
            if(!World.AoI.MainPlayer.isValid)
            {
                Module.Log.Error("MainPlayerController.InitPathControl mainplayer invalid");
                return;
            }
            World.AoI.MainPlayer.Instance().SetMainPlayerMoveListener(this);
        }

        /// <summary>
        /// Clears both key flags. If a key is still held in the next scene, UpdateMoveData then
        /// sees a change from 0 and issues a fresh move.
        /// </summary>
        public void OnLeaveScene()
        {
            _cachedKeyFlag = 0;
            _currentKeyFlag = 0;
            _doPath = false;
        }
	    
        void Start () 
        {
        }
	
	    /// <summary>
	    /// Order matters: the camera transform is fetched before UpdateMoveData, because GetMoveDir
	    /// returns 0 without it. Any held key pauses the aux bot and resets the auto-disconnect
	    /// timer on every frame.
	    /// </summary>
	    void Update () 
        {
            if (_currentKeyFlag != 0)
            {
                AuxBotLogic.Instance().Pause();
                AoILogic.Instance().ResetAutoDisconnectTimer();
            }

            // Camera.main may not exist yet, so the lookup is retried each frame until it
            // succeeds.
            if (_cameraTransform == null)
            {
                Camera mainCamera = Camera.main;
                if (mainCamera)
                {
                    _cameraTransform = mainCamera.transform;
                }
            }
            UpdateMoveData();

            UpdateSprint(Time.deltaTime);
        }

        /// <summary>
        /// Adds frame time while sprinting and drains thew once at least CONSUME_THEW_INTERVAL
        /// (0.1s) has built up; at 60 fps that is about every sixth frame.
        /// </summary>
        private void UpdateSprint(float dt)
        {
            if (!GetSprinting())
            {
                return;
            }

            _consumeThewTimer += dt;            
            if (_consumeThewTimer >= CONSUME_THEW_INTERVAL)
            {
                ConsumeThew();
            }
        }


        /// <summary>
        /// Charges thew for the whole accumulated time rather than a fixed tick, so a long frame
        /// costs proportionally more. Example: timer 0.12 and SPRINT_CONSUME_THEW 10 cost 1.2 thew,
        /// so thew 1.0 clamps to 0 and the sprint ends. When the player is not valid, the timer
        /// keeps accumulating and is charged in full later.
        /// </summary>
        private void ConsumeThew()
        {
            if (!GetSprinting())
            {
                return;
            }

            if (!World.AoI.MainPlayer.isValid)
            {
                return;
            }

            // A sprint ban ends the sprint here instead of charging thew, and the timer is left as
            // it is.
            if (World.AoI.MainPlayer.Instance().IsForbidSprint())
            {
                EndSprinting();
                return;
            }
            
            float comsume = _consumeThewTimer * GlobalValueData.SPRINT_CONSUME_THEW;
            float thew = World.AoI.MainPlayer.Instance().GetThew() - comsume;
            if (thew < 0f)
            {
                thew = 0f;
            }
            World.AoI.MainPlayer.Instance().SetThew(thew);

            _consumeThewTimer = 0f;

            if (thew <= 0f)
            {
                EndSprinting();
            }
        }

        /// <summary>
        /// Calling this when not sprinting does nothing.
        /// </summary>
        public void EndSprinting()
        {
            if (!GetSprinting())
            {
                return;
            }
            SetSprinting(false);
        }

        /// <summary>
        /// Refuses to start with no thew left or while sprinting is banned. It resets the timer so
        /// time accrued before this sprint is not charged.
        /// </summary>
        public void StartSprinting()
        {
            if (GetSprinting())
            {
                return;
            }

            if (World.AoI.MainPlayer.Instance().GetThew() <= 0f)
            {
                return;
            }

            if (World.AoI.MainPlayer.Instance().IsForbidSprint())
            {
                return;
            }

            SetSprinting(true);

            _consumeThewTimer = 0f;
        }

        /// <summary>
        /// Reads the move keys into _currentKeyFlag. It issues one move or stop order only when
        /// that raw flag differs from _cachedKeyFlag, or when force is set. With no valid player,
        /// or while operations are forbidden, it returns before touching either flag.
        /// </summary>
        private void UpdateMoveData(bool force = false)
        {
            if (!World.AoI.MainPlayer.isValid)
            {
                return;
            }

            if (IsForbidOp())
            {
                return;
            }

            if (!World.AoI.MainPlayer.Instance().CanMove())
            {
                //如果不能移动，则不设置方向
                for (int i = 0; i < (int)MoveKeyFalg.MKF_COUNT; i++)
                {
                    // Releases are still recorded while movement is blocked, so a key let go
                    // during that time does not leave its bit set. Presses are not picked up until
                    // CanMove is true again.
                    if (Input.GetKeyUp((KeyCode)_moveKeyMask[i].keyCode))
                    {
                        SetDirKeyState(_moveKeyMask[i].flag, false);
                    }
                }
                return;
            }

            // Every bit is rebuilt from the current key state each frame; SetDirKeyState drops
            // these updates while the UI is taking text input.
            for (int i = 0; i < (int)MoveKeyFalg.MKF_COUNT; i++)
            {
                KeyCodeMask km = _moveKeyMask[i];
                if(km == null)
                {
                    continue;
                }
                if (Input.GetKey((KeyCode)km.keyCode))
                {
                    SetDirKeyState(km.flag, true);
                }
                else
                {
                    SetDirKeyState(km.flag, false);
                }
            }

            // tempCurrentKeyFlag is a copy, so opposing pairs can be cancelled for the move
            // decision while _cachedKeyFlag keeps the raw flag. Example: W+S gives 3, both bits
            // clear, leaving 0 and a stop. W+A+D gives 13, A and D clear, leaving 1 and a forward
            // move. Releasing D then changes the raw flag to 5, and a diagonal move is issued.
            bool keyFlagChanged = false;
            uint tempCurrentKeyFlag = _currentKeyFlag;
            if (_cachedKeyFlag != _currentKeyFlag || force)
            {
                _cachedKeyFlag = _currentKeyFlag;
                keyFlagChanged = true;

                if (BitHelper.CheckBit(tempCurrentKeyFlag, (uint)MoveKeyFalg.MKF_FOWARD) != 0 &&
                    BitHelper.CheckBit(tempCurrentKeyFlag, (uint)MoveKeyFalg.MKF_BACKWARD) != 0)
                {
                    BitHelper.ClearBit(ref tempCurrentKeyFlag, (uint)MoveKeyFalg.MKF_FOWARD);
                    BitHelper.ClearBit(ref tempCurrentKeyFlag, (uint)MoveKeyFalg.MKF_BACKWARD);
                }

                if (BitHelper.CheckBit(tempCurrentKeyFlag, (uint)MoveKeyFalg.MKF_LEFT) != 0 &&
                    BitHelper.CheckBit(tempCurrentKeyFlag, (uint)MoveKeyFalg.MKF_RIGHT) != 0)
                {
                    BitHelper.ClearBit(ref tempCurrentKeyFlag, (uint)MoveKeyFalg.MKF_LEFT);
                    BitHelper.ClearBit(ref tempCurrentKeyFlag, (uint)MoveKeyFalg.MKF_RIGHT);
                }

                _doPath = tempCurrentKeyFlag != 0;
            }

            if (keyFlagChanged)
            {
                DebugLogic.Instance().OnManualOperating();

                // Every key change first stops pathfinding, so manual keys override an active
                // path.
                PathController.Instance().StopPathFinding();
                if (_doPath)
                {
                    // Standing up from hunker uses up this change. _cachedKeyFlag is already
                    // updated, so no move is sent until the set of held keys changes again.
                    if(World.AoI.MainPlayer.Instance().IsHunker())
                    {
                        CancelHunker();
                        return;
                    }
                    
                    if(!World.AoI.MainPlayer.Instance().CanMove())
                    {
                        return;
                    }

                    QuestAutoCollect.Instance().EndAutoCollect();
                    PathController.Instance().CancelPath();
                    PathController.Instance().CancelMapPath();
                    // The yaw comes from GetMoveDir applied to the cancelled flag, not the raw
                    // one.
                    World.AoI.MainPlayer.Instance().SetMoveByDir(GetMoveDir(tempCurrentKeyFlag));                    
                    MoveRequestController.Instance().Request();
                }
                else
                {
                    // All keys are released or cancelled out, so both paths are dropped and a stop
                    // is sent.
                    PathController.Instance().CancelPath();
                    PathController.Instance().CancelMapPath();
                    World.AoI.MainPlayer.Instance().SetMoveByStop();
                    MoveRequestController.Instance().Request();
                }
            }
        }

        /// <summary>
        /// Acts only on a real change. Forbidding clears _cachedKeyFlag but not _currentKeyFlag, so
        /// after the ban lifts, held keys make the next UpdateMoveData see a difference and reissue
        /// the move. Lifting the ban does nothing more here.
        /// </summary>
        public void ForbidOp(bool isForbid)
        {
            if (_isForbidMove == isForbid)
            {
                return;
            }

            _isForbidMove = isForbid;
            if (_isForbidMove)
            {
                _doPath = false;
                _cachedKeyFlag = 0;
                PathController.Instance().StopPathFinding();
                TouchController.Instance().ResetJoyStick();
                StopMainPlayer();
            }

        }

        public bool IsForbidOp()
        {
            return _isForbidMove;
        }

        /// <summary>
        /// Sets bits for keys held right now and forces one UpdateMoveData, so movement resumes
        /// without waiting for a key change. Bits of keys not held are left as they are.
        /// OnCanMoveChange calls this when movement becomes allowed.
        /// </summary>
        public void OnLeaveForbidMove()
        {
            bool doPath = false;
            for (int i = 0; i < (int)MoveKeyFalg.MKF_COUNT; i++)
            {
                if (Input.GetKey((KeyCode)_moveKeyMask[i].keyCode))
                {
                    doPath = true;
                    SetDirKeyState(_moveKeyMask[i].flag, true);
                }
            }
            if(doPath)
            {
                UpdateMoveData(true);
            }
        }

        //强行停过角色后调用，同步一下无键盘时，不寻路的状态，防止状态残留
        public void OnEnterForbidMove()
        {
            _currentKeyFlag = 0;
        }

        /// <summary>
        /// _resetAuxbotPos is set by MoveToPosition and otherwise only read or written through
        /// these two accessors.
        /// </summary>
        public bool NeedResetAuxbotPos()
        {
            return _resetAuxbotPos;
        }

        public void SetNeedResetAuxbotPos(bool isReset)
        {
            _resetAuxbotPos = isReset;
        }

        /// <summary>
        /// The movement checks apply only when a main player is valid. The ray from the camera
        /// through the screen point is cast up to 50 units. A miss starts no path, but a move
        /// request is still sent.
        /// </summary>
        public void MoveToPosition(Vector3 mousePos)
        {
            if (World.AoI.MainPlayer.isValid)
            {
                if (!World.AoI.MainPlayer.Instance().CanMove())
                {
                    return;
                }

                if (World.MapManager.Instance().IsLoading())
                {
                    return;
                }

                if (IsForbidOp())
                {
                    return;
                }
            }

            _resetAuxbotPos = true;//牵引状态分辨寻路来源不同，暂时先默认所有寻路都牵引回来

            RaycastHit hit;
            Camera camera = Camera.main;
            Ray ray = camera.ScreenPointToRay(mousePos);
            if(Physics.Raycast(ray, out hit, 50))
            {
                PathController.Instance().StartPath(MapManager.Instance().GetCurrentMap(), hit.point.x, hit.point.z, true, null);                
            }
            MoveRequestController.Instance().Request();
        }

        /// <summary>
        /// Always updates the local move. A request is sent only when the player was not already
        /// moving (moveOp 1, the same value as MoveDataOp_Move) or when the yaw changed, so holding
        /// a steady heading sends no further requests.
        /// </summary>
        public void MoveByDir(float dir)
        {
            if(!World.AoI.MainPlayer.Instance().CanMove())
            {
                return;
            }

            if (MapManager.Instance().IsLoading())
            {
                Module.Log.Info("loading can not move.");
                return;
            }

            bool needRequest = false;
            World.AoI.MoveDataEx moveDataEx = World.AoI.MainPlayer.Instance().GetMoveDataEx();
            if (moveDataEx.moveOp != 1)
            {
                needRequest = true;
            }
            else if (moveDataEx.location.dir != dir)
            {
                needRequest = true;
            }
            
            AuxBotLogic.Instance().Pause();
            QuestAutoCollect.Instance().EndAutoCollect();

            World.AoI.MainPlayer.Instance().SetMoveByDir(dir);
            if (needRequest)
            {
                MoveRequestController.Instance().Request();
            }
        }

        /// <summary>
        /// Cancels only the point path, not the map path, before stopping and requesting.
        /// </summary>
        public void StopMainPlayer()
        {
            if (!World.AoI.MainPlayer.isValid)
            {
                return;
            }

            PathController.Instance().CancelPath();
            World.AoI.MainPlayer.Instance().SetMoveByStop();
            MoveRequestController.Instance().Request();            
        }

        public void SetSprinting(bool sprint)
        {
            _isSprinting = sprint;
        }

        public bool GetSprinting()
        {
            return _isSprinting;
        }

        /// <summary>
        /// Turns the cancelled key flag into a world yaw relative to the camera. Single keys use
        /// the camera's forward or right axis; diagonals shift the forward or backward yaw by a
        /// quarter pi (45 degrees). Once opposing pairs are cleared, every non-zero flag matches a
        /// case; a flag of 0 or a missing camera gives 0.
        /// </summary>
        private float GetMoveDir(uint keyFlag)
        {
            if (_cameraTransform == null)
            {
                return 0f;
            }

            float moveDir = 0f;

            switch (keyFlag)
            {
                case (uint)MoveKeyFalg.MKF_FOWARD:
                    {
                        moveDir = MathLib.GetYawFromDirection3D(_cameraTransform.forward);
                    }
                    break;
                case (uint)MoveKeyFalg.MKF_BACKWARD:
                    {
                        moveDir = MathLib.GetYawFromDirection3D(-_cameraTransform.forward);
                    }
                    break;
                case (uint)MoveKeyFalg.MKF_LEFT:
                    {
                        moveDir = MathLib.GetYawFromDirection3D(-_cameraTransform.right);
                    }
                    break;
                case (uint)MoveKeyFalg.MKF_RIGHT:
                    {
                        moveDir = MathLib.GetYawFromDirection3D(_cameraTransform.right);
                    }
                    break;
                case (uint)(MoveKeyFalg.MKF_FOWARD | MoveKeyFalg.MKF_LEFT):
                    {
                        moveDir = MathLib.GetYawFromDirection3D(_cameraTransform.forward) - MathConst.PI * 0.25f;
                    }
                    break;
                case (uint)(MoveKeyFalg.MKF_BACKWARD | MoveKeyFalg.MKF_LEFT):
                    {
                        moveDir = MathLib.GetYawFromDirection3D(-_cameraTransform.forward) + MathConst.PI * 0.25f;
                    }
                    break;
                case (uint)(MoveKeyFalg.MKF_RIGHT | MoveKeyFalg.MKF_FOWARD):
                    {
                        moveDir = MathLib.GetYawFromDirection3D(_cameraTransform.forward) + MathConst.PI * 0.25f;
                    }
                    break;
                case (uint)(MoveKeyFalg.MKF_BACKWARD | MoveKeyFalg.MKF_RIGHT):
                    {
                        moveDir = MathLib.GetYawFromDirection3D(-_cameraTransform.forward) - MathConst.PI * 0.25f;
                    }
                    break;
            }

            return moveDir;
        }

        /// <summary>
        /// Only clears the hunker status bit locally. Callers return right after it, so standing up
        /// and moving never happen in the same call.
        /// </summary>
        public void CancelHunker()
        {
            if(World.AoI.MainPlayer.Instance().IsHunker())
            {
                World.AoI.MainPlayer.Instance().UpdateLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_HUNKER, false);                
                return;
            }
        }

        /// <summary>
        /// Clears riding locally, refreshes the aux bot's ride state, and sends RequestCancelRide
        /// to the server. Does nothing when not riding.
        /// </summary>
        public void CancelRide()
        {
            if (World.AoI.MainPlayer.Instance().IsRide())
            {
                World.AoI.MainPlayer.Instance().UpdateLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_RIDE, false);
                AuxBotLogic.Instance().UpdateRideStatus();

                TELNERIO.Proto.C2SS_Common.RequestCancelRide csmg = new TELNERIO.Proto.C2SS_Common.RequestCancelRide();
                CommManager.Instance().Send(csmg);
            }
        }


        /// <summary>
        /// Reacts only when an auto-attack template is set and the dead object is an NPC of that
        /// template. If the player holds loot rights, an auto pick-up is requested for that NPC.
        /// The 0.5s delay is set either way.
        /// </summary>
        public void OnNPCDeath(ulong aoiID)
        {
            if(_autoAttackNPCTemplateID == 0)
            {
                return;
            }
            AoIObject aoiObj = AoIObjectManager.Instance().GetAoIObject(aoiID);
            if (aoiObj == null || !aoiObj.IsNPC())
            {
                return;
            }
            World.AoI.NPC npc = aoiObj as World.AoI.NPC;
            if (npc == null || npc.GetTemplateID() != _autoAttackNPCTemplateID)
            {
                return;
            }

            if (npc.GetPlayerHasLootBelong())
            {
                TELNERIO.Proto.C2SS_Loot.RequestAutoPickUp csmg = new TELNERIO.Proto.C2SS_Loot.RequestAutoPickUp();
                csmg.npcs.Add(npc.GetAoIID());
                World.CommManager.Instance().Send(csmg);
            }

            _autoAttackDelayTimer = 0.5f;//延时一下, 让背包数据与掉落数据同步
        }

        /// <summary>
        /// While the UI reports text input, both presses and releases are dropped, so typing
        /// W/A/S/D does not move the player. A bit already set stays set until input ends and the
        /// next UpdateMoveData clears it.
        /// </summary>
        private void SetDirKeyState(MoveKeyFalg moveKeyFlag, bool RaiseKey)
        {            
            if (Engine.UI.UIManager.Instance().IsInputing())
            {
                return;
            }

            if (RaiseKey)
            {
                DebugLogic.Instance().OnManualOperating();
            }

            if (RaiseKey)
            {
                BitHelper.SetBit(ref _currentKeyFlag, (uint)moveKeyFlag);
            }
            else
            {
                BitHelper.ClearBit(ref _currentKeyFlag, (uint)moveKeyFlag);
            }
        }

        /// <summary>
        /// Sync only; ForceSyncMoveData calls Request before this.
        /// </summary>
        public void SyncMoveData()
        {
            MoveRequestController.Instance().Sync();
        }

        public void ForceSyncMoveData()
        {
            MoveRequestController.Instance().Request();
            SyncMoveData();
        }

        /// <summary>
        /// Decides what a click on an object means, then either interacts at once or paths to it.
        /// For NPCs, dead with loot rights, no-combat or friendly count as non-combat, and other
        /// living NPCs as combat. Pets are ignored, and a dead NPC without loot rights does
        /// nothing. Collect objects are non-combat, hostile costars are combat. Both kinds go
        /// through the same steps below.
        /// </summary>
        public void RequestClickAoIObject(ulong aoiId, bool needCombine = false, bool showUnreachMsg = true)
        {
            if (aoiId == 0)
            {
                return;
            }

            AoIObject aoiObj = AoIObjectManager.Instance().GetAoIObject(aoiId);
            if (aoiObj == null)
            {                
                Module.Log.Error("MainPlayerController.RequestClickAoIObject can't find the aoiID:" + aoiId);
                return;
            }

            bool bInteract = false;
            bool bUnInteract = false;
            ushort templateID = 0;
            if (aoiObj.IsNPC())
            {
                NPC npc = aoiObj as NPC;
                templateID = npc.GetTemplateID();
                if (npc.IsDead())
                {
                    if(npc.GetPlayerHasLootBelong())
                    {
                        bUnInteract = true;
                    }
                }
                else if (npc.IsNoCombatNPC())
                {
                    bUnInteract = true;
                }
                else if (npc.IsFriendly())
                {
                    bUnInteract = true;
                }
                else
                {
                    bInteract = true;
                }

                if (npc.IsPetNPC())//忽略宠物
                {
                    bUnInteract = false;
                    bInteract = false;

                    return;
                }
            }
            else if (aoiObj.IsCollectObject())
            {
                bUnInteract = true;
            }
            else if (aoiObj.IsCostar() && aoiObj.IsHostile())
            {
                bInteract = true;
            }

            if(!bInteract && !bUnInteract)
            {
                return;
            }

            // The target is set before the hunker and moving checks, so even a refused click
            // changes the selection.
            AoILogic.Instance().SetTarget(aoiId);

            if (World.AoI.MainPlayer.Instance().IsHunker())
            {
                CancelHunker();
                return;
            }
            
            // A click while moving is refused with an error log and is not queued.
            if (World.AoI.MainPlayer.Instance().GetMoveDataEx().moveOp == 1)
            {
                Module.Log.Error("MainPlayerController.RequestClickAoIObject can't do that in moving");
                return;
            }

            // equalDist becomes false only when the two objects are not connected and no path to
            // the target could be started. With showUnreachMsg false, as when called from
            // OnPathFinished, that case falls through to the distance test instead of stopping.
            float dist = 0f;
            bool equalDist = true;
            if (!AoIObjectManager.Instance().CheckConnectiveDistance(World.AoI.MainPlayer.Instance(), aoiObj, out dist))
            {
                if (
                    !PathController.Instance().StartPath(
                        MapManager.Instance().GetCurrentMap(), 
                        aoiObj.GetLocationEx().pos.x, 
                        aoiObj.GetLocationEx().pos.z, 
                        false, 
                        this, 
                        aoiId, 
                        PathTargetFlagAoIID, 
                        0, 
                        false
                    ))
                {
                    equalDist = false;
                }
            }

            if (showUnreachMsg && (!equalDist))
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.PATH_CANNOT_FIND);
                return;
            }

            // Reach is 2 plus both model distances. Example: model distances 0.5 and 1.0 give 3.5.
            // At dist 5 a path is started with this object as listener; at dist 3 the player
            // stops, faces the target, syncs and sends RequestClickNpc.
            float distance = 2f + World.AoI.MainPlayer.Instance().GetModelDist() + aoiObj.GetModelDist();

            if (dist > distance)
            {

                PathController.Instance().StartPath(
                        MapManager.Instance().GetCurrentMap(), 
                        aoiObj.GetLocationEx().pos.x,
                        aoiObj.GetLocationEx().pos.z, 
                        false, 
                        this, 
                        aoiId, 
                        PathTargetFlagAoIID, 
                        0, 
                        false
                    );
            }
            else										 
            {
                PathController.Instance().CancelPath();
                PathController.Instance().CancelMapPath();
                World.AoI.MainPlayer.Instance().SetMoveByStop();
                World.AoI.MainPlayer.Instance().SetFaceToTarget(aoiObj,false);
                ForceSyncMoveData();

                TELNERIO.Proto.C2SS_Common.RequestClickNpc ccn = new TELNERIO.Proto.C2SS_Common.RequestClickNpc();
                ccn.npc_aoi_id = aoiId;
                CommManager.Instance().Send(ccn);                
            }
        }

        /// <summary>
        /// Skips every check in RequestClickAoIObject and sends the click for the given id at once.
        /// </summary>
        public void ForceRequestClickNPC(ulong aoiId)
        {
            //如果正在寻路，必须清除掉，否则MainPlayerController中的寻路回调会起作用
            PathController.Instance().CancelPath();
            PathController.Instance().CancelMapPath();

            //限制主角在menu过程中不Sync移动停止方向
            World.AoI.MainPlayer.Instance().SetMoveByStop();
            ForceSyncMoveData();

            TELNERIO.Proto.C2SS_Common.RequestClickNpc ccn = new TELNERIO.Proto.C2SS_Common.RequestClickNpc();
            ccn.npc_aoi_id = aoiId;
            CommManager.Instance().Send(ccn);
        }

        /// <summary>
        /// Casts the ride skill for a long trip. It needs a valid player that is not already
        /// riding, has a ride, can move and is not banned from riding. A target on another map
        /// always qualifies. On this map a negative target coordinate means no target; otherwise
        /// the distance must be at least 16. Example: player at (0,0) and target (10,10) give 200
        /// &lt; 256, no ride; target (12,12) gives 288, ride.
        /// </summary>
        public void CheckAutoRide()
        {
            if(!World.AoI.MainPlayer.isValid)
            {
                return;
            }

            if (World.AoI.MainPlayer.Instance().IsRide())
            {
                return;
            }

            if(World.AoI.MainPlayer.Instance().GetRidable() == 0)
            {
                return;
            }

            if(!World.AoI.MainPlayer.Instance().CanMove() || World.AoI.MainPlayer.Instance().IsForbidRide())
            {
                return;
            }

            bool start = false;
            if(PathController.Instance().GetTargetMapID() != 0)
            {
                start = true;
            }
            else
            {
                float targetX = PathController.Instance().GetTargetPosX();
                float targetZ = PathController.Instance().GetTargetPosZ();

                if(targetX < 0 || targetZ < 0)
                {
                    return;
                }

                Vector3 mainPlayerPos = World.AoI.MainPlayer.Instance().GetLocationEx().pos;
                float dx1 = mainPlayerPos.x - targetX;
                float dz1 = mainPlayerPos.z - targetZ;

                float distanceSqr = dx1 * dx1 + dz1 * dz1;

                if (distanceSqr >= MIN_DISTANCE_SQR)
                {
                    start = true;
                }
            }

            if(start)
            {
                SkillLogic.Instance().UseRideSkill();
            }
        }


        public void OnMoveToArrive()
        {
            PathController.Instance().OnMoveToArrive();            
        }

        public void OnMoveToBlock()
        {
            PathController.Instance().OnMoveToBlock();
        }

        /// <summary>
        /// A direction change caused by a block only re-sends the move; the path is kept.
        /// </summary>
        public void OnMoveDirChangeOnBlock(float oldDir, float newDir)
        {
			MoveRequestController.Instance().Request();
        }

        /// <summary>
        /// A fully blocked direction drops both the point path and the map path, then sends the
        /// resulting move state.
        /// </summary>
        public void OnMoveDirBlock()
        {
            PathController.Instance().CancelPath();
            PathController.Instance().CancelMapPath();			
			MoveRequestController.Instance().Request();
        }

        /// <summary>
        /// Answers whether a path target is already within reach, meaning 1 plus both model
        /// distances. An object-id target must still exist. For a template target, any living NPC
        /// of that template in reach counts. Follow targets and targetID 0 always answer false.
        /// </summary>
        public bool CheckPathFinished(ulong targetID,uint pathFlag,uint targetParam)
        {
            if (targetID == 0)
            {
                return false;
            }

            float dist = 0f;
            if (pathFlag == PathTargetFlagAoIID)
            {
                AoIObject obj = AoIObjectManager.Instance().GetAoIObject(targetID);
                if(obj == null)
                {
                    return false;
                }
                return CheckCanInteract(obj, 1f, ref dist);
            }
            else if (pathFlag == PathTargetFlagNPCTemplate)
            {
                Dictionary<ulong, AoIObject> aois = AoIObjectManager.Instance().AoIObjects;
                foreach (KeyValuePair<ulong, AoIObject> item in aois)
                {
                    AoIObject obj = item.Value;
                    if(!obj.IsNPC())
                    {
                        continue;
                    }

                    NPC npc = obj as NPC;
                    if (npc == null)
                    {
                        continue;
                    }

                    // Here targetID carries the template id, compared after the template is
                    // widened to uint.
                    if(npc.GetTemplateID() != (uint)targetID)
                    {
                        continue;
                    }
                    
                    if (npc.IsDead())
                    {
                        continue;
                    }

                    if (CheckCanInteract(npc, 1f, ref dist))
                    {
                        return true;
                    }
                }
            }
            else if(pathFlag == PathTargetFlagFollow)
            {
                Module.Log.Info("MainPlayerController.CheckPathFinished not implement");
            }

            return false;
        }

        /// <summary>
        /// MapLogic is notified first, even when there is no target. An object target is then
        /// clicked without the unreachable message. For a template target, the nearest living NPC
        /// of it within 16 units is chosen. If a quest still needs that NPC, a hostile one starts
        /// the quest aux bot and a non-hostile one on an auto-collect quest starts auto collect;
        /// otherwise the NPC is clicked.
        /// </summary>
        public void OnPathFinished(ulong targetObjID, uint pathFlag, uint targetParam)
        {
            MapLogic.Instance().OnCancelPath();

            if (targetObjID == 0)
            {
                return;
            }
            
            if (pathFlag == PathTargetFlagAoIID)
            {
                RequestClickAoIObject(targetObjID, false, false);
            }
            else if (pathFlag == PathTargetFlagNPCTemplate)
            {
                ulong npcAoiID = 0;
                if (HasCanInteractNPC((ushort)targetObjID, INTERACT_DISTANCE_PATHFIND_TEMPLATE, true, out npcAoiID))
                {
                    Dictionary<ushort, QuestDataEx> quests = QuestDataManager.Instance().allQuestData;
                    QuestDataEx currentQuest = null;
                    ushort targetNpcTmplID = (ushort)targetObjID;
                    // When several quests need the same NPC, the first one in the dictionary's
                    // enumeration order is used.
                    foreach (KeyValuePair<ushort, QuestDataEx> item in quests)
                    {
                        QuestDataEx quest = item.Value;
                        if (quest.IsNPCTargetNotFinish(targetNpcTmplID))
                        {
                            currentQuest = quest;
                            break;
                        }
                    }

                    bool beginAuxbot = false;
                    if (currentQuest != null)
                    {
                        AoIObject o = AoIObjectManager.Instance().GetAoIObject(npcAoiID);
                        if (o is World.AoI.NPC)
                        {
                            World.AoI.NPC npc = o as World.AoI.NPC;
                            if (npc != null)
                            {
                                if (npc.IsHostile())
                                {
                                    beginAuxbot = true;
                                    AuxBotLogic.Instance().BeginQuestAuxBot((ushort)currentQuest.quest_id, targetNpcTmplID);
                                }
                                else if (currentQuest.questTemplate.IsAutoCollect())
                                {
                                    QuestAutoCollect.Instance().BeginAutoCollect((ushort)currentQuest.quest_id, targetNpcTmplID);
                                    return;
                                }
                            }
                        }
                    }

                    if (!beginAuxbot)
                    {
                        RequestClickAoIObject(npcAoiID, false, false);
                    }

                }


            }
            else if (pathFlag == PathTargetFlagFollow)
            {
                Module.Log.Error("MainPlayerController.OnPathFinished not implement");
            }
        }


        /// <summary>
        /// For a template target, the destination is replaced by a random layout of that template
        /// on the now current map, written back through targetX and targetZ. With no layout, both
        /// keep the values they came in with.
        /// </summary>
        public void OnCrossMapLinkArrived(ulong linkTarget,uint pathFlag,uint targetParam,ref float  targetX,ref float targetZ)
        {
            if (pathFlag == PathTargetFlagNPCTemplate)
            {
                Vector3 pos = MainPlayer.Instance().GetLocationEx().pos;
                Layout layout = LayoutData.Instance().GetRandomLayout(MapManager.Instance().GetCurrentMap(), (uint)linkTarget);
                if (layout != null)
                {
                    targetX = layout.PosX;
                    targetZ = layout.PosZ;
                }
            }
            else if (pathFlag == PathTargetFlagFollow)
            {
                Module.Log.Error("MainPlayerController.OnCrossMapLinkArrived not implement");
            }
        }

        public void OnCancelPath()
        {
            MapLogic.Instance().OnCancelPath();
        }


        /// <summary>
        /// dist is written only when the two objects are connected; otherwise it keeps the caller's
        /// value. Reach is range plus both model distances, and a distance exactly equal to it
        /// counts as in reach.
        /// </summary>
        protected bool CheckCanInteract(AoIObject target, float range, ref float dist)
        {
            if (target == null)
            {
                return false;
            }

            float distInter = 0f;
            if (!AoIObjectManager.Instance().CheckConnectiveDistance(World.AoI.MainPlayer.Instance(), target, out distInter))
            {
                return false;
            }

            dist = distInter;

            float distance = range + World.AoI.MainPlayer.Instance().GetModelDist() + target.GetModelDist();
            if (distInter > distance)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds the nearest NPC of a template within reach (skipping dead ones when ignoreDead is
        /// set) and returns its id. A zero template or a non-positive range returns false at once.
        /// Success is judged by aoiID != 0, so an NPC whose AoI id is 0 would read as not found.
        /// </summary>
        private bool HasCanInteractNPC(ushort templateId, float range, bool ignoreDead, out ulong aoiID)
        {
            aoiID = 0;
            float minDis = float.MaxValue;
            if (templateId == 0)
            {
                return false;
            }
            if (range <= 0)
            {
                return false;
            }

            float dist = 0f;
            Dictionary<ulong, AoIObject> monsters = AoIObjectManager.Instance().AoIObjects;
            foreach (KeyValuePair<ulong, AoIObject> item in monsters)
            {
                AoIObject obj = item.Value;
                if (!obj.IsNPC())
                {
                    continue;
                }

                NPC npc = obj as NPC;
                if (npc == null)
                {
                    continue;
                }

                if (npc.GetTemplateID() != templateId)
                {
                    continue;
                }

                if (ignoreDead && npc.IsDead())
                {
                    continue;
                }

                if (CheckCanInteract(npc, range, ref dist))
                {
                    if (dist < minDis)
                    {
                        aoiID = npc.GetAoIID();
                        minDis = dist;
                    }
                }
            }

            return aoiID != 0;
        }

        /// <summary>
        /// Cancels hunker and stops if the player was hunkering. Otherwise it ends the aux bot and
        /// auto collect, then starts a walk. orderMove false marks a request coming back from
        /// PathController; it is restarted as a follow path on _followTargetID and abandoned if it
        /// cannot start. With orderMove true, mapLinkID 0 means a plain position path with no
        /// listener, and a non-zero value is an NPC template target whose arrival this object
        /// handles.
        /// </summary>
        public void OnUIClickMapLink(ushort sourceMapID, float sourceMapX, float sourceMapZ, uint mapLinkID, bool orderMove=true)
        {
            if (World.AoI.MainPlayer.Instance().IsHunker())
            {
                CancelHunker();
                return;
            }

            AuxBotLogic.Instance().EndAuxBot();
            QuestAutoCollect.Instance().EndAutoCollect();
            //clear the cached quest npc
            if (orderMove)
            {
                ClearCachedQuestNPC();
            }
            CameraController.Instance().TweenPinchToWalk();

            if (!orderMove)//由pathcontroller发起的寻路，不用再发送pathcontroller
            {
                if (!PathController.Instance().StartPath(
                    sourceMapID,
                    sourceMapX,
                    sourceMapZ,
                    false,
                    this,
                    _followTargetID,
                    PathTargetFlagFollow,
                    0,
                    true
        ))
                {
                    ClearCachedQuestNPC();
                    return;
                }

            }
            else
            {
                if (mapLinkID == 0)
                {
                    PathController.Instance().StartPath(
                    sourceMapID,
                    sourceMapX,
                    sourceMapZ,
                    true,
                    null,
                    0,
                    0,
                    0,
                    true
                    );
                }
                else
                {
                    //如果成功进入寻路状态开始检测，传送门寻路，机关寻路目标无法靠过去后还会触发自动寻路
                    if (PathController.Instance().StartPath(
                   sourceMapID,
                   sourceMapX,
                   sourceMapZ,
                   false,
                   this,
                   mapLinkID,
                   PathTargetFlagNPCTemplate,
                   0,
                   true
                   ) && PathController.Instance().DoCheckPath())
                    {
                        // When the template path started and DoCheckPath returned true, auto ride
                        // is skipped.
                        return;
                    }
                }
            }


            // Reached after the plain path whether or not it started, after a successful follow
            // path, and after a template path that did not return above.
            CheckAutoRide();
        }

        /// <summary>
        /// Records the player position in s_curMainPlayerPos, then prefers a random layout of the
        /// template on the current map. mapID, posx and posz are used only when the current map has
        /// no such layout. The template id is passed as mapLinkID, so arrival is handled as a
        /// template target.
        /// </summary>
        public void GotoNPC(uint templateId,
            ushort mapID, float posx, float posz)
        {
            s_curMainPlayerPos.Set(MainPlayer.Instance().GetLocationEx().pos.x,
                                 MainPlayer.Instance().GetLocationEx().pos.y,
                                 MainPlayer.Instance().GetLocationEx().pos.z);

            ushort sourceMapID = MapManager.Instance().GetCurrentMap();
            Layout layout = LayoutData.Instance().GetRandomLayout(sourceMapID, templateId);
            if (layout != null)
            {
                Instance().OnUIClickMapLink(sourceMapID, layout.PosX, layout.PosZ, templateId);
            }
            else
            {

                Instance().OnUIClickMapLink(mapID, posx, posz, templateId);
            }
        }

        /// <summary>
        /// Walks to the template on the given map, at a random layout of it there.
        /// </summary>
        public void GotoNPC(uint templateId, ushort mapID)
        {
            // Nothing happens when this map has no layout of the template. Even when one exists,
            // the four-argument overload still goes to a layout on the current map if there is
            // one.
            Layout layout = LayoutData.Instance().GetRandomLayout(mapID, templateId);
            if (layout != null)
            {
                GotoNPC(templateId, mapID, layout.PosX, layout.PosZ);
            }
        }

        /// <summary>
        /// Goes to one specific layout and does nothing for an unknown layout id. targetID is
        /// passed as the template target for handling arrival.
        /// </summary>
        public void GotoLayout(uint targetID, ushort mapID, uint layoutId)
        {
            Layout layout = LayoutData.Instance().GetLayout(mapID, layoutId);
            if (layout == null)
            {
                return;
            }
            OnUIClickMapLink(mapID, layout.PosX, layout.PosZ, targetID);
        }

        public void GotoLayout(Layout layout)
        {
            if (layout == null)
            {
                return;
            }
            OnUIClickMapLink(layout.MapID, layout.PosX, layout.PosZ, layout.TemplateID);
        }

        /// <summary>
        /// Starts a plain path with this object as listener but no target id, and returns whether
        /// PathController accepted it.
        /// </summary>
        public bool FindPathOfBigMap(uint targetMapID,float targetX,float targetZ)
        {
            CameraController.Instance().TweenPinchToWalk();
            return PathController.Instance().StartPath(targetMapID, targetX, targetZ, true, this, 0, 0, 0, true);
            
        }

        private void ClearCachedQuestNPC()
        {
        }


        /// <summary>
        /// Only the change to movable is handled: keys still held are re-applied here and in the
        /// touch controller.
        /// </summary>
        public void OnCanMoveChange(bool canMove)
        {
            if (canMove)
            {
                OnLeaveForbidMove();
                TouchController.Instance().OnLeaveForbidMove();
            }
            else
            {
            }
        }

        /// <summary>
        /// The code compares moveOp with the literal 1, the same value as MoveDataOp_Move.
        /// </summary>
        private const int MoveDataOp_None = 0;
        private const int MoveDataOp_Move = 1;
        private const int MoveDataOp_Stop = 2;
        private const int MoveDataOp_Hunker = 3;
        /// <summary>
        /// The square of MIN_RIDE_DISTANCE, 256, compared with the squared distance in
        /// CheckAutoRide so no square root is needed.
        /// </summary>
        private const float MIN_DISTANCE_SQR = 16f * 16f;
        private const float MIN_RIDE_DISTANCE = 16f;

        /// <summary>
        /// Passed with StartPath and read back in CheckPathFinished, OnPathFinished and
        /// OnCrossMapLinkArrived to say what the target id means: an AoI object id, an NPC template
        /// id, or a follow target.
        /// </summary>
        public const uint PathTargetFlagNone = 0;
        public const uint PathTargetFlagAoIID = 1;
        public const uint PathTargetFlagNPCTemplate = 2;
        public const uint PathTargetFlagFollow = 3;
        /// <summary>
        /// Reach used for template targets on arrival in OnPathFinished.
        /// </summary>
        public const float INTERACT_DISTANCE_PATHFIND_TEMPLATE = 16f;
        public const float INTERACT_DISTANCE_AUTO_ATTACK_TEMPLATE = 16f;

        private const float CONSUME_THEW_INTERVAL = 0.1f;

        private const float MAX_AUTO_COMBAT_TIME = 0.5f;

        private static MainPlayerController s_instance = null;
        /// <summary>
        /// _cachedKeyFlag holds the raw key flag last acted on and _currentKeyFlag the raw flag
        /// read this frame; a move is issued only when they differ. _doPath records whether the
        /// cancelled flag still has a direction.
        /// </summary>
        private uint _cachedKeyFlag = 0;
        private uint _currentKeyFlag = 0;
        private bool _doPath = false;
        /// <summary>
        /// Filled in lazily by Update; GetMoveDir returns 0 while it is null.
        /// </summary>
        private Transform _cameraTransform = null;

        private bool _isForbidMove = false;
        private bool _isSprinting = false;
        /// <summary>
        /// Time since thew was last charged; reset when thew is charged and when a sprint starts.
        /// </summary>
        private float _consumeThewTimer = 0f;
        private bool _resetAuxbotPos = false;

        //自动拾取
        protected ushort _autoAttackNPCTemplateID = 0;
        private ulong _followTargetID = 0;
        protected float _autoAttackDelayTimer = MAX_AUTO_COMBAT_TIME;

        private KeyCodeMask[] _moveKeyMask = null;

        /// <summary>
        /// Written by the four-argument GotoNPC with the player's position at the time of the call.
        /// </summary>
        private static Vector3 s_curMainPlayerPos = Vector3.zero;
    }
}
