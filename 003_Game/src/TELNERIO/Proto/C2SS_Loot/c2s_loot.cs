/*
 * Declares the C2SS_Loot message types, Message subclasses with IDs 17100 to 17105 in declaration
 * order. Each class lists its fields in __META__ as tag and name pairs, and a list field takes an
 * extra leading tag. The overrides return only the class constants.
 */
using System;
using System.Collections.Generic;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common.ItemDef;
using TELNERIO.Common.SyncNumDef;

namespace TELNERIO.Proto.C2SS_Loot
{

	public class AutoTransferStart : Message
	{
#region constants and variables

		/// <summary>
		/// First ID of the file; the hash is the one every AutoTransferStart shown returns.
		/// </summary>
		public const ushort __MSGID__ = 17100;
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

	public class RequestPickUp : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 17101;
		public const uint __VHASH__ = 3055827663;

		/// <summary>
		/// A UInt64 tagged 16, paired with a UInt16 serial_number tagged 12.
		/// </summary>
		public System.UInt64 npc_id;                   // NPC ID
		public System.UInt16 serial_number;                   // 序号

#endregion

		public RequestPickUp() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)16, "npc_id", (byte)12, "serial_number"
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
	/// Same two fields, types and tags as RequestPickUp; only the class, the ID 17102 and the hash
	/// differ.
	/// </summary>
	public class RequestPickUpBindItem : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 17102;
		public const uint __VHASH__ = 1515836474;

		public System.UInt64 npc_id;                   // NPC ID
		public System.UInt16 serial_number;                   // 序号

#endregion

		public RequestPickUpBindItem() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)16, "npc_id", (byte)12, "serial_number"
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

	public class RequestAutoPickUp : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 17103;
		public const uint __VHASH__ = 2268500866;

		/// <summary>
		/// A List of UInt64 that stays null until assigned, because the constructor is empty; an
		/// empty list and a null list are different states.
		/// </summary>
		public List<System.UInt64> npcs;                   // 自动化拾取NPC们的信息

#endregion

		public RequestAutoPickUp() {}

		/// <summary>
		/// Three elements for one field: tag 111 first, then 16, the tag that single UInt64 fields
		/// such as npc_id carry, then the name.
		/// </summary>
		public static readonly object[] __META__ = new object[] { 
			(byte)111, (byte)16, "npcs"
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

	public class RequestDrawChest : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 17104;
		public const uint __VHASH__ = 3190471169;

		/// <summary>
		/// A UInt16 that defaults to 0; nothing in this class limits its range.
		/// </summary>
		public System.UInt16 chest_type;                   // 宝箱类型

#endregion

		public RequestDrawChest() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "chest_type"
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
	/// Closes the run at 17105 with the shared AutoTransferEnd hash.
	/// </summary>
	public class AutoTransferEnd : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 17105;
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

	// End of message C2SS_Loot
}
