/*
 * Checks the counters and limits behind activity entries. Some tests load sheet rows with
 * Server.Table and push notices with Server.Send inside a Play scope, then ask the managers and
 * logics for counts left, prices or entry checks. Others run the whole client through
 * StartTests.Start with a script of show, click and wait lines and search its printed output.
 * Limit is the common way to set one role-limit property. The managers are singletons, so counting
 * tests reset them first with Clear or ResetRoleLimitData.
 */
using System.Collections.Generic;
using DataSheet;
using Game.GameLogic;
using TELNERIO.Common.GameLevelDef;
using TELNERIO.Common.RoleDef;
using World;
using Xunit;
using C2SS_Common = TELNERIO.Proto.C2SS_Common;
using SS2C_Common = TELNERIO.Proto.SS2C_Common;

namespace Game.Tests
{
    /// <summary>Entering activity maps and levels and buying their entries: through the logics as the play step joins them.</summary>
    public class ActivityEntriesTests
    {
        /// <summary>
        /// Shorthand for the integer column type used by every Server.Table call here.
        /// </summary>
        private static readonly byte I = BinarySheet.COLUMN_TYPE_INT;

        private static void Limit(ushort type, uint value)
        {
            // Sends a notice carrying a single property of the given type and value. The tests use
            // it to mark entries bought or used.
            Server.Send(new SS2C_Common.NotifyUpdateRoleLimitProperty { pros = new List<LimitProperty> { new LimitProperty { pro_type = type, pro_value = value } } });
        }

        [Fact]
        public void BoughtBloodFightEntryGoesInAndTheInvitesEnterTakesOne()
        {
            using (var play = new Play())
            {
                // Made first so that it is in place for the buy replies that follow.
                ActivityGameLevelLogic.Instance();
                // Too little money: the client stays (the next request is the PvP mode asked after it);
                // an entry bought: it asks to go in at once.
                Server.Send(new SS2C_Common.ReplyBuyEnterBloodMapCount { result_code = 1 });
                PvPLogic.Instance().RequestUpdatePKMode(1);
                play.Read<TELNERIO.Proto.C2SS_PVP.RequestChangePVPMode>();
                Server.Send(new SS2C_Common.ReplyBuyEnterBloodMapCount { result_code = 0 });
                // A result_code of 0 is the case expected to send the transfer request straight
                // away.
                play.Read<C2SS_Common.RequestTransferBlood>();
            }
            // Entered from its invite's entrance, the fight takes the day's one entry as its countdown's Enter does.
            // The showcase that the first load's end opens would close the entrance: it is waited for first.
            string output = StartTests.Start("--fast", new[] { "show GameContentPanel/GameContentDialog", "click ActivityInvitePanel/ActivityInviteDialog/OKButton",
                "click ActivityPanel/ActivityEntranceDialog/ButtonContainer/EnterButton", "show ActivityGameLevelPanel",
                "click MainUIPanel/ActivityCountDownDialog/Container", "show ActivityPanel/WorldActivityEntranceDialog/EnterCount" });
            // The asserts look for the printed transfer to map 1003, and for the entrance showing
            // zero entries left for the day.
            Assert.Contains("map_id=1003", output);
            Assert.Contains("EnterCount: \"[ff4040]0[-]\"", output);
        }

        [Fact]
        public void TeamLevelEntriesCountDown()
        {
            using (new Play())
            {
                Server.Table(Data.GameLevelTemplateData.Instance(), new[] { "GameLevelType", "GameLevelID", "GameLevelMode", "MapID", "GameLevelCount" },
                    new[] { I, I, I, I, I }, new object[] { 2, 1, 1, 1005, 1 });
                // Cleared so that counts left by earlier tests don't change the result.
                WorldSingleton<TeamGameLevelManager>.Instance().Clear();
                // The team tab's row (type 2) is the one the count is read from.
                Assert.Equal(1, WorldSingleton<TeamGameLevelManager>.Instance().GetRemainCount(1005));
                // One use on map 1005 takes the row's single count from 1 down to 0.
                Server.Send(new SS2C_Common.NotifyTeamInstGLDataChange { data = new TeamInstGLData { map_id = 1005, use_count = 1 } });
                Assert.Equal(0, WorldSingleton<TeamGameLevelManager>.Instance().GetRemainCount(1005));
            }
        }

