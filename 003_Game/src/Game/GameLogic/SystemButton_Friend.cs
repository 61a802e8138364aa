/*
 * Button logic whose click opens the friend dialog, with visibility and red point left to
 * SystemButtonCore.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Friend : SystemButtonCore
    {
        public SystemButton_Friend(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            FriendLogic.Instance().OpenFriendDialog();
        }
    }
}
