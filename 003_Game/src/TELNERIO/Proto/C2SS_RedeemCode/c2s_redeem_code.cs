/*
 * Declares three redeem-code messages with ids 7401 to 7403. A fieldless AutoTransferStart and
 * AutoTransferEnd hold the first and last ids. RequestUseRedeemCode sits between them and carries
 * one string.
 */
using PKit;
using PKitAuto;
namespace TELNERIO.Proto.C2SS_RedeemCode
{
	public class AutoTransferStart:Message
	{
		public const ushort __MSGID__ = 7401;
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
namespace TELNERIO.Proto.C2SS_RedeemCode
{
	public class RequestUseRedeemCode:Message
	{
		public const ushort __MSGID__ = 7402;
		public const uint __VHASH__ = 1999066098u;
		/// <summary>
		/// Null until set, and this class places no limit on its length or format.
		/// </summary>
		public string redeem_code;
		#region __META__
		/// <summary>
		/// Tag 31 pairs with the string field, the same tag the pet rename message uses for its
		/// name.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)31, "redeem_code" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestUseRedeemCode.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_RedeemCode
{
	public class AutoTransferEnd:Message
	{
		public const ushort __MSGID__ = 7403;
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
