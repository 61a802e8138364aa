/*
 * Holds the data for one occupation list entry and is recycled through SimplePool. The list
 * control matches entries by user data, so the map ID is the identity key.
 */
using System;
using Engine;
using Engine.Pool;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// 帮派占领页面列表项数据
    /// </summary>
    public class FactionOccupyListItemData : SimplePool<FactionOccupyListItemData>, IListItemDataListener
    {
        public ushort mapID;         //地图ID
        public string mapName;       //地图名
        public bool hasOccupy;       //是否被占领
        public int remainTime;       //剩余时间
        public string timeFormat;    //时间格式

        public FactionOccupyListItemData()
        {

        }

        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToUInt16 throws OverflowException when the value lies outside 0..65535, such
            // as -1 or 70000, and throws for a non-numeric string or an object it cannot convert.
            ushort _userData = Convert.ToUInt16(userData);
            if (this.mapID == _userData)
                return true;
            return false;
        }

        /// <summary>
        /// 等价于构造函数，用于重置成员变量
        /// </summary>
        public FactionOccupyListItemData Reset()
        {
            mapID = 0;
            mapName = string.Empty;
            hasOccupy = false;
            remainTime = 0;
            timeFormat = string.Empty;
            return this;
        }

        public void ToPool()
        {
            SimplePool<FactionOccupyListItemData>.ToPool(this);
        }
    }
}
