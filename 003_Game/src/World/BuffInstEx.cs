/*
 * Client-side buff record that extends the protocol BuffInst with the matching BuffTemplate and
 * keeps its own free list of spare objects. Assign copies the four protocol fields and attaches a
 * template, looking it up by buff_id when none is passed. IsPermanent uses the template and the
 * remaining time to mark buffs that never expire.
 */
using System.Collections.Generic;
using Engine.Pool;
using TELNERIO.Common.BuffInstDef;
using Data;

namespace World
{
    public class BuffInstEx : BuffInst
    {
        static List<BuffInstEx> _pool = new List<BuffInstEx>();

        public BuffTemplate buffTemplate;

        public void Assign(BuffInst buffInst, BuffTemplate buffTemplate = null)
        {
            buff_id = buffInst.buff_id;
            buff_obj_id = buffInst.buff_obj_id;
            buff_overlie_count = buffInst.buff_overlie_count;
            buff_last_time = buffInst.buff_last_time;
            if (buffTemplate == null)
                buffTemplate = BuffTemplateData.Instance().GetBuffTemplate(buff_id);
            this.buffTemplate = buffTemplate;
        }

        public bool IsPermanent()
        {
            if (buffTemplate == null)
                return false;
            // Permanent only when both the template's BUFFOverTime and the remaining
            // buff_last_time are 0. Without a template, the buff counts as timed.
            return (buffTemplate.BUFFOverTime == 0 && buff_last_time == 0);
        }

        public static BuffInstEx FromPool()
        {
            BuffInstEx buffInst;
            if (_pool.Count > 0)
            {
                buffInst = _pool[_pool.Count - 1];
                _pool.RemoveAt(_pool.Count - 1);
            }
            else
            {
                buffInst = new BuffInstEx();
                buffInst.Reset();
            }
            return buffInst;
        }

        public static void ToPool(BuffInstEx buffInst)
        {
            if (buffInst == null)
                return;
            buffInst.Reset();
            // Reset happens before the duplicate check, and a buff already in the pool is not
            // added a second time.
            if (_pool.IndexOf(buffInst) != -1)
                return;
            _pool.Add(buffInst);
        }

        public BuffInstEx Reset()
        {
            buffTemplate = null;
            buff_id = 0;
            buff_last_time = 0;
            buff_obj_id = 0;
            buff_overlie_count = 0;
            return this;
        }
    }
}
