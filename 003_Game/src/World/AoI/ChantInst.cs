/*
 * Holds the state of one chant (a timed cast) that belongs to an AoIObject, and plays its periodic
 * fly effects as time advances. The owner sets the fields and calls Update every tick with elapsed
 * milliseconds. Update moves chantTime toward chantMaxTime and, for chant type 2 only, fires Act
 * once for each full interval that has passed. Act uses up one of chantIntervalCount and launches
 * a pooled fly object toward the target object or the target point. Reset returns every field to
 * its idle default.
 */
using Data;
using Engine;
using UnityEngine;

namespace World.AoI
{
    //
    // @brief 吟唱物体实例类，从属于AoIObject
    //
    public class ChantInst
    {
        public string chantName;                              // 演出的吟唱模型名称
        public ushort chantType;                              // 演出的吟唱类型
        public Vector3 targetPos = new Vector3();             // 目标位置,用于表现

        //Chant
        public bool showChantBar;
        public int chantMaxTime;                              // 演出的吟唱最大时间(毫秒)
        public int chantAct;                                  // 吟唱演出Act(-1代表不演出)
        public int interval;                                  // 吟唱演出的间隔时间(毫秒)
        public bool actAtStartTime = true;                    // 播放吟唱的时候是否演出
        public bool actFlyFX;                                 // 是否演出飞行计算

        public int chantTime;                                 // 演出的吟唱当前时间(毫秒)
        /// <summary>
        /// Milliseconds built up since the last Act; Update keeps the remainder that is smaller
        /// than interval for the next tick.
        /// </summary>
        public int chantLastInterval;
        /// <summary>
        /// Remaining number of Acts allowed; Act decrements it and does nothing once it reaches
        /// zero.
        /// </summary>
        public int chantIntervalCount;
        public ulong casterAoIID;                             // Aoi对象ID
        public ulong targetAoIID;                             // 目标对象的AoiID
        public IFlyObjectListener listener;                   // 飞行物监听接口
        public SkillTemplate skillTemplate;                   // 演出模板
        public SkillDisplay skillDisplay;                     // 演出的技能表现

        // 吟唱拥有者
        private AoIObject m_Owner;
        //
        // @brief 构造函数
        //
        public ChantInst()
        {
            // Calling Reset here sets the non-zero defaults that the field initializers do not
            // cover, such as chantAct = -1 and showChantBar = true.
            Reset();
        }

        //
        // @brief 设置该吟唱实例的拥有者
        //
        public void SetChantOwner(AoIObject aoiObj)
        {
            m_Owner = aoiObj;
        }

        //
        // @brief 复位到初始状态
        //
        public void Reset()
        {
            chantName = null;
            chantType = 0;
            chantMaxTime = 0;
            chantTime = 0;
            chantAct = -1;
            interval = 0;
            chantLastInterval = 0;
            actAtStartTime = true;
            actFlyFX = false;
            chantIntervalCount = 0;
            showChantBar = true;
            casterAoIID = 0;
            targetAoIID = 0;
            targetPos.Set(0.0f, 0.0f, 0.0f);
            skillTemplate = null;
            skillDisplay = null;
            listener = null;
           
        }

        //
        // @brief 是否吟唱中
        //
        public bool IsChanting()
        {
            // Any non-zero chantType counts as chanting, and Reset sets it back to 0.
            return chantType != 0;
        }
        //
        // @brief 更新吟唱
        //
        public void Update(int delta)
        {
            // Clamps the new time to chantMaxTime, so deltaTime is the time really consumed.
            // Example: chantTime 900, max 1000, delta 250 gives 1000 and deltaTime 100.
            int chantLeftTime = chantTime + delta;
            if (chantLeftTime > chantMaxTime)
            {
                chantLeftTime = chantMaxTime;
            }
            int deltaTime = chantLeftTime - chantTime;
            chantTime = chantLeftTime;

            // Once chantTime has reached chantMaxTime, deltaTime is 0, so no more Acts fire.
            // chantTime has already been written before this return.
            if (deltaTime <= 0)
                return;

            if (skillTemplate == null)
                return;

            // Only chant type 2 acts at intervals. Other types only advance chantTime.
            if (chantType == 2)
            {
                if(interval > 0)
                {
                    chantLastInterval += deltaTime;
                    // The loop catches up several intervals in one frame. Example: interval 300,
                    // carried 250, deltaTime 400 gives 650, so Act runs twice and 50 is carried.
                    while (chantLastInterval >= interval)
                    {
                        Act();
                        chantLastInterval -= interval;
                    }

                }
            }
        }

        //
        // @brief 演出吟唱
        //
        public void Act()
        {
            if(skillTemplate == null)
            {
                return;
            }
            if(chantIntervalCount <= 0)
            {
                return;
            }
            chantIntervalCount--;

            // 飞行计算
            if (skillTemplate.FlySpeed > 0.0f  && actFlyFX && skillDisplay != null)
            {
                 // 飞行特效的类型
                 //   0 从自身脚下发射到目标对象身体飞行计算
                 //   1 从自身脚下发射飞行到为目标点位置
                FlyObjectParam flyObjParam = Engine.Pool.SimplePool<FlyObjectParam>.FromPool();
                // Fly type 0 homes on the target object's hit node. Type 1 flies along a yaw
                // toward targetPos.
                if (targetAoIID != 0)
                {
                    flyObjParam.flyType = 0;
                    flyObjParam.targetAoIID = targetAoIID;
                    flyObjParam.targetNode = skillDisplay.FlyFXHitPoint;
                }
                else
                {
                    flyObjParam.flyType = 1;

                    if (m_Owner != null)
                    {
                        // Yaw of the vector from the owner's position to targetPos. Distance is
                        // the owner's model distance plus EffectDist1. Without an owner, neither
                        // value is assigned here.
                        flyObjParam.targetDir = MathLib.GetYawFromDirection3D(targetPos - m_Owner.GetMoveDataEx().location.pos);
                        flyObjParam.targetDirDistance = m_Owner.GetModelDist() + skillTemplate.EffectDist1;
                    }

                }
                flyObjParam.flyFX = skillDisplay.FlyFX;
                // CastDelay is converted from milliseconds to seconds, so 500 becomes 0.5.
                flyObjParam.castDelay = skillTemplate.CastDelay * 0.001f;
                flyObjParam.flySpeed = skillTemplate.FlySpeed;
                flyObjParam.srcAoIID = casterAoIID;
                // 飞行模型发射点的特效节点
                flyObjParam.srcNode = skillDisplay.FlyFXShootPoint;
                // 创建飞行物体
                FlyObjectManager.Instance().CreateFlyObject(flyObjParam,
                     listener,
                     skillTemplate.SkillTemplateID);
                // The parameter object goes back to the pool as soon as CreateFlyObject returns,
                // so it may be handed out again right after.
                Engine.Pool.SimplePool<FlyObjectParam>.ToPool(flyObjParam);
            }
        }


    }
}
