/*
 * Keeps one dictionary of FriendData per friend category, keyed by role id, for indexes 0 to
 * FT_MAX minus 1, plus a flag per category for pending requests. Entries come from the FriendData
 * pool and are returned to it on removal. Adds, updates, removals and online changes are reported
 * to an optional listener. Clear sends every entry back to the pool and clears the flags without
 * notifying anyone.
 */
using UnityEngine;
using System.Collections.Generic;
using Module;
using TELNERIO.Common;

namespace World
{
    public class FriendDataManager : WorldSingleton<FriendDataManager>
    {
        private IFriendListener m_friendListener = null;      // 好友监听者

        // type:[id, data]
        private Dictionary<ulong, FriendData>[] m_friendContainerList = new Dictionary<ulong, FriendData>[(int)EmFriendType.FT_MAX];
        /// <summary>
        /// Read and written only through GetHasRequest and SetHasRequest, and reset to false by
        /// Clear.
        /// </summary>
        private bool[] m_friendRequestList = new bool[(int)EmFriendType.FT_MAX];

        public FriendDataManager()
        {
            for (int typeIdx = 0; typeIdx < (int)EmFriendType.FT_MAX; typeIdx++)
            {
                m_friendContainerList[typeIdx] = new Dictionary<ulong, FriendData>();
                m_friendRequestList[typeIdx] = false;
            }
        }

        public void Clear()
        {
            RemoveAllFriend();
            for (int typeIdx = 0; typeIdx < (int)EmFriendType.FT_MAX; typeIdx++)
            {
                m_friendRequestList[typeIdx] = false;
            }
        }
        /// <summary>
        /// 设置监控者
        /// </summary>
        public void SetListener(IFriendListener listener)
        {
            m_friendListener = listener;
        }
        /// <summary>
        /// The new entry has only its type and role id; every other field keeps its reset value. A
        /// duplicate role id logs an error and leaves the existing entry untouched.
        /// </summary>
        public void AddFriendData(int type, ulong roleID)
        {
            Dictionary<ulong, FriendData> container = GetFriendContainer(type);
            if (container == null)
                return;
            if (container.ContainsKey(roleID))
            {
                Log.Error("FriendDataManager.AddFriendData the role already existed:" + roleID);
                return;
            }
            FriendData friendData = FriendData.FromPool();
            friendData.friendType = type;
            friendData.role_id = roleID;
            container.Add(roleID, friendData);
            if (m_friendListener != null)
                m_friendListener.OnFriendAdd(friendData);
        }

        /// <summary>
        /// 添加或更新好友
        /// </summary>
        public void AddFriendData(int index, FriendDef.PersonalRelationData personalRelationData)
        {
            Dictionary<ulong, FriendData> container = GetFriendContainer(index);
            if (container == null)
                return;

            FriendData friendData = null;
            // On a miss, TryGetValue sets friendData to null, which selects the add branch.
            container.TryGetValue(personalRelationData.role_id, out friendData);
            // add
            if (friendData == null)
            {
                friendData = FriendData.FromPool();
                friendData.friendType = index;
                friendData.Assign(personalRelationData);
                container.Add(personalRelationData.role_id, friendData);
                if (m_friendListener != null)
                    m_friendListener.OnFriendAdd(friendData);
            }
                // update
            else
            {
                friendData.Assign(personalRelationData);
                if (m_friendListener != null)
                    m_friendListener.OnFriendUpdate(friendData);
            }
        }

        /// <summary>
        /// 移除好友
        /// </summary>
        public void RemoveFriendData(int index, ulong roleID)
        {
            Dictionary<ulong, FriendData> container = GetFriendContainer(index);
            if (container == null)
                return;
            FriendData friendData;
            container.TryGetValue(roleID, out friendData);
            if (friendData == null)
                return;
            // The name is captured before ToPool resets it to empty, so the listener still
            // receives it.
            string rname = friendData.role_name;
            FriendData.ToPool(friendData);
            container.Remove(roleID);
            if (m_friendListener != null)
                m_friendListener.OnFriendRemove(index, roleID, rname);
        }

        public FriendData GetFriendData(int index, ulong role_id)
        {
            Dictionary<ulong, FriendData> container = GetFriendContainer(index);
            if (container == null)
                return null;
            FriendData ret;
            container.TryGetValue(role_id, out ret);
            return ret;
        }

        /// <summary>
        /// 按姓名查找
        /// </summary>
        public FriendData GetFriendData(int index, string role_name)
        {
            Dictionary<ulong, FriendData> container = GetFriendContainer(index);
            if (container == null)
                return null;
            // Linear scan that returns the first matching name; if two entries share a name, which
            // one is returned follows dictionary order.
            foreach (KeyValuePair<ulong, FriendData> pair in container)
            {
                FriendData hit = pair.Value;
                if (hit.role_name == role_name)
                    return hit;
            }
            return null;
        }

