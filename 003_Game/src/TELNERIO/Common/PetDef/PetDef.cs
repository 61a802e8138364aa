using System;
using PKit;
namespace TELNERIO.Common.PetDef {
public class _ {
	public const System.UInt16 PET_NAME_LENGTH_MAX = 30;
	/// <summary>
	/// Initial and maximum carry slots are both 32, so carry space cannot be extended, while the
	/// warehouse grows from 4 to 20.
	/// </summary>
	public const System.UInt16 PET_CARRY_NUM_INIT_MAX = 32;
	public const System.UInt16 PET_WARE_HOUSE_NUM_INIT_MAX = 4;
	public const System.UInt16 PET_CARRY_NUM_ULTRA_MAX = 32;
	public const System.UInt16 PET_WARE_HOUSE_NUM_ULTRA_MAX = 20;
	public const System.UInt16 PET_SKILL_NUM_MAX = 12;
	/// <summary>
	/// Ride template ids are kept apart from other ids by this threshold, 10000.
	/// </summary>
	public const System.UInt16 PET_RIDE_TP_ID_THRESHOLD = 10000;
}	// end of class _

/// Pet状态
public class PetStatusType {
	public const int ACTIVE = 0;
	public const int UNACTIVE = 1;
	public const int DELETED = 2;
}	// end of class PetStatusType

/// Pet职能
public class PetFunctionType {
	public const int FIGHT = 0;
	public const int RIDE = 1;
	public const int FIGHT_AND_RIDE = 2;
}	// end of class PetFunctionType

/// Pet操作类型
public class PetOptType {
	///无效值
	public const int INVALID = 0;
	///       炼制
	public const int BUILD = 1;
	///       释放
	public const int FREE = 2;
	///       出战
	public const int FIGHT = 3;
	///       设置骑乘状态
	public const int SET_RIDE = 4;
	///       出战宠物及骑乘宠物交换
	public const int EXCHANGE = 5;
	///       培养
	public const int TRAIN = 6;
	///       认可培养
	public const int REBUILD = 7;
	///       飞升
	public const int REINCARNATE = 8;
	///       升级
	public const int UPGRADE = 9;
	///       扩充
	public const int EXTEND = 10;
	///       取出
	public const int TAKE = 11;
	///       收入
	public const int REMOVE = 12;
	///       学习技能
	public const int LEARN_SKILL = 13;
	///       分离
	public const int DIVIDE = 14;
	///       升星
	public const int RAISE_STAR = 15;
	///       扩充技能
	public const int EXPAND_SKILL_SLOTS = 16;
	///       坐骑强化
	public const int RIDE_STRENGTHEN = 17;
	///       坐骑升星
	public const int RIDE_STAR = 18;
	///       坐骑改造
	public const int RIDE_IMPROVE = 19;
	///       坐骑培养
	public const int RIDE_TRAIN = 20;
	///       坐骑激活
	public const int RIDE_ACTIVATE = 21;
	///       回答培养
	public const int RIDE_ANSWER_TRAIN = 22;
	///       宠物升魂
	public const int RAISE_SOUL = 23;
	/// <summary>
	/// MAX is one past RAISE_SOUL; a new operation goes before it and MAX goes up by one.
	/// </summary>
	public const int MAX = 24;
}	// end of class PetOptType

/// Pet操作结果码类型
public class PetOptResultCode {
	///无效值
	public const int INVALID = 0;
	///         成功
	public const int SUCCESS = 1;
	///         失败 超过最大出战Pet数限制
	public const int FAIL_OVER_MAX = 2;
	///         失败 未其中任意出战Pet
	public const int FAIL_NOT_FIGHT_PET = 3;
	///         失败 未骑乘任意骑乘Pet 
	public const int FAIL_NOT_RIDE_PET = 4;
	///         失败 Pet处于出战中
	public const int FAIL_FIGHTING = 5;
	///         失败 Pet已处于骑乘中 
	public const int FAIL_RIDE_READY = 6;
	///         失败 Pet未处于骑乘中 
	public const int FAIL_NO_RIDE_READY = 7;
	///         失败 所在地图不可用
	public const int FAIL_MAP_LIMIT = 8;
	///         失败 已达到Pet等级上限
	public const int FAIL_PET_LEVEL_LIMIT = 9;
	///         失败 Pet等级大于等于Owner等级
	public const int FAIL_PET_LEVEL_GT_OWNER = 10;
	///         失败 Pet飞升级别大于等于Owner等级
	public const int FAIL_PET_REINCARNATE_LEVEL_GT_OWNER = 11;
	///         失败 处于交易状态
	public const int FAIL_TRADING = 12;
	///         失败 Owner处于战斗状态
	public const int FAIL_OWNER_FIGHT_STATUS = 13;
	///         失败 Owner处于骑乘状态
	public const int FAIL_OWNER_RIDE_STATUS = 14;
	///         失败 Owner等级不足
	public const int FAIL_OWNER_LEVEL_LIMIT = 15;
	///         失败 Owner宠物技能强化次数不足
	public const int FAIL_OWNER_SKILL_LEVEL_LIMIT = 16;
	///         失败 Owner处于失控状态
	public const int FAIL_OWNER_LOSE_CONTROL = 17;
	///         失败 未拥有该Pet
	public const int FAIL_NO_PET = 18;
	///         失败 宠物等级-npc等级的差值太多
	public const int FAIL_NPC_LEVEL_TOO_MUCH = 19;
	///       失败 宠物培养次数已达最大
	public const int FAIL_PET_TRAIN_MAX = 20;
	///       失败 钻石不足
	public const int FAIL_OWNER_NO_SMONEY_ENOUGH = 21;
	///       失败 金币不足
	public const int FAIL_OWNER_NO_MONEY_ENOUGH = 22;
	///       失败 通用经验不足
	public const int FAIL_OWNER_NO_PUBLIC_SPELL_ENOUGH = 23;
	///       失败 绑定物品不可分离
	public const int FAIL_IS_BINDED = 24;
	///       失败 宠物分离时出现无效包裹
	public const int FAIL_INVALID_ITEM_CONTAINER = 25;
	///       失败 宠物分离时出现未找到物品
	public const int FAIL_NOT_FOUND_ITEM = 26;
	///       失败 锁定的物品不可分离
	public const int FAIL_LOCKED_ITEM = 27;
	///       失败 宠物能力不足，想新技能需先将某一项技能提升
	public const int FAIL_INVALID_SKILL_UP = 28;
	///       失败 概率没有达到要求
	public const int FAIL_RATE_SKILL_UP = 29;
	///       失败 宠物过期
	public const int FAIL_EXPIRE = 30;
	///       失败 王铜兑换积分不足
	public const int FAIL_NO_TP = 31;
	///       失败 物品上限
	public const int FAIL_LIMIT_ITEM = 32;
	///       失败 活力剩余值不足
	public const int FAIL_LIMIT_VIGOUR = 33;
	///       失败 体力剩余值不足
	public const int FAIL_LIMIT_VIM = 34;
	///       失败 角色已黑化
	public const int FAIL_BAD_LUCK = 35;
	///       失败 背包已满
	public const int FAIL_BAG_FULL = 36;
	///       失败 此操作要求所有技能都锁定
	public const int FAIL_LOCK_ALL_SKILLS = 37;
	///       失败 达到技能数量上限
	public const int FAIL_PET_SKILL_NUM_MAX_LIMIT = 38;
	///       失败 坐骑已经激活
	public const int FAIL_RIDE_ACTIVATED = 39;
	///       失败 坐骑没有被激活
	public const int FAIL_RIDE_UNACTIVATED = 40;
	///       失败 已达到宠物等级上限
	public const int FAIL_FULL_LEVEL = 41;
	///       失败 宠物品阶不足
	public const int FAIL_QUALITY_LIMIT = 42;
	///       失败 已达到宠物精魄等级上限
	public const int FAIL_SOUL_FULL_LEVEL = 43;
	/// <summary>
	/// MAX is one past the last result code, so a new code takes the value 44 and MAX moves on.
	/// </summary>
	public const int MAX = 44;
}	// end of class PetOptResultCode

/// 宠物属性类型
public class PetPropertyType {
	public const int INVALID = 0;
	public const int STR = 1;
	public const int AGI = 2;
	public const int VIT = 3;
	public const int SPI = 4;
	public const int INT = 5;
	public const int MAG = 6;
	/// <summary>
	/// The order STR to MAG matches the attribute fields in NpcCombatData; COUNT is 7 so that index
	/// 0, INVALID, can stay unused.
	/// </summary>
	public const int COUNT = 7;
}	// end of class PetPropertyType

/// 宠物培养等级
public class PetTrainLevel {
	public const int INVALID = 0;
	public const int LOW = 1;
	public const int MIDDLE = 2;
	public const int HIGH = 3;
	public const int MAX = 4;
}	// end of class PetTrainLevel

/// Pet载体类型
public class PetHouseType {
	public const int INVALID = 0;
	///CARRY = 1 携带栏
	public const int CARRY = 1;
	///WAREHOUSE = 2 仓库
	public const int WAREHOUSE = 2;
	public const int MAX = 3;
}	// end of class PetHouseType

/// 宠物品阶类型
public class PetQualityType {
	public const int INVALID = 0;
	public const int NORMAL = 1;
	public const int NICE = 2;
	public const int PERFECT = 3;
	/// <summary>
	/// WHITE and GREEN reuse the values of NICE and PERFECT, so a quality can't be told apart by
	/// value alone between the two naming sets.
	/// </summary>
	public const int WHITE = 2;
	public const int GREEN = 3;
	public const int BLUE = 4;
	public const int PURPLE = 5;
	public const int ORANGE = 6;
	public const int RED = 7;
}	// end of class PetQualityType

///Pet飞升消耗操作类型
public class PetReincarnateConsumeOpType {
	public const int INVALID = 0;
	///      一次性消耗,担保交易不可使用
	public const int OP_1 = 1;
	///      一次性消耗,但不检查是否有剩余
	public const int OP_2 = 2;
	/// <summary>
	/// MAX is one past OP_2, the last valid operation.
	/// </summary>
	public const int MAX = 3;
}	// end of class PetReincarnateConsumeOpType

///Pet重铸消耗操作类型
public class PetRebuildConsumeOpType {
	public const int INVALID = 0;
	///      一次性消耗,担保交易不可使用
	public const int OP_1 = 1;
	///      一次性消耗,但不检查是否有剩余
	public const int OP_2 = 2;
	public const int MAX = 3;
}	// end of class PetRebuildConsumeOpType
}	// end of namespace
