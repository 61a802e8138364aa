/*
 * Exercises the martial art logic beyond the skill tree in a Play scene whose tables come from
 * Skills and whose login state comes from Init. The client sends slot and other requests of its
 * own between the ones a test expects, so most reads go through Next, which passes over requests
 * of other types. Some tests run scripted sessions through StartTests.Start and search the printed
 * output. Two load the real SpellPanel views through RemakeTests.WithViews, wait frames for the
 * dialog and dispose it in a finally block.
 */
using System.Collections.Generic;
using DataSheet;
using Engine.UI;
using Game.GameLogic;
using TELNERIO.Common.ShortcutDef;
using TELNERIO.Common.SkillInstDef;
using World;
using World.AoI;
using Xunit;
using C2SS_MartialArt = TELNERIO.Proto.C2SS_MartialArt;
using C2SS_Shortcut = TELNERIO.Proto.C2SS_Shortcut;
using C2SS_SkillCast = TELNERIO.Proto.C2SS_SkillCast;
using SS2C_MartialArt = TELNERIO.Proto.SS2C_MartialArt;
using SS2C_Shortcut = TELNERIO.Proto.SS2C_Shortcut;

namespace Game.Tests
{
    /// <summary>The martial art pages beyond the skill tree: the skill bar, the job skill, the self-created skills and their copies.</summary>
    public class SpellTests
    {
        /// <summary>
        /// Column type codes for Server.Table, one per column name.
        /// </summary>
        private static readonly byte I = BinarySheet.COLUMN_TYPE_INT, S = BinarySheet.COLUMN_TYPE_STRING;

        /// <summary>The next request of that type, those before it passed over.</summary>
        private static T Next<T>(Play play) where T : PKit.Message, new()
        {
            // Up to 50 requests of another type are passed over, each read throwing Xunit's
            // EqualException, which is caught here.
            for (int i = 0; i < 50; i++)
            {
                try { return play.Read<T>(); }
                catch (Xunit.Sdk.EqualException) { }
            }
            // A 51st read is made outside the catch, so if the wanted type never comes, its
            // failure reaches the test.
            return play.Read<T>();
        }

        /// <summary>The tables: spell 1 and its skills: 2 an active one, 20/21 the class's job skill, 30 a self-created one (a copy row).</summary>
        private static void Skills()
        {
            // Spell 1 belongs to job 1, the same job as the job skill row and the job skill test.
            Server.Table(Data.SpellTemplateData.Instance(), new[] { "SpellTemplateID", "Name", "SpellJob" }, new[] { I, S, I }, new object[] { 1, "Arts", 1 });
            // Skill 20 leads to 21 through NextSkillID, at 20 and then 30 money. Skill 30 carries
            // the introduction that the copy test reads back.
            Server.Table(Data.SkillTemplateData.Instance(), new[] { "SkillTemplateID", "Name", "SkillType", "RequiredSpell", "SkillLevel", "NextSkillID", "UnderstandMoney", "RequiredLevel", "SkillTemplateBase", "Introduction" },
                new[] { I, S, I, I, I, I, I, I, I, S }, new object[] { 2, "Blow", 2, 1, 1, 0, 0, 1, 2, "" }, new object[] { 20, "Will", 5, 1, 1, 21, 20, 1, 20, "" },
                new object[] { 21, "Will II", 5, 1, 2, 0, 30, 1, 20, "" }, new object[] { 30, "Palm", 2, 1, 1, 0, 0, 1, 30, "A palm strike" });
            // The copy row for skill 30 at level 1 costs 20 money and is where the copy request's
            // id and level come from.
            Server.Table(Data.CopyTemplateData.Instance(), new[] { "CopyTargetID", "CopyType", "CopyTargetLevel", "CopyRequiredMoney", "CopyItemID" }, new[] { I, I, I, I, I },
                new object[] { 30, 1, 1, 20, 4201 });
            // Job 1's job skill is row ID 1, which teaches skill 20 and needs 5 leaves.
            Server.Table(Data.JobSkillData.Instance(), new[] { "Job", "ID", "SkillID", "LeavesCount" }, new[] { I, I, I, I }, new object[] { 1, 1, 20, 5 });
        }

