/*
 * Holds three count limits (4, 6, 8) and 0xfff, a mask that keeps a value's low 12 bits.
 */
using System.Net.Sockets;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.ItemAdvanceProDef
{
	public class @_
	{
		public const uint MAX_EQUIP_HOLE_COUNT = 4U;
		public const uint MAX_IDENTIFY_PROPERTY_COUNT = 6U;
		public const uint MAX_ATTACH_STAR_COUNT = 8U;
		public const uint EQUIP_OPEN_HOLE_MASK = 0xfffU;
	}

}
