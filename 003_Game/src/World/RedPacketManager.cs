/*
 * Keeps the red packets the client currently knows about as pooled RedPacketInst objects keyed by
 * server id, and tells one listener about adds, updates and removals. AddRedPacket updates an
 * existing entry in place or takes a new one from SimplePool. RemoveRedPacket and Clear return
 * entries to the pool.
 */
using Engine;
using Engine.Utility;
using System.Collections.Generic;

using TELNERIO.Common.RedPacketDef;

namespace World
{
	public sealed class RedPacketManager : WorldSingleton<RedPacketManager>
	{
		private IRedPacketListener _listener;
		private Dictionary<uint, RedPacketInst> _redPacketInsts = new Dictionary<uint, RedPacketInst>();

		public Dictionary<uint, RedPacketInst> allRedPacket
		{
			get{return _redPacketInsts;}
		}

		public void SetListener(IRedPacketListener listener)
		{
			_listener = listener;
		}

		public void Clear()
		{
			foreach (KeyValuePair<uint, RedPacketInst> pair in _redPacketInsts)
			{
				RedPacketInst redPacket = pair.Value;
				Engine.Pool.SimplePool<RedPacketInst>.ToPool(redPacket);
			}
			_redPacketInsts.Clear();
		}

		/// <summary>
		/// A known ser_id is refreshed and reported as an update. Otherwise a pooled instance is
		/// stored first, then filled, then reported as added.
		/// </summary>
		public void AddRedPacket(RedPacketData redPacket)
		{
			RedPacketInst redPacketInst;
			_redPacketInsts.TryGetValue(redPacket.ser_id, out redPacketInst);
			if (redPacketInst != null)
			{
				redPacketInst.Assign(redPacket);
				if (_listener != null)
				{
					_listener.OnRedPacketUpdate(redPacketInst);
				}
			}
			else
			{
				redPacketInst = Engine.Pool.SimplePool<RedPacketInst>.FromPool();
				_redPacketInsts.Add(redPacket.ser_id, redPacketInst);
				redPacketInst.Assign(redPacket);
				if (_listener != null)
				{
					_listener.OnRedPacketAdd(redPacketInst);
				}
			}
		}

		public RedPacketInst GetRedPacket(uint redPackID)
		{
			RedPacketInst redPacketInst;
			_redPacketInsts.TryGetValue(redPackID, out redPacketInst);
			if (redPacketInst == null)
			{
				Module.Log.Error("RedPacketManager.GetRedPacket can't find the red packet:" + redPackID);
			}
			return redPacketInst;
		}

		/// <summary>
		/// An unknown id is ignored without logging, unlike in GetRedPacket.
		/// </summary>
		public void RemoveRedPacket(uint removeID)
		{
			RedPacketInst redPacketInst;
			_redPacketInsts.TryGetValue(removeID, out redPacketInst);
			if (redPacketInst == null)
			{
				return;
			}
			Engine.Pool.SimplePool<RedPacketInst>.ToPool(redPacketInst);

			_redPacketInsts.Remove(removeID);
			if (_listener != null)
			{
				_listener.OnRedPacketRemove(removeID);
			}
		}

		public bool HasRedPacket()
		{
			return _redPacketInsts.Count > 0;
		}
	}

	public sealed class RedPacketInst : Engine.Pool.SimplePool<RedPacketInst>, Engine.Pool.IPool<RedPacketInst>
	{
		public uint redPacketID;
		public ushort redPacketType;
		public ushort redPacketCount;
		public List<string> roleName = new List<string>();
		public ushort giftID;
		public int bindSMoney;
		public void Assign(RedPacketData redPacket)
		{
			redPacketID = redPacket.ser_id;
			redPacketType = redPacket.type;

			roleName.Clear();
			roleName.AddRange(redPacket.names);
			// When the data has no names, the sender name becomes the single entry, so roleName
			// holds at least one entry after Assign.
			if (roleName.Count == 0)
			{
				roleName.Add(redPacket.sender_name);
			}
			giftID = redPacket.gift_id;
			bindSMoney = redPacket.bind_smoney;
			redPacketCount = (ushort)redPacket.count;
		}

		/// <summary>
		/// Clears every field Assign sets so a reused instance carries nothing over from its last
		/// packet.
		/// </summary>
		public new RedPacketInst Reset()
		{
			redPacketID = 0;
			redPacketType = 0;
			roleName.Clear();
			giftID = 0;
			bindSMoney = 0;
			redPacketCount = 0;
			return this;
		}		
	}
}
