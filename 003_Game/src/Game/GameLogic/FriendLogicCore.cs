/*
 * Base logic for one personal-relation list, chosen by relationType and shared by subclasses that
 * change messages, the limit, list item fields and the menu id. OnEnter asks the server for the
 * full list only once per type, using a flag kept in FriendDataManager. Later entries only ask for
 * online-state updates, and every entry rebuilds the page from the cached container. Update
 * repeats the online-state request every 30 seconds. Add and remove both send
 * RequestHandlePersonalRelation, told apart by is_add. SetFriendPage must be called before the
 * list, update and remove methods, which use _friendPage without a null check.
 */
using System.Collections.Generic;
using UnityEngine;

using Game.GUI;
using Game.UI;
using World;
using World.AoI;
using Data;
using TELNERIO.Proto;
using TELNERIO.Proto.C2OS_Friend;

namespace Game.GameLogic
{
    class FriendLogicCore
    {        
        /// <summary>
        /// Number of seconds between the online-state requests sent from Update.
        /// </summary>
        const float REQUEST_INTERVAL_TIME = 30.0f;
        protected int _relationType;
        protected FriendBasePage _friendPage;
        /// <summary>
        /// Countdown for Update. It starts at 0, so the first Update with a positive deltaTime
        /// sends a request at once.
        /// </summary>
        private float _requestTime;
        /// <summary>
        /// Holds the role between the removal confirmation prompt and its callback. A second prompt
        /// before the first is confirmed overwrites it, so the later role is the one removed.
        /// </summary>
        private ulong cachedRoleID;

        public FriendLogicCore(int relationType)
        {
            this._relationType = relationType;
        }

        public void OnEnter()
        {
            // The flag is set before sending, so a second OnEnter for the same type only refreshes
            // online state and does not request the full list again.
            if (!WorldSingleton<FriendDataManager>.Instance().GetHasRequest(this._relationType))
            {
                WorldSingleton<FriendDataManager>.Instance().SetHasRequest(this._relationType, true);
                RequestViewPersonalRelation sMsg = new RequestViewPersonalRelation();
                sMsg.personal_relation_type = (ushort)this._relationType;
                CommManager.Instance().Send(sMsg);
            }
            else
            {
                this.SendViewOnlineState();
            }
            // The page is rebuilt from whatever the container holds at this moment.
            this.UpdateFriendList();
        }

        private void SendViewOnlineState()
        {
            RequestViewPersonalRelationChange sMsg = new RequestViewPersonalRelationChange();
            sMsg.personal_relation_type = (ushort)this._relationType;
            sMsg.roles = new List<ulong>();
            Dictionary<ulong, FriendData> container = WorldSingleton<FriendDataManager>.Instance().GetFriendContainer(this._relationType);
            // When no container exists for this type, nothing is sent.
            if (container == null)
            {
                return;
            }
            foreach (KeyValuePair<ulong, FriendData> pair in container)
            {
                FriendData data = pair.Value;
                // Only entries currently marked online are sent. When none are online, the count
                // check below skips sending.
                if (data.online == false)
                {
                    continue;
                }
                sMsg.roles.Add(data.role_id);
            }
            if (sMsg.roles.Count > 0)
            {
                CommManager.Instance().Send(sMsg);
            }
        }

        public bool PreCheckFriendAdd(ulong roleID, string roleName)
        {
            // When client pre-checks are off, any add is allowed.
            if (DebugLogic.Instance().GetClientPreCheck() == false)
            {
                return true;
            }
            // A roleID of 0 means the target is given by name. With neither an id nor a name, the
            // add fails without a message.
            if (roleID == 0)
            {
                if (string.IsNullOrEmpty(roleName))
                {
                    return false;
                }
            }

            int friendMaxCount = this.GetMaxCount();
            int curCount = WorldSingleton<FriendDataManager>.Instance().GetFriendContainer(this._relationType).Count;
            // The limit is reached at equality. For example, 50 entries against a maximum of 50
            // shows the max message.
            if (curCount >= friendMaxCount)
            {
                this.OnFriendAddMax();
                return false;
            }

            // A non-zero id is checked against the player's own id and looked up by id. Otherwise
            // the name is compared and looked up by name. Either match ends with a message and
            // false.
            if (roleID != 0)
            {
                if (roleID == MainPlayer.Instance().GetRoleID())
                {
                    this.OnFriendAddMyself();
                    return false;
                }
                FriendData friendData = WorldSingleton<FriendDataManager>.Instance().GetFriendData(this._relationType, roleID);
                if (friendData != null)
                {
                    this.OnFriendExisted();
                    return false;
                }

            }
            else
            {
                if (roleName == MainPlayer.Instance().GetRoleData().name)
                {
                    this.OnFriendAddMyself();
                    return false;
                }
                FriendData friendData = WorldSingleton<FriendDataManager>.Instance().GetFriendData(this._relationType, roleName);
                if (friendData != null)
                {
                    this.OnFriendExisted();
                    return false;
                }
            }
            return true;
        }

        public virtual void OnTriggerRemoveFriend(ulong roleID)
        {
            this.cachedRoleID = roleID;
            // Nothing is sent yet. The removal happens only when the message's callback,
            // OnRemoveTimesEnough, runs.
            SystemInfoManager.Instance().ShowSystemInfo(9006, OnRemoveTimesEnough);
        }

