/*
 * Declares pet-related integer code sets and a family of PKit.Struct records. The records cover
 * runtime snapshots of a role's pets and pet bar, plus static table rows for pet templates,
 * decomposition, appearance, social levels, training costs, base attributes, ride advancement,
 * ride operations, ride training and soul binding. Each record has the same shape: public fields,
 * a __VHASH__ constant returned by versionHash(), and a static __META__ array returned by
 * metaData() that lists each field's type tag and name in declaration order. PetData4SL nests
 * RideTrainData and RideFailCountData from the PetInstDef namespace, which is why that namespace
 * is imported. The code classes hold no state, and fields such as PetTemplate.LifeType and
 * RideProductTemplate.ProductType store those Int32 codes as UInt16.
 */
#region

using System;
using System.Collections.Generic;
using TELNERIO.Common.PetInstDef;

#endregion

namespace TELNERIO.Common.PetDef
{
    /*************************** 数据操作类型 ***************************/
    public class PetDataOptType
    {
        /// <summary>
        /// Real codes run 1 through 7 between INVALID and MAX, and MAX is one past the last code. A
        /// valid code therefore satisfies INVALID &lt; code &lt; MAX; for example UNACTIVE 7 passes
        /// and 8 fails.
        /// </summary>
        public const Int32 INVALID = 0;
        public const Int32 BUILD = 1; //创建
        public const Int32 MOD_PROP = 2; // 修改属性（包括 培养、强化、转生、重塑、升星、改名 等）
        public const Int32 FREE = 3; //释放掉
        public const Int32 TRADE_IN = 4; //置入（交易置入）
        public const Int32 TRADE_OUT = 5; //置出（交易置出）
        public const Int32 ACTIVE = 6; // 出战
        public const Int32 UNACTIVE = 7; //休整
        public const Int32 MAX = 8;
    }

    /*************************** 寿命类型 ***************************/
    public class PetLifeType
    {
        /// <summary>
        /// There is no INVALID code here and zero means unlimited, so a LifeType left at its
        /// default of 0, as in a fresh PetTemplate, already reads as UNLIMIT.
        /// </summary>
        public const Int32 UNLIMIT = 0;
        public const Int32 PERIOD = 1; //周期时长（出征时长）
        public const Int32 FIX_TIME = 2; //固定时长（自入战之时起算，到固定的失败结束生命时间点）
    }

    /*************************** 坐骑 系统 ***************************/
    //// 骑术操作类型
    public class RideProductType
    {
        /// <summary>
        /// Zero is the INVALIDE placeholder and the operations run 1 to 4.
        /// RideProductTemplate.ProductType holds these as UInt16, so comparing it with these
        /// constants widens it to Int32.
        /// </summary>
        public const Int32 INVALIDE = 0;
        public const Int32 RIDE_ACTIVATE = 1; //激活
        public const Int32 RIDE_STRENGTHEN = 2; //强化
        public const Int32 RIDE_STAR = 3; //升星
        public const Int32 RIDE_TRAIN = 4; //培养
    }

    /*************************** 宠物附魂 ***************************/
    public class PetSoulType
    {
        /// <summary>
        /// MAX equals SOIL (5) rather than sitting one past it as in PetDataOptType, so here it is
        /// an inclusive bound: GOLD through MAX covers all five soul kinds.
        /// </summary>
        public const Int32 INVALID = 0;
        public const Int32 GOLD = 1;
        public const Int32 WOOD = 2;
        public const Int32 WATER = 3;
        public const Int32 FIRE = 4;
        public const Int32 SOIL = 5;
        public const Int32 MAX = 5;
    }


    /***************************  ***************************/
    //临时数据（动态数据）

