/*
 * Moves one projectile each frame and notifies a listener when its flight time runs out. It flies
 * from the source's hang point either toward a target's hang point (homing) or along a fixed yaw
 * for a set distance, and can carry an effect entity with it. Nothing moves until the effect delay
 * has counted down; at that moment the source position is read again and the effect entity is
 * created. AutoSetFlyTime reads the speed, the source position and the target, so it must run
 * after SetSpeed, SetSource and SetTarget. The static scratch location and vector are shared by
 * all instances for target lookups.
 */
using UnityEngine;
using Module;
using Engine;
using Utils;
using Data;
using World.AoI;

namespace World
{
    public class FlyObject : MonoBehaviour
    {
        /// <summary>
        /// The component name passed to Entity.GetTargetNodePosition for every hang-point lookup,
        /// on both source and target.
        /// </summary>
        protected const string DEFAULT_FLYOBJ_TARGET_COMPONENT = "M_SKELETON"; // 飞行物的目标节点所在骨骼组件,硬编码
        /// <summary>
        /// The fallback node used when the requested hang point cannot be found on the source or
        /// the target.
        /// </summary>
        public const string DEFAULT_CHEST_NODE = "Bip01 Spine1"; // 胸口节点

        /// <summary>
        /// Compared with the lowercased effect name; a match, like an empty name, means no effect
        /// entity is created.
        /// </summary>
        private const string _flyFxType_None = "null"; // 飞行中无特效类型
        // fx
        private Entity m_flyFX = null; // 飞行特效
        private string m_flyFxName = null; // 飞行特效资源名
        /// <summary>
        /// Counts down in Update; while it is at or above 0 the object is not dead and does not
        /// move.
        /// </summary>
        private float m_flyFxRemainTime = 0f; // 飞行资源延迟加载时间
        // time
        private float m_remainTime = 0f; // 剩余飞行时间
        private float m_speed = 0f; // 飞行速度
        // source
        private AoI.LocationEx m_sourcePosDir = new LocationEx(); // 拥有者坐标点/目标角度
        /// <summary>
        /// The per-frame displacement in x and z. In homing flight y is the vertical step; in
        /// direction flight y holds a fixed height that was set from the source in SetSource.
        /// </summary>
        private Vector3 m_speedRate = new Vector3(); // 飞行速率
        private ulong m_srcAoIID = 0; // 拥有者AoIID
        private string m_srcHangPoint = null; // 拥有者挂载点
        private float m_srcScale = 0f; // 源角色的缩放比例
        // type
        private int m_type = 0; // 飞行物的飞行方式:0:目标,1:方向(直线)
        private float m_dir = 0f; // 使用方向时的目标角度，参考entity的目标角度系统
        private float m_distance = 0f; // 使用方向时的距离
        // listener
        private IFlyObjectListener m_listener = null; // 飞行物监听者
        private ulong m_lisExtendID = 0; // 飞行物监听者的扩展唯一识别码,仅传递不修改
        private ulong m_flyObjectID = 0; // 飞行物唯一识别码
        // target
        private ulong m_targetAoIID = 0; // 目标AoIID
        private string m_targetHangPoint = null; // 目标挂载点

        /// <summary>
        /// The object is still alive while the effect delay is non-negative, whatever the remaining
        /// time. After that it is dead once the remaining time is 0 or less.
        /// </summary>
        public bool IsDead()
        {
            if (m_flyFxRemainTime >= 0f)
                return false;
            return m_remainTime <= 0f;
        }

        public void SetFlyObjectID(ulong uid)
        {
            this.m_flyObjectID = uid;
        }

        public ulong GetFlyObjectID()
        {
            return this.m_flyObjectID;
        }

        public void SetFlyType(int type)
        {
            m_type = type;
        }

        public void SetFlyDir(float dir, float distance)
        {
            m_dir = dir;
            m_distance = distance;
        }

        public void Dispose()
        {
            if (m_flyFX != null)
            {
                EntityManager.Instance().RemoveEntity(m_flyFX);
                m_flyFX = null;
            }
        }

        public void SetFlyObject(string flyFx, float flyFxRemainTime)
        {
            this.m_flyFxName = flyFx;
            this.m_flyFxRemainTime = flyFxRemainTime;
        }

        public void SetListener(IFlyObjectListener listener, ulong extendID)
        {
            this.m_listener = listener;
            this.m_lisExtendID = extendID;
        }

        public void SetSpeed(float speed)
        {
            m_speed = speed;
        }

        private static LocationEx _targetLocEx = new LocationEx();
        private static Vector3 _dirFwd = new Vector3();
        public void SetTarget(ulong targetAoID, string hangPoint)
        {
            this.m_targetAoIID = targetAoID;
            this.m_targetHangPoint = hangPoint;
            // The lookup is strict (no default node), and it also fails when the target object is
            // missing, so either case switches the target to the chest node.
            if (m_targetAoIID != 0 && GetAoIObjectTargetNodePosition(targetAoID, hangPoint, ref _targetLocEx, false) == false)
                m_targetHangPoint = DEFAULT_CHEST_NODE; // the target myself has no HangPoint
        }

