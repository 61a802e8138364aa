using System;
using System.Collections.Generic;
using TELNERIO.Common.GodWeaponDef;

namespace Data
{
	/// <summary>
	/// Adapts the shared god weapon recipe for the IProductTemplateListener interface. It builds
	/// its consume list lazily from the two required item pairs. Money, success rate and role level
	/// come from the row. The silver money, extra rate, item level and star level requirements
	/// always read as 0.
	/// </summary>
	public class GodWeaponProductTemplate : TELNERIO.Common.GodWeaponDef.GodWeaponProductTemplate, IProductTemplateListener
	{
		private bool _init;
		private List<CraftProductConsume> _consume;
		
		public GodWeaponProductTemplate()
		{}
		
		public static uint CalKey(ushort type, ushort id, ushort level)
		{
			return ((uint)type << 26) | ((uint)level << 16) | id;
		}
		
		public uint key { get { return CalKey(Type, ID, Level); } }
		
		public List<CraftProductConsume> GetConsume()
		{
			// The list is built on the first call and the same instance is returned after that.
			if (!_init)
			{
				Init();
			}
			return _consume;
		}
		
		private void Init()
		{
			// The flag is set before the list is filled, so Init runs once per template.
			_init = true;
			_consume = new List<CraftProductConsume>();
			// Both pairs are added without any check, so a zero item id or count still shows up as
			// an entry.
			AddConsume(ReqItemID1, ReqItemCount1);
			AddConsume(ReqItemID2, ReqItemCount2);
		}
		
		private void AddConsume(uint reqItemID, int reqItemCount)
		{
			CraftProductConsume info = new CraftProductConsume();
			info.ReqItemCount = reqItemCount;
			info.ReqItemID = reqItemID;
			_consume.Add(info);
		}
		
		public int GetReqMoney()
		{
			return ReqMoney;
		}
		
		public int GetReqSMoney()
		{
			return 0;
		}
		
		public ushort GetSuccessRate()
		{
			return SuccessRate;
		}
		
		public ushort GetExtraRate()
		{
			return 0;
		}
		
		public ushort GetReqLevel()
		{
			return ReqRoleLevel;
		}
		
		public ushort GetReqItemLevel()
		{
			return 0;
		}
		
		public ushort GetReqStarLevel()
		{
			return 0;
		}
    }
	
}