    //临时数据  （主玩家 属性 宠物栏数量 等）
    public class RolePetProfile : PKit.Struct
    {
        /// <summary>
        /// versionHash() returns this as-is and nothing in the class derives it from the fields, so
        /// editing the field list leaves it unchanged unless it is updated by hand.
        /// </summary>
        public const uint __VHASH__ = 1929547094;
        /// <summary>
        /// The fight pet (template, name, sex) and the ride pet (template, star level, sex) are
        /// stored as flat copied values; the profile carries no instance ID for either pet.
        /// </summary>
        public UInt16 fight_pet_template_id;
        public string fight_pet_name;
        public UInt16 fight_pet_sex;
        public UInt16 ride_pet_template_id;
        public UInt16 ride_pet_star_lv;
        public UInt16 ride_pet_sex;
        public Boolean is_pair_pets;

        /// <summary>
        /// This is a flat list of a type tag followed by a field name for each field, in the same
        /// order as the declarations above, so adding, removing or reordering a field has to be
        /// mirrored here. STR here resolves to the inherited tag because this class has no field of
        /// that name.
        /// </summary>
        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "fight_pet_template_id",
                                                       STR, "fight_pet_name",
                                                       UINT16, "fight_pet_sex",
                                                       UINT16, "ride_pet_template_id",
                                                       UINT16, "ride_pet_star_lv",
                                                       UINT16, "ride_pet_sex",
                                                       BOOL, "is_pair_pets"
                                                   };

