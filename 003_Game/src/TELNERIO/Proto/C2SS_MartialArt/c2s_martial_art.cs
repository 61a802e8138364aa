/*
 * Declares the C2SS_MartialArt message types, Message subclasses with IDs 3100 to 3102. They
 * return constants from their overrides and list their fields in __META__ as tag and name pairs.
 */
using System;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common.MartialArtDef;

namespace TELNERIO.Proto.C2SS_MartialArt
{
	public class AutoTransferStart : Message
	{
#region constants and variables

		/// <summary>
		/// 3100 follows directly on 3099, the ID of AutoTransferEnd in C2SS_Common.
		/// </summary>
		public const ushort __MSGID__ = 3100;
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

	public class RequestSpellLevelUp : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3101;
		public const uint __VHASH__ = 9287366;

		/// <summary>
		/// A UInt16 that defaults to 0 when not set.
		/// </summary>
		public System.UInt16 spell_id;                   // 武功ID

#endregion

		public RequestSpellLevelUp() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "spell_id"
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
	/// Same single field, spell_id tagged 12, as RequestSpellLevelUp; only the class, ID and hash
	/// differ.
	/// </summary>
	public class RequestLearnCraftBranch : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3102;
		public const uint __VHASH__ = 3324830487;

		public System.UInt16 spell_id;                   // 武学编号，目前仅有锻造武学[用于学习分支]

#endregion

		public RequestLearnCraftBranch() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "spell_id"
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

	// End of message C2SS_MartialArt
}
