/*
 * Keeps the buffs on one unit as a list of pooled BuffInstEx objects and reports additions,
 * updates and removals to an optional IBuffListener. Server data enters through AddBuffInst and
 * UpdateBuffInst. Update counts down each timed buff by the frame time and drops it when its time
 * runs out. Lookups scan the list linearly by object ID or template ID. The removal methods
 * collect matches into a shared temporary list and then remove them, since a List cannot be
 * changed inside its own foreach.
 */
using System.Collections.Generic;
using Data;
using TELNERIO.Common.BuffInstDef;

namespace World
{
    public class BuffInstManager
    {
        /// <summary>
        /// Buff的监听器
        /// </summary>
        private IBuffListener _listener;
        List<BuffInstEx> _buffs = new List<BuffInstEx>();

        /// <summary>
        /// Static, so one buffer serves every manager. Each method clears it before filling it.
        /// </summary>
        static List<BuffInstEx> _removeBuffsTemp = new List<BuffInstEx>();

        public BuffInstManager()
        {
        }
        /// <summary>
        /// 设置数据监听器
        /// </summary>
        /// <param name="listener"></param>
        public void SetListener(IBuffListener listener)
        {
            _listener = listener;
        }
        /// <summary>
        /// 得到状态列表
        /// </summary>
        public List<BuffInstEx> buffs
        {
            get { return _buffs; }
        }
        /// <summary>
        /// 得到一个状态
        /// </summary>
        /// <param name="buffInst"></param>
        public void AddBuffInst(BuffInst buffInst)
        {
            BuffTemplate buffTemplate = BuffTemplateData.Instance().GetBuffTemplate(buffInst.buff_id);
            // Buffs whose template is unknown are dropped without notice.
            if (buffTemplate == null)
            {
                return;
            }
            BuffInstEx buff = BuffInstEx.FromPool();
            buff.Assign(buffInst, buffTemplate);
            // There is no check for an existing buff_obj_id. Adding the same one twice gives two
            // entries, and lookups return the first.
            _buffs.Add(buff);

            if (_listener != null)
            {
                _listener.OnBuffAdd(buff);
            }
        }
        /// <summary>
        /// 更新一个状态
        /// </summary>
        /// <param name="buffInst"></param>
        public void UpdateBuffInst(BuffInst buffInst)
        {
            BuffInstEx buff = GetBuffInstByInstID(buffInst.buff_obj_id);
            // Only the remaining time and the stack count are refreshed. buff_id and the template
            // stay as first assigned.
            if (buff == null || buff.buffTemplate == null)
                return;
            buff.buff_last_time = buffInst.buff_last_time;
            buff.buff_overlie_count = buffInst.buff_overlie_count;

            if (_listener != null)
            {
                _listener.OnBuffUpdate(buff);
            }
        }
        /// <summary>
        /// 得到一个状态
        /// </summary>
        /// <param name="objID"></param>
        /// <param name="noContain">没有就告警</param>
        /// <returns></returns>
        public BuffInstEx GetBuffInstByInstID(uint objID, bool noContain = true)
        {
            foreach (BuffInstEx buffInst in _buffs)
            {
                if (buffInst.buff_obj_id == objID)
                {
                    return buffInst;
                }
            }

            // With noContain true, the default, a miss logs a warning. Pass false when a miss is
            // expected.
            if (noContain)
                Module.Log.Warning("BuffInstManager.GetBuffInstByID can't find the buffObj:" + objID);
            return null;
        }
        /// <summary>
        /// 得到一个状态
        /// </summary>
        /// <param name="buffTemplateID"></param>
        /// <returns></returns>
        public BuffInstEx GetBuffInstByTemplateID(uint buffTemplateID, bool noContain = true)
        {
            foreach (BuffInstEx buffInst in _buffs)
            {
                if (buffInst.buff_id == buffTemplateID)
                {
                    return buffInst;
                }
            }
            if (noContain)
                Module.Log.Warning("BuffInstManager.GetBuffInstByTemplateID can't find the buff:" + buffTemplateID);
            return null;
        }
        /// <summary>
        /// 移除一个状态
        /// </summary>
        /// <param name="objID"></param>
        public void RemoveBuffByObjID(uint objID)
        {
            // Stops at the first buff with this object ID. The listener is notified before the
            // buff leaves the list, so it can still find the buff there.
            _removeBuffsTemp.Clear();
            foreach (BuffInstEx buffInst in _buffs)
            {
                if (buffInst.buff_obj_id == objID)
                {
                    if (_listener != null)
                    {
                        _listener.OnBuffRemove(buffInst);
                    }
                    _removeBuffsTemp.Add(buffInst);
                    break;
                }
            }
            foreach (BuffInstEx buffInst in _removeBuffsTemp)
            {
                _buffs.Remove(buffInst);
            }
        }

        /// <summary>
        /// 移除buff
        /// </summary>
        /// <param name="templateID"></param>
        public void RemoveBuffByTemplateID(uint templateID)
        {
            // Unlike RemoveBuffByObjID, this removes every buff sharing the template ID, each with
            // its own OnBuffRemove.
            _removeBuffsTemp.Clear();
            foreach (BuffInstEx buffInst in _buffs)
            {
                if (buffInst.buff_id == templateID)
                {
                    if (_listener != null)
                    {
                        _listener.OnBuffRemove(buffInst);
                    }
                    _removeBuffsTemp.Add(buffInst);
                }
            }
            foreach (BuffInstEx buffInst in _removeBuffsTemp)
            {
                _buffs.Remove(buffInst);
            }
        }
        /// <summary>
        /// 清除全部状态信息
        /// </summary>
        public void RemoveAllBuffInst()
        {
            // All buffs go back to the pool without listener events.
            foreach (BuffInstEx buffInst in _buffs)
            {
                BuffInstEx.ToPool(buffInst);
            }
            _buffs.Clear();
        }

        /// <summary>
        /// 每秒更新buff剩余时间
        /// </summary>
        public void Update(float deltaTime)
        {
            // Seconds become whole milliseconds, truncated: 0.0166 s gives 16 ms.
            uint deltaTimeMS = (uint) (deltaTime * 1000);
            _removeBuffsTemp.Clear();
            foreach (var buffInst in _buffs)
            {
                if(buffInst.IsPermanent())
                   continue;

                // Example with 16 ms elapsed: a buff with 100 ms left drops to 84. A buff with 10
                // ms left is below 16, so it is set to 0, reported, pooled and queued for removal.
                if (buffInst.buff_last_time >= deltaTimeMS)
                {
                    buffInst.buff_last_time -= deltaTimeMS;
                }
                else
                {
                    buffInst.buff_last_time = 0;
                    if (_listener != null)
                    {
                        _listener.OnBuffRemove(buffInst);
                    }
                    // Pooling resets the object, so the listener call has to come first, while the
                    // buff's fields are still intact.
                    BuffInstEx.ToPool(buffInst);
                    _removeBuffsTemp.Add(buffInst);
                }
            }
            foreach (var buffInst in _removeBuffsTemp)
            {
                _buffs.Remove(buffInst);
            }
        }
    }
}
