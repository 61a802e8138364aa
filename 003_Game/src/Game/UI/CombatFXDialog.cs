/*
 * A dialog type that adds no fields or behavior of its own to Dialog.
 */
using UnityEngine;

namespace Game.UI
{
    public class CombatFXDialog : Dialog
    {
        public CombatFXDialog()
            : base()
        { }
    }
}
