/*
 * Drives one loot model from the moment it is thrown out of a container until it is hidden.
 * SetLootInfo places it at the container's ground position, 0.5 above the terrain, and works out a
 * ballistic flight time with CalcFlyTime. Each Unity Update then integrates the height and slides
 * the model along a fixed yaw until that time runs out, after which it passes through SHOW into
 * CANPICK. SetDead and Leave mark it LEAVING. Leave also hides it and starts a 30 second
 * countdown, which LootObjectManager advances through UpdateLeaving before calling Dispose. The
 * entity and HUD panel are built by SetEntityFile, and only when the file name changes.
 */
using Data;
using Engine;
using System;
using UnityEngine;
using World.AoI;

namespace World.Loot
{
    /// <summary>
    /// 掉落物还未走到地图上, 作为飞行的掉落物
    /// </summary>
    public class LootObject : MonoBehaviour
    {
        /// <summary>
        /// Effect names come from FXNameGenerator with this prefix, so Leave can strip every
        /// attached effect by matching it.
        /// </summary>
        private const string LOOT_QUALITY_PREFIX = "LOOT_QUALITY:";
        /// <summary> 下线 </summary>
        public const int STATUS_LEAVING = 0;
        /// <summary> 跳跃 </summary>
        public const int STATUS_JUMP = 1;
        /// <summary> 展示 </summary>
        public const int STATUS_SHOW = 2;
        /// <summary> 可拾取 </summary>
        public const int STATUS_CANPICK = 3;
        /// <summary> 下线持续时间</summary>
        private const float LEAVE_DURATION = 30;
		/// <summary> 飞行物体高度 </summary>
		private const float FLY_HEIGHT = 0.5f;
        /// <summary> 比例</summary>
		private const float HUD_SCALE = 0.01f;
        /// <summary> 实体数据 </summary>
		private Entity mEntity;
        /// <summary> 实体文件名 </summary>
		private string mEntityFile;
        /// <summary> 离起始点的高度 </summary>
        private float mHeight;
        /// <summary> 垂直速度 </summary>
        private float mUpSpeed;

        /// <summary> 移动速度 </summary>
        private float mMoveSpeed;
        /// <summary> 到达目标位置的剩间时间 </summary>
        private float mRemainTime;
        /// <summary> 偏航角 </summary>
        private float mYaw;
        /// <summary> 对象编号 </summary>
        private uint mObjectID;
        /// <summary> 展示时间</summary>
        private float mShowTime;

        /// <summary> 掉落物容器AoIID </summary>
        private UInt64 mLootAoIID;
        /// <summary> 掉落物序列号 </summary>
        private UInt16 mLootSerialID;
        /// <summary> 所属角色 </summary>
        private UInt64 mBelongRoleID;
        /// <summary> 离场剩余时间 </summary>
        private float mLeaveTime;
        /// <summary> 动画状态 </summary>
        private int mStatus;

        /// <summary> 血条</summary>
        private HudPanel mHudPanel;
        /// <summary> 当前位置 </summary>
        private LocationEx mLocation = new LocationEx();
        /// <summary> 目标位置 </summary>
        private LocationEx mTargetLocation = new LocationEx();
        /// <summary>
        /// A shared scratch vector, reused by CalcFlyTime, MoveHorizontal and UpdateHudScale across
        /// all instances.
        /// </summary>
        static Vector3 sTempVec = new Vector3();
        /// <summary>
        /// Vertical acceleration in units per second squared. It is negative, so it pulls the
        /// height down. CalcFlyTime and MoveVertical both use it.
        /// </summary>
        public static float GRAVITY_FACTOR = -14.700001f;

        /// <summary>
        /// LootObjectManager calls this when a cached object's leave countdown expires. mEntityFile
        /// is not cleared.
        /// </summary>
        public void Dispose()
        {
            if (mHudPanel != null)
            {
                HudPanel.ToPool(mHudPanel);
                mHudPanel = null;
            }
            if (mEntity != null)
            {
                EntityManager.Instance().RemoveEntity(mEntity);
                mEntity = null;
            }
            mBelongRoleID = 0;
        }

