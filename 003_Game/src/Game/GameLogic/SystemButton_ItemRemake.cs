/*
 * Button logic that opens the item remake dialog on click and shows a red point while EquipLogic
 * reports that an item can be remade.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_ItemRemake : SystemButtonCore
    {
        public SystemButton_ItemRemake(int systemID)
            : base(systemID)
        {
        }

        public override bool IsShowRedPoint()
        {
            return EquipLogic.Instance().CanItemRemake();
        }

        public override void OnTriggerClick()
        {
            ItemRemakeLogic.Instance().OpenItemRemakeDialog();
        }
    }
}
