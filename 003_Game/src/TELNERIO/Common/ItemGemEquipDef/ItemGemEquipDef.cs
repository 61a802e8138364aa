/*
 * Declares two PKit.Struct records keyed by a ushort gem type. One holds twelve bool flags, one
 * per equipment slot in EquipSlotType order; the other holds four bool hole flags. Each returns a
 * fixed version hash and a static metadata array where tag 1 marks the bools and 12 the gem type.
 */
using System.Net.Sockets;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.ItemGemEquipDef
{
	public class ItemGemEquipTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0xbd0c4535;

		public ushort GemType = 0;
		/// <summary>
		/// Every flag defaults to false, so a new instance has all slot flags off.
		/// </summary>
		public bool Weapon = false;
		public bool Clothes = false;
		public bool Cap = false;
		public bool Shoes = false;
		public bool Cuff = false;
		public bool Pants = false;
		public bool Belt = false;
		public bool HiddenWeapons = false;
		public bool Necklace = false;
		public bool WaistFalling = false;
		public bool Pendant = false;
		public bool Dress = false;
		public ItemGemEquipTemplate()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "GemType" ,(byte)1, "Weapon" ,(byte)1, "Clothes" ,(byte)1, "Cap" ,(byte)1, "Shoes" ,(byte)1, "Cuff" ,(byte)1, "Pants" ,(byte)1, "Belt" ,(byte)1, "HiddenWeapons" ,(byte)1, "Necklace" ,(byte)1, "WaistFalling" ,(byte)1, "Pendant" ,(byte)1, "Dress" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	public class ItemGemHoleTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0x9cf306dd;

		public ushort GemType = 0;
		/// <summary>
		/// Four hole flags, as many as MAX_EQUIP_HOLE_COUNT.
		/// </summary>
		public bool Hole1 = false;
		public bool Hole2 = false;
		public bool Hole3 = false;
		public bool Hole4 = false;
		public ItemGemHoleTemplate()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "GemType" ,(byte)1, "Hole1" ,(byte)1, "Hole2" ,(byte)1, "Hole3" ,(byte)1, "Hole4" };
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