        public bool IsDead()
        {
            // mStatus starts at 0, which is STATUS_LEAVING, so a fresh component reports dead
            // until SetLootInfo sets STATUS_JUMP.
            return mStatus == STATUS_LEAVING;
        }

        public bool CanPick()
        {
            return mStatus == STATUS_CANPICK;
        }

        public void SetCanPick()
        {
            mStatus = STATUS_CANPICK;
        }

        public void SetDead()
        {
            mStatus = STATUS_LEAVING;
        }

        public UInt64 GetLootAoIID()
        {
            return mLootAoIID;
        }

        public UInt16 GetLootSerialID()
        {
            return mLootSerialID;
        }

        public LocationEx GetLocation()
        {
            return mLocation;
        }

        public float GetLeaveTime()
        {
            return mLeaveTime;
        }

        public void SetBelongRoleID(UInt64 roleID)
        {
            mBelongRoleID = roleID;
        }

        public UInt64 GetBelongRoleID()
        {
            return mBelongRoleID;
        }

        public void SetObjectID(uint aoiID)
        {
            mObjectID = aoiID;
        }

        public uint GetObjectID()
        {
            return mObjectID;
        }

        public void Leave()
        {
            mStatus = STATUS_LEAVING;
            // Each call restarts the countdown at 30. The entity itself is kept, so a later loot
            // using the same file can reuse it; only the quality effects are removed.
            mLeaveTime = LEAVE_DURATION;

            if(mEntity != null)
            {
                mEntity.RemovePrefixComponents(LOOT_QUALITY_PREFIX);
            }

            gameObject.SetActive(false);
        }

        public void SetRenter(bool renter)
        {
            // Passing false leaves the status unchanged.
            if (renter)
            {
                mStatus = STATUS_CANPICK;
            }
        }

        /// <summary>
        /// 设置实体文件
        /// </summary>
        /// <param name="fileName"></param>
        public void SetEntityFile(string fileName)
        {
            // Returns early on the same name. An object reused for the same file therefore keeps
            // its entity and HUD, and the second call made by AddLootObject does nothing.
            if (mEntityFile == fileName)
            {
                return;
            }
            mEntityFile = fileName;
            CreateEntity();
            CreateHudPanel();
        }

        /// <summary>
        /// get entity file
        /// </summary>
        public string GetEntityFile()
        {
            return mEntityFile;
        }

        public void PlayAttachFX(string fxFile)
        {
            if (string.IsNullOrEmpty(fxFile))
            {
                return;
            }

            string fxName;
            // Fetch yields a unique name carrying LOOT_QUALITY_PREFIX. mEntity is used without a
            // check, so SetEntityFile must already have run.
            FXNameGenerator.Instance().Fetch(out fxName);
            mEntity.AddAttachment(fxName, fxFile, 0);
        }

        /// <summary>
        /// 创建动画实体
        /// </summary>
        private void CreateEntity()
        {
            if (mEntity == null)
            {
                // The entity is created once per component; later calls only load the new file
                // into it.
                mEntity = EntityManager.Instance().CreateEntity(gameObject);
            }
            mEntity.Load(mEntityFile);
        }

        public void SetLootInfo(UInt64 containerAoIID, UInt16 serialID, float upSpeed, float endX, float endZ, string roleName, UInt64 lootBelongRoleID)
        {
            AoIObject container = AoIObjectManager.Instance().GetAoIObject(containerAoIID);
            if (container == null)
            {
                // If the container is gone, the object marks itself leaving and keeps its old
                // fields. The manager then moves it into the leaving cache on its next Update.
                mStatus = STATUS_LEAVING;
                return;
            }

            mLootAoIID = containerAoIID;
            mLootSerialID = serialID;
            mLocation.pos.x = container.GetMoveDataEx().location.pos.x;
            mLocation.pos.z = container.GetMoveDataEx().location.pos.z;
            // y starts at 0. MoveHorizontal later sets the real y from the terrain height plus
            // mHeight, which starts at FLY_HEIGHT.
            mLocation.pos.y = 0;
            mHeight = FLY_HEIGHT;
            mUpSpeed = upSpeed;
            mTargetLocation.pos.x = endX;
            mTargetLocation.pos.z = endZ;
            mTargetLocation.pos.y = 0;

            mBelongRoleID = lootBelongRoleID;
            mStatus = STATUS_JUMP;
            // CalcFlyTime reads mUpSpeed, mHeight and both locations, so it must run after they
            // are set. UpdateTranslate then moves the entity to the start point.
            CalcFlyTime();
            UpdateTranslate();
            SetHudRoleName(roleName);
        }

