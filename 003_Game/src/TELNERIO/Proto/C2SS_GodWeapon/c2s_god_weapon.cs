/*
 * Declares the C2SS_GodWeapon message types, Message subclasses with IDs 3800 through 3807 in
 * declaration order. Every class returns constants from messageID(), versionHash() and metaData(),
 * and lists its public fields in __META__ as tag and name pairs. The constructors are empty, so
 * numbers start at 0 and is_visible at false.
 */
using System;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common.GodWeaponDef;

namespace TELNERIO.Proto.C2SS_GodWeapon
{
	/// <summary>
	/// Same name and hash, 2589779283, as the AutoTransferStart classes of the other namespaces.
	/// Its ID, 3800, is the first in this file.
	/// </summary>
	public class AutoTransferStart : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3800;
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

	/// <summary>
	/// This class and the four after it share one layout, a single god_weapon_id tagged 12. Their
	/// class, ID (3801 to 3805) and hash are the only differences.
	/// </summary>
	public class RequestActiveGodWeapon : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3801;
		public const uint __VHASH__ = 3576522665;

		/// <summary>
		/// A UInt16 that defaults to 0; nothing in this class range-checks it.
		/// </summary>
		public System.UInt16 god_weapon_id;                   // 神兵ID

#endregion

		public RequestActiveGodWeapon() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "god_weapon_id"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		/// <summary>
		/// Hands back the shared static array, the same object for every instance of the class.
		/// </summary>
		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestEnableGodWeapon : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3802;
		public const uint __VHASH__ = 3301955295;

		public System.UInt16 god_weapon_id;                   // 神兵ID

#endregion

		public RequestEnableGodWeapon() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "god_weapon_id"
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

	public class RequestActiveGodWeaponSpell : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3803;
		public const uint __VHASH__ = 750277293;

		public System.UInt16 god_weapon_id;                   // 神兵ID

#endregion

		public RequestActiveGodWeaponSpell() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "god_weapon_id"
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

	public class RequestUpgradeGodWeaponSpell : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3804;
		public const uint __VHASH__ = 2671006456;

		public System.UInt16 god_weapon_id;                   // 神兵ID

#endregion

		public RequestUpgradeGodWeaponSpell() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "god_weapon_id"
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

	public class RequestUpgradeGodWeaponStar : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3805;
		/// <summary>
		/// A literal, like every hash in these files; RequestUpgradeGodWeaponSpell above has the
		/// same fields but a different value.
		/// </summary>
		public const uint __VHASH__ = 2013924167;

		public System.UInt16 god_weapon_id;                   // 神兵ID

#endregion

		public RequestUpgradeGodWeaponStar() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "god_weapon_id"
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

	public class RequestSetGodWeaponVisible : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3806;
		public const uint __VHASH__ = 3229725163;

		/// <summary>
		/// Defaults to false, so an instance that is never set carries the hidden case. Its tag in
		/// __META__ is 1, as for every Boolean.
		/// </summary>
		public System.Boolean is_visible;                   // 是否显示神兵

#endregion

		public RequestSetGodWeaponVisible() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)1, "is_visible"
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
	/// Closes the run at 3807 and returns the same hash, 2296468483, as every other AutoTransferEnd
	/// shown.
	/// </summary>
	public class AutoTransferEnd : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3807;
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

	// End of message C2SS_GodWeapon
}
