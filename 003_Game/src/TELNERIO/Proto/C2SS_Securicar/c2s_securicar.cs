/*
 * Declares the securicar requests, eight classes with ids from 21350 to 21357. Most carry no
 * payload, so their metadata arrays are empty and the message id alone identifies the request. The
 * start request names a track and an NPC. The finish request names only an NPC. Each type returns
 * its constant id, hash and metadata through the Message overrides.
 */
using PKit;
using PKitAuto;
namespace TELNERIO.Proto.C2SS_Securicar
{
	public class AutoTransferStart:Message
	{
		public const ushort __MSGID__ = 21350;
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
namespace TELNERIO.Proto.C2SS_Securicar
{
	/// <summary>
	/// Has no fields, so the id 21351 and the hash are the whole message.
	/// </summary>
	public class RequestBuySecuricar:Message
	{
		public const ushort __MSGID__ = 21351;
		public const uint __VHASH__ = 692331725u;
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
			return RequestBuySecuricar.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Securicar
{
	public class RequestRefreshSecuricar:Message
	{
		public const ushort __MSGID__ = 21352;
		public const uint __VHASH__ = 1486693402u;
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
			return RequestRefreshSecuricar.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Securicar
{
	public class RequestStartSecuricar:Message
	{
		public const ushort __MSGID__ = 21353;
		public const uint __VHASH__ = 116730665u;
		/// <summary>
		/// A ushort track id, listed before the NPC id in both the fields and the metadata.
		/// </summary>
		public ushort track_id;
		/// <summary>
		/// A ulong with tag 16, the same kind of NPC id the quest messages carry.
		/// </summary>
		public ulong npc_aoi_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "track_id", (byte)16, "npc_aoi_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestStartSecuricar.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Securicar
{
	public class RequestGiveUpSecuricar:Message
	{
		public const ushort __MSGID__ = 21354;
		public const uint __VHASH__ = 2138497915u;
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
			return RequestGiveUpSecuricar.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Securicar
{
	public class RequestFinishSecuricar:Message
	{
		public const ushort __MSGID__ = 21355;
		public const uint __VHASH__ = 1791252697u;
		/// <summary>
		/// The finish request carries only the NPC id, not the track id sent at start.
		/// </summary>
		public ulong npc_aoi_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)16, "npc_aoi_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestFinishSecuricar.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Securicar
{
	public class RequestFlySecuricar:Message
	{
		public const ushort __MSGID__ = 21356;
		/// <summary>
		/// Another fieldless request, identified only by the id 21356 and its hash.
		/// </summary>
		public const uint __VHASH__ = 4294567420u;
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
			return RequestFlySecuricar.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Securicar
{
	public class AutoTransferEnd:Message
	{
		/// <summary>
		/// Ends the securicar block at 21357 with the shared AutoTransferEnd name and hash.
		/// </summary>
		public const ushort __MSGID__ = 21357;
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
