/*
 * Declares the C2SS_Item message types, Message subclasses with IDs 3280 to 3291 in declaration
 * order. Several classes name inventory positions through UInt16 global index fields. Each class
 * lists its fields in __META__ as tag and name pairs in declaration order. The overrides return
 * only the class constants, and the empty constructors leave every field at 0 or false.
 */
using System;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common.FashionDef;


namespace TELNERIO.Proto.C2SS_Item
{
	/// <summary>
	/// First ID of the file, 3280, with the hash that every AutoTransferStart shown returns.
	/// </summary>
	public class AutoTransferStart : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3280;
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

	public class RequestSplitItem : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3281;
		public const uint __VHASH__ = 839468135;

		/// <summary>
		/// Source and destination use the same UInt16 type and tag 12 as every global index in this
		/// file.
		/// </summary>
		public System.UInt16 src_global_index;                   // 源物品GlobalIndex
		public System.UInt16 dst_global_index;                   // 目的物品GlobalIndex
		/// <summary>
		/// A UInt16, so amounts range from 0 to 65535; the default 0 stays unless the field is set.
		/// </summary>
		public System.UInt16 count;                   // 拆分数量

#endregion

		public RequestSplitItem() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "src_global_index", (byte)12, "dst_global_index", (byte)12, "count"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		/// <summary>
		/// Returns the static array itself, so all instances share it.
		/// </summary>
		public override object[] metaData() {
			return __META__;
		}


	}

	/// <summary>
	/// Same first two fields as RequestSplitItem without count, and __META__ drops the count entry
	/// to match.
	/// </summary>
	public class RequestDragItem : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3282;
		public const uint __VHASH__ = 1101876533;

		public System.UInt16 src_global_index;                   // 源物品GlobalIndex
		public System.UInt16 dst_global_index;                   // 目的物品GlobalIndex

#endregion

		public RequestDragItem() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "src_global_index", (byte)12, "dst_global_index"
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

	public class RequestAutoDragItem : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3283;
		public const uint __VHASH__ = 4088548559;

		public System.UInt16 src_global_index;                   // 源物品GlobalIndex
		/// <summary>
		/// Replaces the dst_global_index of RequestDragItem with a container type, so the
		/// destination is named by container type rather than by index.
		/// </summary>
		public System.UInt16 dst_container_type;                   // 目的容器类型

#endregion

		public RequestAutoDragItem() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "src_global_index", (byte)12, "dst_container_type"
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

	public class RequestUseItem : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3284;
		public const uint __VHASH__ = 2931534768;

		public System.UInt16 src_global_index;                   // 源物品GlobalIndex
		/// <summary>
		/// Defaults to 0 when not set; the type allows values up to 65535.
		/// </summary>
		public System.UInt16 use_count;                   // 使用数量

#endregion

		public RequestUseItem() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "src_global_index", (byte)12, "use_count"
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

	public class RequestDropItem : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3285;
		public const uint __VHASH__ = 3662464099;

		/// <summary>
		/// A single UInt16 field tagged 12, the same as src_global_index in RequestUseItem but
		/// without use_count.
		/// </summary>
		public System.UInt16 src_global_index;                   // 源物品GlobalIndex

#endregion

		public RequestDropItem() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "src_global_index"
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

	public class RequestExtendContainer : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3286;
		public const uint __VHASH__ = 2475901170;

		/// <summary>
		/// Both values are UInt16 tagged 12, with the container type first, matching the field
		/// order.
		/// </summary>
		public System.UInt16 container_type;                   // 扩容的容器类型
		public System.UInt16 count;                   // 要扩展的格子数

#endregion

		public RequestExtendContainer() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "container_type", (byte)12, "count"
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

	public class RequestCostarEquip : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3287;
		public const uint __VHASH__ = 3638024879;

		/// <summary>
		/// A UInt64, tagged 16 like the other AOI and role IDs in these files.
		/// </summary>
		public System.UInt64 costar_aoi_id;                   // 结伴的NPC的AOIID

#endregion

		public RequestCostarEquip() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)16, "costar_aoi_id"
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
	/// Carries no fields; its __META__ is empty, so only the type, the ID 3288 and the hash
	/// identify it.
	/// </summary>
	public class RequsetOpenCarryRepo : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3288;
		public const uint __VHASH__ = 3029482882;

#endregion

		public RequsetOpenCarryRepo() {}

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

	public class RequestBagClearUp : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3289;
		public const uint __VHASH__ = 2896747757;

		/// <summary>
		/// Same field name and type as the first field of RequestExtendContainer, without the
		/// count.
		/// </summary>
		public System.UInt16 container_type;                   // 需要整理的容器ID

#endregion

		public RequestBagClearUp() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "container_type"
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

	public class RequestItemImprove : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3290;
		public const uint __VHASH__ = 3549360243;

		public System.UInt16 equip_global_idx;                   // 要洗练的装备编号
		/// <summary>
		/// mould_global_idx comes second both here and in __META__. Keeping the two in the same
		/// order preserves the rule that __META__ follows declaration order.
		/// </summary>
		public System.UInt16 mould_global_idx;                   // 洗练模板编号
		public System.Boolean is_auto;                   // 是否自动化

#endregion

		public RequestItemImprove() {}

		/// <summary>
		/// Three entries in field order: two UInt16 indexes tagged 12, then the Boolean is_auto
		/// tagged 1, which is false unless set.
		/// </summary>
		public static readonly object[] __META__ = new object[] { 
			(byte)12, "equip_global_idx", (byte)12, "mould_global_idx", (byte)1, "is_auto"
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
	/// Closes the run at 3291 with the shared AutoTransferEnd hash, 2296468483.
	/// </summary>
	public class AutoTransferEnd : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3291;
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

	// End of message C2SS_Item
}
