namespace Data
{
	/// <summary>
	/// One system parameter row holding a separate value for each supported language; ID is the
	/// lookup key.
	/// </summary>
	public class SystemParamTemplate
	{
		/// <summary>
		/// public ushort ID
		/// ID
		/// </summary>
		public ushort ID;
		
		/// <summary>
		/// public int zhCN
		/// zhCN
		/// </summary>
		public int zhCN;
		
		/// <summary>
		/// vt
		/// vt
		/// </summary>
		public int vt;
		
		/// <summary>
		/// Key used when the sheet is loaded into the dictionary by ID.
		/// </summary>
		public ushort key { get { return this.ID; } }
		
		public SystemParamTemplate()
		{
		}
	}
}
