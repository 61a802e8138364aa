#region

using System;

#endregion

namespace TELNERIO.Common.PropertyDef
{
    /// <summary>
    /// Divisor for rates stored as whole percents: 71 means 71%, so the factor is 71 / 100 = 0.71.
    /// </summary>
    public class _
    {
        /// <summary>
        /// 高精度难以达到比例的修正
        /// 若为71%，则为71；若为64%，则为64；
        /// </summary>
        public const UInt32 HIGH_RATE_FIX = 100;
    }

    //角色战斗
    public class UNIT_PROPERTY
    {
        /// <summary>
        /// Indices 0..37 into a property array. UP_END is the array length, so new properties go
        /// before UP_END and push it up.
        /// </summary>
        public const Int32 UP_STR = 0; //力量(1.此值属性面板显示 2.所有属性的影响系数都只与该属性的最终值相关)
        public const Int32 UP_AGI = 1; //敏捷(与闪避、暴击几率关系更密切，与物攻影响略大)
        public const Int32 UP_VIT = 2; //体力(1.最大体力值 2.主要为：物理防御，伤害减免(体系未完成), 

        //间接出现战斗数据（可以说是现在的战斗系统不完善 ）
        public const Int32 UP_SPI = 3; //精神(真精神，需要加相关的攻击、治疗的char)
        public const Int32 UP_INT = 4; //意气(法攻及魔防)
        public const Int32 UP_MAG = 5; // 魔力(1.最大法术值 2.法攻及魔防)
        public const Int32 UP_HP = 6;
        public const Int32 UP_HP_MAX = 7; // 生命最大值
        public const Int32 UP_HP_REGEN = 8; // 生命恢复
        public const Int32 UP_MP = 9;
        public const Int32 UP_MP_MAX = 10; // 魔法值最大值
        public const Int32 UP_MP_REGEN = 11; // 魔法值恢复
        public const Int32 UP_POWER = 12;
        public const Int32 UP_POWER_MAX = 13; // 体力值最大值
        public const Int32 UP_POWER_REGEN = 14; // 体力值恢复
        public const Int32 UP_EF = 15;
        public const Int32 UP_EF_MAX = 16; // 精力值最大值
        public const Int32 UP_EF_REGEN = 17; // 精力值恢复
        public const Int32 UP_MELEE_ATTACK = 18; // 物理攻击
        public const Int32 UP_MAGIC_ATTACK = 19; // 魔法攻击
        public const Int32 UP_MAGIC_CURE = 20; // 魔疗
        public const Int32 UP_MAGIC_CURE_REDUCE_RATE = 21; // 魔疗衰弱效果.PS. 1.仅限单体有效非AOE 2.持续时间2秒
        public const Int32 UP_MELEE_ARMOR = 22; // 物理防御（铠甲）
        public const Int32 UP_MAGIC_ARMOR = 23; // 魔法防御（魔抗）
        public const Int32 UP_MELEE_ATTACK_HIT_VALUE = 24; //物理命中修正
        public const Int32 UP_MAGIC_ATTACK_HIT_VALUE = 25; //法术命中修正
        public const Int32 UP_DODGE_VALUE = 26; //闪避值
        public const Int32 UP_MELEE_CRITICAL_VALUE = 27; //物理暴击值
        public const Int32 UP_MAGIC_CRITICAL_VALUE = 28; //法术暴击值
        public const Int32 UP_CRITICAL_REDUCE_VALUE = 29; //免暴击值
        public const Int32 UP_CRITICAL_DAMAGE_VALUE = 30; //暴击伤害加成
        public const Int32 UP_CRITICAL_DAMAGE_REDUCE_VALUE = 31; //暴击伤害减免

        public const Int32 UP_CHALLENGE_VALUE = 32; //挑战值
        public const Int32 UP_MOVE_SPEED = 33; //移动速度
        public const Int32 UP_ATTACK_FREQUENCY = 34; //攻击速度
        /// <summary>
        /// Separate index from UP_POWER_MAX even though the comment is the same. Do not merge the
        /// two, since both are array slots.
        /// </summary>
        public const Int32 UP_THEW_MAX = 35; // 体力值最大值
        public const Int32 UP_VIGOURY_MAX = 36; // 精力值最大值
        public const Int32 UP_VIM_MAX = 37; // 魔法值最大值

        public const Int32 UP_END = 38;

        //  角色战斗属性计算
        //  战斗属性都要经过 1 基础值 2 加值 3 百分比值 4 绝对值修正 四个步骤被计算出来
        //  其中有些属性的绝对值修正不存在 因此固定为 0   百分比值的基是 1
        //  所有百分比值的算法都是 属性加值对应的系数×（1+Total_Rate(百分比值的和)）×Total_High_Rate（百分比值积）×数值修正
    }

    public class UNIT_PROPERTY_CAL
    {
        /// <summary>
        /// Second index into each property's calculation row. UPT_END (8) is the width of that row.
        /// </summary>
        public const Int32 UPT_INVALID_FLAG = 0; //非法属性
        public const Int32 UPT_BASE_VALUE = 1; //巡回各个服务端设置的基础值(有的属性有巡回此值，有的没有，有的恒为0)
        public const Int32 UPT_TOTAL_VALUE = 2; //所有加值之和
        public const Int32 UPT_TOTAL_RATE = 3; //计算时所有百分比值的和
        public const Int32 UPT_TOTAL_HIGH_RATE = 4; //计算时所有百分比值的积
        public const Int32 UPT_RESULT = 5; //属性的最终值
        /// <summary>
        /// Set when any input changes, so the result is recomputed before it is read.
        /// </summary>
        public const Int32 UPT_DIRTY_FLAG = 6; //脏标记
        public const Int32 UPT_BASE_DIRTY_FLAG = 7; //基础值脏标记
        public const Int32 UPT_END = 8; //属性计算 不属于任何属性
    }
}