        /// <summary>
        /// Both overrides hand back the static constants, so every instance reports the same hash
        /// and shares one metadata array.
        /// </summary>
        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }
    }


    //用于SL 服 代码 ----- 此结构于 TY.GameServerLib.Pet.PlayerPets  对应
    //玩家 宠物栏 临时 数据
    public class PetData4SL : PKit.Struct
    {
        public const uint __VHASH__ = 668518188;
        public UInt64 PetInstID;
        public UInt64 OwnerRoleID;
        public UInt16 PetTemplateID;
        public UInt32 SeatID;
        public string PetName;
        /// <summary>
        /// Exp is UInt32 here but Int32 in PetInst, so moving a value between the two needs an
        /// explicit cast, and a negative PetInst value would not come through unchanged.
        /// </summary>
        public UInt32 Exp;
        public UInt16 Level;
        public UInt16 InitSocialLevel;
        public UInt16 SocialLevel;
        public List<UInt16> Skills; //不使用 此类型 作为 msg 传输类型
        public bool IsBind;
        public UInt32 ExpireTime;
        public UInt16 StarLevel;
        public UInt16 SkillSlotsExpandCount;
        public UInt16 EmptySkillSlotsCount;
        /// <summary>
        /// PetStatus and OwnerRoleID have no counterpart in PetInst, so they exist only in this
        /// snapshot.
        /// </summary>
        public UInt16 PetStatus;
        public RideTrainData ride_train_data;
        public RideFailCountData ride_fail_count_data;
        /// <summary>
        /// Souls is a bare UInt16 list, whereas PetInst wraps a List&lt;UInt16&gt; of its own
        /// inside PetSoulData under pet_soul_data.
        /// </summary>
        public List<UInt16> Souls;

        /// <summary>
        /// Besides the plain tag/name pairs, this array uses two longer forms. LIST is followed by
        /// the element tag and then the name, and TSTRUCT by the name and then the nested type.
        /// Entries therefore span two or three slots, not a fixed width.
        /// </summary>
        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT64, "PetInstID",
                                                       UINT64, "OwnerRoleID",
                                                       UINT16, "PetTemplateID",
                                                       UINT32, "SeatID",
                                                       STR, "PetName",
                                                       UINT32, "Exp",
                                                       UINT16, "Level",
                                                       UINT16, "InitSocialLevel",
                                                       UINT16, "SocialLevel",
                                                       LIST, UINT16, "Skills",
                                                       BOOL, "IsBind",
                                                       UINT32, "ExpireTime",
                                                       UINT16, "StarLevel",
                                                       UINT16, "SkillSlotsExpandCount",
                                                       UINT16, "EmptySkillSlotsCount",
                                                       UINT16, "PetStatus",
                                                       TSTRUCT, "ride_train_data", typeof (RideTrainData),
                                                       TSTRUCT, "ride_fail_count_data", typeof (RideFailCountData),
                                                       LIST, UINT16, "Souls"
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

    //用于SL 服 代码 ----- 此结构于 TY.GameServerLib.Pet.PetManager 对应
    //玩家 宠物栏 临时 数据
    public class RolePetData4SL : PKit.Struct
    {
        public const uint __VHASH__ = 3297195197;
        public UInt64 role_id;
        /// <summary>
        /// Each capacity (carry and warehouse) has a matching expand counter beside it. All four
        /// are UInt16, so each ranges from 0 to 65535.
        /// </summary>
        public UInt16 pet_carry_num_max;
        public UInt16 pet_warehouse_num_max;
        public Boolean is_fight_pet_visible;
        public UInt16 pet_carry_expand_count;
        public UInt16 pet_warehouse_expand_count;
        /// <summary>
        /// The fight pet and the ready-to-ride pet are referenced by UInt64 instance ID, the same
        /// width as PetData4SL.PetInstID and PetInst.PetInstID.
        /// </summary>
        public UInt64 fight_pet_id; //不使用 此类型 作为 msg 传输类型
        public UInt64 ready_ride_pet_id; //不使用 此类型 作为 msg 传输类型


        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT64, "role_id",
                                                       UINT16, "pet_carry_num_max",
                                                       UINT16, "pet_warehouse_num_max",
                                                       BOOL, "is_fight_pet_visible",
                                                       UINT16, "pet_carry_expand_count",
                                                       UINT16, "pet_warehouse_expand_count",
                                                       UINT64, "fight_pet_id",
                                                       UINT64, "ready_ride_pet_id"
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


    /***************************  ***************************/
    //宠物资料表
    /*
        1.  初始等级随机取值范围表
        2.  限长表  当前等级与对应的限长（经验）
        3.  培养增幅表  当前等级 初始重生（只对培养效果有影响）次数 培养类型  与对应的属性增幅
        ---------
        4.  宠物技能增幅表

    */

    /// <summary>
    /// 1. 宠物分解规则表
    /// 2. 宠物经验分解规则表
    /// </summary>
    public class PetDecomposeTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 2896545055;
        /// <summary>
        /// A row is identified by quality type and level type, with MinLevel and MaxLevel bounding
        /// the pet levels it covers. It gives up to two result ID/count pairs and one requirement
        /// type whose UInt32 count is wider than the UInt16 result counts.
        /// </summary>
        public UInt16 PetQualityType;
        public UInt16 LevelType;
        public UInt16 MinLevel;
        public UInt16 MaxLevel;
        public UInt16 ResultID1;
        public UInt16 ResultCount1;
        public UInt16 ResultID2;
        public UInt16 ResultCount2;
        public UInt16 ReqType1;
        public UInt32 ReqCount1;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "PetQualityType",
                                                       UINT16, "LevelType",
                                                       UINT16, "MinLevel",
                                                       UINT16, "MaxLevel",
                                                       UINT16, "ResultID1",
                                                       UINT16, "ResultCount1",
                                                       UINT16, "ResultID2",
                                                       UINT16, "ResultCount2",
                                                       UINT16, "ReqType1",
                                                       UINT32, "ReqCount1"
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


    /// <summary>
    /// 3. 宠物基础资料表
    /// </summary>
    public class PetTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 3986922800;
        /// <summary>
        /// The template ID is UInt16 here and in each struct that carries one: PetInst, PetData4SL,
        /// PetDisplayInfo, PetConsumeTemplate, PetSoulTemplate and RolePetProfile.
        /// </summary>
        public UInt16 PetTemplateID;
        public UInt16 PetStarLevel;
        public string PetName;
        public UInt16 PetQualityType;
        public UInt16 PetFunctionType;
        public UInt16 GrowthRate;
        public UInt16 RideSpeed;
        public UInt16 AttackType;
        public UInt16 PetAttack;
        public UInt16 CombatID;
        public UInt16 NormalSkillID;
        /// <summary>
        /// These are five parallel skill ID/rate pairs with no array form, so code reading them
        /// must pair SkillIDn with the SkillRaten of the same n.
        /// </summary>
        public UInt16 SkillID1;
        public UInt16 SkillRate1;
        public UInt16 SkillID2;
        public UInt16 SkillRate2;
        public UInt16 SkillID3;
        public UInt16 SkillRate3;
        public UInt16 SkillID4;
        public UInt16 SkillRate4;
        public UInt16 SkillID5;
        public UInt16 SkillRate5;
        public UInt16 CraftID;
        public UInt16 CarryLevel;
        public UInt16 ReqSkill;
        public UInt16 GrowthRate1;
        public UInt16 GrowthRate2;
        public UInt16 GrowthRate3;
        public UInt16 GrowthRate4;
        public UInt16 GrowthRate5;
        /// <summary>
        /// The six attributes are signed Int16, so a template may hold negative values. Their order
        /// STR, AGI, VIT, SPI, INT, MAG matches UP_STR 0 through UP_MAG 5 in UNIT_PROPERTY.
        /// </summary>
        public Int16 STR;
        public Int16 AGI;
        public Int16 VIT;
        public Int16 SPI;
        public Int16 INT;
        public Int16 MAG;
        /// <summary>
        /// LifeType takes a PetLifeType code, and its default of 0 is UNLIMIT; LifeTime beside it
        /// is a UInt32.
        /// </summary>
        public UInt16 LifeType;
        public UInt32 LifeTime;

        /// <summary>
        /// The STR field declared above hides the inherited STR type tag inside this class, so the
        /// PetName entry must spell it PKit.Struct.STR. An unqualified STR in this static
        /// initializer would name the instance field and fail to compile.
        /// </summary>
        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "PetTemplateID",
                                                       UINT16, "PetStarLevel",
                                                       PKit.Struct.STR, "PetName",
                                                       UINT16, "PetQualityType",
                                                       UINT16, "PetFunctionType",
                                                       UINT16, "GrowthRate",
                                                       UINT16, "RideSpeed",
                                                       UINT16, "AttackType",
                                                       UINT16, "PetAttack",
                                                       UINT16, "CombatID",
                                                       UINT16, "NormalSkillID",
                                                       UINT16, "SkillID1",
                                                       UINT16, "SkillRate1",
                                                       UINT16, "SkillID2",
                                                       UINT16, "SkillRate2",
                                                       UINT16, "SkillID3",
                                                       UINT16, "SkillRate3",
                                                       UINT16, "SkillID4",
                                                       UINT16, "SkillRate4",
                                                       UINT16, "SkillID5",
                                                       UINT16, "SkillRate5",
                                                       UINT16, "CraftID",
                                                       UINT16, "CarryLevel",
                                                       UINT16, "ReqSkill",
                                                       UINT16, "GrowthRate1",
                                                       UINT16, "GrowthRate2",
                                                       UINT16, "GrowthRate3",
                                                       UINT16, "GrowthRate4",
                                                       UINT16, "GrowthRate5",
                                                       INT16, "STR",
                                                       INT16, "AGI",
                                                       INT16, "VIT",
                                                       INT16, "SPI",
                                                       INT16, "INT",
                                                       INT16, "MAG",
                                                       UINT16, "LifeType",
                                                       UINT32, "LifeTime"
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

    /// <summary>
    /// 4. 宠物外形表
    ///4. 宠物显示数据 / 外观数据表
    /// </summary>
    public class PetDisplayInfo : PKit.Struct
    {
        public const uint __VHASH__ = 3650354960;
        public UInt16 PetTemplateID;
        /// <summary>
        /// Picture, pet model and ride model each come as a _male/_female string pair, while Icon
        /// is a single string.
        /// </summary>
        public string Icon;
        public string Picture_male;
        public string Picture_female;
        public string PetModel_male;
        public string PetModel_female;
        public string RideModel_male;
        public string RideModel_female;
        /// <summary>
        /// The pet model, ride model and UI model each have their own float scale, and all three
        /// use the FLOAT32 tag in the metadata below.
        /// </summary>
        public float PetModelScale;
        public float RideModelScale;
        public float UIModelScale;
        public UInt16 RidePose;
        public UInt16 MoveDist;
        public UInt16 MoveSpeed;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "PetTemplateID",
                                                       STR, "Icon",
                                                       STR, "Picture_male",
                                                       STR, "Picture_female",
                                                       STR, "PetModel_male",
                                                       STR, "PetModel_female",
                                                       STR, "RideModel_male",
                                                       STR, "RideModel_female",
                                                       FLOAT32, "PetModelScale",
                                                       FLOAT32, "RideModelScale",
                                                       FLOAT32, "UIModelScale",
                                                       UINT16, "RidePose",
                                                       UINT16, "MoveDist",
                                                       UINT16, "MoveSpeed"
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

    /// <summary>
    /// 6. 宠物社会等级表
    /// </summary>
    public class PetSocialLevelInfo : PKit.Struct
    {
        public const uint __VHASH__ = 3273800081;
        /// <summary>
        /// Maps a UInt16 social level to its name; PetInst and PetData4SL carry InitSocialLevel and
        /// SocialLevel values of the same width.
        /// </summary>
        public UInt16 SocialLevel;
        public string SocialName;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "SocialLevel",
                                                       STR, "SocialName"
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

    /// <summary>
    /// 7. 宠物资质表（培养时的生效条件）
    /// </summary>
    public class PetConsumeTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 2540542714;
        public UInt16 PetTemplateID;
        /// <summary>
        /// Each cost is a UInt16 type paired with a signed Int32 count. The three training tiers
        /// have one cost each, while reincarnate and rebuild have two each, making seven pairs in
        /// all.
        /// </summary>
        public UInt16 LowTrainConsumeType;
        public Int32 LowTrainConsumeCount;
        public UInt16 MidTrainConsumeType;
        public Int32 MidTrainConsumeCount;
        public UInt16 HighTrainConsumeType;
        public Int32 HighTrainConsumeCount;
        public UInt16 ReincarnateConsumeType1;
        public Int32 ReincarnateConsumeCount1;
        public UInt16 ReincarnateConsumeType2;
        public Int32 ReincarnateConsumeCount2;
        public UInt16 RebuildConsumeType1;
        public Int32 RebuildConsumeCount1;
        public UInt16 RebuildConsumeType2;
        public Int32 RebuildConsumeCount2;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "PetTemplateID",
                                                       UINT16, "LowTrainConsumeType",
                                                       INT32, "LowTrainConsumeCount",
                                                       UINT16, "MidTrainConsumeType",
                                                       INT32, "MidTrainConsumeCount",
                                                       UINT16, "HighTrainConsumeType",
                                                       INT32, "HighTrainConsumeCount",
                                                       UINT16, "ReincarnateConsumeType1",
                                                       INT32, "ReincarnateConsumeCount1",
                                                       UINT16, "ReincarnateConsumeType2",
                                                       INT32, "ReincarnateConsumeCount2",
                                                       UINT16, "RebuildConsumeType1",
                                                       INT32, "RebuildConsumeCount1",
                                                       UINT16, "RebuildConsumeType2",
                                                       INT32, "RebuildConsumeCount2"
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

    /// <summary>
    /// Each row holds a growth rate and the six signed base attributes for an ID, job and sex. It
    /// also has a field named STR, but its metadata never uses the STR type tag, so there is no
    /// clash here.
    /// </summary>
    public class PetPropTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 2928768428;
        public UInt16 ID;
        public UInt16 Job;
        public UInt16 GrowthRate;
        public UInt16 Sex;
        public Int16 STR;
        public Int16 AGI;
        public Int16 VIT;
        public Int16 SPI;
        public Int16 INT;
        public Int16 MAG;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "ID",
                                                       UINT16, "Job",
                                                       UINT16, "GrowthRate",
                                                       UINT16, "Sex",
                                                       INT16, "STR",
                                                       INT16, "AGI",
                                                       INT16, "VIT",
                                                       INT16, "SPI",
                                                       INT16, "INT",
                                                       INT16, "MAG"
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


    /// <summary>
    /// 坐骑进阶表
    /// </summary>
    public class RideImproveTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 3310475901;
        /// <summary>
        /// Each row ties an ID and Level to a required level and a signed Int32 UpperExp.
        /// </summary>
        public UInt16 ID;
        public UInt16 Level;
        public UInt16 ReqLevel;
        public Int32 UpperExp;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "ID",
                                                       UINT16, "Level",
                                                       UINT16, "ReqLevel",
                                                       INT32, "UpperExp"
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

    /// <summary>
    /// 坐骑操作表
    /// </summary>
    public class RideProductTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 4081127653;
        /// <summary>
        /// ProductType takes a RideProductType code (activate, strengthen, star or train), so rows
        /// for all four operations can share this one table.
        /// </summary>
        public UInt16 ProductType;
        public UInt16 ID;
        public UInt16 Level;
        public UInt16 ReqLevel;
        /// <summary>
        /// There are two item requirement slots and one Int32 money cost; ResultLevel, SuccessRate
        /// and ExtraRate are all UInt16.
        /// </summary>
        public UInt16 ReqItemID1;
        public UInt16 ReqItemCount1;
        public UInt16 ReqItemID2;
        public UInt16 ReqItemCount2;
        public Int32 ReqMoney;
        public UInt16 ResultLevel;
        public UInt16 SuccessRate;
        public UInt16 ExtraRate;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "ProductType",
                                                       UINT16, "ID",
                                                       UINT16, "Level",
                                                       UINT16, "ReqLevel",
                                                       UINT16, "ReqItemID1",
                                                       UINT16, "ReqItemCount1",
                                                       UINT16, "ReqItemID2",
                                                       UINT16, "ReqItemCount2",
                                                       INT32, "ReqMoney",
                                                       UINT16, "ResultLevel",
                                                       UINT16, "SuccessRate",
                                                       UINT16, "ExtraRate"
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

    /// <summary> 
    /// 坐骑培养表 
    /// </summary>
    public class RideTrainTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 774422232;
        public UInt16 ID;
        /// <summary>
        /// PropertyType picks the stat a row applies to, and LimitValue, MinValue and MaxValue are
        /// all signed Int32.
        /// </summary>
        public UInt16 PropertyType;
        public Int32 LimitValue;
        public Int32 MinValue;
        public Int32 MaxValue;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "ID",
                                                       UINT16, "PropertyType",
                                                       INT32, "LimitValue",
                                                       INT32, "MinValue",
                                                       INT32, "MaxValue"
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


    /// <summary>
    /// 宠物附魂表
    /// </summary>
    public class PetSoulTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 3359694723;
        public UInt16 PetTemplateID;
        public UInt16 SoulType;
        /// <summary>
        /// CombatID is UInt32 here but UInt16 in PetTemplate, so copying a value from this table
        /// into a PetTemplate field needs a narrowing cast.
        /// </summary>
        public UInt32 CombatID;

        public static readonly object[] __META__ = new object[]
                                                   {
                                                       UINT16, "PetTemplateID",
                                                       UINT16, "SoulType",
                                                       UINT32, "CombatID"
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