        // AoID/entity/component 本身内部的挂节点转换
        public static bool GetAoIObjectTargetNodePosition(AoIObject aoID, string hangPoint, ref LocationEx locEx, bool useDefaultHangPoint = true)
        {
            // Cleared first, so a failed call leaves the origin in locEx when the object is null,
            // or the object's own position and yaw when it has no entity.
            locEx.pos.Set(0f, 0f, 0f);
            locEx.dir = 0f;
            if (aoID == null)
            {
                Log.Error("FlyObject.GetAoIObjectTargetNodePosition target is null");
                return false;
            }
            LocationEx aoIdLocEx = aoID.GetLocationEx();
            locEx.dir = aoIdLocEx.dir;
            locEx.pos.Set(aoIdLocEx.pos.x, aoIdLocEx.pos.y, aoIdLocEx.pos.z);
            Entity entity = aoID.GetEntity();
            if (entity == null)
            {
                Log.Error("FlyObject.GetAoIObjectTargetNodePosition no entity");
                return false;
            }
            // On success the position is overwritten with the node's world position; the yaw stays
            // the object's own.
            return entity.GetTargetNodePosition(DEFAULT_FLYOBJ_TARGET_COMPONENT, hangPoint, ref locEx.pos, useDefaultHangPoint);
        }

        // 根据AoIID求AoIObject的可挂节点的坐标,返回是否成功
        public static bool GetAoIObjectTargetNodePosition(ulong uid, string hangPoint, ref LocationEx locEx, bool useDefaultHangPoint = true)
        {
            AoIObject targetAoID = AoIObjectManager.Instance().GetAoIObject(uid);
            return GetAoIObjectTargetNodePosition(targetAoID, hangPoint, ref locEx, useDefaultHangPoint);
        }

        /// <summary>
        /// Tries the given hang point strictly, then the chest node with the entity's default
        /// fallback allowed. The source id, node and scale are stored only when one of these
        /// succeeds.
        /// </summary>
        public bool SetSource(ulong srcAoIID, string srcHangPoint)
        {
            AoIObject src = AoIObjectManager.Instance().GetAoIObject(srcAoIID);
            if (!src)
            {
                Log.Error("FlyObject.SetSource can't find the source:" + srcAoIID);
                return false;
            }
            // find the hangPoint pos
            if (!GetAoIObjectTargetNodePosition(src, srcHangPoint, ref m_sourcePosDir, false))
            {
                srcHangPoint = DEFAULT_CHEST_NODE;
                if (!GetAoIObjectTargetNodePosition(src, srcHangPoint, ref m_sourcePosDir))
                    return false;
            }
            this.m_srcAoIID = srcAoIID;
            this.m_srcHangPoint = srcHangPoint;
            this.m_srcScale = src.GetScale();
            // Sets the initial travel direction from the source yaw and takes y from the source
            // height. Direction flight later uses that height as its constant altitude.
            m_speedRate = MathLib.GetDirection3DFromYaw(m_sourcePosDir.dir);
            m_speedRate.y = m_sourcePosDir.pos.y;
            UpdatePosition();
            return true;
        }

        protected void UpdatePosition()
        {
            // Before the effect entity exists, only the logical position advances and nothing
            // visible moves.
            if (m_flyFX)
            {
                m_flyFX.SetTranslate(m_sourcePosDir.pos);
                float yaw = MathLib.GetYawFromDirection3D(m_speedRate);
                m_flyFX.SetYaw(yaw);
            }
        }

        // 仅在没有配置时间时有效
        public void AutoSetFlyTime()
        {
            // With zero or negative speed the remaining time stays as it was, 0 on a new object.
            if (m_speed <= 0)
            {
                Log.Error("FlyObject.AutoSetFlyTime invalid speed");
                return;
            }
            switch (m_type)
            {
                case (int)EmFlyType.FT_TARGET: CalFlyTargetTime(); break;
                case (int)EmFlyType.FT_DIRECTION: CalFlyDirTime(); break;
            }
        }

        private void CalFlyDirTime()
        {
            // For example, a distance of 12 at speed 6 gives 2 seconds.
            m_remainTime = m_distance / m_speed;
        }

