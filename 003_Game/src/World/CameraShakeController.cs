/*
 * Runs one camera shake at a time from a template looked up by ID. ActiveShake loads the template
 * and starts a countdown from its ActiveTime. Update counts that down each frame and clears the
 * state once it runs out. While the countdown is positive, CalculateShakeOffset moves a given
 * camera position along the template's direction. Starting a new shake always discards the current
 * one first.
 */
using Engine.Math;
using Engine.Utility;
using UnityEngine;
using Data;

namespace World
{
    /// <summary>
    /// 镜头震动控制器
    /// </summary>
    public class CameraShakeController : WorldSingleton<CameraShakeController>
    {                       
        /// <summary>
        /// 当前镜头震动数据模板
        /// </summary>
        private CameraShakeTemplate m_template;
        /// <summary>
        /// 震动剩余时间
        /// </summary>
        private float m_remainTime;
        
        public CameraShakeController()
        {
        }

        /// <summary>
        /// 更新
        /// </summary>        
        public override void Update(float dt)
        {
            base.Update(dt);

            if (m_template == null)
            {
                return;
            }

            if (m_remainTime <= 0)
            {
                return;
            }
            
            // The countdown uses Unity's frame delta. Once it reaches zero or below, the template
            // is dropped, so later offset calls return early.
            m_remainTime -= Time.deltaTime;
            if (m_remainTime <= 0)
            {
                ResetController();
            }
        }
                        
        /// <summary>
        /// 重置
        /// </summary>
        private void ResetController()
        {
            m_template = null;
            m_remainTime = 0;
        }

        /// <summary>
        ///  激活震动
        /// </summary>
        public void ActiveShake(ushort templateID)
        {
            // Resetting first means that a failed template lookup leaves no shake running, not the
            // previous one.
            ResetController();            
            m_template = CameraShakeData.Instance().GetShakeTemplate(templateID);
            if (m_template == null)
            {
                return;
            }
            m_remainTime = m_template.ActiveTime;
        }       

        /// <summary>
        /// 计算震动偏移
        /// </summary>        
        public void CalculateShakeOffset(ref Vector3 pos)
        {                
            if(m_template == null || m_remainTime <= 0)
            {
                return;
            }

            // execTime is the time since activation. The amplitude falls linearly from MaxDistance
            // by Attenuate per second and is floored at MinDistance. Example: with MaxDistance 1,
            // Attenuate 2 and MinDistance 0.2, 0.3 s in gives 0.4, while 0.5 s in gives 0, which
            // clamps to 0.2.
            float execTime = m_template.ActiveTime - m_remainTime;           
            float attenuate = -m_template.Attenuate * execTime + m_template.MaxDistance;
            if (attenuate < m_template.MinDistance)
            {
                attenuate = m_template.MinDistance;
            }            
            // The sine has period CircleTime. Negative half-waves are scaled to a fifth, so the
            // position swings forward along the direction further than it swings back.
            float perspDepth = attenuate * Mathf.Sin(2 * Mathf.PI / m_template.CircleTime * execTime);
            if (perspDepth < 0)
            {
                //加入抖动的凹陷处理
                perspDepth *= 0.2f;
            }
            pos.x += perspDepth * m_template.DirX;
            pos.y += perspDepth * m_template.DirY;
            pos.z += perspDepth * m_template.DirZ;
        }
    }
}
