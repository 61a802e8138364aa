/*
 * Drives the client's game-play logics from server messages to manager state. Most tests seed data
 * sheets with Server.Table, open a Play scope and reset or create the logic singleton under test.
 * They then push messages with Server.Send and check either the managers' getters or the requests
 * read back through play.Read. Other tests run the whole client through StartTests.Start with
 * scripted input lines and scan its text output for unit lists and shown UI values. Each test
 * declares the sheet rows it depends on, so results come only from those rows and the messages it
 * sends.
 */
using System.Collections.Generic;
using Game.GameLogic;
using DataSheet;
using TELNERIO.Common.BillboardDef;
using TELNERIO.Common.LadderInst;
using TELNERIO.Common.QuestDataDef;
using World;
using Xunit;
using S2C_Exam = TELNERIO.Proto.S2C_Exam;
using S2C_Ladder = TELNERIO.Proto.S2C_Ladder;
using C2SS_Quest = TELNERIO.Proto.C2SS_Quest;
using SS2C_Common = TELNERIO.Proto.SS2C_Common;
using SS2C_Quest = TELNERIO.Proto.SS2C_Quest;
using TS2C_Billboard = TELNERIO.Proto.TS2C_Billboard;

namespace Game.Tests
{
    /// <summary>Quests, game levels and activities, rankings: through the logics as the play step joins them.</summary>
    public class QuestsLevelsTests
    {
        /// <summary>
        /// These are the column type codes given to Server.Table next to each list of column names.
        /// Every row's values must follow the same order and types as the column list.
        /// </summary>
        private static readonly byte I = BinarySheet.COLUMN_TYPE_INT, S = BinarySheet.COLUMN_TYPE_STRING;

        [Fact]
        public void QuestChainAcceptCountSubmit()
        {
            // Quests 1 and 2 are chained through the PrevQuest/NextQuest string columns, and each
            // needs a condition count (2 and 1). Quest 3 has no predecessor but needs level 40,
            // which makes it the negative case for the offer list.
            Server.Table(Data.QuestTemplateData.Instance(),
                new[] { "QuestTemplateID", "QuestName", "QuestLogicType", "ReqLevelMin", "PrevQuest", "NextQuest", "ConditionType1", "ConditionTargetCount1" },
                new[] { I, S, I, I, S, S, I, I },
                new object[] { 1, "野猪", 1, 1, "", "2", 1, 2 }, new object[] { 2, "回话", 1, 1, "1", "", 4, 1 }, new object[] { 3, "古迹", 1, 40, "", "", 1, 5 });
            using (new Play())
            {
                QuestLogic.Instance().Clear();
                // The play scene has the sound system the accept plays its sound through.
                new UnityEngine.GameObject("Audio").AddComponent<Engine.Audio.AudioSystem>();
                // The accepted quest has one condition log slot at 0 against a target count of 2,
                // so it must not yet be finished.
                Server.Send(new SS2C_Quest.ReplyAcceptQuest { result = 1, quest = new QuestData { quest_id = 1, fc_logs = new List<ushort> { 0 } } });
                QuestDataEx quest = QuestDataManager.Instance().GetQuestData(1);
                Assert.False(quest.IsFinish());
                // Slot 0 rises to 2 and reaches the target of 2. The assertion runs on the
                // QuestDataEx fetched before the update, so the manager must change that same
                // object rather than replace it.
                Server.Send(new SS2C_Quest.NotifyQuestLog { quest_id = 1, fc_logs = new List<SS2C_Quest.FCLogNode> { new SS2C_Quest.FCLogNode { fc_idx = 0, fc = 2 } } });
                Assert.True(quest.IsFinish());

                // Finished (the submit's finish dialog needs the panels), the chain goes on.
                QuestDataManager.Instance().RemoveQuestData(1);
                // Recording quest 1 as finished is what satisfies quest 2's PrevQuest. The refresh
                // flag is raised before RefreshCanAcceptQuest so that the offer list is worked out
                // again from this state.
                QuestDataManager.Instance().AddFinishQuestID(1, 1);
                // The chain's next quest is offered; one above the role's level (30) is not.
                QuestDataManager.Instance().SetNeedRefreshAcceptData(true);
                QuestDataManager.Instance().RefreshCanAcceptQuest();
                List<Data.QuestTemplate> offered = QuestDataManager.Instance().GetCanAcceptData();
                // Only 2 is expected: quest 1 is already finished and quest 3 fails its level
                // requirement.
                Assert.Equal(new ushort[] { 2 }, offered.ConvertAll(q => q.QuestTemplateID).ToArray());
            }
        }

