/*
 * Lists chant system and chant kind codes and the ChantTemplate record, which returns its literal
 * __VHASH__ and its __META__ layout of ushort and bool fields through versionHash() and
 * metaData().
 */
using PKit;

namespace TELNERIO.Common.ChantDef 
{
	public class ChantSysType 
	{
		public const int SYS_INVALID = 0;
		public const int SYS_SKILL = 1;
		public const int SYS_ITEM = 2;
		public const int SYS_COUNT = 3;
	}

	//! 吟唱类型
	public class ChantType 
	{
		/// <summary>
		/// No constant here is 0, so a default-initialized 0 matches neither NORMAL nor CHANNEL.
		/// </summary>
		public const int NORMAL = 1;
		public const int CHANNEL = 2;
	}
}

namespace TELNERIO.Common.ChantDef 
{
	//! @name Create by PKitGen from 吟唱表.xls
	//@{
	public class ChantTemplate : Struct
	{
		public const uint __VHASH__ = 2068057892u;
		//! 吟唱ID
		public ushort ChantID; 
		//! 类型
		//! 用来区分吟唱是和普通吟唱，还是引导型吟唱
		public ushort ChantType; 
		//! 施法时间
		public ushort ChantTime; 
		//! 效果频率
		public ushort EffectInterval; 
		//! 移动打断概率
		public ushort InterruptRate; 
		//! 边走边施放
		public bool IsMoveChant; 
		//! 施放时是否有adc
		public bool IsChantActAtStart; 
		//! 是否可被瞬发类吟唱抵消 NOTE
		//!  1：可被瞬发吟唱所抵消
		//!  0：不可被瞬发吟唱所抵消
		public bool IsAllowInstantCast; 

		/// <summary>
		/// Inside ChantTemplate the ushort field ChantType hides the ChantType class, so its
		/// constants need the namespace-qualified name here.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			(byte)12, "ChantID",
			(byte)12, "ChantType",
			(byte)12, "ChantTime",
			(byte)12, "EffectInterval",
			(byte)12, "InterruptRate",
			(byte)1, "IsMoveChant",
			(byte)1, "IsChantActAtStart",
			(byte)1, "IsAllowInstantCast" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
	//@}
}