        [Fact]
        public void LadderChallengeBuyPricedByItsNumber()
        {
            using (new Play())
            {
                // The consume row points action 39 to formula 39, whose only non-zero parameter is
                // p1 = 100.
                Server.Table(Data.ActionConsumeData.Instance(), new[] { "ActionType", "Level", "ConsumeType", "FormulaID" }, new[] { I, I, I, I }, new object[] { 39, 1, 1, 39 });
                Server.Table(Data.ActionFormulaData.Instance(), new[] { "ID", "p0", "p1", "p2", "MaxValue" }, new[] { I, I, I, I, I }, new object[] { 39, 0, 100, 0, 0 });
                // Reset so that no bought count carries over from another test; with none bought,
                // the price is 100.
                WorldSingleton<RoleLimitManager>.Instance().ResetRoleLimitData();
                Assert.Equal(100, LadderLogic.Instance().GetBuyChallengeCountConsume());
                // One bought (limit 121): the next costs the second's price.
                Limit(121, 1);
                // After one is bought the price is 200, a step of 100 per challenge bought.
                Assert.Equal(200, LadderLogic.Instance().GetBuyChallengeCountConsume());
            }
        }

        [Fact]
        public void MaterialLevelEntriesLeftCountBoughtAndUsed()
        {
            using (new Play())
            {
                // Property 150 has an upper limit of 1 and property 160 a limit of 2. The level
                // row names 150 as its count and 160 as its limit property.
                Server.Table(Data.RoleLimitData.Instance(), new[] { "LimitPropertyType", "UpperLimitValue" }, new[] { I, I }, new object[] { 150, 1 }, new object[] { 160, 2 });
                Server.Table(Data.GameLevelTemplateData.Instance(), new[] { "GameLevelType", "GameLevelID", "GameLevelMode", "MapID", "GameLevelCount", "LimitPropertyID" },
                    new[] { I, I, I, I, I, I }, new object[] { 5, 1, 1, 1008, 150, 160 });
                WorldSingleton<RoleLimitManager>.Instance().ResetRoleLimitData();
                Data.GameLevelTemplate level = Data.GameLevelTemplateData.Instance().GetGameLevelTemplate(5, 1, 1);
                // With nothing used or bought, 1 is left: the upper limit of property 150.
                Assert.Equal(1, GameLevelDetailCore.GetRemainCount(level));
                Limit(160, 1);
                // Setting 160 to 1 marks one entry bought, which raises what is left to 2.
                Assert.Equal(2, GameLevelDetailCore.GetRemainCount(level));
                Limit(150, 2);
                // Setting 150 to 2 uses both entries, leaving 0.
                Assert.Equal(0, GameLevelDetailCore.GetRemainCount(level));
            }
        }

        [Fact]
        public void YesterdayAwardPaidTakeShowsNoShortage()
        {
            // The script takes the first award with bind money and confirms it. It then checks
            // that no confirm panel is still open and reads the bind money.
            string output = StartTests.Start("--fast", new[] {
                "click MainUIPanel/ActivityNoticeDialog/ButtonContainer/ListItem1/Button", "click ActivityPanel/ActivityDialog/ButtonBar/Tab3",
                "click ActivityPanel/ActivityDialog/YesterdayAwardPage/ItemListPanel/ItemList/ListItem0/BySmoney", "click ConfirmPanel/OKCancelConfirmDialog/OKButton",
                "wait 1", "show ConfirmPanel", "show MainUIPanel/RoleInfoDialog/BarContainer/Assets/BindSmoney",
                // The other award, the last one owed, still has its row and is taken.
                "click ActivityPanel/ActivityDialog/YesterdayAwardPage/ItemListPanel/ItemList/ListItem1/BySmoney", "click ConfirmPanel/OKCancelConfirmDialog/OKButton",
                "wait 1", "show MainUIPanel/RoleInfoDialog/BarContainer/Assets/BindSmoney" });
            // The first take leaves 30 bind money and the second leaves 10, and neither shows the
            // shortage message.
            Assert.Contains("BindSmoney: \"30\"", output);
            Assert.Contains("BindSmoney: \"10\"", output);
            Assert.DoesNotContain("You don't have enough diamonds.", output);
        }

