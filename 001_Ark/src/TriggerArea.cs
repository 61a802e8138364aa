/*
 * Forwards this object's trigger enter and exit events to the TriggerAreaManager instance, passing
 * itself rather than the touching collider.
 */
using UnityEngine;

namespace Ark
{
	/// <summary>
	/// 标记了TriggerArea的物体，必须同时挂有一个Area或Trigger的Collider组件。
	/// </summary>
	public partial class TriggerArea : MonoBehaviour
	{
		public string group;
		public int level;

		void OnTriggerEnter(Collider collider)
		{
			TriggerAreaManager.Instance().OnTriggerEnter(this);
		}

		void OnTriggerExit(Collider collider)
		{
			TriggerAreaManager.Instance().OnTriggerExit(this);
		}
	}
}
