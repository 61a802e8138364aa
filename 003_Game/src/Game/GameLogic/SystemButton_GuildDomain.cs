/*
 * Button logic that opens the guild domain map on click and overrides the red point to stay off,
 * the same result the base gives.
 */
using UnityEngine;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_GuildDomain : SystemButtonCore
    {
        public SystemButton_GuildDomain(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            GuildDomainLogic.Instance().OpenGuildDomainMapDialog();
        }

        public override bool IsShowRedPoint()
        {
            return false;
        }

    }
}