        /// <summary>The login's martial art: spell 1 and skill 2 learned.</summary>
        private static void Init()
        {
            // Both managers are cleared before the init so that skills from earlier tests don't
            // stay learned.
            WorldSingleton<SpellInstManager>.Instance().Clear();
            WorldSingleton<SkillInstManager>.Instance().Clear();
            // skill_leaves is empty, so the job skill's papers start from none.
            Server.Send(new SS2C_MartialArt.NotifyMartialArtInit { spells = new List<TELNERIO.Common.SpellInstDef.SpellInst> { new TELNERIO.Common.SpellInstDef.SpellInst { id = 1, level = 1 } },
                skills = new List<SkillInst> { new SkillInst { id = 2, is_learned = true } }, skill_leaves = new List<ushort>() });
        }

        [Fact]
        public void SkillBarSlotSetFromTheConfigPage()
        {
            Skills();
            using (var play = new Play())
            {
                Init();
                // The bar's init preloads the skills' effects through the asset loader.
                var loader = new UnityEngine.GameObject("AssetLoader");
                // Both managers are added before the shortcut init is sent, since that init
                // triggers the preload.
                loader.AddComponent<VFS.AssetBundleManager>();
                loader.AddComponent<VFS.AssetLoadManager>();
                // At login slot 3 holds skill 2, which the asserts below read as main index 0
                // before the change.
                Server.Send(new SS2C_Shortcut.NotifyShortcutInit { slots = new List<SlotInfo> { new SlotInfo { slot_idx = 3, slot_type = SlotType.SKILL, obj_id = 2 } } });
                // Putting the skill in the fourth active slot takes it out of the first one.
                MartialArtLogic.Instance().ChangeSkillConfig(6, 2);
                SlotInfo set;
                do
                {
                    // The change can send several modify requests, including one that clears the
                    // old slot with obj_id 0, and the loop stops at the one that sets slot 6 to a
                    // skill.
                    set = Next<C2SS_Shortcut.RequestModifySlotInfo>(play).slots[0];
                } while (set.slot_idx != 6 || set.obj_id == 0);
                Assert.Equal(2UL, (ulong)set.obj_id);
                // With slot 3 as main index 0, slot 6 is main index 3 (6 − 3 = 3), and index 0 is
                // now empty.
                Assert.Equal(0, ShortCutManager.Instance().GetMainSkillID(0, false));
                Assert.Equal(3, ShortCutManager.Instance().GetMainSkillIndex(2, false));
            }
        }

        [Fact]
        public void JobSkillLearnedOnceEveryPaperIsGathered()
        {
            Skills();
            using (var play = new Play())
            {
                Init();
                // Job 1 matches the job skill row, and 500 money covers its cost of 20.
                MainPlayer.Instance().GetRoleData().job = 1;
                MainPlayer.Instance().GetRoleData().money = 500;
                // The current job skill and the flag are reset, because other tests in the same
                // process can set them.
                WorldSingleton<SkillInstManager>.Instance().SetCurJobSkillID(0);
                MainPlayer.Instance().SetJobSkillFlag(false);
                // Four papers of five: the client refuses the learning itself.
                Server.Send(new SS2C_MartialArt.NotifyUpdateSkillLeave { array_idx = 0, skill_leave = 15 });
                // A fresh JobSpellLogic reads the leave state that the notice just set.
                Assert.False(new JobSpellLogic().CanLearnJobSkill());
                // With the leave value now 31, the learn button sends a request.
                Server.Send(new SS2C_MartialArt.NotifyUpdateSkillLeave { array_idx = 0, skill_leave = 31 });
                SpellLogic.Instance().OnTriggerLearnBtn();
                // The request names the job skill row's ID 1, not skill 20.
                Assert.Equal(1, Next<C2SS_MartialArt.RequestLearnSpecialJobSkill>(play).id);
                // Result 1 confirms the learn: the flag is set and skill 20 becomes the current
                // job skill.
                Server.Send(new SS2C_MartialArt.NotifySkillLearn { inst = new SkillInst { id = 20, is_learned = true }, result = 1 });
                Assert.True(MainPlayer.Instance().hasJobSkillFlag());
                Assert.Equal(20, SkillInstManager.Instance().GetCurJobSkillID());
                // The next level is asked for as any skill's.
                SpellLogic.Instance().OnTriggerUpgradeBtn();
                // 21 is skill 20's NextSkillID.
                Assert.Equal(21, Next<TELNERIO.Proto.C2SS_MartialArt.RequestUnderstandSkill>(play).skill_id);
            }
        }

