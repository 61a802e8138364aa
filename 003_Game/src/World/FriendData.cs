/*
 * Extends the personal relation record with a friend category index, copies relation fields from a
 * received record in Assign, and recycles instances through a static list. ToPool resets an
 * instance before storing it, so FromPool always hands out a blank one.
 */
using UnityEngine;
using System.Collections.Generic;
using Module;
using TELNERIO.Common;

namespace World
{
    public class FriendData : FriendDef.PersonalRelationData
    {
        /// <summary>
        /// The index of the FriendDataManager container this entry belongs to. Neither Assign nor
        /// Reset sets it, so the caller must.
        /// </summary>
        public int friendType;  // EmFriendType

        private static List<FriendData> _friendDataPool = new List<FriendData>();

        public void Assign(FriendDef.PersonalRelationData pdata)
        {
            this.role_id = pdata.role_id;
            this.role_name = pdata.role_name;
            this.sex = pdata.sex;
            this.level = pdata.level;
            this.job = pdata.job;
            this.map_id = pdata.map_id;
            this.tencent_yellow = pdata.tencent_yellow;
            this.online = pdata.online;
            this.combat_value = pdata.combat_value;
        }

        public static FriendData FromPool()
        {
            FriendData returnValue;
            if (_friendDataPool.Count > 0)
            {
                // already reseted
                returnValue = _friendDataPool[_friendDataPool.Count - 1];
                _friendDataPool.RemoveAt(_friendDataPool.Count - 1);
            }
            else
            {
                returnValue = new FriendData();
                returnValue.Reset();
            }
            return returnValue;
        }

        public static void ToPool(FriendData data)
        {
            if (data == null)
                return;
            data.Reset();
            // Reset runs before the duplicate check, so a repeated ToPool still clears the data
            // without adding the instance twice.
            if (_friendDataPool.IndexOf(data) != -1)
            {
                return;
            }
            _friendDataPool.Add(data);
        }

        public FriendData Reset()
        {
            this.role_id = 0;
            this.role_name = string.Empty;
            this.sex = 0;
            this.level = 0;
            this.job = 0;
            this.map_id = 0;
            this.tencent_yellow = 0;
            this.online = false;
            this.combat_value = 0;
            return this;
        }
    }
}
