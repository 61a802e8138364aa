/*
 * Declares six client-to-server shop messages with ids from 3331 to 3336. They range from a
 * fieldless open request to a purchase that names the shop, slot, item template and count. Each
 * keeps its payload in public fields whose metadata lists the tag and name of every field in
 * order.
 */
using PKit;
using PKitAuto;
namespace TELNERIO.Proto.C2SS_Shop
{
	public class AutoTransferStart:Message
	{
		public const ushort __MSGID__ = 3331;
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
namespace TELNERIO.Proto.C2SS_Shop
{
	public class RequestOpShop:Message
	{
		public const ushort __MSGID__ = 3332;
		public const uint __VHASH__ = 3655642585u;
		/// <summary>
		/// op_type, slot and count are all ushorts. A count of zero or a value up to 65535 passes
		/// through this class unchecked.
		/// </summary>
		public ushort op_type;
		public ushort slot;
		public ushort count;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "op_type", (byte)12, "slot", (byte)12, "count" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestOpShop.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Shop
{
	public class RequestOpenCarryShop:Message
	{
		public const ushort __MSGID__ = 3333;
		public const uint __VHASH__ = 2542458392u;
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
			return RequestOpenCarryShop.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Shop
{
	public class RequestActiveDegreeBuy:Message
	{
		public const ushort __MSGID__ = 3334;
		public const uint __VHASH__ = 2789433240u;
		/// <summary>
		/// Carries only a slot and a count, with no shop id.
		/// </summary>
		public ushort slot;
		public ushort count;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "slot", (byte)12, "count" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestActiveDegreeBuy.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Shop
{
	public class RequestShopBuy:Message
	{
		public const ushort __MSGID__ = 3335;
		public const uint __VHASH__ = 1954784390u;
		/// <summary>
		/// Unlike the other shop messages, this one names the shop as well as the slot.
		/// </summary>
		public ushort shop_id;
		public ushort slot;
		/// <summary>
		/// The only uint field among these messages; its metadata tag is 14 instead of the 12 used
		/// for ushorts.
		/// </summary>
		public uint item_template_id;
		public ushort count;
		#region __META__
		/// <summary>
		/// Four tag-and-name pairs in declaration order, with tag 14 beside the uint item template
		/// id.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "shop_id", (byte)12, "slot", (byte)14, "item_template_id", (byte)12, "count" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestShopBuy.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Shop
{
	public class RequestOpenRandomShop:Message
	{
		public const ushort __MSGID__ = 3336;
		public const uint __VHASH__ = 883451409u;
		/// <summary>
		/// Selects which shop to open by a ushort id.
		/// </summary>
		public ushort shop_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "shop_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestOpenRandomShop.__META__;
		}
		#endregion virtual
	}
}
