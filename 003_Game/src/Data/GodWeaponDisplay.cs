using System;

namespace Data
{
	/// <summary>
	/// 外显
	/// </summary>
	public class GodWeaponDisplay
	{
	    /// <summary>
		/// public ushort ID
		/// ID
		/// </summary>
		public ushort ID;
		
		/// <summary>
		/// public ushort Type
		/// 类型
		/// </summary>
		public ushort Type;
		
		/// <summary>
		/// public ushort Level
		/// 阶数
		/// </summary>
		public ushort Level;
		
		/// <summary>
		/// public string MaleModel
		/// 男生模型
		/// </summary>
		public string MaleModel;
		
		/// <summary>
		/// public string FemaleModel
		/// 女生模型
		/// </summary>
		public string FemaleModel;
		
		/// <summary>
		/// public string UiModel
		/// UI展示模型
		/// </summary>
		public string UiModel;
		
		/// <summary>
		/// public int RotateSpeed
		/// 旋转速度
		/// </summary>
		public int RotateSpeed;
		
		/// <summary>
		/// public int InclineAngle
		/// 倾斜角度
		/// </summary>
		public int InclineAngle;

		public GodWeaponDisplay()
		{
		}

		/// <summary>
		/// Packs ID into bits 0 to 15, level into bits 16 to 25 and type from bit 26 upward.
		/// Example: type 2, id 5, level 3 gives 0x08000000 | 0x00030000 | 5 = 0x08030005. A level
		/// above 1023 would spill into the type bits and a type above 63 would be truncated, so
		/// distinct rows could share a key.
		/// </summary>
		public static UInt32 CalKey(ushort type, ushort id, ushort level)
		{
			return ((UInt32)type << 26) | ((UInt32)level << 16) | id;
		}

		/// <summary>
		/// Must use the same packing as lookups so loaded rows and queries agree.
		/// </summary>
		public UInt32 key { get { return CalKey(Type, ID, Level); } }
    }
	
	
}