        /// <summary>
        /// get from location to target, the time of getting there
        /// </summary>
        private void CalcFlyTime()
        {
            // 根据高度计算出向上跳跃的初速度
            float speed = mUpSpeed * mUpSpeed + -2.0f * GRAVITY_FACTOR * mHeight;
            // speed holds v² = u² − 2gh for the landing. The negative root is the downward speed
            // at landing, and t = (v − u)/g. Example with u = 5, h = 0.5, g = −14.7: 25 + 14.7 =
            // 39.7, so v ≈ −6.30 and t ≈ (−6.30 − 5)/−14.7 ≈ 0.77 s. With u = 0, t ≈ 0.26 s.
            float upSpeed = -Mathf.Sqrt(speed);
            float t = (upSpeed - mUpSpeed) / GRAVITY_FACTOR;
            mRemainTime = t;

            // 计算到达平面目标位置的速度和时间
            sTempVec.x = mTargetLocation.pos.x - mLocation.pos.x;
            sTempVec.z = mTargetLocation.pos.z - mLocation.pos.z;
            sTempVec.y = 0;
            float mag = sTempVec.magnitude;
            // The horizontal speed covers the flat distance in the same time as the flight. For
            // example, 3 units over 0.77 s gives about 3.9 units/s. When the start equals the
            // target, the speed is 0.
            mMoveSpeed = mag / mRemainTime;
            mYaw = MathLib.GetYawFromDirection3D(sTempVec);
        }

        public void SetLocation(float x, float z)
        {
            mLocation.pos.x = x;
            mLocation.pos.z = z;
        }

        public void SetTargetPos(float x, float z)
        {
            mTargetLocation.pos.x = x;
            mTargetLocation.pos.z = z;
        }

        public void Update()
        {
            // Uses Unity's Time.deltaTime rather than a manager's elapse time. The vertical step
            // runs first, so MoveHorizontal places the model at this frame's height.
            float t = Time.deltaTime;
            switch (mStatus)
            {
                case STATUS_JUMP:
                    MoveVertical(t);
                    MoveHorizontal(t);
                    break;
                // SHOW lasts a single frame: the show time is decremented, then the status
                // switches to CANPICK straight away.
                case STATUS_SHOW:    // 设置可拾取动画
                    mShowTime -= t;
                    mStatus = STATUS_CANPICK;
                    break;
                default:
                    break;
            }
        }

        public void UpdateLeaving(float elapseTime)
        {
            // Only the countdown runs here; nothing moves. LootObjectManager calls this for cached
            // objects and disposes them once the value drops below 0.
            mLeaveTime -= elapseTime;
        }

        private void UpdateTranslate()
        {
            if (mEntity != null)
            {
                mEntity.SetTranslate(mLocation.pos);
            }
        }

        /// <summary>
        /// 平面移动
        /// </summary>
        /// <param name="elapseTime"></param>
        private void MoveHorizontal(float elapseTime)
        {
            // The direction is rebuilt from mYaw every frame and normalised. The y value comes
            // from MapManager's terrain height plus mHeight, so the loot follows the ground.
            MathLib.GetDirection3DFromYaw(mYaw, ref sTempVec);
            sTempVec.Normalize();
            float dis = mMoveSpeed * elapseTime;
            mLocation.pos.x += dis * sTempVec.x;
            mLocation.pos.z += dis * sTempVec.z;

            // 获得当前的高度。
            float y = 0;
            MapManager mapManager = WorldSingleton<MapManager>.Instance();
            mapManager.GetHeight(mLocation.pos.x, mLocation.pos.z, out y);
            mLocation.pos.y = y + mHeight;
            UpdateTranslate();
        }