        /// <summary>
        /// 仇人种类：被屏蔽
        /// </summary>
        public bool IsShieldByRoleID(ulong role_id)
        {
            // Only the FT_SHMIE category is checked.
            Dictionary<ulong, FriendData> container = GetFriendContainer((int)EmFriendType.FT_SHMIE);
            if (container == null)
                return false;
            FriendData hit;
            container.TryGetValue(role_id, out hit);
            return hit != null;
        }

        /// <summary>
        /// 仇人种类：被屏蔽
        /// </summary>
        public bool IsShieldByRoleName(string role_name)
        {
            Dictionary<ulong, FriendData> container = GetFriendContainer((int)EmFriendType.FT_SHMIE);
            if (container == null)
                return false;
            foreach (KeyValuePair<ulong, FriendData> pair in container)
            {
                FriendData hit = pair.Value;
                if (hit.role_name == role_name)
                    return true;
            }
            return false;
        }

        public Dictionary<ulong, FriendData> GetFriendContainer(int index)
        {
            // An index at or above FT_MAX logs an error and returns null, and every caller then
            // returns early.
            if (index >= (int)EmFriendType.FT_MAX)
            {
                Log.Error("FriendDataManager.GetFriendContainer index out of range:" + index);
                return null;
            }
            return m_friendContainerList[index];
        }

        public void RemoveAllFriend()
        {
            Dictionary<ulong, FriendData> container;
            for (int index = 0; index < (int)EmFriendType.FT_MAX; index++)
            {
                container = m_friendContainerList[index];
                // Entries go back to the pool without listener calls; each container is emptied
                // after its loop, not during it.
                foreach (KeyValuePair<ulong, FriendData> pair in container)
                {
                    FriendData friendData = pair.Value;
                    FriendData.ToPool(friendData);
                }
                container.Clear();
            }
        }

        public bool GetHasRequest(int index)
        {
            if (index >= (int)EmFriendType.FT_MAX)
            {
                Log.Error("FriendDataManager.GetHasRequest index out of range:" + index);
                return false;
            }
            return m_friendRequestList[index];
        }

        public void SetHasRequest(int index, bool hasRequest)
        {
            if (index >= (int)EmFriendType.FT_MAX)
            {
                Log.Error("FriendDataManager.SetHasRequest index out of range:" + index);
                return;
            }
            m_friendRequestList[index] = hasRequest;
        }

        /// <summary>
        /// A new entry raises OnFriendAdd and then OnFriendOnlineChange. An existing entry raises
        /// only OnFriendOnlineChange, and only when its online state flips; changes to name, job
        /// and the other fields raise no event. Level and map_id are not written.
        /// </summary>
        public void UpdateFriendData(int index, ulong role_id, string role_name, bool online, ushort job, ushort sex, ushort tencent_yellow, uint combat_value)
        {
            Dictionary<ulong, FriendData> container = GetFriendContainer(index);
            if (container == null)
                return;
            bool change = false; // online change or add
            FriendData friendData;
            container.TryGetValue(role_id, out friendData);
            bool add = false;
            if (friendData == null)
            {
                //added
                friendData = FriendData.FromPool();
                friendData.friendType = index;
                container.Add(role_id, friendData);
                add = true;
                change = true;
            }
            //online change
            else
            {
                if (friendData.online != online)
                {
                    change = true;
                }
            }
            // These fields are written in both branches, before any event fires, so listeners see
            // the new values.
            friendData.role_id = role_id;
            friendData.online = online;
            friendData.role_name = role_name; // update some times
            friendData.job = job;
            friendData.sex = sex;
            friendData.tencent_yellow = tencent_yellow;
            friendData.combat_value = combat_value;
            if (m_friendListener != null)
            {
                if (add) // first
                {
                    m_friendListener.OnFriendAdd(friendData);
                }
                if (change)
                {
                    m_friendListener.OnFriendOnlineChange(friendData);
                }
            }
        }

        /// <summary>
        /// A new entry raises OnFriendAdd, and an existing one always raises OnFriendUpdate. Name
        /// and online are not set here, so a new entry keeps an empty name and offline until the
        /// other overload runs.
        /// </summary>
        public void UpdateFriendData(int index, ulong role_id, ushort level, ushort map_id, ushort tencent_yellow, uint combat_value)
        {
            Dictionary<ulong, FriendData> container = GetFriendContainer(index);
            if (container == null)
                return;
            FriendData friendData;
            container.TryGetValue(role_id, out friendData);
            if (friendData == null)
            {
                //added
                friendData = FriendData.FromPool();
                friendData.friendType = index;
                friendData.role_id = role_id;
                friendData.level = level;
                friendData.map_id = map_id;
                friendData.tencent_yellow = tencent_yellow;
                friendData.combat_value = combat_value;
                container.Add(role_id, friendData);
                if (m_friendListener != null)
                    m_friendListener.OnFriendAdd(friendData);
            }
            else
            {
                friendData.level = level;
                friendData.map_id = map_id;
                friendData.tencent_yellow = tencent_yellow;
                friendData.combat_value = combat_value;
                if (m_friendListener != null)
                    m_friendListener.OnFriendUpdate(friendData);
            }
        }
    }
}
