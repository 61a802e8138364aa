/*
 * Keeps pooled DynamicGiftInst objects keyed by dynamic gift id behind a lazily created shared
 * instance. AddGiftInst builds and stores an instance only for an id it has not seen, then
 * notifies the optional listener. The removal paths hand instances back to the pool, and the
 * pool's Reset also releases their details.
 */
using System.Collections.Generic;
using Module;
using TELNERIO.Common.ItemGiftDef;
using Engine;

namespace World
{
	public class DynamicGiftManager
	{
		private static DynamicGiftManager s_instance;

		private IDynamicGiftListener m_listener = null;

		private Dictionary<uint,DynamicGiftInst> m_refGift = new Dictionary<uint,DynamicGiftInst>();

		public DynamicGiftManager()
		{
		}
			
		public static DynamicGiftManager Instance()
		{
			if(s_instance == null)
			{
				s_instance = new DynamicGiftManager();
			}

			return s_instance;
		}

		public void SetListener(IDynamicGiftListener listener)
		{
			m_listener = listener;
		}

		public void RemoveAllGiftInst()
		{
			var itor = m_refGift.GetEnumerator();
			DynamicGiftInst inst;
			while(itor.MoveNext())
			{
				inst = itor.Current.Value;
				Engine.Pool.SimplePool<DynamicGiftInst>.ToPool(inst);
			}
			m_refGift.Clear();
		}

		public void Clear()
		{
			RemoveAllGiftInst();
		}

		/// <summary>
		/// An id that is already present returns the stored instance unchanged. The data is not
		/// reassigned and the listener is not notified, so a second message for the same id is
		/// ignored.
		/// </summary>
		public DynamicGiftInst AddGiftInst(DynamicGiftData data)
		{
			DynamicGiftInst inst;
			bool result;

			result = m_refGift.TryGetValue(data.dynamic_gift_id,out inst);
			if(inst != null)
			{
				return inst;
			}

			inst = Engine.Pool.SimplePool<DynamicGiftInst>.FromPool();
			inst.Assign(data);
			m_refGift.Add(data.dynamic_gift_id,inst);
			if(m_listener != null)
			{
				m_listener.OnDynamicGiftAdd(inst);
			}
			return inst;
		}

		/// <summary>
		/// Returns null for an unknown id. bForceGet only decides whether that miss is logged.
		/// </summary>
		public DynamicGiftInst GetGiftInst(uint dynamicID,bool bForceGet = true)
		{
			DynamicGiftInst inst;
			bool result;

			result = m_refGift.TryGetValue(dynamicID,out inst);
			if(inst == null && bForceGet)
			{
				Log.Error ("DynamicGiftManager.GetGiftInst can't find the inst:" + dynamicID);
			}
			return inst;
		}

		/// <summary>
		/// An unknown id is ignored.
		/// </summary>
		public void RemoveGiftInst(uint dynamicID)
		{
			DynamicGiftInst inst;
			bool result;

			result = m_refGift.TryGetValue(dynamicID,out inst);
			if(inst == null)
			{
				return ;
			}
			Engine.Pool.SimplePool<DynamicGiftInst>.ToPool(inst);
			m_refGift.Remove(dynamicID);
		}


	}
}
