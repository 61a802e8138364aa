/*
 * Declares the field-less AutoTransferEnd message under ID 3859. Its version hash equals that of
 * the same-named message in the other namespaces, so only the ID tells them apart.
 */
using PKit;

namespace TELNERIO.Proto {
  namespace SS2C_GodWeapon {
public class AutoTransferEnd : PKit.Message {
	public const ushort __MSGID__ = 3859;
	public const uint __VHASH__ = 2296468483;
	public AutoTransferEnd(		  ) {
	}
    public static readonly object[] __META__ = new object[] {  };

	public override ushort messageID() {
		return 3859;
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
