/*
 * Pairs a numeric ID with its text, exposing the ID as key.
 */
namespace Data
{
	class GlobalStringTemplate
	{
		public int ID;
		public string Text;

		public GlobalStringTemplate()
		{
		}

		/// <summary>
		/// Read-only; changing ID changes key too.
		/// </summary>
		public int key { get { return ID; } }
	}
}
