/*
 * Queues incoming requests from other players as pooled RequestData entries in arrival order and
 * tells one listener when one is added or removed. It also holds two auto-accept switches, which
 * Clear turns off. RequestData recycles itself through its own static free list and is reset when
 * returned.
 */
using System;
using System.Collections.Generic;
using Engine;

using TELNERIO.Common.RequestDef;

namespace World
{
	public class RequestDataManager : WorldSingleton<RequestDataManager>
	{
		private IRequestListener _listener;
		//是否自动接受同组邀请
		private bool _bAutoAcceptInvite1 = false;
		public void SetAutoAcceptInvite(bool tf)
		{
			_bAutoAcceptInvite1 = tf;
		}
		public bool GetAutoAcceptInvite()
		{
			return _bAutoAcceptInvite1;
		}
		//是否自动同意队友乘船申请
		private bool _bAutoAcceptApply = false;
		public void SetAutoAcceptApply(bool tf)
		{
			_bAutoAcceptApply = tf;
		}
		public bool GetAutoAcceptApply()
		{
			return _bAutoAcceptApply;
		}

		//缓存请求列表
		private List<RequestData> _requestDatas = new List<RequestData>();
		public List<RequestData> allRequest
		{
			get { return _requestDatas; }
		}

		public void SetListener(IRequestListener listener)
		{
			_listener = listener;
		}

		public bool HasRequestData()
		{
			return _requestDatas.Count > 0;
		}

		/// <summary>
		/// Each call appends a new entry, even when an entry with the same type, subtype and sender
		/// already exists.
		/// </summary>
		public void AddRequestData(ushort requestType, ushort requestSubType, ulong senderID, string senderName, 
			ushort senderJob, ushort senderLevel, uint senderCombatValue,string senderParam)
		{
			RequestData requestData = RequestData.FromPool();
			requestData.requestType = requestType;
			requestData.requestSubType = requestSubType;
			requestData.senderID = senderID;
	        requestData.senderName = senderName;
	        requestData.senderJob = senderJob;
	        requestData.senderLevel = senderLevel;
	        requestData.senderCombatValue = senderCombatValue;
	        requestData.senderParam = senderParam;


			_requestDatas.Add(requestData);
			if(_listener != null)
			{
				_listener.OnRequestAdd(requestData);
			}
		}

		/// <summary>
		/// Removes only the first entry that matches type, subtype and sender. The sender name is
		/// read before ToPool because Reset empties it and the listener still needs it.
		/// </summary>
		public void RemoveRequestData(ushort requestType, ushort requestSubType, ulong senderID)
		{
			RequestData removeData = null;
			foreach(RequestData requestData in _requestDatas)
			{
				if(requestData.requestType == requestType && requestData.requestSubType == requestSubType && requestData.senderID == senderID)
				{
					removeData = requestData;
					break;
				}
			}
			if(removeData == null)
			{
				return;
			}
			string name = removeData.senderName;
			RequestData.ToPool(removeData);
			_requestDatas.Remove(removeData);
			if (_listener != null)
			{
				_listener.OnRequestRemove(requestType, requestSubType, senderID , name);
			}
		}

		/// <summary>
		/// Returns every entry to the pool, empties the queue and turns both auto-accept switches
		/// off.
		/// </summary>
		public void Clear()
		{
			foreach(RequestData requestData in _requestDatas)
			{
				RequestData.ToPool(requestData);
			}
			_requestDatas.Clear();
            SetAutoAcceptApply(false);
            SetAutoAcceptInvite(false);
		}
	}

	public class RequestData
	{
		//请求类型
		public ushort requestType;
		//请求子类型
		public ushort requestSubType;
		//发送项目ID
		public ulong senderID;
		//发送者名字
		public string senderName;
		//请求附件字符串
		public string senderParam;

		//发送者职业
		public ushort senderJob;
		//发送者等级
		public ushort senderLevel;
		//发送者战斗力
		public uint senderCombatValue;


		/// <summary>
		/// Static free list shared by all RequestData. It is used from its end, so the last
		/// returned entry is reused first.
		/// </summary>
		private static List<RequestData> _freeRequestData = new List<RequestData>();
		public static RequestData FromPool()
		{
			RequestData requestData;
			if(_freeRequestData.Count > 0)
			{
				requestData = _freeRequestData[_freeRequestData.Count - 1];
				_freeRequestData.RemoveAt(_freeRequestData.Count - 1);
			}
			else
			{
				requestData = new RequestData();
				requestData.Reset();
			}
			return requestData;
		}
		
		/// <summary>
		/// A null argument is ignored. The entry is reset, then stored only if it is not already in
		/// the list, so returning it twice does not store it twice.
		/// </summary>
		public static void ToPool(RequestData requestData)
		{
			if (requestData == null)
			{
				return;
			}
			requestData.Reset();
			if (_freeRequestData.IndexOf(requestData) != -1)
			{
				return;
			}
			_freeRequestData.Add(requestData);
		}
		
		public RequestData Reset()
		{
			requestType = 0;
			requestSubType = 0;
			senderID = 0;
			senderName = string.Empty;
	        senderParam = string.Empty;
	        senderJob = 0;
	        senderLevel = 0;
	        senderCombatValue = 0;
			return this;
		}
	}
}
