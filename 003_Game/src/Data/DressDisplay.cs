namespace Data
{
	/// <summary>
	/// 外显
	/// </summary>
	public class DressDisplay
	{
	    /// <summary>
		/// public ushort ItemTypeID
		/// 物品类名ID
		/// </summary>
		public ushort ItemTypeID;
		
		/// <summary>
		/// public string Model1
		/// 角色模型1
		/// </summary>
		public string Model1;
		
		/// <summary>
		/// public string Model2
		/// 角色模型2
		/// </summary>
		public string Model2;
		
		/// <summary>
		/// public string Model3
		/// 角色模型3
		/// </summary>
		public string Model3;
		
		/// <summary>
		/// public string Model4
		/// 角色模型4
		/// </summary>
		public string Model4;
		
		/// <summary>
		/// public string Model5
		/// 角色模型5
		/// </summary>
		public string Model5;
		
		/// <summary>
		/// public string Model6
		/// 角色模型6
		/// </summary>
		public string Model6;

		public DressDisplay()
		{
		}
		
		public ushort key { get { return ItemTypeID; } }
		
		/// <summary>
		/// Job values 1 to 6 select the matching model column. Any other value is logged and falls
		/// back to Model1.
		/// </summary>
		public string GetModel(ushort job)
		{
			switch(job)
			{
				case 1:
					return Model1;
				case 2:
					return Model2;
				case 3:
					return Model3;
				case 4:
					return Model4;
				case 5:
					return Model5;
				case 6:
					return Model6;
				default:
					Module.Log.Error("DressDisplay.GetModel unknown job:"+job);
					break;
			}

			return Model1;
		}
    }
	
	
}
