/*
 * Describes one area-of-interest object by position, identifier, speed and model number, and
 * recycles instances through a static list shared by all callers. FromPool takes the most recently
 * returned instance or builds a new one, and ToPool resets an instance before appending it.
 */
using System.Collections.Generic;
namespace World.AoI
{
    public class AoIObjectData
    {
        public float posX;
        public float posY;
        public float posZ;
        public ulong AoIID;
        public float speed;
        public int modelID;

        private static List<AoIObjectData> dataPool = new List<AoIObjectData>();
        public static AoIObjectData FromPool()
        {
            AoIObjectData data;
            if (dataPool.Count > 0)
            {
                data = dataPool[dataPool.Count - 1];
                dataPool.RemoveAt(dataPool.Count - 1);
            }
            else
            {
                data = new AoIObjectData();
                data.Reset();
            }
            return data;
        }

        public static void ToPool(AoIObjectData data)
        {
            if (data == null)
            {
                return;
            }
            data.Reset();
            // This linear scan keeps an instance from being listed twice, so FromPool cannot hand
            // one object to two callers.
            if (dataPool.IndexOf(data) != -1)
            {
                return;
            }
            dataPool.Add(data);
        }

        /// <summary>
        /// Clears the identifier and position only, so speed and modelID keep their earlier values.
        /// </summary>
        public AoIObjectData Reset()
        {
            this.AoIID = 0UL;
            this.posX = 0f;
            this.posY = 0f;
            this.posZ = 0f;
            return this;
        }
    }
}
