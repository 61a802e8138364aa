/*
 * Called when a flying object ends, with source and target AoI IDs and a ulong param.
 */
using UnityEngine;

namespace World
{
    public interface IFlyObjectListener
    {
        void OnFlyEnd(ulong srcAoIID, ulong targetAoIID, ulong param);
    }
}
