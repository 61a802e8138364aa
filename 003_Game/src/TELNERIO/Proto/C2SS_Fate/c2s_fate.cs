/*
 * Declares the C2SS_Fate message types, Message subclasses whose IDs run from 32151 in
 * AutoTransferStart to 32159 in AutoTransferEnd, one step per class. Each class keeps its public
 * fields in step with a static __META__ array of tag and name pairs, and its overrides return only
 * the class constants. The constructors are empty, so every field starts at 0 or false.
 */
using System;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common.FateDef;
using TELNERIO.Common.ItemDef;

namespace TELNERIO.Proto.C2SS_Fate
{
	/// <summary>
	/// Shares its name and its hash, 2589779283, with the AutoTransferStart classes of the other
	/// namespaces, while the ID 32151 is its own. Only the namespace tells these identically named
	/// classes apart in C#.
	/// </summary>
	public class AutoTransferStart : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 32151;
		public const uint __VHASH__ = 2589779283;

#endregion

		public AutoTransferStart() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestEquipFate : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 32152;
		public const uint __VHASH__ = 545267153;

		/// <summary>
		/// Defaults to false, so unless it is set the instance carries the take-off case described
		/// here; src_global_idx then names the source position.
		/// </summary>
		public System.Boolean is_put_in;                   // true表示穿戴，false表示脱卸
		public System.UInt16 src_global_idx;                   // 来源编号

#endregion

		public RequestEquipFate() {}

		/// <summary>
		/// The Boolean flag comes first and the index second, matching the field declarations, with
		/// tags 1 and 12.
		/// </summary>
		public static readonly object[] __META__ = new object[] { 
			(byte)1, "is_put_in", (byte)12, "src_global_idx"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestSellFate : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 32153;
		public const uint __VHASH__ = 3596451238;

		/// <summary>
		/// Named global_idx rather than src_global_idx, and __META__ spells it the same way.
		/// </summary>
		public System.UInt16 global_idx;                   // 来源编号

#endregion

		public RequestSellFate() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "global_idx"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	/// <summary>
	/// No fields and an empty __META__, like AutoTransferStart; only the type, ID and hash
	/// distinguish it.
	/// </summary>
	public class RequestActivateHuntFateNpc : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 32154;
		public const uint __VHASH__ = 1208286494;

#endregion

		public RequestActivateHuntFateNpc() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestVisitHuntFateNpc : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 32155;
		public const uint __VHASH__ = 1390386338;

		public System.UInt16 hunt_fate_npc_idx;                   // 猎命NPC的编号

#endregion

		public RequestVisitHuntFateNpc() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "hunt_fate_npc_idx"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestComposeFate : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 32156;
		public const uint __VHASH__ = 3971318186;

		/// <summary>
		/// Target comes first and material second, both in the fields and in __META__.
		/// </summary>
		public System.UInt16 tar_global_idx;                   // 被合成的命格编号
		public System.UInt16 cost_global_idx;                   // 合成的材料命格编号

#endregion

		public RequestComposeFate() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "tar_global_idx", (byte)12, "cost_global_idx"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	/// <summary>
	/// RequestComposeFate without cost_global_idx: only the target index is carried.
	/// </summary>
	public class RequestAutoComposeFate : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 32157;
		public const uint __VHASH__ = 1053155426;

		public System.UInt16 tar_global_idx;                   // 被合成命格的编号

#endregion

		public RequestAutoComposeFate() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "tar_global_idx"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestExpandFateBag : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 32158;
		public const uint __VHASH__ = 3405104137;

		/// <summary>
		/// A UInt16 row count; 0 is representable and nothing in this class rejects it.
		/// </summary>
		public System.UInt16 operation_num;                   // 拓展的行数

#endregion

		public RequestExpandFateBag() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "operation_num"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	/// <summary>
	/// Reuses the AutoTransferEnd hash 2296468483 seen in the other namespaces, under its own ID
	/// 32159.
	/// </summary>
	public class AutoTransferEnd : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 32159;
		public const uint __VHASH__ = 2296468483;

#endregion

		public AutoTransferEnd() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	// End of message C2SS_Fate
}
