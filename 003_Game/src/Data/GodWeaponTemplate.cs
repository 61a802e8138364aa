using TELNERIO.Common.GodWeaponDef;

namespace Data
{
	/// <summary>
	/// Extends the shared god weapon template with a SpellPicture, which is empty by default, and
	/// uses ID as its key.
	/// </summary>
	public class GodWeaponTemplate : TELNERIO.Common.GodWeaponDef.GodWeaponTemplate
	{
		public string SpellPicture = string.Empty;

		public GodWeaponTemplate()
		{
		}
		
		public ushort key { get { return ID; } }
    }
	
}
