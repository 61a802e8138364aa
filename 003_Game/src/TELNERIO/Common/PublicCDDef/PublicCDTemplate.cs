/*
 * Describes a row pairing a ushort Job code with a ushort PublicCD value, and reports that
 * two-field layout through metaData and versionHash.
 */
using PKit;
using Ark4;

namespace TELNERIO.Common.PublicCDDef
{
public class PublicCDTemplate : Struct
{
	public const uint __VHASH__ = 2438867026;
	public ushort Job;
	public ushort PublicCD;

	public static readonly object[] __META__ = new object[] {
		T.UnsignedInt16, "Job",
		T.UnsignedInt16, "PublicCD"
	};

	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__; }
};

} // namespace PublicCDDef