        private void CalFlyTargetTime()
        {
            // If the target is missing, the remaining time is left unchanged.
            if (m_targetAoIID == 0 || GetAoIObjectTargetNodePosition(m_targetAoIID, m_targetHangPoint, ref _targetLocEx) == false)
                return;
            // Uses horizontal distance only: a target offset of (3, 2, 4) gives 5, and at speed 10
            // that is 0.5 seconds.
            Vector3 dis = _targetLocEx.pos - m_sourcePosDir.pos;
            dis.y = 0;
            float distance = dis.magnitude;
            if (distance < 0.1f) // 距离太近直接飞过去
                m_remainTime = 0;
            else
                m_remainTime = distance / m_speed;
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            // This is the delay phase. When the delay expires, the source position is read again
            // in case the source moved, and the effect entity is spawned at that point.
            if (m_flyFxRemainTime >= 0)
            {
                m_flyFxRemainTime -= deltaTime;
                if (m_flyFxRemainTime >= 0)
                    return;
                if (m_srcAoIID != 0)
                    SetSource(m_srcAoIID, m_srcHangPoint);
                if (!string.IsNullOrEmpty(m_flyFxName) && m_flyFxName.ToLower() != _flyFxType_None)
                {
                    m_flyFX = EntityManager.Instance().CreateEntity(this.gameObject);
                    m_flyFX.Load(m_flyFxName, 0);
                    AoIObject aoIObj = AoIObjectManager.Instance().GetAoIObject(m_srcAoIID);
                    if (aoIObj != null)
                        m_flyFX.SetYaw(aoIObj.GetYaw());
                }
                deltaTime -= m_flyFxRemainTime;
            }
            if (IsDead())
                return;
            // Clamps the last step so the projectile does not overshoot: with 0.01 s remaining and
            // a frame of 0.016 s, it moves 0.01 s worth.
            if (m_remainTime <= deltaTime)
            {
                deltaTime = m_remainTime;
            }
            switch (m_type)
            {
                case (int)EmFlyType.FT_TARGET: UpdateFlyTarget(deltaTime); break;
                case (int)EmFlyType.FT_DIRECTION: UpdateFlyDir(deltaTime); break;
                default: Log.Error("FlyObject.Update unhandle type:" + m_type); return;
            }
            UpdatePosition();
            // 刷新剩余时间
            m_remainTime -= deltaTime;
            // Once IsDead is true, the early return above stops later frames, so the listener is
            // called at most once.
            if (IsDead() && m_listener != null)
                m_listener.OnFlyEnd(m_srcAoIID, m_targetAoIID, m_lisExtendID);
        }

        // 飞向目标点,速度控制
        private void UpdateFlyTarget(float deltaTime)
        {
            // Reads the target node again every frame, so the projectile follows a moving target.
            Vector3 direction;
            if (m_targetAoIID != 0 && GetAoIObjectTargetNodePosition(m_targetAoIID, m_targetHangPoint, ref _targetLocEx))
            {
                direction = _targetLocEx.pos - m_sourcePosDir.pos;
                m_speedRate.y = direction.y;
                direction.y = 0;
                float disLen = direction.magnitude;
                float forceTime = disLen / m_speed;
                // If the target is closer than one step, the flight is cut to the exact arrival
                // time.
                if (forceTime < deltaTime)
                {
                    m_remainTime = deltaTime = forceTime;
                }
                // Raises the speed so the remaining distance is covered in the remaining time: 8
                // units with 0.5 s left gives 16, so a speed of 10 becomes 16.
                float maxSpeed = disLen / m_remainTime;
                if (m_speed < maxSpeed)
                    m_speed = maxSpeed;
                if (disLen > 0.01f)
                    m_sourcePosDir.dir = MathLib.GetYawFromDirection3D(direction);
                // Spreads the height gap over the remaining time: a gap of 1 with a 0.1 s step and
                // 0.5 s left moves 0.2 up.
                m_speedRate.y = m_speedRate.y * deltaTime / m_remainTime;
            }
            else
            {
                Log.Error("FlyObject.Update target no existed:" + m_targetAoIID);
                // With the target cleared, later frames keep flying along the last yaw with the
                // last vertical step.
                m_targetAoIID = 0;
            }
            direction = MathLib.GetDirection3DFromYaw(m_sourcePosDir.dir);
            direction.Normalize();
            float s = m_speed * deltaTime;
            m_speedRate.x = direction.x * s;
            m_speedRate.z = direction.z * s;
            m_sourcePosDir.pos += m_speedRate;
        }
        
        // 单向直线飞行,速度控制
        private void UpdateFlyDir(float deltaTime)
        {
            // Direction flight uses the fixed yaw from SetFlyDir and never recomputes it.
            MathLib.GetDirection3DFromYaw(m_dir, ref _dirFwd);
            float s = m_speed * deltaTime;
            m_speedRate.x = _dirFwd.x * s;
            m_speedRate.z = _dirFwd.z * s;
            m_sourcePosDir.pos += m_speedRate;
            // Pins the height to the value from SetSource, so this flight stays level.
            m_sourcePosDir.pos.y = m_speedRate.y; // flyobject Y
        }
    }
}