        [Fact]
        public void DailyLoopQuestAcceptedDirectlyAtEntering()
        {
            // The only template is quest 4 with logic type 4 and display type 3, the daily loop
            // kind named in the next test.
            Server.Table(Data.QuestTemplateData.Instance(), new[] { "QuestTemplateID", "QuestLogicType", "QuestDisplayType", "ReqLevelMin" },
                new[] { I, I, I, I }, new object[] { 4, 4, 3, 1 });
            // Ten daily loop quests a day (role limit 33), none done yet.
            Server.Table(Data.RoleLimitData.Instance(), new[] { "LimitPropertyType", "UpperLimitValue" }, new[] { I, I }, new object[] { 33, 10 });
            using (var play = new Play())
            {
                QuestLogic.Instance().Clear();
                // A new role: what it may accept is still to be worked out.
                QuestDataManager.Instance().SetNeedRefreshAcceptData(true);
                // The role's quests arrive with none accepted: the daily loop quest is taken at once.
                Server.Send(new SS2C_Quest.NotifyInitQuest());
                // Nothing is sent after the init notification, so the direct-accept request read
                // here must come from that notification alone.
                Assert.Equal(4, play.Read<C2SS_Quest.RequestDirectAccept>().quest_id);
            }
        }

        [Fact]
        public void LosingTheDomainsDropsTheOfficialLoopQuestButNotTheDailyOne()
        {
            // The daily loop quest (display type 3) and an official (domain) loop quest (6).
            Server.Table(Data.QuestTemplateData.Instance(), new[] { "QuestTemplateID", "QuestLogicType", "QuestDisplayType", "ReqLevelMin" },
                new[] { I, I, I, I }, new object[] { 4, 4, 3, 1 }, new object[] { 7, 4, 6, 1 });
            // Both loop quests are needed so the drop has to choose between display types 3 and 6.
            using (var play = new Play())
            {
                QuestLogic.Instance().Clear();
                new UnityEngine.GameObject("Audio").AddComponent<Engine.Audio.AudioSystem>();
                foreach (ushort id in new ushort[] { 4, 7 })
                {
                    // Each accept carries one condition log slot and a loop sequence id, and the
                    // accepts are sent for 4 and then 7.
                    Server.Send(new SS2C_Quest.ReplyAcceptQuest { result = 1, quest = new QuestData { quest_id = id, fc_logs = new List<ushort> { 0 }, loop_sequence_ids = new List<ushort> { 1 } } });
                }
                QuestLogic.Instance().RequestDropOfficialQuest();
                // The first drop request read names quest 7. That shows the official drop picks
                // the display type 6 quest over the daily one accepted before it.
                Assert.Equal(7, play.Read<C2SS_Quest.RequestDropQuest>().quest_id);
            }
        }

