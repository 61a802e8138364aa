/*
 * Sets the per-object buff caps, the buff operation codes and the BuffInst record, which returns
 * its literal __VHASH__ and its static __META__ layout through versionHash() and metaData().
 */
using PKit;

namespace TELNERIO.Common.BuffInstDef 
{
	public class @_
	{
		//! @name 某对象类型下, 可同时存在Buff或Debuff最大数目, 超出时互相替换
		//@{
		public const ushort BUFF_NUM_MAX = 32;
		public const ushort DEBUFF_NUM_MAX = 32;
		/// <summary>
		/// The two separate caps add up to this total: 32 + 32 = 64.
		/// </summary>
		public const ushort BUFFS_NUM_MAX = 64; // BUFF及DEBUFF总数的实际上限为64
		//@}

		public const ushort BUFF_EFFECT_NUM_MAX = 5;
	}

	/// <summary>
	/// Sequential codes 1–4, compared with == rather than tested as bits.
	/// </summary>
	public class BuffOperator
	{
		public const int INVALID = 0;
		public const int ADD = 1;
		public const int UPDATE_BUFF = 2;
		public const int UPDATE_EFFECT = 3;
		public const int REMOVE = 4;
	}
}

namespace TELNERIO.Common.BuffInstDef
{
	public class BuffInst : Struct
	{
		public const uint __VHASH__ = 3651962349u;
		public uint buff_obj_id;//施法者ID
		public ushort buff_id;
		public ushort buff_overlie_count;//BUFF层数
		public uint buff_last_time;//持续时间

		public static readonly object[] __META__ = new object[] { (byte)14, "buff_obj_id", (byte)12, "buff_id", (byte)12, "buff_overlie_count", (byte)14, "buff_last_time" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}
