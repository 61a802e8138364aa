/*
 * Declares buff codes, cancel and event bit flags, and the buff template and display records.
 * CancelType and EventType give one bit per condition, so several conditions fit in one int;
 * BuffType lists two fixed codes. BuffTemplate and BuffDisplayInfo derive from Struct and return
 * their literal __VHASH__ from versionHash() and their static __META__ array, a byte code then the
 * field name in declaration order, from metaData().
 */
using PKit;

namespace TELNERIO.Common.BuffDef
{
	public class BuffType
	{
		public const int INVALID = 0;
		public const int POLYMORPH = 15;
	};
	/// <summary>
	/// Eleven single-bit flags on bits 0–10. They combine as sums of powers of two, for example
	/// DEATH | MOVE = 4 | 8 = 12, and (flags &amp; DEATH) != 0 tests one condition.
	/// </summary>
	public class CancelType
	{
		public const int INVALID = 0;
		public const int ACTIVE = (1 << 0);
		public const int SCRIPT = (1 << 1);
		public const int DEATH = (1 << 2);
		public const int MOVE = (1 << 3);
		public const int ATTACK = (1 << 4);
		public const int INJURED = (1 << 5);
		public const int BATTLE_STATION = (1 << 6);//离开战斗状态
		public const int DAILY_RESET = (1 << 7);
		public const int WEEKLY_RESET = (1 << 8);
		public const int TRANSFERLEAVESENCE = (1 << 9);
		public const int NPC_RETREAT_NOT_CANCEL = (1 << 10);
	}

	/// <summary>
	/// Ten single-bit flags on bits 0–9. Their positions differ from CancelType's (INJURED is bit 0
	/// here and bit 5 there), so a value built from one set cannot be tested against the other.
	/// </summary>
	public class EventType
	{
		public const int INVALID = 0;
		public const int INJURED = (1 << 0);
		public const int SKILL_EFFECT = (1 << 1);
		public const int SKILL_ATTACK = (1 << 2);
		public const int DODGE = (1 << 3);
		public const int STAND = (1 << 4);
		public const int RIDE_OFF = (1 << 5);
		public const int DEAD = (1 << 6);

		public const int TRANSFER_LEAVE_SCENE =(1 << 7);
		public const int PLAYER_ENTER_SCENE = (1 << 8);
		//! 玩家升级
		public const int PLAYER_LEVELUP = (1 << 9);
	}
}

namespace TELNERIO.Common.BuffDef 
{
	//! @name Create by PKitGen from Buff表.xls
	//@{
	public class BuffTemplate : Struct
	{ 
		public const uint __VHASH__ = 2172933877u;
		//! BUFF ID
		public ushort BUFFID; 
		//! 是否是负面BUFF NOTE
		public bool NegativeFlag; 
		//! Buff分类
		public ushort BUFFType; 
		//! 重复施放对象和效果关系 NOTE
		//!  同一个施放者施放的Buff Id 相同BUff的影响作用
		public ushort SamecasterIdenticalRelation; 
		//! 多施放者重复施放对象和效果关系 NOTE
		//!  不同施放者之间施放相同Buff的ID的影响关系
		public ushort DiffcasterIdenticalRelation; 
		//! 最大重叠层数
		public ushort MaxIdenticalStack; 
		//! Buff脚本ID
		public ushort BUFFScriptID; 
		//! Buff持续时间
		public uint BUFFOverTime; 
		//! Buff可反复执行时间
		public uint BUFFCycleTime; 
		//! 会导致下线增减时间次数，策划根据具体的逻辑来配置寿命逻辑次数 NOTE
		//!  脚本判断这个字段如果>0 的话，做下线时间增减逻辑
		public ushort BUFFEffectCount; 
		//! 解除
		//! 大数字流传，不太准
		public uint CancelType; 
		//! 离线保存
		public ushort OfflineSaveType; 
		//! Buff名称
		public string BUFFName; 
		//! Buff展示效果描述
		//! 使用动态描述表达式id，从表达式表.xlsx中获取
		public string BUFFEffectDesc; 
		//! 显示
		public bool IsVisible; 
		//! 影响属性系数
		//! 跨表引用: [buff属性状态影响系数.xls](物理攻击力*xpower)
		public ushort PropertyCoefficient; 
		//! 图标索引
		public string BUFFIcon; 
		//! 影响战斗力
		public bool IsChangePowerValue;

		/// <summary>
		/// Eighteen pairs. Inside this class the uint field CancelType hides the CancelType flag
		/// class, so its constants need the namespace-qualified name here.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			(byte)12, "BUFFID",
			(byte)1, "NegativeFlag",
			(byte)12, "BUFFType",
			(byte)12, "SamecasterIdenticalRelation",
			(byte)12, "DiffcasterIdenticalRelation",
			(byte)12, "MaxIdenticalStack",
			(byte)12, "BUFFScriptID",
			(byte)14, "BUFFOverTime",
			(byte)14, "BUFFCycleTime",
			(byte)12, "BUFFEffectCount",
			(byte)14, "CancelType",
			(byte)12, "OfflineSaveType",
			(byte)31, "BUFFName",
			(byte)31, "BUFFEffectDesc",
			(byte)1, "IsVisible",
			(byte)12, "PropertyCoefficient",
			(byte)31, "BUFFIcon",
			(byte)1, "IsChangePowerValue" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}
	//@}
}

namespace TELNERIO.Common.BuffDef
{
	public class BuffDisplayInfo : Struct
	{ 
		public const uint __VHASH__ = 2869885303u;
		public ushort BuffTemplateID; 
		public int Act; 
		public string FX;

		/// <summary>
		/// Act is an int (13) and FX a string (31), after the ushort BuffTemplateID (12).
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "BuffTemplateID", (byte)13, "Act", (byte)31, "FX" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}
