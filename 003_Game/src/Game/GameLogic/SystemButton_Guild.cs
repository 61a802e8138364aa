/*
 * Button logic that sends the click to the guild join logic but reads its red point from
 * GuildLogic, so the two come from different objects.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Guild : SystemButtonCore
    {
        public SystemButton_Guild(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            GuildJoinLogic.Instance().OnTriggerGuildButton();
        }

        public override bool IsShowRedPoint()
        {
            return GuildLogic.Instance().IsShowSystemButtonRedPoint();
        }
    }
}
