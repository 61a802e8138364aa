/*
 * Turns a DynamicGiftData into a pooled instance that holds its id and one pooled
 * DynamicGiftDetail for each entry of gift_list. Assign appends details without clearing the list,
 * so an instance must be Reset before it is assigned again. Reset returns every detail to the
 * detail pool and empties the list.
 */
using System.Collections.Generic;
using TELNERIO.Common.ItemGiftDef;
using Engine;

namespace World
{
	public class DynamicGiftInst : Engine.Pool.SimplePool<DynamicGiftInst>, Engine.Pool.IPool<DynamicGiftInst>
	{
		public uint dynamicGiftID;
		private List<DynamicGiftDetail> m_refGiftDetail = new List<DynamicGiftDetail>();

		public DynamicGiftInst()
		{
		}

		public List<DynamicGiftDetail> refGiftDetail
		{
			get
			{
				return m_refGiftDetail;
			}
		}

		public void Assign(DynamicGiftData data)
		{
			dynamicGiftID = data.dynamic_gift_id;
			DynamicGiftDetail detail;
			foreach(var itorDetail in data.gift_list)
			{
				detail = Engine.Pool.SimplePool<DynamicGiftDetail>.FromPool();
				detail.Assign(itorDetail);
				m_refGiftDetail.Add(detail);
			}
		}
			
		public void RemoveAllGiftDetail()
		{
			foreach(var detail in m_refGiftDetail)
			{
				Engine.Pool.SimplePool<DynamicGiftDetail>.ToPool(detail);
			}
			m_refGiftDetail.Clear();
		}
			
		public DynamicGiftInst Reset()
		{
			dynamicGiftID = 0;
			RemoveAllGiftDetail();
			return this;
		}
	}
}
