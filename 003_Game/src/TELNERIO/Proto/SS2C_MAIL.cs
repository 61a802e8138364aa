/*
 * Declares only the field-less AutoTransferStart and AutoTransferEnd for the mail namespace, at
 * consecutive IDs 21125 and 21126. Both reuse the version hashes of their namesakes in the other
 * namespaces, so the ID alone separates them.
 */
using PKit;

using TELNERIO.Common.MailDef;
using TELNERIO.Common.ItemDataDef;
namespace TELNERIO.Proto {
  namespace SS2C_MAIL {
public class AutoTransferStart : PKit.Message {
	public const ushort __MSGID__ = 21125;
	public const uint __VHASH__ = 2589779283;
	public AutoTransferStart(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  };

	public override ushort messageID() {
		return 21125;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
public class AutoTransferEnd : PKit.Message {
	public const ushort __MSGID__ = 21126;
	public const uint __VHASH__ = 2296468483;
	public AutoTransferEnd(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  };

	public override ushort messageID() {
		return 21126;
	}
	public override uint versionHash() {
		return __VHASH__;
	}
    public override object[] metaData()
    {
        return __META__;
    }
}
  }
}
