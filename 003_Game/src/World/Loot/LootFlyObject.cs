/*
 * Drives a loot effect that flies from a ground point to a node on a target object. Callers set
 * the speed with SetSeed, the start with SetLocation, the target with SetTarget and the flight
 * time with AutoSetFlyTimeByTarget. CreateFlyObject creates the effect entity. Each frame, Update
 * steers toward the target and counts the time down, telling the listener once through OnFlyEnd
 * when it runs out. The remaining time governs arrival, and the speed is raised when needed so the
 * effect reaches the target as the time ends.
 */
using Data;
using UnityEngine;

namespace World.Loot
{
    public class LootFlyObject : MonoBehaviour
    {
        World.AoI.LocationEx m_location = new World.AoI.LocationEx();
        Engine.Entity m_entity;
        float m_fLeftTimeSecond;
        float m_fFlyMeterSecond;
		ulong m_targetID;
		string m_nodePath;
        Vector3 m_moveSpeed = new Vector3();
        ILootFlyListener m_listener;

        public void Dispose()
        {
            if (m_entity != null)
            {
                Engine.EntityManager.Instance().RemoveEntity(m_entity);
                m_entity = null;
            }
        }

        /// <summary>
        /// Stops the flight without OnFlyEnd, since Update returns early once the time is used up.
        /// </summary>
        public void SetDead()
        {
            m_fLeftTimeSecond = 0f;
        }

        public void Leave()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// An object whose entity is still loading is not ready to be recycled.
        /// </summary>
        public bool CanBeRecycle()
        {
            if (m_entity != null)
            {
                return m_entity.IsLoadComplete();
            }
            return true;
        }

        public void SetSeed(float fFlyMeterSecond)
        {
            m_fFlyMeterSecond = fFlyMeterSecond;
        }

        /// <summary>
        /// y is taken from the map's ground height at x, z, so the effect starts on the terrain.
        /// </summary>
        public void SetLocation(float x, float z)
        {
            m_location.pos.x = x;
            m_location.pos.z = z;

            float fHeight;
            WorldSingleton<MapManager>.Instance().GetHeight(x, z, out fHeight);
            m_location.pos.y = fHeight;

            SetupFlyObject();
        }

        public void SetListener(ILootFlyListener listener)
        {
            m_listener = listener;
        }

        /// <summary>
        /// One scratch location shared by every instance; each call fills it before reading it.
        /// </summary>
        static World.AoI.LocationEx s_targetLocation = new World.AoI.LocationEx();
		/// <summary>
		/// When the target is set but the named node cannot be found, the path falls back to the
		/// fixed spine node.
		/// </summary>
		public void SetTarget(ulong targetID, string nodePath)
        {
            m_targetID = targetID;
			m_nodePath = nodePath;
			if (m_targetID != 0 && !FlyObject.GetAoIObjectTargetNodePosition(targetID, m_nodePath, ref s_targetLocation))
			{
				m_nodePath = "Bip01 Spine1";
			}
        }

        /// <summary>
        /// Flight time is horizontal distance over speed: 6 m at 4 m/s gives 1.5 s. SetSeed must
        /// come first, as the speed is the divisor. Under 0.1 m the time is 0 and the object is
        /// dead at once. If the target is missing, the time is left unchanged.
        /// </summary>
        public void AutoSetFlyTimeByTarget()
        {
			if(m_targetID == 0 || !FlyObject.GetAoIObjectTargetNodePosition(m_targetID, m_nodePath, ref s_targetLocation, true))
			{
				return;
			}
            Vector3 offset = (Vector3)s_targetLocation.pos - (Vector3)m_location.pos;
            offset.y = 0;
            float fTargetDistance = offset.magnitude;
            if (fTargetDistance < 0.1f)
            {
                m_fLeftTimeSecond = 0;
            }
            else
            {
                m_fLeftTimeSecond = fTargetDistance / m_fFlyMeterSecond;
            }
        }

        public bool IsDead()
        {
            return m_fLeftTimeSecond <= 0;
        }

        public void CreateFlyObject()
        {
            if (null != m_entity)
            {
                return;
            }
            m_entity = Engine.EntityManager.Instance().CreateEntity(this.gameObject);
            m_entity.Load(GlobalStringData.LOOT_FLY_FX, 0);
        }

        public void Update()
        {
            float fDeltaTime = Time.deltaTime;
            if (IsDead())
            {
                return;
            }
            UpdateMoveSpeed(fDeltaTime);
            SetupFlyObject();
            m_fLeftTimeSecond -= fDeltaTime;
            if (IsDead() && m_listener != null)
            {
                m_listener.OnFlyEnd(this);
            }
        }

        private void SetupFlyObject()
        {
            if ((bool)m_entity)
            {
                m_entity.SetTranslate(m_location.pos);
                float fYaw = MathLib.GetYawFromDirection3D(m_moveSpeed);

                m_entity.SetYaw(fYaw);
            }
        }

        /// <summary>
        /// Re-aims at the target's current node each frame. If the distance would be covered within
        /// this frame, the time left and the frame step both shrink to the arrival time. Speed is
        /// raised to distance over time left when too slow: 10 m with 2 s left at 4 m/s becomes 5
        /// m/s. The vertical step covers the same fraction of the height gap as the frame takes of
        /// the time left: a 2 m gap with 0.1 s of 1 s left moves 0.2 m.
        /// </summary>
        private void UpdateMoveSpeed(float fDeltaTime)
        {
			if(m_targetID != 0 && FlyObject.GetAoIObjectTargetNodePosition(m_targetID, m_nodePath, ref s_targetLocation, true))
			{

                Vector3 offset = (Vector3)s_targetLocation.pos - (Vector3)this.m_location.pos;
                m_moveSpeed.y = offset.y;
				offset.y = 0;
				float fTargetDistance = offset.magnitude;

				float flyTime = fTargetDistance / m_fFlyMeterSecond;
				if (flyTime < fDeltaTime)
					m_fLeftTimeSecond = fDeltaTime = flyTime;

                float fMeterSecond = fTargetDistance / m_fLeftTimeSecond;
                if (m_fFlyMeterSecond < fMeterSecond)
                    m_fFlyMeterSecond = fMeterSecond;

                // Below 0.01 m the heading is kept, since so short an offset gives no stable
                // direction.
                if (fTargetDistance > 0.01f)
                    this.m_location.dir = MathLib.GetYawFromDirection3D(offset);
                m_moveSpeed.y *= fDeltaTime / m_fLeftTimeSecond;
            }
            else
            {
                // A lost target is dropped for good. The object then flies on along its last
                // heading, with its last vertical step, until the time runs out.
                Module.Log.Error("FlyObject.Update target no existed:" + m_targetID);
                m_targetID = 0;
            }

            Vector3 vDir = MathLib.GetDirection3DFromYaw(this.m_location.dir);
            vDir.Normalize();
            // The horizontal step is speed times frame time along the heading, added to the
            // position together with the vertical step.
            float fDistance = m_fFlyMeterSecond * fDeltaTime;
            m_moveSpeed.x = vDir.x * fDistance;
            m_moveSpeed.z = vDir.z * fDistance;
            m_location.pos += m_moveSpeed;
        }
    }
}