        [Fact]
        public void TreasureHuntKeepsItsMapAndLevel()
        {
            using (new Play())
            {
                TreasureHuntLogic.Instance().Clear();
                // Two digs at level 1.
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 63, 2 });
                Server.Send(new SS2C_Common.ReplyStartTreasureHunt
                {
                    result = 1,
                    data = new TELNERIO.Common.TreasureHuntDef.TreasureHuntData
                    {
                        map_id = 1, level = 1,
                        treasures = new List<TELNERIO.Common.TreasureHuntDef.TreasureNode> { new TELNERIO.Common.TreasureHuntDef.TreasureNode(), new TELNERIO.Common.TreasureHuntDef.TreasureNode() },
                    }
                });
                // The map id comes from the start reply's data, and the dig count starts at 2.
                Assert.Equal(1, TreasureHuntManager.Instance().GetTreasureMapID());
                Assert.Equal(2, TreasureHuntManager.Instance().GetRemainDigCount());
                // Each hunt reply takes one dig away, so 2 becomes 1.
                Server.Send(new SS2C_Common.ReplyHuntTreasure { array_idx = 1, cli_hunt_idx = 0 });
                Assert.Equal(1, TreasureHuntManager.Instance().GetRemainDigCount());
            }
        }

        [Fact]
        public void BattlefieldSideAndScores()
        {
            using (new Play())
            {
                BattleFieldLogic.Instance().Clear();
                // A justice role's side (1000, the Song team) on the battlefield, its score and both sides' totals.
                Server.Send(new SS2C_Common.NotifyRoleSongJinFightData { song_jin_role_data_enter_scene = new TELNERIO.Common.InstFightDef.SongJinRoleDataEnterScene { side_type = 1000 } });
                // The score list entry is matched by Play.ROLE, so it supplies GetMyScore. The two
                // totals fill the teams: Song's 60 goes to team 0 and Jin's 120 to team 1.
                Server.Send(new SS2C_Common.NotifySongJinFightScroeChangeList {
                    score_list = new List<TELNERIO.Common.InstFightDef.SongJinFightScoreClient> { new TELNERIO.Common.InstFightDef.SongJinFightScoreClient { role_id = Play.ROLE, fight_score = 60 } },
                    song_fight_score_total = 60, jin_fight_score_total = 120,
                });
                Assert.Equal(60, World.BattleField.FactionBattleFieldManager.Instance().GetMyScore());
                Assert.Equal(120, World.BattleField.FactionBattleFieldManager.Instance().GetTeam(1).score);
                // The role is on the Song team (0), whose total is the message's.
                Assert.Equal(0, World.BattleField.FactionBattleFieldManager.Instance().GetMyTeam().team);
                Assert.Equal(60, World.BattleField.FactionBattleFieldManager.Instance().GetTeam(0).score);
            }
        }

        [Fact]
        public void EvilCampsKilledBoarStaysDownAndTheOtherEndsTheRound()
        {
            // The role starts in the evil camp (map 1006); a field monster would be back 40 s after its death.
            string[] kill = { "tapunit Boar", "click FunctionPanel/FunctionDialog/Skill1", "wait 6", "click FunctionPanel/FunctionDialog/Skill1", "wait 2" };
            var lines = new List<string>(kill) { "wait 45", "units" };
            lines.AddRange(kill);
            lines.Add("show ActivityGameLevelPanel/ActivityScoreDialog/RightInfo");
            // The world argument places the role on map 1006 at start.
            string output = StartTests.Start("", lines.ToArray(), world: new[] { "map 1006" });
            int units = output.IndexOf("[Player] > units");
            // This slices the output from the units command to the next tapunit, so only the
            // listing taken after the 45 s wait is searched.
            string listed = output.Substring(units, output.IndexOf("[Player] > tapunit", units) - units);
            // Exactly one boar remains listed, which means the killed one stayed down. After the
            // second kill, the score panel must report zero left.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(listed, "\"Boar\""));
            Assert.Contains("RightInfo: \"Monsters left: 0\"", output);
        }

        [Fact]
        public void BattlefieldsKilledBoarComesBack()
        {
            // The role starts on the battlefield (map 1004, a side's score a race to 120 with two boars of 60):
            // its killed boar comes back as a field's, so kills split between the sides still reach the score.
            string output = StartTests.Start("", new[] { "tapunit Boar", "click FunctionPanel/FunctionDialog/Skill1", "wait 6",
                "click FunctionPanel/FunctionDialog/Skill1", "wait 2", "show ScorePanel/BattleFieldProfileScoreDialog/MyScore", "wait 15", "units" },
                world: new[] { "map 1004" });
            // One boar kill is worth 60, half of the 120 race.
            Assert.Contains("MyScore: \"60\"", output);
            string listed = output.Substring(output.IndexOf("[Player] > units"));
            // Everything after the units command is searched. Two boars are listed after the 15 s
            // wait, so the killed one has come back.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(listed, "\"Boar\"").Count);
        }

        [Fact]
        public void DramaLevelUsesCountDown()
        {
            // Type, ID and mode are all 1, with three uses and a sweep time of 600.
            Server.Table(Data.GameLevelTemplateData.Instance(), new[] { "GameLevelType", "GameLevelID", "GameLevelMode", "GameLevelCount", "SweepReqTime" },
                new[] { I, I, I, I, I }, new object[] { 1, 1, 1, 3, 600 });
            using (new Play())
            {
                DramaGameLevelLogic.Instance().Clear();
                Data.GameLevelTemplate level = Data.GameLevelTemplateData.Instance().GetGameLevelTemplate(1, 1, 1);
                // With no level data received yet, the remaining count equals GameLevelCount: 3.
                Assert.Equal(3, DramaGameLevelLogic.Instance().GetDramaRemainCount(level));
                // Cleared in 40 s twice: one use left, and fast enough to sweep.
                Server.Send(new SS2C_Common.NotifyDramaGLDataChange { data = new TELNERIO.Common.GameLevelDef.DramaGLData { id = 1, mode = 1, use_count = 2, best_pass_time = 40 } });
                // 3 minus use_count 2 leaves 1.
                Assert.Equal(1, DramaGameLevelLogic.Instance().GetDramaRemainCount(level));
                // A best pass of 40 is within SweepReqTime 600, so sweeping is allowed.
                Assert.True(DramaGameLevelManager.Instance().GetDramaGameLevelInst(1, 1, false).CanSweepGameLevel());
            }
        }

        [Fact]
        public void ExamAnswersCountRightAndWrong()
        {
            using (new Play())
            {
                ExamLogic.Instance().Clear();
                // Three questions an exam.
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 9614, 3 });
                // The question id follows next_question_id from each reply.
                Server.Send(new S2C_Exam.ReplyStartExam { result = 1, next_question_id = 1 });
                Assert.Equal(1, ExamManager.Instance().GetQuestionID());
                Server.Send(new S2C_Exam.ReplyCommitAnswer { is_success = true, next_question_id = 2, total_exp = 20, total_money = 10 });
                Server.Send(new S2C_Exam.ReplyCommitAnswer { is_success = false, next_question_id = 3, total_exp = 20, total_money = 10 });
                // Two commit replies give two answers; only the one with is_success true counts as
                // right. The current question becomes 3, the last reply's next id.
                Assert.Equal(2, ExamManager.Instance().GetAnswerCount());
                Assert.Equal(1, ExamManager.Instance().GetRightCount());
                Assert.Equal(3, ExamManager.Instance().GetQuestionID());
            }
        }

        [Fact]
        public void LadderTargetsAndRank()
        {
            // Each template row's QualifyingID doubles as a rank, and the test expects its
            // NPCCombatValue to be read for an NPC target at that rank.
            Server.Table(Data.LadderTemplateData.Instance(), new[] { "QualifyingID", "NPCCombatValue" }, new[] { I, I },
                new object[] { 3, 7000 }, new object[] { 4, 6000 }, new object[] { 5, 5000 });
            using (new Play())
            {
                LadderLogic.Instance().Clear();
                Server.Send(new S2C_Ladder.ReplyMatchLadderTarget
                {
                    array_idx = 4, npc_array_idxs = new List<ushort> { 3 },
                    insts = new List<LadderInstForClient> { new LadderInstForClient { role_name = "乙", job = 1, array_idx = 2, combat_value = 900 } }
                });
                // array_idx 4 reads as rank 5, so ranks are indexes plus one.
                Assert.Equal(5, LadderInstManager.Instance().GetMyRank());
                List<LadderInst> targets = LadderInstManager.Instance().GetTargetData();
                // NPC index 3 becomes rank 4 with combat value 6000 from template 4. The player at
                // index 2 becomes rank 3, and the expected order lists the NPC first.
                Assert.Equal(new[] { 4, 3 }, targets.ConvertAll(t => (int)t.GetRank()).ToArray());
                Assert.Equal(6000, targets[0].GetCombatValue());
                Assert.Equal("乙", targets[1].GetName());

                Server.Send(new S2C_Ladder.NotifyLadderLevel { array_idx = 2 });
                // A ladder-level notice with index 2 moves the role's own rank to 3, using the
                // same plus-one rule.
                Assert.Equal(3, LadderInstManager.Instance().GetMyRank());
            }
        }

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
                // The lookup takes the type first and the period second (3, 2), the reverse of the
                // message's field order. That is why the two values differ.
                BillboardInst inst = WorldSingleton<BillboardInstManager>.Instance().GetBillboardInst(3, 2);
                Assert.Equal(1u, inst.total_page);
                BillboardInfo info = inst.GetBillboardInfoPage(1).billboardInfo[0];
                Assert.Equal("甲", info.name);
                // The row's value is sent as -40 and is expected to read back as 40 on the board.
                Assert.Equal(40, info.value);
            }
        }

        [Fact]
        public void FactionKingsLevelIsReadFromTheirValueOnTheirSide()
        {
            // There are only two levels, with signed values: 1 for justice and -1 for evil.
            Server.Table(Data.FactionLevelData.Instance(), new[] { "FactionLevel", "LevelName", "LevelValue" }, new[] { I, S, I },
                new object[] { 1, "Justice Recruit", 1 }, new object[] { -1, "Evil Recruit", -1 });
            // The king page's level: an evil king's value reaches the evil recruit, a justice king's the justice one.
            Assert.Equal(-1, Data.FactionLevelData.Instance().GetFactionLevelByFactionValue(-1));
            Assert.Equal(1, Data.FactionLevelData.Instance().GetFactionLevelByFactionValue(1));
            // A value of 0 matches neither row and is expected to give level 0.
            Assert.Equal(0, Data.FactionLevelData.Instance().GetFactionLevelByFactionValue(0));
        }

        [Fact]
        public void FactionGiftTakenOnceADay()
        {
            using (var play = new Play())
            {
                // Taken today (role limit 205): the take sends nothing (the next request is the PvP mode
                // asked after it); the next day's take goes out.
                Server.Send(new SS2C_Common.NotifyUpdateRoleLimitProperty { pros = new List<TELNERIO.Common.RoleDef.LimitProperty> { new TELNERIO.Common.RoleDef.LimitProperty { pro_type = 205, pro_value = 1 } } });
                // With limit 205 at 1, this take must send nothing. The proof is that the next
                // request read is the PvP mode change sent right after.
                FactionLogic.Instance().OnTriggerGetGift();
                PvPLogic.Instance().RequestUpdatePKMode(1);
                play.Read<TELNERIO.Proto.C2SS_PVP.RequestChangePVPMode>();
                Server.Send(new SS2C_Common.NotifyUpdateRoleLimitProperty { pros = new List<TELNERIO.Common.RoleDef.LimitProperty> { new TELNERIO.Common.RoleDef.LimitProperty { pro_type = 205, pro_value = 0 } } });
                FactionLogic.Instance().OnTriggerGetGift();
                // Once the limit is reset to 0, the same call sends the take request.
                play.Read<TELNERIO.Proto.C2SS_Common.RequestTakeFactionGift>();
            }
        }

        [Fact]
        public void DamageRankListsTheTrackedMonstersReplyOnly()
        {
            using (new Play())
            {
                // The logic singleton is created so that its damage-list handling is in place
                // before the replies arrive.
                TargetDamageRankLogic.Instance();
                // Only replies for the tracked AoI id 5 should fill the rank list.
                FieldBossDamageManager.Instance().SetAoIID(5);
                var hurt = new List<SS2C_Common.NpcDamageData> {
                    new SS2C_Common.NpcDamageData { damage_name = new SS2C_Common.NpcDamageName { name = "甲" }, score = 30 },
                    new SS2C_Common.NpcDamageData { damage_name = new SS2C_Common.NpcDamageName { name = "乙" }, score = 20 },
                };
                Server.Send(new SS2C_Common.ReplyNpcDamageList { npc_aoi_id = 6, damage_list = hurt });
                // The reply for id 6 is ignored, so the list stays empty.
                Assert.Empty(FieldBossDamageManager.Instance().RankList);
                Server.Send(new SS2C_Common.ReplyNpcDamageList { npc_aoi_id = 5, damage_list = hurt });
                // Rows keep the reply's order, and each row's score ends up in commonParam (20 for
                // the second).
                Assert.Equal(new[] { "甲", "乙" }, FieldBossDamageManager.Instance().RankList.ConvertAll(r => r.roleName).ToArray());
                Assert.Equal(20, FieldBossDamageManager.Instance().RankList[1].commonParam);
            }
        }

        [Fact]
        public void TargetDamageRankTopLineNamesTheRoleThatHurtTheBossMost()
        {
            // A damage-ranked boss (NPC_Template 107, BelongType 2) beside the start: its top line is empty until the role's hit.
            string output = StartTests.Start("--role Hero", new[] {
                "tap -2.5 -2.5", "wait 4", "tapunit Boar King", "wait 1", "show MainUIPanel/TargetInfoDialog/DamageRank",
                "click FunctionPanel/FunctionDialog/Skill1", "wait 3", "show MainUIPanel/TargetInfoDialog/DamageRank" },
                world: new[] { "npc 1 107 -3 -3 5 300 5 0" });
            int hit = output.IndexOf("> click FunctionPanel/FunctionDialog/Skill1");
            int before = output.IndexOf("DamageRank/TopRank: \"\"");
            // An empty top line must appear before the click. The full output is passed as the
            // failure message so the run can be read when this fails.
            Assert.True(0 <= before && before < hit, output);
            // The role's name must appear in the top line only after the hit.
            Assert.True(output.IndexOf("DamageRank/TopRank: \"Hero\"") > hit, output);
        }

        [Fact]
        public void BattlefieldBigMapHoldsEachSidesPlaces()
        {
            using (new Play())
            {
                BattleFieldLogic.Instance().Clear();
                // Song entries go to profile 0 and Jin entries to profile 1. The self entry is not
                // added to the Song list, which is why it holds a single place.
                Server.Send(new SS2C_Common.NotifyPosListInSongJinFight
                {
                    song = new List<SS2C_Common.SongJinRoleMapInfo> { new SS2C_Common.SongJinRoleMapInfo { pos = new TELNERIO.Common.Define.Vector2D { x = 1, y = 2 } } },
                    jin = new List<SS2C_Common.SongJinRoleMapInfo> { new SS2C_Common.SongJinRoleMapInfo { pos = new TELNERIO.Common.Define.Vector2D { x = 3, y = 4 } }, new SS2C_Common.SongJinRoleMapInfo { pos = new TELNERIO.Common.Define.Vector2D { x = 5, y = 6 } } },
                    self = new SS2C_Common.SongJinRoleMapInfo { pos = new TELNERIO.Common.Define.Vector2D() },
                });
                Assert.Single(World.BattleField.FactionBattleFieldManager.Instance().GetProfilePos(0));
                List<World.BattleField.BattleFieldProfilePos> jin = World.BattleField.FactionBattleFieldManager.Instance().GetProfilePos(1);
                Assert.Equal(new float[] { 3, 5 }, jin.ConvertAll(p => p.x).ToArray());
                // The Vector2D's y becomes the profile place's z, so the second Jin entry's y of 6
                // reads as z.
                Assert.Equal(6, jin[1].z);
            }
        }

        [Fact]
        public void BillboardActivityBoardAndOwnRank()
        {
            using (new Play())
            {
                BillboardActivityLogic.Instance().Clear();
                // This announces a billboard activity for board type 2 with no conditions, so the
                // rank reply below has a board to land on.
                Server.Send(new TELNERIO.Proto.WS2C_Common.NotifyBillboardActivity2OnEnterGame
                {
                    activities = new List<BillboardActivity2> { new BillboardActivity2 { sequence_id = 1, billboard_type = 2, activity_name = "Level Race", conditions = new List<Activity2Condition>() } }
                });
                Server.Send(new TS2C_Billboard.ReplyBillboardActivityRankInfo
                {
                    billboard_type = 2, count = 10, your_rank = 2, your_val = 5,
                    datum = new List<BillboardActivityRoleData> { new BillboardActivityRoleData { role_name = "甲", value = 9 }, new BillboardActivityRoleData { role_name = "我", value = 5 } }
                });
                // The board is looked up by billboard_type alone. your_rank and your_val become
                // myRank and ownScore, and the datum fills page 1 in order.
                BillboardInst board = WorldSingleton<BillboardActivityManager>.Instance().GetBillboardInst(2);
                Assert.Equal(2u, board.myRank);
                Assert.Equal(5u, board.ownScore);
                Assert.Equal("甲", board.GetBillboardInfoPage(1).billboardInfo[0].name);
            }
        }

        [Fact]
        public void TreasureHuntSpecialHuntsAndRefreshesCountApart()
        {
            using (new Play())
            {
                TreasureHuntLogic.Instance().Clear();
                // Three free hunts (role limit 99) and one free special hunt (116).
                Server.Send(new SS2C_Common.NotifyUpdateRoleLimitProperty { pros = new List<TELNERIO.Common.RoleDef.LimitProperty> {
                    new TELNERIO.Common.RoleDef.LimitProperty { pro_type = 99, pro_value = 3 }, new TELNERIO.Common.RoleDef.LimitProperty { pro_type = 116, pro_value = 1 } } });
                Assert.Equal(3, TreasureHuntManager.Instance().GetRemainHuntCount(false));
                Assert.Equal(1, TreasureHuntManager.Instance().GetRemainHuntCount(true));
                // A special hunt refreshed once: the next refresh is priced by its count.
                Server.Send(new SS2C_Common.ReplyRefreshTreasure
                {
                    result = 1,
                    data = new TELNERIO.Common.TreasureHuntDef.TreasureHuntData { map_id = 1, level = 1, treasure_type = 1, refresh_count = 1, treasures = new List<TELNERIO.Common.TreasureHuntDef.TreasureNode>() }
                });
                // treasure_type 1 marks the current hunt as special, and refresh_count is kept as
                // sent.
                Assert.True(TreasureHuntManager.Instance().IsSpecialTreasure());
                Assert.Equal(1, TreasureHuntManager.Instance().GetRefreshCount());
            }
        }

        [Fact]
        public void QuestTransferGoesToTheNpcOfTheQuestsState()
        {
            Server.Table(Data.QuestTemplateData.Instance(), new[] { "QuestTemplateID", "QuestName", "QuestLogicType", "ReqLevelMin", "StartNPCID", "FinishNPCID", "ConditionType1", "ConditionTargetCount1" },
                new[] { I, S, I, I, I, I, I, I }, new object[] { 1, "野猪", 1, 1, 101, 101, 1, 2 });
            // The quest is not held, so the transfer should target its start NPC (101).
            using (var play = RemakeTests.WithViews("ConfirmPanel"))
            {
                // Not held yet: to the NPC that gives it, once the price's notice is confirmed.
                bool loaded = false;
                // The confirm panel must finish loading before the transfer so that its notice
                // dialog can be clicked. FramesUntil advances frames until the load callback
                // reports full progress.
                Game.UI.UIAssets.LoadUIPanel("ConfirmPanel.dat", p => loaded = p >= 1f);
                Assert.True(TestSupport.FramesUntil(() => loaded));
                // Client pre-checks are turned off only for the transfer and click. The finally
                // block turns them back on even if either step throws, so later tests run with
                // them enabled.
                DebugLogic.Instance().SetClientPreCheck(false);
                try
                {
                    QuestLogic.Instance().TryTransferQuest(1);
                    // The transfer request goes out only after the consume notice's OK button is
                    // clicked.
                    RemakeTests.Click("ConsumeNoticeDialog/OKButton", "ConfirmPanel");
                }
                finally
                {
                    DebugLogic.Instance().SetClientPreCheck(true);
                }
                C2SS_Quest.RequestQuestTransfer transfer = play.Read<C2SS_Quest.RequestQuestTransfer>();
                Assert.Equal(1, transfer.quest_id);
                // The quest is not held, so the transfer type is TO_ACCEPT_NPC.
                Assert.Equal(TELNERIO.Common.QuestDef.QuestTransferType.TO_ACCEPT_NPC, transfer.quest_transfer_type);
            }
        }

        [Fact]
        public void PKKingRankAndTopFiveReplaceTheLastOnes()
        {
            using (new Play())
            {
                // The logic singleton is created so that the PK king replies reach PKManager.
                ActivityGameLevelLogic.Instance();
                Server.Send(new SS2C_Common.ReplyPKKingMyRank { your_rank = 2 });
                Assert.Equal(2, WorldSingleton<PKManager>.Instance().GetMyRank());
                var top = new List<SS2C_Common.PKKingRankData> { new SS2C_Common.PKKingRankData { name = "甲", score = 40 }, new SS2C_Common.PKKingRankData { name = "我", score = 20 } };
                Server.Send(new SS2C_Common.ReplyPKKingTopRank { top_5_roles = top });
                // The second list drops the role's own row and keeps only the first.
                top.RemoveAt(1);
                Server.Send(new SS2C_Common.ReplyPKKingTopRank { top_5_roles = top });
                // The second list replaces the first: one row, rank 1.
                List<PKPlayerScoreInst> rows = WorldSingleton<PKManager>.Instance().GetAllPlayerScore();
                Assert.Single(rows);
                Assert.Equal("甲", rows[0].GetName());
                // The row's rank comes from its position in the latest list, so the remaining row
                // is rank 1.
                Assert.Equal(1, rows[0].GetRank());
            }
        }
    }
}