        [Fact]
        public void JobSkillKeyOpensTheMartialArtsOnTheJobSkillPage()
        {
            // The class's own skill's dialog key (MainUILogic.DIALOG_JOB_SKILL), sent from the debug box.
            string output = StartTests.Start("--fast", new[] {
                "key LeftControl+Alpha0", "type DebugPanel/DebugDialog/Command OpenDialog(47)", "key Return", "key LeftControl+Alpha0",
                "show SpellPanel/SpellDialog/JobSpellPage" });
            // This run doesn't call Skills, so the name checked is the run's own job skill and not
            // the "Will" row of this class.
            Assert.Contains("JobSpellPage/SkillName: \"Battle Will\"", output);
        }

        [Fact]
        public void SelfCreatedSkillThoughtOfThenResearchedUntilLearned()
        {
            Skills();
            using (new Play())
            {
                Init();
                // Skill 30 is sent as known but not learned, before any thinking.
                Server.Send(new SS2C_MartialArt.NotifySkillLearn { inst = new SkillInst { id = 30 }, result = 12 });
                // The think reply names 30 as the skill under research and turns the research
                // status on.
                Server.Send(new SS2C_MartialArt.ReplyThinkSelfCreateSkill { result = 1, to_research_self_create_skill = 30, is_research_self_create_skill = true });
                Assert.Equal(30, SpellLogic.Instance().GetCurCreateSkillID());
                Assert.True(MainPlayer.Instance().GetResearchSpellStatus());
                // Understanding of 50 without is_learned stores the count but leaves the skill
                // unlearned.
                Server.Send(new SS2C_MartialArt.ReplyResearchSelfCreateSkill { inst = new SkillInst { id = 30, understand_count = 50 }, result = 1 });
                Assert.False(SkillInstManager.Instance().HasLearnSkill(30));
                Assert.Equal(50, SkillInstManager.Instance().GetSkillInst(30, false).understand_count);
                // The learned reply both marks 30 learned and ends the research status.
                Server.Send(new SS2C_MartialArt.ReplyResearchSelfCreateSkill { inst = new SkillInst { id = 30, is_learned = true, understand_count = 100 }, result = 1 });
                Assert.True(SkillInstManager.Instance().HasLearnSkill(30));
                Assert.False(MainPlayer.Instance().GetResearchSpellStatus());
            }
        }

        [Fact]
        public void CopyListsEveryLearnedSkillAndAsksTheChosenSelfCreatedOne()
        {
            Skills();
            using (var play = new Play())
            {
                Init();
                // Skill 30 is learned alongside skill 2, so the list below has two rows.
                Server.Send(new SS2C_MartialArt.NotifySkillLearn { inst = new SkillInst { id = 30, is_learned = true }, result = 1 });
                // The page's list of skills, as its view has it.
                var page = new UnityEngine.GameObject("CopySpellPage");
                var grid = new UnityEngine.GameObject("Grid");
                grid.transform.parent = new UnityEngine.GameObject("SkillPanel").transform;
                grid.transform.parent.parent = page.transform;
                grid.AddComponent<UIGrid>();
                var row = new UnityEngine.GameObject("ListItem");
                row.transform.parent = grid.transform;
                // Each row is a ListItem holding a SkillName label under the Grid, which the page
                // repeats once per skill.
                new UnityEngine.GameObject("SkillName").AddComponent<UILabel>().transform.parent = row.transform;
                UILabel introduce = new UnityEngine.GameObject("SkillIntroduce").AddComponent<UILabel>();
                introduce.transform.parent = new UnityEngine.GameObject("SkillInfo").transform;
                introduce.transform.parent.parent = page.transform;
                var copy = new CopySkillLogic();
                copy.SetCurPage(page.AddComponent<Game.UI.CopySkillPage>());
                // Every learned skill is listed; the chosen one shows its introduction.
                copy.UpdateSkillInstList();
                // The list control is taken from the grid after the update, and its rows hold
                // skill ids as ushort user data: skill 2 first, skill 30 second.
                UIListCtrl list = grid.GetComponent<UIListCtrl>();
                Assert.Equal(0, list.GetItemIndexByUserData((ushort)2, false));
                Assert.Equal(1, list.GetItemIndexByUserData((ushort)30, false));
                copy.SetCurSkillID(30);
                copy.UpdateSkillIntroduce();
                Assert.Equal("A palm strike", introduce.text);
                copy.UpdateCopySkillInfo();
                // Client pre-checks are switched off only around the copy trigger, and the finally
                // switches them back on even if the trigger throws.
                DebugLogic.Instance().SetClientPreCheck(false);
                try
                {
                    copy.OnTriggerCopySkillBtn();
                }
                finally
                {
                    DebugLogic.Instance().SetClientPreCheck(true);
                }
                C2SS_SkillCast.RequestCopy sent = Next<C2SS_SkillCast.RequestCopy>(play);
                // copy_id and copy_level match the copy row for skill 30 at level 1.
                Assert.Equal(30, sent.copy_id);
                Assert.Equal(1, sent.copy_level);
            }
        }

