/*
 * Gives lazy, shared access to one UniqueNameGenerator whose names start with "FX_CASTHIT:", used
 * for skill hit-point effects.
 */
using Engine;

namespace World.AoI
{
    //技能命中点特效名字生成器
    internal class UnitCastHitFXNameGenerator
    {
        //
        // @brief 构造
        //
        public UnitCastHitFXNameGenerator()
        {
        }

        //
        // @brief 获取实例对象
        //
        public static UniqueNameGenerator Instance()
        {
            if (ms_Instance == null)
            {
                ms_Instance = new UniqueNameGenerator("FX_CASTHIT:");
            }
            return ms_Instance;
        }

        /// <summary>
        /// Created on the first Instance call and reused by every later call.
        /// </summary>
        private static UniqueNameGenerator ms_Instance;
    }


}
