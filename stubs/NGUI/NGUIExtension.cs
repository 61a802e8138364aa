// Stand-in for the NGUI extension components (namespace NGUIExtension): UIParam, a list of numbers
// set on an interface object for its script to read, and UISpriteSwitch, which shows one of its
// children at a time.
using UnityEngine;

namespace NGUIExtension
{
    public partial class UIParam : MonoBehaviour
    {
        public float[] floatParams = new float[0];
    }

    public partial class UISpriteSwitch : MonoBehaviour
    {
        /// <summary>Shows the child at index and hides the others.</summary>
        public void SetActive(int index)
        {
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }
}
