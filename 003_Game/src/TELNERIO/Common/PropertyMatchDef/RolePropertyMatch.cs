/*
 * Defines one table row type that pairs a job and a main property ID with 21 single-precision stat
 * values. The float fields follow UNIT_PROPERTY's order from UP_HP_MAX to UP_CHALLENGE_VALUE. They
 * leave out the current-value entries UP_HP, UP_MP and UP_POWER and the three UP_EF entries.
 * versionHash() and metaData() return the static __VHASH__ and __META__ constants.
 */
#region

using System;

#endregion

namespace TELNERIO.Common.PropertyMatchDef
{
    public class RolePropertyMatch : PKit.Struct
    {
        public const uint __VHASH__ = 1088167055;
        /// <summary>
        /// Job and MainPropertyID are the only integer fields, and both are UInt16.
        /// </summary>
        public UInt16 Job;
        public UInt16 MainPropertyID;
        public Single HP_Max;
        public Single HP_Regen;
        public Single MP_Max;
        public Single MP_Regen;
        public Single Power_Max;
        public Single Power_Regen;
        public Single MeleeAttack;
        public Single MagicAttack;
        public Single MagicCure;
        /// <summary>
        /// This is the one field named as a rate, and it lines up with UP_MAGIC_CURE_REDUCE_RATE 21
        /// in UNIT_PROPERTY.
        /// </summary>
        public Single MagicCureReduce_Rate;
        public Single Melee_Armor;
        public Single Magic_Armor;
        public Single MeleeAttack_Hit_Value;
        public Single MagicAttack_Hit_Value;
        public Single Dodge_Value;
        public Single Melee_Critical_Value;
        public Single Magic_Critical_Value;
        public Single CriticalReduce_Value;
        public Single CriticalDamage_Value;
        public Single CriticalDamageReduce_Value;
        public Single Challenge_Value;

        /// <summary>
        /// There are 23 tag/name pairs: the two UINT16 keys first, then the 21 SINGLE values, in
        /// declaration order.
        /// </summary>
        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "Job",
                                                       UINT16, "MainPropertyID",
                                                       SINGLE, "HP_Max",
                                                       SINGLE, "HP_Regen",
                                                       SINGLE, "MP_Max",
                                                       SINGLE, "MP_Regen",
                                                       SINGLE, "Power_Max",
                                                       SINGLE, "Power_Regen",
                                                       SINGLE, "MeleeAttack",
                                                       SINGLE, "MagicAttack",
                                                       SINGLE, "MagicCure",
                                                       SINGLE, "MagicCureReduce_Rate",
                                                       SINGLE, "Melee_Armor",
                                                       SINGLE, "Magic_Armor",
                                                       SINGLE, "MeleeAttack_Hit_Value",
                                                       SINGLE, "MagicAttack_Hit_Value",
                                                       SINGLE, "Dodge_Value",
                                                       SINGLE, "Melee_Critical_Value",
                                                       SINGLE, "Magic_Critical_Value",
                                                       SINGLE, "CriticalReduce_Value",
                                                       SINGLE, "CriticalDamage_Value",
                                                       SINGLE, "CriticalDamageReduce_Value",
                                                       SINGLE, "Challenge_Value"
                                                   };

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }
    }
}
