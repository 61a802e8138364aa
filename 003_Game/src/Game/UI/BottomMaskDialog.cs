/*
 * Declares a Dialog subclass that adds no members or behavior of its own.
 */
using Engine.Utility;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    public class BottomMaskDialog : Dialog
    {
        public BottomMaskDialog()
        {
        }
    }
}