        [Fact]
        public void SecretLandFromTheShowcaseEntersThenWaits()
        {
            // The showcase's secret land opens its entrance; Enter goes in; back out, Enter again is
            // refused for the wait, and the entrance shows again with one free entry left; its Clear CD
            // shows the price and, on OK, the wait is cleared for it.
            string[] open = { "click MainUIPanel/ActivityNoticeDialog/ButtonContainer/ListItem11/Button", "click GameContentPanel/GameContentDialog/SubPanel/Grid/ListItem2/Button" };
            // The list copies open and then adds the first visit's lines. The lines in open are
            // added again for the second visit.
            var lines = new System.Collections.Generic.List<string>(open) { "show ActivityPanel/ActivityEntranceDialog/ActivityName", "click ActivityPanel/ActivityEntranceDialog/ButtonContainer/EnterButton",
                "wait 2", "click MainUIPanel/SceneTimeDialog/LeaveButton", "click ConfirmPanel/OKCancelConfirmDialog/OKButton", "wait 2" };
            lines.AddRange(open);
            lines.AddRange(new[] { "click ActivityPanel/ActivityEntranceDialog/ButtonContainer/EnterButton", "wait 1", "show ActivityPanel/ActivityEntranceDialog/ActivityInfo/EnterCount",
                "click ActivityPanel/ActivityEntranceDialog/ActivityInfo/ClearCD", "show ConfirmPanel/ConsumeNoticeDialog/Content", "click ConfirmPanel/ConsumeNoticeDialog/OKButton",
                "wait 1", "show ActivityPanel/ActivityEntranceDialog/ActivityInfo/EnterCD", "show MainUIPanel/RoleInfoDialog/BarContainer/Assets/BindSmoney" });
            string output = StartTests.Start("--fast", lines.ToArray());
            Assert.Contains("ActivityName: \"Secret Land\"", output);
            // map_id=1010 and rlt_type=11 are looked for as fields of requests printed to the
            // output.
            Assert.Contains("map_id=1010", output);
            Assert.Contains("rlt_type=11", output);
            // One of the two free entries is left after the first visit used one.
            Assert.Contains("EnterCount: \"1/2\"", output);
            Assert.Contains("Content: \"Clear the wait for 50 diamonds?\"", output);
            Assert.Contains("EnterCD: \"0s\"", output);
            // Once the wait is cleared, the entrance shows 0s and the bind money reads 0.
            Assert.Contains("BindSmoney: \"0\"", output);
        }

        [Fact]
        public void AncientMazeTimeLeftAndSpent()
        {
            using (new Play())
            {
                // The row gives a Parameter of 1800, from which the time left below is counted.
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 355, 1800 });
                Server.Table(Data.GameLevelTemplateData.Instance(), new[] { "GameLevelType", "GameLevelID", "GameLevelMode", "MapID", "ReqLevel" },
                    new[] { I, I, I, I, I }, new object[] { 3, 1, 1, 6, 1 });
                ActivityGameLevelLogic.Instance();
                Data.GameLevelTemplate maze = Data.GameLevelTemplateData.Instance().GetGameLevelTemplate(3, 1, 1);
                Server.Send(new SS2C_Common.NotifyAncientGameTime { ancient_game_time = 100 });
                // 1800 less the 100 spent leaves 1700.
                Assert.Equal(1700, World.AoI.MainPlayer.Instance().GetAncientRemainTime());
                Assert.True(ActivityGameLevelAncient.Instance().CanEnterAncient(maze, false));
                Server.Send(new SS2C_Common.NotifyAncientGameTime { ancient_game_time = 2000 });
                // 2000 spent is more than the 1800 allowed, so entry is refused.
                Assert.False(ActivityGameLevelAncient.Instance().CanEnterAncient(maze, false));
            }
        }
    }
}
