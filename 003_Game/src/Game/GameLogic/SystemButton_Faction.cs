/*
 * Button logic that starts the faction flow on click and takes its red point from FactionLogic,
 * while visibility follows the template rules of SystemButtonCore.
 */
using UnityEngine;
using World;
using Data;
using PMessage;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Faction : SystemButtonCore
    {
        public SystemButton_Faction(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            FactionLogic.Instance().OnTriggerOpenFaction();
        }

        public override bool IsShowRedPoint()
        {
            return FactionLogic.Instance().GetShowFactionRedPoint();
        }
    }
}
