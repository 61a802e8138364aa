/*
 * A relation-list variant that keeps all base list handling. It differs in its own message ids,
 * removal without a confirmation prompt, and right-click menu id 7.
 */
using UnityEngine;

using Game.GUI;
using Game.UI;
using World;
using Data;
using TELNERIO.Proto;

namespace Game.GameLogic
{
    class FriendLogicFoe : FriendLogicCore
    {
        public FriendLogicFoe(int relationType)
            : base(relationType)
        {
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
            SystemInfoManager.Instance().ShowSystemInfo(9009);
        }

        protected override void OnFriendAddMyself()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9008);
        }

        protected override void OnFriendAddMax()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9010);
        }

        public override void OnRemoveFriend()
        {
            SystemInfoManager.Instance().ShowSystemInfo(9014);
        }

        public override void OnAddFriend(string name)
        {
            SystemInfoArgs arg = new SystemInfoArgs((int)SystemInfoArgs.TYPE.STRING);
            arg.SetValue(0, name);
            SystemInfoManager.Instance().ShowSystemInfo(9013, arg);
        }

        /// <summary>
        /// Skips the base confirmation prompt and cachedRoleID and sends the removal request at
        /// once.
        /// </summary>
        public override void OnTriggerRemoveFriend(ulong roleID)
        {
            this.RequestRemoveFriend(roleID);
        }

        /// <summary>
        /// Same online/offline branching as the base class, with this variant's message ids.
        /// </summary>
        public override void FriendOnlineState(string name, bool isOnline)
        {
            SystemInfoArgs arg = new SystemInfoArgs((int)SystemInfoArgs.TYPE.STRING);
            arg.SetValue(0, name);
            if (isOnline)
            {
                SystemInfoManager.Instance().ShowSystemInfo(9015, arg);
            }
            else
            {
                SystemInfoManager.Instance().ShowSystemInfo(9016, arg);
            }
        }

        protected override void ShowRightMenu(ulong roleID)
        {
            RightMenuLogic.Instance().OpenRightMenu(7, roleID);
        }
    }
}
