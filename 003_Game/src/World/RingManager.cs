namespace World
{
	/// <summary>
	///  纳戒信息管理
	/// </summary>
	public class RingManager : WorldSingleton<RingManager>
	{
		private IRingListener _listener;
		
		//当前纳戒索引
		private ushort _currentRingIndex  = 2;
		public ushort currentRingIndex
		{
			get { return _currentRingIndex; }
		}
		//当前道具总数量
		public ushort itemNum
		{
			get { return _itemNum; }
		}
		private ushort _itemNum = 10;
		//商城道具总数量
		private ushort _mallItemNum = 3;
		public ushort mallItemNum
		{
			get { return _mallItemNum; }
		}

		public IRingListener ringListener
		{
			set { _listener = value;}
		}
		/// <summary>
		/// 设置纳戒信息
		/// </summary>
		/// <param name="ringIndex"> 纳戒索引 </param>
		/// <param name="itemCount"> 道具数量 </param>
		/// <param name="mallItemCount"> 商城道具总数 </param>
		public void SetRingInfo(ushort ringIndex ,ushort itemCount,ushort mallItemCount)
		{
            // No range check is made; the values replace the defaults of 2, 10 and 3 and the
            // listener is told.
            _currentRingIndex = ringIndex ;
            _itemNum = itemCount ;
            _mallItemNum = mallItemCount ;
			UpdateProxy();
		}
		
		/// <summary>
		/// Unlike SetRingInfo, this raises no listener update.
		/// </summary>
		public void clear ()
		{
			_currentRingIndex = 0;
			_itemNum = 0;
			_mallItemNum = 0;
		}
		/// <summary>
		/// 更新回调
		/// </summary>
		private void UpdateProxy()
		{
			if(_listener != null)
			{
				_listener.UpdatePage();
			}
		}
		
	}
}
