using System.Collections.Generic;
using DataSheet;
using Game.GameLogic;
using TELNERIO.Common.Define;
using TELNERIO.Common.ShortcutDef;
using TELNERIO.Common.SkillInstDef;
using World;
using World.AoI;
using Xunit;
using C2SS_Common = TELNERIO.Proto.C2SS_Common;
using C2OS_MG = TELNERIO.Proto.C2OS_MG;
using C2SS_PVP = TELNERIO.Proto.C2SS_PVP;
using OS2C_MG = TELNERIO.Proto.OS2C_MG;
using C2SS_SkillCast = TELNERIO.Proto.C2SS_SkillCast;
using PropertyDispatch = TELNERIO.Proto.PropertyDispatch;
using S2C_Common = TELNERIO.Proto.S2C_Common;
using SS2C_Common = TELNERIO.Proto.SS2C_Common;
using SS2C_MartialArt = TELNERIO.Proto.SS2C_MartialArt;
using SS2C_Shortcut = TELNERIO.Proto.SS2C_Shortcut;

namespace Game.Tests
{
    /// <summary>Others in view, NPC talk, combat and the PvP mode, through the logics as the play step joins them.</summary>
    public class ViewCombatTests
    {
        private static readonly byte I = BinarySheet.COLUMN_TYPE_INT, S = BinarySheet.COLUMN_TYPE_STRING, F = BinarySheet.COLUMN_TYPE_FLOAT;

        /// <summary>A talking NPC (101) and a monster (102): sort 1 no combat / 2 combat, standpoint 1 friendly / 3 hostile.</summary>
        private static void Npcs()
        {
            Server.Table(Data.NPCTemplateData.Instance(), new[] { "NPCTemplateID", "Name", "Sort", "Standpoint", "IsNPCSelect", "ModelScale" },
                new[] { I, S, I, I, I, F }, new object[] { 101, "Elder", 1, 1, 1, 1f }, new object[] { 102, "Boar", 2, 3, 1, 1f });
        }

        /// <summary>
        /// The play scene with the units' root (Scene), their view (media/Resources) and the asset
        /// loader the skill bar preloads through.
        /// </summary>
        private static Play InWorld()
        {
            string root = System.IO.Directory.GetCurrentDirectory();
            while (!System.IO.File.Exists(System.IO.Path.Combine(root, "start.sh"))) root = System.IO.Path.GetDirectoryName(root);
            System.Environment.SetEnvironmentVariable("GAME_DATA", root);
            var play = new Play();
            // The units go under the scene's "Scene" root, which the manager finds when it is made.
            new UnityEngine.GameObject("Scene");
            typeof(WorldSingleton<AoIObjectManager>).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .SetValue(null, new AoIObjectManager());
            var loader = new UnityEngine.GameObject("AssetLoader");
            loader.AddComponent<VFS.AssetBundleManager>();
            loader.AddComponent<VFS.AssetLoadManager>();
            new UnityEngine.GameObject("PanelManager").AddComponent<Game.UI.PanelManager>();
            GameConfig.DATA_URL = "file://" + root + "/";
            Server.Table(Data.UIAssetData.Instance(), new[] { "AssetName", "Dependency" }, new[] { S, S },
                new object[] { "MainUIPanel.dat", "media/UI/CommonPrefab.dat" }, new object[] { "QuestPanel.dat", "media/UI/CommonPrefab.dat" });
            Server.Table(Data.UIPanelData.Instance(), new[] { "Name", "Layer" }, new[] { S, I }, new object[] { "MainUIPanel", 3 }, new object[] { "QuestPanel", 1 });
            return play;
        }

        /// <summary>The next request of type T, past the others sent before it (the skill bar's slot updates, the stop).</summary>
        private static T Next<T>(Play play) where T : PKit.Message, new()
        {
            for (int i = 0; i < 50; i++)
            {
                try { return play.Read<T>(); }
                catch (Xunit.Sdk.EqualException) { }
            }
            return play.Read<T>();
        }

        /// <summary>The main player's controllers and the camera, as the player's scene has them.</summary>
        private static void Controls()
        {
            var control = new UnityEngine.GameObject("Control");
            control.AddComponent<Game.Control.MainPlayerController>();
            control.AddComponent<Game.Control.MoveRequestController>();
            control.AddComponent<PathController>();
            new UnityEngine.GameObject("Main Camera", typeof(UnityEngine.Camera)).AddComponent<Game.Control.CameraController>();
        }

