/*
 * Declares zone attribute codes as distinct powers of two, so they combine as bit flags; for
 * example, TILL | PLANT is 12.
 */
using PKit;

namespace TELNERIO.Common.ZoneDef
{
	public class AttributeType
	{
		public const int NONE = 0;
		public const int PROSPECT = 1;
		public const int TRAP = 2;
		public const int TILL = 4;
		public const int PLANT = 8;
		public const int BATTLE_FIELD_RED_PREPARE = 16;
		public const int BATTLE_FIELD_BLUE_PREPARE = 32;
		public const int BATTLE_FIELD_COMBAT = 64;
	}
	
} // namespace TELNERIO.Common.ZoneDef {
