/*
 * Declares one PKit.Struct row of class, level, required level, an int experience field and a
 * combat id, returning a fixed version hash and a static metadata array with tags in field order.
 */
using System.Net.Sockets;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.ItemImproveDef
{
	public class ItemImproveTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0xa1f430cd;

		public ushort Class = 0;
		public ushort Level = 0;
		public ushort ReqLevel = 0;
		public int UpperExp = 0;
		public ushort CombatID = 0;
		public ItemImproveTemplate()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "Class" ,(byte)12, "Level" ,(byte)12, "ReqLevel" ,(byte)13, "UpperExp" ,(byte)12, "CombatID" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

}