        private static void Enter(ulong aoi, ushort template, float x, float y, int hp)
        {
            Server.Send(new SS2C_Common.NotifyNpcAoIEnter
            {
                aoi_id = aoi, template_id = template, level = 1, hp = hp, hp_max = hp,
                move_data = new MoveData { location = new Location { pos = new Vector2D { x = x, y = y } } },
            });
        }

        [Fact]
        public void OthersInViewAndNpcTalk()
        {
            Npcs();
            using (var play = InWorld())
            {
                Enter(100, 101, 1, 1, 500);
                var npc = AoIObjectManager.Instance().GetAoIObject(100) as NPC;
                Assert.NotNull(npc);
                Assert.Equal("Elder", npc.GetNPCTemplate().Name);
                Assert.True(npc.IsFriendly());

                // The hp the server broadcasts reaches the unit in view.
                Server.Send(new PropertyDispatch.BroadcastClientUpdataProperty
                {
                    aoi_id = 100, pro_value_array = new List<PropertyDispatch.DispatchBaseData> { new PropertyDispatch.DispatchBaseData { pro_type = (ushort)RolePropID.RPID_HP, pro_value = 320 } },
                });
                Assert.Equal(320, npc.GetCurHP());

                // A talk option goes back with the talk's menu level in its high byte.
                Server.Send(new SS2C_Common.NotifyDialog { target_type = 1, target_id = 100, menu_level = 1, text_id = 1 });
                DialogLogic.Instance().OnTriggerOption(2);
                var action = play.Read<C2SS_Common.NotifyDialogAction>();
                Assert.Equal(100ul, action.target_id);
                Assert.Equal(0x102, action.option);

                Server.Send(new SS2C_Common.NotifyAoILeave { aoi_id = 100 });
                Assert.Null(AoIObjectManager.Instance().GetAoIObject(100));
            }
        }

        [Fact]
        public void NormalAttackTargetsTheNearestMonsterAndWaitsForItsCoolDown()
        {
            Npcs();
            Server.Table(Data.SkillTemplateData.Instance(), new[] { "SkillTemplateID", "Name", "SkillType", "Distance", "CD", "OperateTargetType", "IsNegative", "SkillTemplateBase" },
                new[] { I, S, I, F, I, I, I, I }, new object[] { 1, "Slash", 1, 3f, 1000, 10, 1, 1 });
            using (var play = InWorld())
            {
                Server.Send(new SS2C_MartialArt.NotifyMartialArtInit { skills = new List<SkillInst> { new SkillInst { id = 1, is_learned = true } } });
                Server.Send(new SS2C_Shortcut.NotifyShortcutInit { slots = new List<SlotInfo> { new SlotInfo { slot_idx = 0, slot_type = SlotType.SKILL, obj_id = 1 } } });
                Enter(100, 101, 0.5f, 0.5f, 500);
                Enter(101, 102, 2, 0, 60);
                Enter(102, 102, 2.5f, 0, 60);

                Controls();
                Assert.True(SkillLogic.Instance().UseSkill(1, 0));
                var cast = Next<C2SS_SkillCast.RequestCastSkill>(play);
                Assert.Equal(1, cast.skill_id);
                Assert.Equal(101ul, cast.op_aoi_id);

                // While the server's cool-down runs the client refuses the skill itself.
                Server.Send(new TELNERIO.Proto.SS2C_SkillCast.ReplyCastSkill { skill_id = 1, skill_result = 1 });
                Server.Send(new S2C_Common.NotifyRoleCDs { cds = new List<TELNERIO.Common.UnitCDDef.ProtoUnitCD> { new TELNERIO.Common.UnitCDDef.ProtoUnitCD { type = 3, id = 1, remain_cd = 1000, max_cd = 1000 } } });
                Assert.False(SkillLogic.Instance().UseSkill(1, 0));
            }
        }

