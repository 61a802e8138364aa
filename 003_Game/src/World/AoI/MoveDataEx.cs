/*
 * Mirrors the server MoveData on the client. It reuses LocationEx for the axis and yaw conversion
 * and maps the 2D target position the same way.
 */
using UnityEngine;

namespace World.AoI
{
    public struct MoveDataEx
    {
        public int moveOp;
        public LocationEx location;
        public Vector3 targetPos;
        public float distance;

        public void Assign(global::TELNERIO.Common.Define.MoveData moveData)
        {
            if (moveData == null)
            {
                Module.Log.Error("MoveDataEx.Assign invalide");
                return;
            }
            this.moveOp = (int)moveData.move_op;
            this.location.Assign(moveData.location);
            // A missing target leaves targetPos at its previous value.
            if (moveData.target_pos != null)
            {
                this.targetPos.x = moveData.target_pos.x;
                this.targetPos.z = moveData.target_pos.y;
                this.targetPos.y = 0;
            }
        }

        public void CopyTo(ref global::TELNERIO.Common.Define.MoveData data)
        {
            // The value is narrowed to ushort, so moveOp must fit in 0 to 65535. data.location and
            // data.target_pos must already exist.
            data.move_op = (ushort)this.moveOp;
            this.location.CopyTo(data.location);
            data.target_pos.x = this.targetPos.x;
            data.target_pos.y = this.targetPos.z;
        }
    }
}
