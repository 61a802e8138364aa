/*
 * Holds the data for one pulse node and is recycled through SimplePool. The list control matches
 * items by pulseID through IsUserDataEqual. Reset clears every field, including both positions,
 * before an instance is reused.
 */
using System;
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Engine.Pool;
namespace Game.UI
{
    public class PulseItemData : SimplePool<PulseItemData>, IListItemDataListener
    {
        public ushort pulseID;                  //经脉ID
        public string pulseName;                //经脉名
        public string condition;                //条件
        public bool pulseOpen;                  //经脉是否开启
        public string pulseImg;                 //名称图片
        public bool pulsePass;                  //已打通特效
        /// <summary>
        /// PulseItem reads this as the node's local position, and only on its first Assign.
        /// </summary>
        public Vector3 pulsePos;                //位置
        public Vector3 pulseNamePos;            //名称位置

        public PulseItemData()
        {

        }

        //重置
        public PulseItemData Reset()
        {
            // Reset sets pulseID to 0, so a reset instance matches user data 0 in IsUserDataEqual.
            pulseID = 0;
            pulseName = string.Empty;
            condition = string.Empty;
            pulseOpen = false;
            pulseImg = string.Empty;
            pulsePass = false;
            pulsePos = Vector3.zero;
            pulseNamePos = Vector3.zero;
            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToUInt16 throws OverflowException outside 0..65535 and throws for values it
            // cannot convert, such as a non-numeric string.
            ushort _userData = Convert.ToUInt16(userData);
            if (this.pulseID == _userData)
                return true;
            return false;
        }

        //释放入对象池
        public void ToPool()
        {
            SimplePool<PulseItemData>.ToPool(this);
        }
    }

}