        [Fact]
        public void AnActiveSkillsCoolDownShowsOnItsButtonBesideAGodWeaponsOwnSkills()
        {
            // The Thunder Blade taken, Heavy Blow (its cool-down not the blade's skill run) cast on a boar.
            string output = StartTests.Start("--fast", new[] {
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem23/Button",
                "click GodWeaponPanel/GodWeaponDialog/GodWeapInfoPage/ItemList/ItemListPanel/ItemList/ListItem0/Button",
                "click GodWeaponPanel/GodWeaponDialog/GodWeapInfoPage/Show/ActivateButton",
                "show GodWeaponPanel/GodWeaponDialog/GodWeapInfoPage/Info/PropertyListPanel", "click GodWeaponPanel/GodWeaponDialog/Close",
                "tapunit Boar", "click FunctionPanel/FunctionDialog/Skill1", "show FunctionPanel/FunctionDialog/Skill1" });
            Assert.Contains("Skill1/CD: \"5\"", output);
            // The blade's star 0 gives its Combat_Template type 20 row's attack.
            Assert.Contains("ListItem0 row: \"Attack\" \"20\"", output);
        }

        [Fact]
        public void TheFirstTipsKillDropsItemsIntoTheBagWhoseRolePageShowsTheRole()
        {
            // The world's seed with a boar dropping a sword and three potions (Item_Template ModelLoot) too.
            string output = StartTests.Start("", new[] {
                "show TutorialPanel", "show FunctionPanel/FunctionDialog",
                "tapunit Boar", "click FunctionPanel/FunctionDialog/Skill0", "wait 1.2", "click FunctionPanel/FunctionDialog/Skill0", "wait 1.2",
                "click FunctionPanel/FunctionDialog/Skill0", "wait 2", "show FunctionPanel/FunctionDialog", "click MainUIPanel/BottomFunctionDialog/BagButton",
                "show ItemPanel/BagDialog/ItemPage/ItemListPanel/ItemList/ListItem0", "click ItemPanel/BagDialog/ButtonBar/Tab2", "click ItemPanel/BagDialog/Close",
                "click MainUIPanel/BottomFunctionDialog/BagButton", "click ItemPanel/BagDialog/ButtonBar/Tab2", "show ItemPanel/BagDialog/RoleInfoPage/BaseInfo" },
                world: new[] { "loot 102 0 2001 1", "loot 102 0 1001 3" });
            // The first tip is a clone of the hidden template, beside Skill0 until the attack passes it.
            int tutorial = output.IndexOf("> show TutorialPanel");
            Assert.DoesNotContain("Tips/Container/Label", output.Substring(tutorial, output.IndexOf("> show FunctionPanel") - tutorial));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "FunctionDialog/Tips/Container/Label: \"Tap here"));
            Assert.Contains("NotifyItemPickedUp npc_id=102 serial_number=2", output);
            Assert.Contains("ListItem0 row: \"8\"", output);
            // The attack skill's name (Skill_Template SkillCatalogue 1) shows as it is cast.
            Assert.Contains("FunctionDialog/SkillName: \"Slash\"", output);
            // The role's dress flag came with its data and the bag's toggle took it: the role page, once
            // shown, fills as the bag opens again.
            Assert.Contains("BaseInfo/RoleLevel: \"Lv.1\"", output);
            Assert.Contains("BaseInfo/GuildName: \"Guild: None\"", output);
        }

        [Fact]
        public void ARevivalInPlaceNamesItsPriceAndItsYesPaysIt()
        {
            // Killed by the boars' hits back (three blows fell one, the fourth the role): the revival in
            // place asks for Public_Consume 1's price, and the stand-in takes it, bound diamonds first.
            string attack = "click FunctionPanel/FunctionDialog/Skill0";
            string output = StartTests.Start("", new[] {
                "tapunit Boar", attack, "wait 1.2", attack, "wait 1.2", attack, "wait 1.2", "tapunit Boar", attack, "wait 1.2", attack,
                "click ConfirmPanel/ReliveDialog/OriginalRelive", "show ConfirmPanel/OKCancelConfirmDialog",
                "click ConfirmPanel/OKCancelConfirmDialog/OKButton", "wait 1", "show MainUIPanel/RoleInfoDialog/BarContainer" });
            Assert.Contains("Content: \"Revive here for 10 diamonds?\"", output);
            Assert.Contains("HPProgress: \"100/100\"", output);
            Assert.Contains("BindSmoney: \"40\"", output);
        }

        [Fact]
        public void AutoBotAttacksTheNearestMonsterUntilTurnedOff()
        {
            Npcs();
            Server.Table(Data.SkillTemplateData.Instance(), new[] { "SkillTemplateID", "Name", "SkillType", "Distance", "CD", "OperateTargetType", "IsNegative", "SkillTemplateBase" },
                new[] { I, S, I, F, I, I, I, I }, new object[] { 1, "Slash", 1, 3f, 1000, 10, 1, 1 });
            using (var play = InWorld())
            {
                Server.Send(new SS2C_MartialArt.NotifyMartialArtInit { skills = new List<SkillInst> { new SkillInst { id = 1, is_learned = true } } });
                Server.Send(new SS2C_Shortcut.NotifyShortcutInit { slots = new List<SlotInfo> { new SlotInfo { slot_idx = 0, slot_type = SlotType.SKILL, obj_id = 1 } } });
                Enter(100, 101, 0.5f, 0.5f, 500);
                Enter(101, 102, 2.5f, 0, 60);
                Enter(102, 102, 2, 0, 60);
                Controls();

                // The toggle on: each tick the bot attacks the nearest hostile unit (not the
                // friendly elder) again once the last cast is answered.
                AuxBotLogic.Instance().OnTriggerAuxBot(true);
                for (int i = 0; i < 2; i++)
                {
                    AuxBotLogic.Instance().Update(0.3f);
                    Assert.True(SkillLogic.Instance().IsCastRequesting());
                    var cast = Next<C2SS_SkillCast.RequestCastSkill>(play);
                    Assert.Equal(1, cast.skill_id);
                    Assert.Equal(102ul, cast.op_aoi_id);
                    Server.Send(new TELNERIO.Proto.SS2C_SkillCast.ReplyCastSkill { skill_id = 1, skill_result = 1 });
                    Server.Send(new TELNERIO.Proto.SS2C_SkillCast.NotifySkillCast { caster_aoi_id = Play.AOI, op_aoi_id = 102, skill_id = 1 });
                }

                // Off: the ticks ask for no cast any more.
                AuxBotLogic.Instance().OnTriggerAuxBot(false);
                for (int i = 0; i < 8; i++) AuxBotLogic.Instance().Update(0.3f);
                Assert.False(SkillLogic.Instance().IsCastRequesting());
            }
        }

        [Fact]
        public void GuildModeMakesAnotherGuildsRoleAnEnemyAndAWarKillShowsTheScore()
        {
            using (var play = InWorld())
            {
                RemakeTests.Layers();
                Server.Table(Data.UIAssetData.Instance(), new[] { "AssetName", "Dependency" }, new[] { S, S }, new object[] { "DomainScorePanel.dat", "media/UI/CommonPrefab.dat" });
                Server.Table(Data.UIPanelData.Instance(), new[] { "Name", "Layer" }, new[] { S, I }, new object[] { "DomainScorePanel", 1 });
                Server.Send(new OS2C_MG.ReplyMGInfo { mg_info = new TELNERIO.Common.MediumGuildDef.MGInfo { mg_id = 3, mg_name = "Azure" } });
                Server.Send(new SS2C_Common.NotifyPlayerAoIEnter { aoi_id = 20, role_id = 20, name = "birch", hp = 100, hp_max = 100, medium_guild_id = 5, medium_guild_name = "Birchwood" });
                Server.Send(new SS2C_Common.NotifyPlayerAoIEnter { aoi_id = 21, role_id = 21, name = "cedar", hp = 100, hp_max = 100, medium_guild_id = 3, medium_guild_name = "Azure" });
                AoIObject birch = AoIObjectManager.Instance().GetAoIObject(20), cedar = AoIObjectManager.Instance().GetAoIObject(21);
                // At peace no role is an enemy; in the guild mode a role of another guild is, a guild mate isn't.
                Assert.False(birch.IsHostile());
                PvPLogic.Instance().OnTriggerPvPMode(TELNERIO.Common.PVP.PVPModeIndex.MEDIUMGUILD_MODE);
                MainPlayer.Instance().SetPvPMode((short)Next<C2SS_PVP.RequestChangePVPMode>(play).new_mode);
                Assert.True(birch.IsHostile());
                Assert.False(cedar.IsHostile());

                // A war kill opens the simple score with the role's kills, which asks for the war's data.
                Server.Send(new OS2C_MG.NotifyYourMGWarKill { domain_id = 0, your_kill = 1 });
                Assert.True(TestSupport.FramesUntil(() => RemakeTests.Find("GuildSimpleScoreDialog/KillCount", "DomainScorePanel") != null));
                Assert.Equal("1", RemakeTests.Find("GuildSimpleScoreDialog/KillCount", "DomainScorePanel").GetComponent<UILabel>().text);
                Assert.Equal(0, Next<C2OS_MG.RequestViewMGWarData>(play).domain_id);
                // The war's end closes it.
                Server.Send(new OS2C_MG.NotifyMGWarFinish { domain_id = 0 });
                Assert.True(TestSupport.FramesUntil(() => RemakeTests.Find("GuildSimpleScoreDialog", "DomainScorePanel") == null));
                GuildLogic.Instance().Clear();
                MainPlayer.Instance().SetPvPMode(1);
            }
        }

        [Fact]
        public void PvPModeNeedsATeamForTheTeamMode()
        {
            using (var play = new Play())
            {
                TeamLogic.Instance().Clear();
                PvPLogic.Instance().OnTriggerPvPMode(TELNERIO.Common.PVP.PVPModeIndex.TEAM_MODE);
                PvPLogic.Instance().OnTriggerPvPMode(TELNERIO.Common.PVP.PVPModeIndex.JOB_MODE);
                Assert.Equal(1 << TELNERIO.Common.PVP.PVPModeIndex.JOB_MODE, play.Read<C2SS_PVP.RequestChangePVPMode>().new_mode);
            }
        }
    

        [Fact]
        public void CompletedTutorialTriggerIsToldToTheServerOnceAndCompletesTheTriggersItConditions()
        {
            // Trigger 6 completes trigger 7 when 5 completes (Condition 99, Action 5).
            Server.Table(Data.TutorialTriggerData.Instance(), new[] { "ID", "Condition", "ConditionParam1", "Action", "ActionParam1" },
                new[] { I, I, I, I, I }, new object[] { 6, 99, 5, 5, 7 });
            using (var play = new Play())
            {
                global::World.TutorialManager.Instance().AddTrigger(0, 0);
                TutorialLogic.Instance().SetTriggerComplete(5, true);
                var flag = play.Read<C2SS_Common.RequestSetNewGuideFlag>();
                Assert.Equal(5, flag.bit_number);
                Assert.True(flag.is_open);
                Assert.Equal(7, play.Read<C2SS_Common.RequestSetNewGuideFlag>().bit_number);
                Assert.True(global::World.TutorialManager.Instance().HasTrigger(7));

                // Done already: nothing more goes to the server.
                TutorialLogic.Instance().SetTriggerComplete(5, true);
                TutorialLogic.Instance().SetTriggerComplete(0, true);
                PvPLogic.Instance().RequestUpdatePKMode(1);
                Assert.Equal(1, play.Read<C2SS_PVP.RequestChangePVPMode>().new_mode);
            }
        }

        [Fact]
        public void GettingOnTheRideAndOffAgainAsksTheServer()
        {
            // The ride made ready on the ride page; the Ride toggle casts the ride skill, whose cast and act
            // notices end the client's request, and the ride's body (Pet_Display RideModel_male) seats the
            // role; the toggle again asks to get off.
            string output = StartTests.Start("", new[] {
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem21/Button",
                "click RidePanel/RideRemakeDialog/RideActivatePage/RemakeButton", "wait 1",
                "click RidePanel/RideRemakeDialog/RideActivatePage/RemakeButton", "wait 1", "click RidePanel/RideRemakeDialog/Close",
                "click MainUIPanel/LeftFunctionDialog/Ride", "wait 2", "click MainUIPanel/LeftFunctionDialog/Ride", "wait 1" });
            Assert.Contains("NotifyUnitStatus aoi_id=10001 logic_status=16", output);
            Assert.DoesNotContain("skillRquest 50 time out", output);
            Assert.DoesNotContain("Player.CreateRidable", output);
            Assert.DoesNotContain("no seq:2010", output);
            Assert.Contains("<- RequestCancelRide", output.Substring(output.IndexOf("logic_status=16")));
            Assert.Contains("NotifyUnitStatus aoi_id=10001 logic_status=0", output.Substring(output.IndexOf("RequestCancelRide")));
        }
    }
}
