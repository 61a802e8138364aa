/*
 * Button logic that opens the spell dialog on click and reads its red point from SpellLogic; the
 * template decides visibility as in SystemButtonCore.
 */
using UnityEngine;
using Data;
using World;
using PMessage;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_MartialArt : SystemButtonCore
    {
        public SystemButton_MartialArt(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            SpellLogic.Instance().OpenSpellDialog();
        }

        public override bool IsShowRedPoint()
        {
            return SpellLogic.Instance().GetShowRedPoint();
        }
    }
}
