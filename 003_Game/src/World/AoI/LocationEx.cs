/*
 * Holds a client position and yaw converted from the server Location. The server's 2D pos.y
 * becomes the client's z, and the height is fixed at 0; CopyTo maps the values back the other way.
 */
using UnityEngine;
using static MathLib;

namespace World.AoI
{
    public struct LocationEx
    {

        /********************************************
         *  和对应于 TY.Common.Define.Location 结构体
         *******************************************/
        public Vector3 pos;
        public float dir;
        public float opDir;

        public void Assign(global::TELNERIO.Common.Define.Location location)
        {
            if (location == null)
            {
                Module.Log.Error("LocatioNEx.Assign invalid loc");
                return;
            }
            this.pos.x = location.pos.x;
            this.pos.z = location.pos.y;
            this.pos.y = 0;
            this.dir = MathLib.GetClientYaw(location.dir);
        }

        public void CopyTo(global::TELNERIO.Common.Define.Location location)
        {
            // The caller must pass a non-null location, because it is written to without a check.
            location.pos.x = this.pos.x;
            location.pos.y = this.pos.z;
            location.dir = MathLib.GetServerYaw(this.dir);
        }

        public void Reset()
        {
            this.pos.Set(0, 0, 0);
            this.dir = 0;
        }
    }
}