        [Fact]
        public void CopyPageListsTheRideSkillWithItsIntroduction()
        {
            // The ride skill is learned as the others are (SkillInstManager's learned skills, which
            // UseRideSkill reads), so the copy page lists it and its row introduces it.
            string output = StartTests.Start("--fast", new[] {
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem2/Button", "click SpellPanel/SpellDialog/ButtonBar/Tab4",
                "click SpellPanel/SpellDialog/CopySpellPage/SkillPanel/Grid/ListItem5/Button", "show SpellPanel/SpellDialog/CopySpellPage" });
            // The pattern accepts any text before "Ride" in the row's first label.
            Assert.Matches("Grid/ListItem5 row: \"[^\"]*Ride", output);
            Assert.Contains("SkillInfo/SkillIntroduce: \"Gets on the ride made ready, and off again.\"", output);
        }

        [Fact]
        public void CopyShortOfGoldOffersTheExchangeAndAsksNothingYet()
        {
            // 10 gold against the row's 20: the exchange is offered, and the copy waits for it.
            string output = StartTests.Start("--fast", new[] {
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem2/Button", "click SpellPanel/SpellDialog/ButtonBar/Tab4",
                "click SpellPanel/SpellDialog/CopySpellPage/SkillPanel/Grid/ListItem0/Button", "click SpellPanel/SpellDialog/CopySpellPage/SkillInfo/CopyButton",
                "wait ConfirmPanel/OKCancelConfirmDialog", "show ConfirmPanel" }, world: new[] { "money 10 200 50" });
            // 10 gold against a cost of 20, so one exchange for 10 diamonds is offered.
            Assert.Contains("Content: \"Not enough gold: exchange 1 times for 10 diamonds (bound ones first)?\"", output);
            // "<- RequestCopy" would mark the copy request as sent, and its absence shows the copy
            // waits for the exchange.
            Assert.DoesNotContain("<- RequestCopy", output);
        }

        [Fact]
        public void SpellPageListsTheSpellWhoseDetailRaisesASkillOnceTheSpellExpIsThere()
        {
            // WithViews loads the real SpellPanel views, and RemakeTests.Find reaches the dialog
            // once it is built.
            using (var play = RemakeTests.WithViews("SpellPanel"))
            {
                Server.Table(Data.SpellTemplateData.Instance(), new[] { "SpellTemplateID", "Name" }, new[] { I, S }, new object[] { 1, "Arts" });
                // Skill 10 leads to 11, which needs 20 money and 50 public spell exp. The 100
                // money set below covers the money, and the exp arrives later.
                Server.Table(Data.SkillTemplateData.Instance(), new[] { "SkillTemplateID", "Name", "SkillType", "RequiredSpell", "SkillLevel", "NextSkillID", "UnderstandMoney", "UnderstandPublicSpellExp", "RequiredLevel", "SkillTemplateBase" },
                    new[] { I, S, I, I, I, I, I, I, I, I }, new object[] { 10, "Whirl", 2, 1, 1, 11, 0, 0, 1, 10 }, new object[] { 11, "Whirl II", 2, 1, 2, 0, 20, 50, 1, 10 });
                WorldSingleton<SpellInstManager>.Instance().Clear();
                WorldSingleton<SkillInstManager>.Instance().Clear();
                Server.Send(new SS2C_MartialArt.NotifyMartialArtInit { spells = new List<TELNERIO.Common.SpellInstDef.SpellInst> { new TELNERIO.Common.SpellInstDef.SpellInst { id = 1, level = 1 } },
                    skills = new List<SkillInst> { new SkillInst { id = 10, is_learned = true } }, skill_leaves = new List<ushort>() });
                MainPlayer.Instance().GetRoleData().money = 100;
                SpellLogic.Instance().OpenSpellDialog();
                // FramesUntil runs frames until the dialog exists, and the assert fails if it
                // never appears.
                Assert.True(TestSupport.FramesUntil(() => RemakeTests.Find("SpellDialog", "SpellPanel") != null));
                try
                {
                    // The tab a learned self-created skill switches to: the first page holds the spell.
                    SpellLogic.Instance().SetCurSelPage(SpellLogic.TYPE_SPELL);
                    // The path to the first card of the spell page's grid, whose SpellName is read
                    // and whose Button is clicked.
                    string card = "SpellDialog/SpellPage/SubPanel/Grid/ListItem0/SpellItem1/";
                    Assert.True(TestSupport.FramesUntil(() => RemakeTests.Find(card + "SpellName", "SpellPanel") != null));
                    Assert.Equal("Arts", RemakeTests.Find(card + "SpellName", "SpellPanel").GetComponent<UILabel>().text);
                    // Clicking the card opens the detail page, whose spell name is checked next.
                    RemakeTests.Click(card + "Button", "SpellPanel");
                    Assert.Equal("Arts", RemakeTests.Find("SpellDialog/SpellDetailPage/SpellName", "SpellPanel").GetComponent<UILabel>().text);
                    // No spell exp for the next level: the client refuses, nothing is sent before the request that follows.
                    RemakeTests.Click("SpellDialog/SpellDetailPage/SkillMainInfo/NextSkillInfo/UpLevelButton", "SpellPanel");
                    // The think request must be the first one read, which shows the refused
                    // upgrade sent nothing.
                    SpellLogic.Instance().RequestThinkingSkill();
                    // The client files the learned skill into its bar when it likes: that request is passed over.
                    play.Read<C2SS_MartialArt.RequestThinkSelfCreateSkill>(TELNERIO.Proto.C2SS_Shortcut.RequestModifySlotInfo.__MSGID__);
                    // 50 public exp meets what skill 11 needs.
                    Server.Send(new SS2C_MartialArt.NotifySpellExp { public_exp = 50 });
                    RemakeTests.Click("SpellDialog/SpellDetailPage/SkillMainInfo/NextSkillInfo/UpLevelButton", "SpellPanel");
                    // The upgrade request carries 10, the learned skill, and the slot request is
                    // passed over again.
                    Assert.Equal(10, play.Read<C2SS_MartialArt.RequestUnderstandSkill>(TELNERIO.Proto.C2SS_Shortcut.RequestModifySlotInfo.__MSGID__).skill_id);
                }
                finally
                {
                    // Disposed, not only closed: the next test's play scene opens a new one.
                    RemakeTests.Find("SpellDialog", "SpellPanel").GetComponent<Game.UI.SpellDialog>().Dispose();
                }
            }
        }