        private void OnRemoveTimesEnough()
        {
            this.RequestRemoveFriend(this.cachedRoleID);
        }

        protected virtual void OnFriendExisted()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9002);
        }

        protected virtual void OnFriendAddMyself()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9001);
        }

        protected virtual void OnFriendAddMax()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9003);
        }

        public virtual void OnAddFriend(string name)
        {
            SystemInfoArgs arg = new SystemInfoArgs((int)SystemInfoArgs.TYPE.STRING);
            arg.SetValue(0, name);
            SystemInfoManager.Instance().ShowSystemInfo(9005, arg);
        }

        public virtual void OnRemoveFriend()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9007);
        }

        public virtual void FriendOnlineState(string name, bool isOnline)
        {
            SystemInfoArgs arg = new SystemInfoArgs((int)SystemInfoArgs.TYPE.STRING);
            arg.SetValue(0, name);
            if (isOnline)
            {
                SystemInfoManager.Instance().ShowSystemInfo(9011, arg);
            }
            else
            {
                SystemInfoManager.Instance().ShowSystemInfo(9012, arg);
            }
        }

        public void OnLeave()
        {
            if (this._friendPage != null)
            {
                this._friendPage.RemoveAllFriend();
            }
        }

        public void SetFriendPage(FriendBasePage page)
        {
            this._friendPage = page;
        }

        public void UpdateFriendList()
        {
            this._friendPage.RemoveAllFriend();
            Dictionary<ulong, FriendData> container = WorldSingleton<FriendDataManager>.Instance().GetFriendContainer(this._relationType);
            if (container == null)
            {
                return;
            }
            foreach (KeyValuePair<ulong, FriendData> pair in container)
            {
                FriendData data = pair.Value;
                // Each entry gets a pooled item object that is filled and handed to the page.
                FriendListItemData itemData = Engine.Pool.SimplePool<FriendListItemData>.FromPool();
                this.UpdateFriendItem(data, itemData);
                this._friendPage.AddFriend(itemData);
            }
        }

        public void UpdateOneFriend(FriendData friendData)
        {
            FriendListItemData itemData = Engine.Pool.SimplePool<FriendListItemData>.FromPool();
            this.UpdateFriendItem(friendData, itemData);
            this._friendPage.UpdateFriend(itemData);            
        }

        public void RequestRemoveFriend(ulong roleID)
        {
            RequestHandlePersonalRelation msg = new RequestHandlePersonalRelation();
            msg.personal_relation_type = (ushort)this._relationType;
            // Removal and addition share one message type. is_add is false here and true in
            // RequestAddFriend.
            msg.is_add = false;
            msg.target_id = roleID;
            CommManager.Instance().Send(msg);
        }

        public void RequestAddFriend(ulong roleID)
        {
            RequestHandlePersonalRelation msg = new RequestHandlePersonalRelation();
            msg.personal_relation_type = (ushort)this._relationType;
            msg.is_add = true;
            msg.target_id = roleID;
            CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// Only removes the row from the page. The server request is RequestRemoveFriend.
        /// </summary>
        public void RemoveFriend(ulong roleID)
        {
            this._friendPage.RemoveFriend(roleID);
        }

        protected virtual void UpdateFriendItem(FriendData data, FriendListItemData itemData)
        {
            itemData.roleID = data.role_id;

            itemData.roleName = data.role_name;
            // Job and level are shown only for online players; an offline entry has them cleared.
            if (data.online)
            {
                // The job text is indexed directly by the job value.
                itemData.roleJob = GlobalStringData.JOB[data.job];

                itemData.roleLevel = string.Format("{0}", RoleDataLogic.GetLevelText(data.level));
            }
            else
            {
                itemData.roleJob = string.Empty;
                itemData.roleLevel = string.Empty;
            }
            // Combat value and online status are filled for every entry, online or not.
            itemData.combatValue = string.Format("{0}", data.combat_value);
            itemData.roleStatus = data.online ? GlobalStringData.STATUS_ONLINE : GlobalStringData.STATUS_OFFLINE;
        }

        /// <summary>
        /// Default limit checked in PreCheckFriendAdd; subclasses may override it.
        /// </summary>
        public virtual int GetMaxCount()
        {
            return 50;
        }

        public void Update(float deltaTime)
        {
            // For example, at a deltaTime of 0.02 the countdown drops below 0 after about 1500
            // frames. It then resets to 30 and sends one request.
            this._requestTime -= deltaTime;
            if (this._requestTime < 0)
            {
                this._requestTime = REQUEST_INTERVAL_TIME;
                this.SendViewOnlineState();
            }
        }

        protected virtual void ShowRightMenu(ulong roleID)
        {
            // Opens the right-click menu with id 5; subclasses pass their own ids.
            RightMenuLogic.Instance().OpenRightMenu(5, roleID);
        }

        public void OnTriggerRole(ulong roleID)
        {
            // Clicking the player's own entry opens no menu.
            if (roleID == MainPlayer.Instance().GetRoleID())
            {
                return;
            }
            this.ShowRightMenu(roleID);
        }
    }
}
