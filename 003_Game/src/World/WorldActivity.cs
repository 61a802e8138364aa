/*
 * Pooled record of one running world activity: its effect type and value, both cleared to 0 by
 * Reset.
 */
using Engine.Pool;

namespace World
{
    /// <summary>
    /// 进行中的世界活动 如挑战三界魔王开启，触发决战邪恶力量活动
    /// </summary>
    public class WorldActivity : SimplePool<WorldActivity>, IPool<WorldActivity>
    {
        public ushort effectType;
        public uint effectValue;

        public WorldActivity()
        {
        }

        public WorldActivity Reset()
        {
            effectType = 0;
            effectValue = 0;
            return this;
        }
    }
}
