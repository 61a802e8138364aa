/*
 * A dialog with no members of its own; all its behaviour comes from Dialog.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Data;
using Utils;
using Network;

namespace Game.UI
{
	public class TopMaskDialog : Dialog 
	{
	}
}