        /// <summary>
        /// 垂直移动
        /// </summary>
        /// <param name="elapseTime"></param>
        private void MoveVertical(float elapseTime)
        {
            // This branch is reached only when the flight time is already 0 or less on entry. The
            // loot then lands at once with height 0.
            if (mRemainTime <= 0)
            {
                mHeight = 0;
                mStatus = STATUS_SHOW;
                mShowTime = GlobalValueData.LOOT_SHOW_TIME;
                return;
            }
            mRemainTime -= elapseTime;
            // On the final step the remaining time is clamped to 0 and the state switches to SHOW.
            // This frame's height change is still applied, and the clamp at 0 keeps the height
            // from going below the ground.
            if (mRemainTime < 0)
            {
                mRemainTime = 0;
                mStatus = STATUS_SHOW;
                mShowTime = GlobalValueData.LOOT_SHOW_TIME;
            }
            float endSpeed = mUpSpeed + GRAVITY_FACTOR * elapseTime;
            // Trapezoid step: the average of the start and end speeds times dt, which is exact
            // under constant gravity. Example with dt = 0.02 and u = 5: the end speed is 4.706,
            // and the height changes by 0.5 × 9.706 × 0.02 ≈ 0.097.
            float aveSpeed = 0.5f * (mUpSpeed + endSpeed) * elapseTime;
            mUpSpeed = endSpeed;
            mHeight += aveSpeed;
            if (mHeight < 0)
            {
                mHeight = 0;
            }
        }

        /// <summary>
        /// create hud panel
        /// </summary>
        private void CreateHudPanel()
        {
            // The pooled panel is placed under the "hud" child with identity local transform and
            // scale 1. UpdateHudScale then shrinks the "hud" node itself.
            GameObject root = transform.Find("hud").gameObject;
            if (root == null)
            {
                Module.Log.Error("Unit.CreateHudPanel can't find the hud");
                return;
            }

            mHudPanel = HudPanel.FromPool();
            if (mHudPanel == null)
            {
                Module.Log.Error("LootObject.CreateHudPanel can't create hudPanel");
                return;
            }
            mHudPanel.ShowHPBar(false);
            mHudPanel.ShowPowerBar(false);

            if (root)
            {
                mHudPanel.transform.parent = root.transform;
                mHudPanel.transform.localScale = Vector3.one;
                mHudPanel.transform.localRotation = Quaternion.identity;
                mHudPanel.transform.localPosition = Vector3.zero;
            }
            UpdateHudScale();
        }

        private void UpdateHudScale()
        {
            if (mHudPanel != null)
            {
                float ratio = HUD_SCALE;
                // The scale is applied to the "hud" node, not to the panel, so the panel shows at
                // 1/100 size. Nothing happens without a panel.
                sTempVec.Set(ratio, ratio, ratio);
                GameObject hud = transform.Find("hud").gameObject;
                if (hud != null)
                {
                    hud.transform.localScale = sTempVec;
                }
            }
        }

        private void SetHudRoleName(string roleName)
        {
            if (mHudPanel != null)
            {
                mHudPanel.SetRoleName(roleName);
            }
        }

        /// <summary>
        /// A single UniqueNameGenerator, created lazily on first use and shared by all LootObjects.
        /// </summary>
        private class FXNameGenerator
        {
            private static UniqueNameGenerator sInstance;

            /// <summary>
            /// get the fx name generator
            /// </summary>
            public static UniqueNameGenerator Instance()
            {
                if (sInstance == null)
                {
                    sInstance = new UniqueNameGenerator(LOOT_QUALITY_PREFIX);
                }
                return sInstance;
            }
        }
    }
}
