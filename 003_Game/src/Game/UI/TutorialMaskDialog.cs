/*
 * Declares a dialog type that adds nothing to what Dialog provides.
 */
using UnityEngine;

namespace Game.UI 
{
	public class TutorialMaskDialog : Dialog 
	{
		

	}

}
