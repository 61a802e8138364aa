/*
 * Gives combat result codes client names. CombatResultEnum binds EFFCET to the protocol's COMMON
 * result type. CombatResultType copies shared value types from CombatResultValueType and numbers
 * client-only kinds from 15 upward.
 */
using TELNERIO.Proto.SS2C_Common;

namespace World
{
    /// <summary>
    /// NotifyCombatResult的结果类型与CombatResultNode的数值类型。
    /// 与SS2C_Common.CombatResultValueType同名的沿用其值；其余（EFFECT及以后）协议中没有，按15起顺编。
    /// </summary>
    public static class CombatDef
    {
        /// <summary>
        /// result_type：效果类结果即技能的COMMON类型（SkillLogic只处理COMMON）
        /// </summary>
        public enum CombatResultEnum
        {
            EFFCET = SS2C_Common.CombatResultType.COMMON,
        }

        public enum CombatResultType
        {
            COMBAT_RESULT_NORMAL = CombatResultValueType.NORMAL,
            COMBAT_RESULT_MISS = CombatResultValueType.MISS,
            COMBAT_RESULT_CRITICAL = CombatResultValueType.CRITICAL,
            COMBAT_RESULT_DODGE = CombatResultValueType.DODGE,
            COMBAT_RESULT_IMMUNITY = CombatResultValueType.IMMUNITY,
            COMBAT_RESULT_ABSORB = CombatResultValueType.ABSORB,
            COMBAT_RESULT_PENETRATE = CombatResultValueType.PENETRATE,
            /// <summary>
            /// The members after this one count up implicitly: TRIGGER is 16, ABSORB_HP 17 and so
            /// on, up to RESTORE_MP at 21, so inserting a member shifts every later value.
            /// </summary>
            COMBAT_RESULT_EFFECT = 15,//效果
            COMBAT_RESULT_TRIGGER,//触发
            COMBAT_RESULT_ABSORB_HP,//吸血
            COMBAT_RESULT_REFLECTION_HP,//反弹回血
            COMBAT_RESULT_ABSORB_MP,//吸蓝
            COMBAT_RESULT_REFLECTION_MP,//反弹回蓝
            COMBAT_RESULT_RESTORE_MP,//回蓝
        }
    }
}
