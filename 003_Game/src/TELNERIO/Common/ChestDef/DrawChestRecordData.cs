/*
 * A record of a role's id and name with an item template id, exposing its literal __VHASH__ and
 * __META__ layout through versionHash() and metaData().
 */
using PKit;

namespace TELNERIO.Common.ChestDef 
{
	public class DrawChestRecordData : Struct
	{ 
		public const uint __VHASH__ = 2977502550u;
		public ulong role_id;
		public string role_name;
		public ushort item_tp_id;

		public static readonly object[] __META__ = new object[] { (byte)16, "role_id", (byte)31, "role_name", (byte)12, "item_tp_id" };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	};
}
