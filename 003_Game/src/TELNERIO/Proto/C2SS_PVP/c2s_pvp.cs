/*
 * Declares three client-to-server PVP messages with ids 3361 to 3363. Two carry no fields,
 * AutoTransferStart and AutoTransferEnd, and they hold the first and last ids.
 * RequestChangePVPMode sits between them and carries one ushort. Each type reports its id, hash
 * and field metadata through the Message overrides.
 */
using PKit;
using PKitAuto;
namespace TELNERIO.Proto.C2SS_PVP
{
	public class AutoTransferStart:Message
	{
		public const ushort __MSGID__ = 3361;
		public const uint __VHASH__ = 2589779283u;
		#region __META__
		public static readonly object[] __META__ = new object[] {  };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return AutoTransferStart.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_PVP
{
	public class RequestChangePVPMode:Message
	{
		public const ushort __MSGID__ = 3362;
		public const uint __VHASH__ = 2941925544u;
		/// <summary>
		/// A raw mode number; any ushort passes through this class unchecked.
		/// </summary>
		public ushort new_mode;
		#region __META__
		/// <summary>
		/// Tag 12 followed by the field name, matching the single ushort field.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "new_mode" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestChangePVPMode.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_PVP
{
	/// <summary>
	/// Same name and hash as the other AutoTransferEnd types, told apart here only by the id 3363.
	/// </summary>
	public class AutoTransferEnd:Message
	{
		public const ushort __MSGID__ = 3363;
		public const uint __VHASH__ = 2296468483u;
		#region __META__
		public static readonly object[] __META__ = new object[] {  };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return AutoTransferEnd.__META__;
		}
		#endregion virtual
	}
}
