/*
 * Maps each guild tech effect type to its current value and tells one listener when a value
 * changes. Absent types count as 0, both when read and when deciding whether a set is a change.
 */
using UnityEngine;
using System.Collections.Generic;

namespace World
{
    public class GuildTechEffectManager : WorldSingleton<GuildTechEffectManager>
    {
        private Dictionary<ushort, int> _techEffect = new Dictionary<ushort, int>();
        private IGuildTechEffectListener _listener = null;

        public GuildTechEffectManager()
        {
        }

        public Dictionary<ushort, int> TechEffect
        {
            get { return _techEffect; }
        }

        public void SetListener(IGuildTechEffectListener listener)
        {
            _listener = listener;
        }

        public void Clear()
        {
            // Empties the map without notifying the listener.
            _techEffect.Clear();
        }

        public void SetTechEffect(ushort effectType, int level)
        {
            int curLevel = 0;
            // TryGetValue yields 0 on a miss, so SetTechEffect(type, 0) for an unknown type stores
            // nothing and raises no event.
            _techEffect.TryGetValue(effectType, out curLevel);
            if(curLevel == level)
                return;

            _techEffect[effectType] = level;

            if(_listener != null)
                _listener.OnTechEffectChange(effectType, level);
        }

        //获取公会科技某类型效果提升的值
        public int GetTechEffect(ushort effectType)
        {
            if(!_techEffect.ContainsKey(effectType))
                return 0;

            return _techEffect[effectType];
        }
    }
}
