/*
 * Declares bind-status flag constants and five PKit.Struct records for item instances, navigation
 * locations, avatar slot changes, item indices and equipment display. Each record returns a fixed
 * version hash and a static metadata array that names its fields in declaration order, each with a
 * one-byte tag. A list field uses tag 111 followed by the element's tag; a list of structs adds
 * 102, then the name, then the element type. The constructors set no list fields, so lists start
 * null.
 */
using System.Net.Sockets;
using System.Collections.Generic;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.ItemDataDef
{
	public class ItemStatusFlag
	{
		public const int NONE_BIND = 0;
		public const int EQUIP_BIND = 1;
		public const int LOOT_BIND = 2;
		/// <summary>
		/// BIND_MASK covers the two low bits, which hold NONE_BIND, EQUIP_BIND or LOOT_BIND. BIND
		/// is bit 15, outside the mask, so 32768 | 2 = 32770 masks back to 2 with bit 15 still set.
		/// Both values fit in a ushort such as status_flag.
		/// </summary>
		public const int BIND_MASK = 3;
		public const int BIND = 32768;
	}

	public class ItemInstData : PKit.Struct
	{
		public const uint __VHASH__ = 0x8612e7d2;

		public ulong inst_id = 0UL;
		public ushort template_id = 0;
		public ushort global_index = 0;
		public ushort stack_count = 0;
		public ushort use_count = 0;
		public uint destroy_time = 0U;
		public ushort status_flag = 0;
		public ulong advance_pro = 0UL;
		public ushort strengthen_level = 0;
		public ushort improve_level = 0;
		public int improve_exp = 0;
		public ItemInstData()
		{
		}
		/// <summary>
		/// Eleven entries, one per field in declaration order. The two ulong fields carry tag 16
		/// and improve_exp, the one int, carries 13.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)16, "inst_id" ,(byte)12, "template_id" ,(byte)12, "global_index" ,(byte)12, "stack_count" ,(byte)12, "use_count" ,(byte)14, "destroy_time" ,(byte)12, "status_flag" ,(byte)16, "advance_pro" ,(byte)12, "strengthen_level" ,(byte)12, "improve_level" ,(byte)13, "improve_exp" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	public class NavigateData : PKit.Struct
	{
		public const uint __VHASH__ = 0xe4b7806c;

		public ulong item_inst_id = 0UL;
		/// <summary>
		/// locations stays null until assigned. Its metadata entry reads 111, 102, the name, then
		/// typeof(Location) for the element type.
		/// </summary>
		public List<TELNERIO.Common.Define.Location> locations;
		public NavigateData()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)16, "item_inst_id" ,(byte)111, (byte)102, "locations", typeof(TELNERIO.Common.Define.Location)};
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	public class AvatarChange : PKit.Struct
	{
		public const uint __VHASH__ = 0xe5361af0;

		public ushort equip_slot = 0;
		public uint item_template_id = 0U;
		public AvatarChange()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "equip_slot" ,(byte)14, "item_template_id" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	public class ItemGlobalIndex : PKit.Struct
	{
		public const uint __VHASH__ = 0x3be53af;

		public ulong item_inst_id = 0UL;
		public ushort global_index = 0;
		public ItemGlobalIndex()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)16, "item_inst_id" ,(byte)12, "global_index" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	public class EquipDisplayInfo : PKit.Struct
	{
		public const uint __VHASH__ = 0xd5c84a31;

		public List<ushort> disp_item_ids;
		public ushort gem_total_level = 0;
		public ushort improve_total_level = 0;
		public EquipDisplayInfo()
		{
		}
		/// <summary>
		/// Tag 111 followed by 12 marks a list of ushort, matching the List&lt;ushort&gt; declared
		/// for disp_item_ids.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)111, (byte)12, "disp_item_ids" ,(byte)12, "gem_total_level" ,(byte)12, "improve_total_level" };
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
