// Stands in for the game's ranking server: the level board (BillboardType 2), hourly and weekly,
// ranked over every role of this run, five rows a page, and a role's own rank on it.
using System.Collections.Generic;
using TELNERIO.Common.BillboardDef;
using TELNERIO.Proto.C2TS_Billboard;
using TELNERIO.Proto.TS2C_Billboard;

namespace GameServer
{
    public sealed partial class Session
    {
        private const int BILLBOARD_PAGE_SIZE = 5;

        /// <summary>Every role of the run by level, highest first; a tie keeps the older role first.</summary>
        private List<RoleState> Board()
        {
            var list = new List<RoleState>(State.Roles());
            list.Sort((a, b) => a.ws.level != b.ws.level ? b.ws.level.CompareTo(a.ws.level) : a.id.CompareTo(b.id));
            return list;
        }

        private void OnRequestBillboardDatum(RequestBillboardDatum msg)
        {
            List<RoleState> board = Board();
            var reply = new ReplyBillboardRoleDatum {
                billboard_period_type = msg.billboard_period_type, billboard_type = msg.billboard_type, page_index = msg.page_index,
                total_pages = (uint)((board.Count + BILLBOARD_PAGE_SIZE - 1) / BILLBOARD_PAGE_SIZE),
                datum = new List<BillboardRoleData>(),
            };
            for (int i = ((int)msg.page_index - 1) * BILLBOARD_PAGE_SIZE; i >= 0 && i < board.Count && reply.datum.Count < BILLBOARD_PAGE_SIZE; i++) {
                reply.datum.Add(new BillboardRoleData { role_name = board[i].name, job = board[i].ws.job, value = board[i].ws.level });
            }
            Send(reply);
        }

        private void OnRequestBillboardRank(RequestBillboardRank msg)
        {
            int index = Board().FindIndex(r => r.id == msg.role_id);
            Send(new ReplyBillboardRank { billboard_period_type = msg.billboard_period_type, billboard_type = msg.billboard_type, rank = (uint)(index + 1) });
        }
    }
}
