using System.Collections.Generic;
using Game.GameLogic;
using TELNERIO.Common.BillboardDef;
using World;
using Xunit;
using TS2C_Billboard = TELNERIO.Proto.TS2C_Billboard;

namespace Game.Tests
{
    /// <summary>Quests, game levels and activities, rankings: through the logics as the play step joins them.</summary>
    public class QuestsLevelsTests
    {
        [Fact]
        public void BillboardPageLandsWhereTheBoardReadsIt()
        {
            using (new Play())
            {
                BillboardLogic.Instance().Clear();
                // A weekly page of the money board: period and type differ, so a swap misses it.
                Server.Send(new TS2C_Billboard.ReplyBillboardRoleDatum
                {
                    billboard_period_type = 2, billboard_type = 3, page_index = 1, total_pages = 1,
                    datum = new List<BillboardRoleData> { new BillboardRoleData { role_name = "甲", job = 1, value = -40 } }
                });
                BillboardInst inst = WorldSingleton<BillboardInstManager>.Instance().GetBillboardInst(3, 2);
                Assert.Equal(1u, inst.total_page);
                BillboardInfo info = inst.GetBillboardInfoPage(1).billboardInfo[0];
                Assert.Equal("甲", info.name);
                Assert.Equal(40, info.value);
            }
        }
    }
}
