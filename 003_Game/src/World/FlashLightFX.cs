using UnityEngine;

namespace World
{
    /// <summary>
    /// Lightning settings a scene puts on its FlashFX object; SceneManager reads them and flashes
    /// the scene light: bursts of 1..countRange flashes at lightPower in color, every minInterval
    /// plus up to randomInterval seconds.
    /// </summary>
    public class FlashLightFX : MonoBehaviour
    {
        public float lightPower;
        public float minInterval = 5f;
        public float randomInterval = 25f;
        public int countRange = 3;
        public Color color = Color.white;
    }
}
