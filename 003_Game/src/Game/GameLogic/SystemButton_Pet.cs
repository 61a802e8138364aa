/*
 * Button logic that hands the click to PetLogic but reads the red point from PetRemakeLogic, so
 * the two come from different objects.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Pet : SystemButtonCore
    {
        public SystemButton_Pet(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            PetLogic.Instance().OnTriggerPetButton();
        }

        public override bool IsShowRedPoint()
        {
            return PetRemakeLogic.Instance().GetSystemButtonRedPoint();
        }
    }
}
