namespace Data
{
	/// <summary>
	/// Row of a global value table; the key property returns ID so the row can be stored under that
	/// identifier.
	/// </summary>
	class GlobalValueTemplate
	{
		/// <summary>
		/// public int ID
		/// 
		/// ID
		/// </summary>
		public int ID;

		/// <summary>
		/// public int Parameter
		/// 
		/// 参数
		/// </summary>
		public int Parameter;
		
		/// <summary>
		/// Exposes ID as the lookup key for the table.
		/// </summary>
		public int key { get { return this.ID; } }
		
		public GlobalValueTemplate()
		{
		}
	}
}
