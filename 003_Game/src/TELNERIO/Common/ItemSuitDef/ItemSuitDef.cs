/*
 * Declares a type/value property node and a suit template with a ushort count range and three
 * numbered property groups, each a PKit.Struct returning a fixed version hash and static metadata.
 */
using System.Net.Sockets;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.ItemSuitDef
{
	public class SuitPropertyNode : PKit.Struct
	{
		public const uint __VHASH__ = 0xdb5b3059;

		public ushort type = 0;
		public int value = 0;
		public SuitPropertyNode()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "type" ,(byte)13, "value" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	public class ItemSuitTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0x29d999ca;

		public ushort SuitID = 0;
		public ushort SuitTypeID = 0;
		/// <summary>
		/// SuitCountBegin and SuitCountEnd together bound a count range, and both default to 0.
		/// </summary>
		public ushort SuitCountBegin = 0;
		public ushort SuitCountEnd = 0;
		public ushort PropertyType1 = 0;
		public int PropertyValue1 = 0;
		/// <summary>
		/// Each of the three property groups carries a type, a value and a text string. The strings
		/// start null.
		/// </summary>
		public string PropertyText1;
		public ushort PropertyType2 = 0;
		public int PropertyValue2 = 0;
		public string PropertyText2;
		public ushort PropertyType3 = 0;
		public int PropertyValue3 = 0;
		public string PropertyText3;
		public string SuitName;
		public ItemSuitTemplate()
		{
		}
		/// <summary>
		/// Tags run 12, 13, 31 for each group, with SuitName's 31 last.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)12, "SuitID" ,(byte)12, "SuitTypeID" ,(byte)12, "SuitCountBegin" ,(byte)12, "SuitCountEnd" ,(byte)12, "PropertyType1" ,(byte)13, "PropertyValue1" ,(byte)31, "PropertyText1" ,(byte)12, "PropertyType2" ,(byte)13, "PropertyValue2" ,(byte)31, "PropertyText2" ,(byte)12, "PropertyType3" ,(byte)13, "PropertyValue3" ,(byte)31, "PropertyText3" ,(byte)31, "SuitName" };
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