        [Fact]
        public void ResearchBoughtShowsTheCountsTheServerSendsOnTheResearchPage()
        {
            using (var play = RemakeTests.WithViews("SpellPanel"))
            {
                Skills();
                Init();
                // Skill 30 is known but not learned, as in the self-created skill test.
                Server.Send(new SS2C_MartialArt.NotifySkillLearn { inst = new SkillInst { id = 30 }, result = 12 });
                SpellLogic.Instance().OpenSpellDialog();
                Assert.True(TestSupport.FramesUntil(() => RemakeTests.Find("SpellDialog", "SpellPanel") != null));
                try
                {
                    Server.Send(new SS2C_MartialArt.ReplyThinkSelfCreateSkill { result = 1, to_research_self_create_skill = 30, is_research_self_create_skill = true });
                    SpellLogic.Instance().OpenResearchSkillPage();
                    // The buy request is read through Next, so any slot requests before it are
                    // passed over.
                    SpellLogic.Instance().RequestBuyResearchSelfCreateSkillCount();
                    Next<C2SS_MartialArt.RequestBuyResearchSelfCreateSkillCount>(play);
                    // The update sets limit 129 to 1 and limit 130 to 6, and the research count
                    // shown on the page is the 6.
                    Server.Send(new TELNERIO.Proto.SS2C_Common.NotifyUpdateRoleLimitProperty { pros = new List<TELNERIO.Common.RoleDef.LimitProperty> {
                        new TELNERIO.Common.RoleDef.LimitProperty { pro_type = 129, pro_value = 1 }, new TELNERIO.Common.RoleDef.LimitProperty { pro_type = 130, pro_value = 6 } } });
                    // The limit manager stores each property's value as sent.
                    Assert.Equal(1, WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(129));
                    // The page shows the count bought at once, before any research runs.
                    Assert.Equal("6", RemakeTests.Find("SpellDialog/ResearchSkillPage/ResearchCount", "SpellPanel").GetComponent<UILabel>().text);
                }
                finally
                {
                    // Disposed, not only closed: the next test's play scene opens a new one.
                    RemakeTests.Find("SpellDialog", "SpellPanel").GetComponent<Game.UI.SpellDialog>().Dispose();
                }
            }
        }
    }
}
