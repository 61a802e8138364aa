/*
 * Gives lazy, shared access to one UniqueNameGenerator whose names start with "FX_SCENARIO:", used
 * for scenario effects.
 */
using Engine;

namespace World.AoI
{
    //剧情特效名字生成器
    internal class UnitScenarioFXNameGenerator
    {
        //
        // @brief 构造
        //
        public UnitScenarioFXNameGenerator()
        {
        }

        //
        // @brief 获取实例对象
        //
        public static UniqueNameGenerator Instance()
        {
            if (ms_Instance == null)
            {
                ms_Instance = new UniqueNameGenerator("FX_SCENARIO:");
            }
            return ms_Instance;
        }

        /// <summary>
        /// Created on the first Instance call and reused by every later call.
        /// </summary>
        private static UniqueNameGenerator ms_Instance;
    }


}
