/*
 * Defines per-pet instance records on PKit.Struct: ride training values, ride failure counters, a
 * soul list, the core pet instance that nests all three, an extension record with training biases
 * and counts, and a wrapper holding one PetInst. Nesting is declared in each __META__ array by
 * TSTRUCT entries that name the field and give its type. Through them PetRawInst reaches PetInst,
 * which in turn reaches RideTrainData, RideFailCountData and PetSoulData. No struct here nests
 * PetInstEx, so it stands apart from PetInst. As elsewhere, versionHash() and metaData() return
 * the class's static constants unchanged.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace TELNERIO.Common.PetInstDef
{
    //骑术培养数据 （一般数值）
    public class RideTrainData : PKit.Struct // namespace TY.Common.PetInstDef
    {
        public const uint __VHASH__ = 3922562001;
        /// <summary>
        /// Five stats are each stored twice, as a pre_ value and a matching _delta, all signed
        /// Int32. The pairs line up by position, such as pre_hp_max with hp_max_delta and
        /// pre_attack with attack_delta.
        /// </summary>
        public Int32 pre_hp_max;
        public Int32 pre_power_max;
        public Int32 pre_attack;
        public Int32 pre_melee_armor;
        public Int32 pre_magic_armor;
        public Int32 hp_max_delta;
        public Int32 power_max_delta;
        public Int32 attack_delta;
        public Int32 melee_armor_delta;
        public Int32 magic_armor_delta;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       INT32, "pre_hp_max",
                                                       INT32, "pre_power_max",
                                                       INT32, "pre_attack",
                                                       INT32, "pre_melee_armor",
                                                       INT32, "pre_magic_armor",
                                                       INT32, "hp_max_delta",
                                                       INT32, "power_max_delta",
                                                       INT32, "attack_delta",
                                                       INT32, "melee_armor_delta",
                                                       INT32, "magic_armor_delta"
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


    //骑术失败次数 统计数据
    public class RideFailCountData : PKit.Struct // namespace TY.Common.PetInstDef
    {
        public const uint __VHASH__ = 3888239922;
        /// <summary>
        /// Both counters are UInt16, so they hold 0 to 65535, and an unchecked increment past that
        /// wraps to 0.
        /// </summary>
        public UInt16 ride_strengthen_fail_count; //强化失败次数
        public UInt16 ride_star_fail_count; //星级提升失败次数

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "ride_strengthen_fail_count",
                                                       UINT16, "ride_star_fail_count"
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

    //宠物附魂
    public class PetSoulData : PKit.Struct // namespace TY.Common.PetInstDef
    {
        public const uint __VHASH__ = 3360012734;
        /// <summary>
        /// As a struct of its own, this list is nested in PetInst through a TSTRUCT entry, while
        /// PetData4SL carries a UInt16 list directly as Souls.
        /// </summary>
        public List<UInt16> pet_soul_list;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       LIST, UINT16, "pet_soul_list"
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


    /*************************** ***************************/
    //宠物实例数据
    public class PetInst : PKit.Struct
    {
        public const uint __VHASH__ = 1615784915;

        /// <summary>
        /// The layout matches PetData4SL in order, with four differences: there is no OwnerRoleID
        /// or PetStatus, Exp is signed Int32 rather than UInt32, and the souls sit in pet_soul_data
        /// instead of a flat list.
        /// </summary>
        public UInt64 PetInstID;
        public UInt16 PetTemplateID;
        public UInt32 SeatID;
        public string PetName;
        public Int32 Exp;
        public UInt16 Level;
        public UInt16 InitSocialLevel;
        public UInt16 SocialLevel;
        public List<UInt16> Skills;
        public Boolean IsBind;
        public UInt32 ExpireTime;
        public UInt16 StarLevel;
        public UInt16 SkillSlotsExpandCount;
        public UInt16 EmptySkillSlotsCount;
        public RideTrainData ride_train_data;
        public RideFailCountData ride_fail_count_data;
        public PetSoulData pet_soul_data;


        /// <summary>
        /// The three TSTRUCT entries at the end give the nested types, so each of those fields
        /// holds a whole struct of that type.
        /// </summary>
        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT64, "PetInstID",
                                                       UINT16, "PetTemplateID",
                                                       UINT32, "SeatID",
                                                       STR, "PetName",
                                                       INT32, "Exp",
                                                       UINT16, "Level",
                                                       UINT16, "InitSocialLevel",
                                                       UINT16, "SocialLevel",
                                                       LIST, UINT16, "Skills",
                                                       BOOL, "IsBind",
                                                       UINT32, "ExpireTime",
                                                       UINT16, "StarLevel",
                                                       UINT16, "SkillSlotsExpandCount",
                                                       UINT16, "EmptySkillSlotsCount",
                                                       TSTRUCT, "ride_train_data", typeof (RideTrainData),
                                                       TSTRUCT, "ride_fail_count_data", typeof (RideFailCountData),
                                                       TSTRUCT, "pet_soul_data", typeof (PetSoulData)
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


    /*------------------------------ 这些数据应该是添加到 PetInst 里面去的, 为了兼容性问题，所以额外新增一个结构 ------------------------------*/
    // namespace TY.Common.PetInstDef
    public class PetInstEx : PKit.Struct
    {
        public const uint __VHASH__ = 4096621651;
        //培养增幅值 (负责保存培养值的，还没添加返回给前端）
        public Int32 bias_growth_rate_percent;
        /// <summary>
        /// There are seven signed percent biases (growth rate plus the six attributes) but only six
        /// training counters below, one per attribute; growth rate has no counter.
        /// </summary>
        public Int32 bias_str_percent;
        public Int32 bias_agi_percent;
        public Int32 bias_vit_percent;
        public Int32 bias_spi_percent;
        public Int32 bias_int_percent;
        public Int32 bias_mag_percent;

        //培养次数计算（6 种类型）
        public UInt32 train_str_count;
        /// <summary>
        /// The UInt32 counters run in the same STR, AGI, VIT, SPI, INT, MAG order as the biases,
        /// which is also the order of UP_STR 0 to UP_MAG 5 in UNIT_PROPERTY.
        /// </summary>
        public UInt32 train_agi_count;
        public UInt32 train_vit_count;
        public UInt32 train_spi_count;
        public UInt32 train_int_count;
        public UInt32 train_mag_count;

        /// <summary>
        /// The order matches the declarations: the seven INT32 biases, then the six UINT32
        /// counters.
        /// </summary>
        public static readonly object[] __META__ = new object[]
                                                   {
                                                       INT32, "bias_growth_rate_percent",
                                                       INT32, "bias_str_percent",
                                                       INT32, "bias_agi_percent",
                                                       INT32, "bias_vit_percent",
                                                       INT32, "bias_spi_percent",
                                                       INT32, "bias_int_percent",
                                                       INT32, "bias_mag_percent",
                                                       UINT32, "train_str_count",
                                                       UINT32, "train_agi_count",
                                                       UINT32, "train_vit_count",
                                                       UINT32, "train_spi_count",
                                                       UINT32, "train_int_count",
                                                       UINT32, "train_mag_count"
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


    /*------------------------------ 锁宠物实例 用于数据库存储 ------------------------------*/
    //数据库持久化数据（服务器自主维护的数据）
    /// <summary>
    /// 与DB同步的玩家宠物信息
    /// </summary>
    // namespace TY.Common.PetInstDef
    public class PetRawInst : PKit.Struct
    {
        public const uint __VHASH__ = 1126877838;
        /// <summary>
        /// This is the only field, nested as a whole PetInst through the TSTRUCT entry below;
        /// PetInstEx data is not part of it.
        /// </summary>
        public PetInst pet_inst; //常规实例数据 
        //暂时无其它的了

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       TSTRUCT, "pet_inst", typeof (PetInst)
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
