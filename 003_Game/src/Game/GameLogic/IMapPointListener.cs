/*
 * Map-marker sink whose points are keyed by the pair of a ulong id and a ushort containerType,
 * which add, update and single removal all take.
 */
using UnityEngine;

namespace Game.GameLogic
{
    public interface IMapPointListener
    {
        /// <summary>
        /// The defaults of 28 by 28 and zero rotation are bound at the call site from this
        /// declaration, so an implementation's own defaults are ignored when it is called through
        /// the interface.
        /// </summary>
        void AddMapPoint(ulong id, ushort containerType, string image, Vector3 pos, float sizeX = 28f, float sizeY = 28f, float rotateZ = 0);

        void UpdateMapPoint(ulong id, ushort containerType, string image, Vector3 pos, float sizeX = 28f, float sizeY = 28f, float rotateZ = 0);

        void RemoveMapPoint(ulong id, ushort containerType);

        void RemoveAllMapPoint();
    }
}
