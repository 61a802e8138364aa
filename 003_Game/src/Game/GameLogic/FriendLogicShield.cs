/*
 * A relation-list variant that changes how items are filled: combat value and status are left
 * blank. It uses its own message ids, removes entries without a confirmation prompt, and opens
 * right-click menu id 8.
 */
using UnityEngine;

using Game.GUI;
using Game.UI;
using World;
using Data;
using TELNERIO.Proto;

namespace Game.GameLogic
{    
    class FriendLogicShield : FriendLogicCore
    {
        public FriendLogicShield(int relationType):base(relationType)
        {
        }

        /// <summary>
        /// Fills the item like the base class, except for the last two fields.
        /// </summary>
        protected override void UpdateFriendItem(FriendData data, FriendListItemData itemData)
        {
            itemData.roleID = data.role_id;

            itemData.roleName = data.role_name;
            // As in the base class, job and level are shown only for online entries; an offline
            // entry has them cleared.
            if (data.online)
            {
                itemData.roleLevel = string.Format("{0}", RoleDataLogic.GetLevelText(data.level));
                itemData.roleJob = GlobalStringData.JOB[data.job];
            }
            else
            {
                itemData.roleJob = string.Empty;
                itemData.roleLevel = string.Empty;
            }
            // Combat value and status are blanked for every entry, online or offline, so the list
            // shows neither.
            itemData.combatValue = string.Empty;
            itemData.roleStatus = string.Empty;
        }

        /// <summary>
        /// Same limit of 50 as the base class.
        /// </summary>
        public override int GetMaxCount()
        {
            return 50;
        }

        protected override void OnFriendExisted()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9018);
        }

        protected override void OnFriendAddMyself()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9017);
        }

        protected override void OnFriendAddMax()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9019);
        }

        public override void OnRemoveFriend()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9021);
        }

        public override void OnAddFriend(string name)
        {
            SystemInfoArgs arg = new SystemInfoArgs((int)SystemInfoArgs.TYPE.STRING);
            arg.SetValue(0, name);
            SystemInfoManager.Instance().ShowSystemInfo(9020, arg);
        }

        /// <summary>
        /// Skips the base confirmation prompt and sends the removal request at once.
        /// </summary>
        public override void OnTriggerRemoveFriend(ulong roleID)
        {
            this.RequestRemoveFriend(roleID);
        }

        protected override void ShowRightMenu(ulong roleID)
        {
            RightMenuLogic.Instance().OpenRightMenu(8, roleID);
        }
    }
}
