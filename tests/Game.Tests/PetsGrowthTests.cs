using DataSheet;
using Game.GameLogic;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PetInst = TELNERIO.Common.PetInstDef.PetInst;
using UnityEngine;
using World;
using Xunit;
using C2SS_Common = TELNERIO.Proto.C2SS_Common;
using SS2C_Pet = TELNERIO.Proto.SS2C_Pet;

namespace Game.Tests
{
    /// <summary>The pets' remakes and egg draw and the rides' remakes, through their logics.</summary>
    public class PetsGrowthTests
    {
        /// <summary>
        /// Column type bytes for Server.Table, one per column name.
        /// </summary>
        private static readonly byte I = BinarySheet.COLUMN_TYPE_INT, S = BinarySheet.COLUMN_TYPE_STRING;

        /// <summary>
        /// Gives templates 30 and 40 rows in the template and display sheets; the two differ only
        /// in PetFunctionType, 0 and 1, and the ride test uses 40. It then clears the pet manager
        /// and sends exactly the given pets as the role's list.
        /// </summary>
        private static void Pets(params PetInst[] pets)
        {
            Server.Table(Data.PetTemplateData.Instance(), new[] { "PetTemplateID", "PetStarLevel", "PetFunctionType" }, new[] { I, I, I },
                new object[] { 30, 0, 0 }, new object[] { 40, 0, 1 });
            Server.Table(Data.PetDisplayData.Instance(), new[] { "PetTemplateID", "Level" }, new[] { I, I }, new object[] { 30, 0 }, new object[] { 40, 0 });
            PetManager.Instance().Clear();
            Server.Send(new SS2C_Pet.ReplyPetList { owner_aoi_id = Play.AOI, pet_house_type = 1, pet_list = new List<PetInst>(pets) });
        }

        [Fact]
        public void PetSoulAndSkill()
        {
            // The type 33 product asks for one of item 2005, and nothing in this test puts one in
            // the bag.
            Server.Table(Data.CraftProductData.Instance(), new[] { "ProductType", "ID", "ReqItemID1", "ReqItemCount1" }, new[] { I, I, I, I }, new object[] { 33, 0, 2005, 1 });
            Server.Table(Data.SkillTemplateData.Instance(), new[] { "SkillTemplateID", "Name", "SkillTemplateBase" }, new[] { I, S, I }, new object[] { 601, "Bite", 601 });
            using (var play = new Play())
            {
                // One entry in pet_soul_list, read back by GetSoulInst(0), plus no skills and two
                // empty slots: the asserts below count from this state.
                Pets(new PetInst { PetInstID = 7, PetTemplateID = 30, Level = 1, Skills = new List<ushort>(), EmptySkillSlotsCount = 2,
                    pet_soul_data = new TELNERIO.Common.PetInstDef.PetSoulData { pet_soul_list = new List<ushort> { 0 } } });
                World.PetInst inst = PetManager.Instance().GetPetInst(7);
                // No soul stone in the bag: the first soul's raise is refused by the client.
                Assert.False(PetRemakeLogic.Instance()._CanLevelUpSoul(inst, inst.GetSoulInst(0), false));
                // The client's refusal doesn't block a server notice: the soul's level follows
                // NotifyPetSoulChange to 1.
                Server.Send(new SS2C_Pet.NotifyPetSoulChange { pet_id = 7, pet_soul_type = 1, soul_level = 1 });
                Assert.Equal(1, inst.GetSoulInst(0).level);
                // A learned skill fills an empty slot, the slots bought open more.
                Server.Send(new SS2C_Pet.ReplyLearnSkill { pet_id = 7, place_skill_idx = -1, new_skill_id = 601, is_learn_successful = true, empty_skill_slots_count = 1 });
                Assert.Equal(new List<ushort> { 601 }, inst.Skills);
                Server.Send(new SS2C_Pet.NotifyPetSkillSlotsExpand { pet_id = 7, expand_count = 2, empty_slots_count = 3 });
                // 4 = the one learned skill plus empty_slots_count 3, and 3 is the 1 slot left
                // after learning plus expand_count 2.
                Assert.Equal(4, inst.GetOpenSkillCount());
            }
        }

        [Fact]
        public void PetEggNeedsRoom()
        {
            // Action 40 at level 1 has ConsumeType 1 through formula 4001 (p0 20); the request
            // checked below carries that consume type.
            Server.Table(Data.ActionConsumeData.Instance(), new[] { "ActionType", "Level", "ConsumeType", "FormulaID" }, new[] { I, I, I, I }, new object[] { 40, 1, 1, 4001 });
            Server.Table(Data.ActionFormulaData.Instance(), new[] { "ID", "p0" }, new[] { I, I }, new object[] { 4001, 20 });
            using (var play = new Play())
            {
                // The single draw has a free cool-down (PET_EGG_CD), so no consume notice comes first.
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 236, 10 }, new object[] { 479, 5 }, new object[] { 9094, 60 });
                Pets(new PetInst { PetInstID = 7, PetTemplateID = 30, Level = 1 });
                // The pet list makes the client send a RequestPetFight, which is read here before
                // the draw request is looked for.
                play.Read<TELNERIO.Proto.C2SS_Pet.RequestPetFight>();
                var egg = new PetRemakePetEgg();
                // No room told yet: a free draw is refused; once the role carries five, it is sent.
                Server.Send(new SS2C_Pet.NotifyRolePetInfo { carry_pet_max = 1, role_pet_profile = new TELNERIO.Common.PetDef.RolePetProfile() });
                // With carry_pet_max 1, the one pet from Pets leaves no room.
                egg.OnClickExtractionButton(PetRemakePetEgg.TYPE_DRAW_ONE);
                Server.Send(new SS2C_Pet.NotifyRolePetInfo { carry_pet_max = 5, role_pet_profile = new TELNERIO.Common.PetDef.RolePetProfile() });
                egg.OnClickExtractionButton(PetRemakePetEgg.TYPE_DRAW_ONE);
                var draw = play.Read<C2SS_Common.RequestPublicAction>();
                Assert.Equal(TELNERIO.Common.PublicActionDef.PublicActionType.DRAW_PET_EGG_1, draw.public_action_type);
                // This value matches the ConsumeType of the action row set above.
                Assert.Equal(1, draw.public_consume_type);
            }
        }

        [Fact]
        public void RideTrainAndImprove()
        {
            using (var play = new Play())
            {
                Pets(new PetInst { PetInstID = 9, PetTemplateID = 40, Level = 1 });
                World.PetInst ride = PetManager.Instance().GetPetInst(9);
                // A train's roll is pending until kept: then the stats carry it and nothing is pending.
                Server.Send(new SS2C_Pet.NotifyRideTrainResult { pet_id = 9, train_data = new TELNERIO.Common.PetInstDef.RideTrainData { hp_max_delta = 5 } });
                Assert.True(ride.IsTraining());
                Server.Send(new SS2C_Pet.NotifyRideTrainResult { pet_id = 9, train_data = new TELNERIO.Common.PetInstDef.RideTrainData { pre_hp_max = 5 } });
                Assert.False(ride.IsTraining());
                // ride_id 9 is the same PetInst as pet_id 9 above, and its improve level and exp
                // are read straight from this notice.
                Server.Send(new SS2C_Pet.NotifyImproveRideData { ride_id = 9, improve_lv = 2, improve_exp = 10 });
                Assert.Equal(2, ride.GetRideImproveLevel());
                Assert.Equal(10, ride.GetRideImproveExp());
            }
        }

        [Fact]
        public void APetAndARideAtTheirTopStarSayItWhenRaisedAgain()
        {
            // The Fox and the Horse each raised once, to their top star (Public_GlobalParameter 424, 1012);
            // each next step waits for a row that only a later reply shows: the ride's row (its
            // activation, after the pet's star), its ready flag (after the ride's star). The Fox's
            // star costs 500 gold (Craft_Product 32,1), the Horse's activation 200 (Ride_Product 1,40).
            string output = StartTests.Start("--fast", new[] {
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem12/Button", "click PetPanel/PetRemakeDialog/ButtonBar/Tab3",
                "click PetPanel/PetRemakeDialog/PetStarPage/PetListPanel/ItemList/ListItem0/Button",
                "show PetPanel/PetRemakeDialog/PetStarPage/ConsumeMoney", "click PetPanel/PetRemakeDialog/PetStarPage/RemakeButton",
                "click PetPanel/PetRemakeDialog/Close", "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem21/Button",
                "click RidePanel/RideRemakeDialog/RideActivatePage/RemakeButton", "click RidePanel/RideRemakeDialog/ButtonBar/Tab2",
                "click RidePanel/RideRemakeDialog/RideStarPage/PetListPanel/ItemList/ListItem0/Button", "click RidePanel/RideRemakeDialog/RideStarPage/RemakeButton",
                "click RidePanel/RideRemakeDialog/ButtonBar/Tab0", "click RidePanel/RideRemakeDialog/RideActivatePage/RemakeButton",
                "click RidePanel/RideRemakeDialog/ButtonBar/Tab2", "show RidePanel/RideRemakeDialog/RideStarPage/PetListPanel/ItemList/ListItem0/PetFightFlag",
                "click RidePanel/RideRemakeDialog/RideStarPage/RemakeButton", "show ConfirmPanel/OKConfirmDialog", "click ConfirmPanel/OKConfirmDialog/OKButton",
                "click RidePanel/RideRemakeDialog/Close", "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem12/Button",
                "click PetPanel/PetRemakeDialog/ButtonBar/Tab3", "click PetPanel/PetRemakeDialog/PetStarPage/PetListPanel/ItemList/ListItem0/Button",
                "click PetPanel/PetRemakeDialog/PetStarPage/RemakeButton", "show ConfirmPanel/OKConfirmDialog",
                "click ConfirmPanel/OKConfirmDialog/OKButton", "click PetPanel/PetRemakeDialog/Close", "click MainUIPanel/BottomFunctionDialog/BagButton",
                "show ItemPanel/BagDialog/ItemPage/Money", "show ItemPanel/BagDialog/ItemPage/SMoney", "show ItemPanel/BagDialog/ItemPage/BindSMoney" });
            // The ride's notice must come before the pet's, the order the script reaches them.
            int ride = output.IndexOf("Content: \"The ride has the most stars already.\"");
            Assert.True(ride > 0 && output.IndexOf("Content: \"The pet has the most stars already.\"") > ride, output);
            Assert.Contains("ConsumeMoney: \"500\"", output);
            // The new role's 5000 gold, 200 diamonds and 50 bound ones: the gold paid both, no diamonds.
            Assert.Contains("Money: \"4300\"", output);
            Assert.Contains("SMoney: \"200\"", output);
            Assert.Contains("BindSMoney: \"50\"", output);
            // Exactly one request of each kind means the second raises never left the client.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "<- RequestPetRaiseStar"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "<- RequestRideStar"));
        }

        [Fact]
        public void APetStarShortOfGoldIsRefusedBeforeItIsSent()
        {
            // 100 gold, short of the Fox's 500 (Craft_Product 32,1): the page's check says so.
            string output = StartTests.Start("--fast", new[] {
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem12/Button", "click PetPanel/PetRemakeDialog/ButtonBar/Tab3",
                "click PetPanel/PetRemakeDialog/PetStarPage/PetListPanel/ItemList/ListItem0/Button",
                "click PetPanel/PetRemakeDialog/PetStarPage/RemakeButton", "show ConfirmPanel/OKConfirmDialog" }, world: new[] { "money 100 200 50" });
            Assert.Contains("Content: \"Not enough gold.\"", output);
            Assert.DoesNotContain("<- RequestPetRaiseStar", output);
        }

        [Fact]
        public void GodWeaponStar()
        {
            // Template 1 is activated by type 4 with count 1; its level-0 product needs one of
            // item 2009.
            Server.Table(Data.GodWeaponTemplateData.Instance(), new[] { "ID", "Name", "ActivateType1", "ActivateTargetCount1" }, new[] { I, S, I, I }, new object[] { 1, "Blade", 4, 1 });
            Server.Table(Data.GodWeaponProductData.Instance(), new[] { "Type", "ID", "Level", "ReqItemID1", "ReqItemCount1", "ResultLevel" }, new[] { I, I, I, I, I, I },
                new object[] { 1, 1, 0, 2009, 1, 1 });
            using (var play = new Play())
            {
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 236, 10 }, new object[] { 479, 5 }, new object[] { 1021, 2 });
                Server.Send(new TELNERIO.Proto.SS2C_GodWeapon.NotifyInitGodWeapon { role_god_weapon_data = new TELNERIO.Common.GodWeaponDef.RoleGodWeaponData {
                    insts = new List<TELNERIO.Common.GodWeaponDef.GodWeaponInst> { new TELNERIO.Common.GodWeaponDef.GodWeaponInst { id = 1 } } } });
                GodWeaponInst blade = WorldSingleton<GodWeaponManager>.Instance().GetGodWeaponByID(1);
                // An init list holding only id 1 is enough for the blade to count as activated.
                Assert.True(blade.isActivate);
                // No steel in the bag: the star is refused by the client; the server's star is shown.
                Assert.False(CraftProductHelper.CheckRemakeConsume(Data.GodWeaponProductData.Instance().GetProductTemplate(1, 1, blade.starLevel), false));
                // The reply's star_level is taken as sent, whatever the client's own check said.
                Server.Send(new TELNERIO.Proto.SS2C_GodWeapon.ReplyUpgradeGodWeaponStar { god_weapon_id = 1, star_level = 1, is_success = true });
                Assert.Equal(1, blade.starLevel);
            }
        }

        [Fact]
        public void FateHuntAndEquip()
        {
            Server.Table(Data.FateTemplateData.Instance(), new[] { "FateID", "Quality", "Name" }, new[] { I, I, S }, new object[] { 1, 1, "Wind" });
            using (var play = new Play())
            {
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 236, 10 }, new object[] { 479, 5 }, new object[] { 328, 20 });
                Server.Send(new TELNERIO.Proto.SS2C_Fate.NotifyFateBag { bag_unlock_slot_count = 20 });
                // 0x3FF sets the low ten bits of the equip lock mask.
                Server.Send(new TELNERIO.Proto.SS2C_Fate.NotifyFateEquip { fate_equip_lock_bits = 0x3FF });
                // A hunt's fate goes into the bag and the next NPC comes; equipping moves it.
                Server.Send(new TELNERIO.Proto.SS2C_Fate.ReplyVisitHuntFateNpc { result_code = 1, hunt_fate_npc_bits = 2,
                    new_fates = new List<TELNERIO.Common.FateDef.FateData> { new TELNERIO.Common.FateDef.FateData { global_idx = 15000, fate_id = 1, level = 1 } } });
                Assert.NotNull(FateBagManager.Instance().GetFateInstByGlobalIndex(15000));
                Assert.Equal(1, FateBagManager.Instance().GetHuntActiveNPCIndex());
                // From bag index 15000 to equip index 14000: only the equip manager finds it
                // afterwards.
                Server.Send(new TELNERIO.Proto.SS2C_Fate.ReplyEquipFate { result_code = 1, src_global_idx = 15000, dst_global_idx = 14000 });
                Assert.Null(FateBagManager.Instance().GetFateInstByGlobalIndex(15000));
                Assert.NotNull(FateEquipManager.Instance().GetFateInstByGlobalIndex(14000));
            }
        }

        /// <summary>The shown object at that path (from its panel), or null.</summary>
        private static GameObject Shown(string path)
        {
            // The first path segment is a root object found by GameObject.Find, and the rest is a
            // transform path under it. A path with no '/' gives IndexOf −1, and Substring(0, −1)
            // throws, so every path needs a root and a child.
            GameObject panel = GameObject.Find(path.Substring(0, path.IndexOf('/')));
            Transform t = panel == null ? null : panel.transform.Find(path.Substring(path.IndexOf('/') + 1));
            // activeInHierarchy is false when the object or any parent is inactive, so a hidden
            // object counts as not shown.
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        [Fact]
        public void FatePanelShowsAgainAfterASaleFromItsDetail()
        {
            Server.Table(Data.FateTemplateData.Instance(), new[] { "FateID", "Quality", "Name" }, new[] { I, I, S }, new object[] { 1, 1, "Wind" });
            using (var play = RemakeTests.WithViews())
            {
                Server.Table(Data.UIAssetData.Instance(), new[] { "AssetName", "Dependency" }, new[] { S, S },
                    new object[] { "FatePanel.dat", "media/UI/CommonPrefab.dat" }, new object[] { "ItemDetailPanel.dat", "media/UI/CommonPrefab.dat" });
                // The panels' layers as the game ships them.
                Server.Table(Data.UIPanelData.Instance(), new[] { "Name", "Layer" }, new[] { S, I }, File.ReadAllLines(GameConfig.DATA_URL.Substring("file://".Length) + "media/Tables/UI_Panel.txt")
                    .Select(l => l.Split('\t')).Where(c => c[0] == "FatePanel" || c[0] == "ItemDetailPanel").Select(c => new object[] { c[0], int.Parse(c[1]) }).ToArray());
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 236, 10 }, new object[] { 479, 5 }, new object[] { 328, 20 });
                Server.Send(new TELNERIO.Proto.SS2C_Fate.NotifyFateBag { bag_unlock_slot_count = 20, fates = new List<TELNERIO.Common.FateDef.FateData> {
                    new TELNERIO.Common.FateDef.FateData { global_idx = 15000, fate_id = 1, level = 1 } } });
                FateLogic.Instance().OpenFateDialog();
                // The assert needs FramesUntil to report that the dialog came up within the frames
                // it lets run.
                Assert.True(TestSupport.FramesUntil(() => Shown("FatePanel/FateDialog") != null));
                FateDetailLogic.Instance().ShowFateDetail(FateBagManager.Instance().GetFateInstByGlobalIndex(15000), FateDetailLogic.FATE_DETAIL_INST);
                Assert.True(TestSupport.FramesUntil(() => Shown("ItemDetailPanel/FateDetailDialog/SaleButton") != null));
                // Runs the sale button's onClick delegates directly, as a click would, and the
                // client must then send RequestSellFate for 15000.
                EventDelegate.Execute(Shown("ItemDetailPanel/FateDetailDialog/SaleButton").GetComponent<UIButton>().onClick);
                Assert.Equal(15000, play.Read<TELNERIO.Proto.C2SS_Fate.RequestSellFate>().global_idx);
                // The detail closed, the fate button opens the panel again.
                FateLogic.Instance().OpenFateDialog();
                // Checked without waiting frames, so the panel must show at once on reopening.
                Assert.NotNull(Shown("FatePanel/FateDialog"));
            }
        }

        [Fact]
        public void TitlePanelShowsAgainFromTheBag()
        {
            using (var play = RemakeTests.WithViews("ItemPanel"))
            {
                Server.Table(Data.UIAssetData.Instance(), new[] { "AssetName", "Dependency" }, new[] { S, S },
                    new object[] { "ItemPanel.dat", "media/UI/CommonPrefab.dat" }, new object[] { "TitlePanel.dat", "media/UI/CommonPrefab.dat" });
                // The panels' layers as the game ships them: the bag exclusive, the titles common.
                Server.Table(Data.UIPanelData.Instance(), new[] { "Name", "Layer" }, new[] { S, I }, File.ReadAllLines(GameConfig.DATA_URL.Substring("file://".Length) + "media/Tables/UI_Panel.txt")
                    .Select(l => l.Split('\t')).Where(c => c[0] == "ItemPanel" || c[0] == "TitlePanel").Select(c => new object[] { c[0], int.Parse(c[1]) }).ToArray());
                // No touch control in this scene to reset as the common layer hides.
                Game.UI.DialogManager.Instance().commonLayerChange = null;
                // The bag's title button opens the titles in its place, the second time as the first.
                for (int i = 0; i < 2; i++)
                {
                    // Each pass must find the bag's TitleButton shown again after the titles were
                    // closed.
                    BagLogic.Instance().OpenBagDialog();
                    Assert.True(TestSupport.FramesUntil(() => Shown("ItemPanel/BagDialog/TitleButton") != null));
                    EventDelegate.Execute(Shown("ItemPanel/BagDialog/TitleButton").GetComponent<UIButton>().onClick);
                    Assert.True(TestSupport.FramesUntil(() => Shown("TitlePanel/TitleDialog/Close") != null));
                    EventDelegate.Execute(Shown("TitlePanel/TitleDialog/Close").GetComponent<UIButton>().onClick);
                }
            }
        }

        [Fact]
        public void MartialArtLearnAndLevelUp()
        {
            Server.Table(Data.SpellTemplateData.Instance(), new[] { "SpellTemplateID", "Name", "SpellJob" }, new[] { I, S, I }, new object[] { 1, "Arts", 1 });
            // Whirlwind (10) is level 1 and costs 100 gold, and its next level, 11, costs 200;
            // both need spell 1, which the init below gives at level 1.
            Server.Table(Data.SkillTemplateData.Instance(), new[] { "SkillTemplateID", "Name", "RequiredSpell", "SkillLevel", "NextSkillID", "UnderstandMoney", "SkillTemplateBase" },
                new[] { I, S, I, I, I, I, I }, new object[] { 10, "Whirlwind", 1, 1, 11, 100, 10 }, new object[] { 11, "Whirlwind II", 1, 2, 0, 200, 10 });
            using (var play = new Play())
            {
                // Clearing both managers first keeps spells and skills from earlier sessions out
                // of this init.
                WorldSingleton<SpellInstManager>.Instance().Clear();
                WorldSingleton<SkillInstManager>.Instance().Clear();
                Server.Send(new TELNERIO.Proto.SS2C_MartialArt.NotifyMartialArtInit { spells = new List<TELNERIO.Common.SpellInstDef.SpellInst> {
                    new TELNERIO.Common.SpellInstDef.SpellInst { id = 1, level = 1 } }, skills = new List<TELNERIO.Common.SkillInstDef.SkillInst>(), skill_leaves = new List<ushort>() });
                var tree = new SkillTreeLogic();
                // Too little gold: learning is refused by the client; with enough it may be learned.
                World.AoI.MainPlayer.Instance().GetRoleData().money = 50;
                // 50 is below the 100 needed; 500 covers it.
                Assert.False(tree.CanActivate(10));
                World.AoI.MainPlayer.Instance().GetRoleData().money = 500;
                Assert.True(tree.CanActivate(10));
                Server.Send(new TELNERIO.Proto.SS2C_MartialArt.NotifySkillLearn { inst = new TELNERIO.Common.SkillInstDef.SkillInst { id = 10, is_learned = true }, result = 1 });
                // The server's notice, not the client's check, marks skill 10 as learned.
                Assert.True(SkillInstManager.Instance().HasLearnSkill(10));
                // The level up costs the next level's gold.
                Assert.True(tree.CanLevelUp(10));
                World.AoI.MainPlayer.Instance().GetRoleData().money = 150;
                // The level up is priced at skill 11's 200: 500 passed, 150 does not.
                Assert.False(tree.CanLevelUp(10));
            }
        }

        [Fact]
        public void RoleReincarnateWithThePreCheckOff()
        {
            using (var play = RemakeTests.WithViews("CommonInfoPanel"))
            {
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 236, 100 }, new object[] { 454, 100 });
                Server.Table(Data.GlobalStringData.Instance(), new[] { "ID", "Text" }, new[] { I, S }, new object[] { 39, "{0}/{1}" },
                    new object[] { 374, "Reincarnate" }, new object[] { 822, "Mortal" }, new object[] { 823, "Reborn" }, new object[] { 832, "Step {0}" }, new object[] { 834, "{0}" });
                // Consume 14, for levels 1 to 100, asks for 5 of item 3005, which Server.Items
                // later names Star Dust.
                Server.Table(Data.ConsumeTemplateData.Instance(), new[] { "ConsumeID", "LevelMin", "LevelMax", "ConsumeType1", "ConsumeTemplateID1", "ConsumeCount1" },
                    new[] { I, I, I, I, I, I }, new object[] { 14, 1, 100, 3, 3005, 5 });
                // At level 1 only the pre-check turned off makes the role eligible.
                RoleReincarnateLogic.Instance().CheckRoleReincarnate();
                Assert.False(RoleReincarnateLogic.Instance().GetCanReincarnate());
                // The finally block turns the pre-check back on, even after a failed assert, so
                // later tests in the same process start with it on.
                DebugLogic.Instance().SetClientPreCheck(false);
                try
                {
                    RoleReincarnateLogic.Instance().CheckRoleReincarnate();
                    Assert.True(RoleReincarnateLogic.Instance().GetCanReincarnate());
                    RoleReincarnateLogic.Instance().OpenReincarnateDialog();
                    Assert.True(TestSupport.FramesUntil(() => Shown("CommonInfoPanel/RoleReincarnateDialog/Reincarnate") != null));
                    // The labels use the format rows set above: 'Step {0}' filled with 0, and the
                    // name 'Reborn'.
                    Assert.Equal("Step 0", Shown("CommonInfoPanel/RoleReincarnateDialog/Level").GetComponent<UILabel>().text);
                    Assert.Equal("Reborn", Shown("CommonInfoPanel/RoleReincarnateDialog/NextLevelName").GetComponent<UILabel>().text);
                    // No Star Dust in the bag: the click asks the mall's price of the five short.
                    EventDelegate.Execute(Shown("CommonInfoPanel/RoleReincarnateDialog/Reincarnate").GetComponent<UIButton>().onClick);
                    // With none held, the shortfall is 5 − 0 = 5, the count of the first item
                    // priced.
                    Assert.Equal(5, play.Read<TELNERIO.Proto.C2OS_Common.RequestMallTotalPrice>().datum[0].count);
                    // Once the dust is bought the check runs again and asks for the level up; its success closes the dialog.
                    Server.Items(new object[] { 3005, "Star Dust" });
                    // Five Star Dust in the pack now meet the cost, so the check OnBuyFinish
                    // reruns passes and a RequestLevelUp follows.
                    Server.Send(new TELNERIO.Proto.SS2C_Item.NotifyInitContainerInfo { container_type = Data.ItemDefine.CONTAINER_TYPE_PACK, slot_count = 10, item_list = new List<TELNERIO.Common.ItemDataDef.ItemInstData> {
                        new TELNERIO.Common.ItemDataDef.ItemInstData { inst_id = 1, template_id = 3005, global_index = 5000, stack_count = 5 } } });
                    RoleReincarnateLogic.Instance().OnBuyFinish();
                    play.Read<C2SS_Common.RequestLevelUp>();
                    Server.Send(new TELNERIO.Proto.SS2C_Common.NotifyReincarnationResult { result = 0 });
                    // A result of 0 counts as success here: the dialog goes away.
                    Assert.True(TestSupport.FramesUntil(() => Shown("CommonInfoPanel/RoleReincarnateDialog") == null));
                }
                finally
                {
                    DebugLogic.Instance().SetClientPreCheck(true);
                }
            }
        }

        [Fact]
        public void APassedAcupointReadsItsFullLevel()
        {
            // Acupoints 0 and 255 carry the pulse's own name, which the title shows; only 1 and 2
            // have combat rows, each with Level 1.
            Server.Table(Data.PulseTemplateData.Instance(), new[] { "PulseID", "AcupointID", "Name" }, new[] { I, I, S },
                new object[] { 1, 0, "Lung" }, new object[] { 1, 1, "Cloud Gate" }, new object[] { 1, 2, "Cubit Marsh" }, new object[] { 1, 255, "Lung" });
            Server.Table(Data.PulseCombatData.Instance(), new[] { "PulseID", "AcupointID", "Level" }, new[] { I, I, I }, new object[] { 1, 1, 1 }, new object[] { 1, 2, 1 });
            using (var play = RemakeTests.WithViews("PulsePanel"))
            {
                // Clearing first keeps pulse state from earlier sessions out of this one.
                PulseLogic.Instance().Clear();
                Server.Table(Data.GlobalStringData.Instance(), new[] { "ID", "Text" }, new[] { I, S }, new object[] { 39, "{0}/{1}" });
                Server.Send(new TELNERIO.Proto.SS2C_Common.NotifyPlayerPulseData { pulse_list = new List<TELNERIO.Common.PulseDef.PulseData> {
                    new TELNERIO.Common.PulseDef.PulseData { pulse_id = 1, cur_acupoint_id = 1, cur_level = 1 } } });
                PulseLogic.Instance().OnClickedPulse(1);
                Assert.True(TestSupport.FramesUntil(() => Shown("PulsePanel/AcupointDialog") != null));
                Assert.Equal("Lung", Shown("PulsePanel/AcupointDialog/Title").GetComponent<UILabel>().text);
                // With the '{0}/{1}' format, the current acupoint at cur_level 1 reads 0 of its
                // sheet Level 1.
                Assert.Equal("0/1", AcupointLevel("Cloud Gate"));
                // Passed: the pulse moves on to the next acupoint, and the passed one reads its full level.
                Server.Send(new TELNERIO.Proto.SS2C_Common.ReplyPulseAction { pulse_id = 1, rlt_code = 1 });
                Server.Send(new TELNERIO.Proto.SS2C_Common.NotifyPlayerPulseData { pulse_list = new List<TELNERIO.Common.PulseDef.PulseData> {
                    new TELNERIO.Common.PulseDef.PulseData { pulse_id = 1, cur_acupoint_id = 2, cur_level = 1 } } });
                // With cur_acupoint_id 2 the pulse has passed Cloud Gate, which now reads its full
                // 1/1, while Cubit Marsh starts at 0/1.
                Assert.Equal("1/1", AcupointLevel("Cloud Gate"));
                Assert.Equal("0/1", AcupointLevel("Cubit Marsh"));
            }
        }

        /// <summary>The level an acupoint's row in the acupoint dialog reads, by the acupoint's name.</summary>
        private static string AcupointLevel(string name)
        {
            // The container must be shown; otherwise Shown returns null and the .transform access
            // throws.
            foreach (Transform row in Shown("PulsePanel/AcupointDialog/AcupointContainer").transform)
            {
                // Inactive rows are skipped, so a hidden row with the same name can't answer; only
                // direct children are searched.
                Transform label = row.gameObject.activeSelf ? row.Find("Name") : null;
                if (label != null && label.GetComponent<UILabel>().text == name) return row.Find("Level").GetComponent<UILabel>().text;
            }
            // No active row has that name.
            return null;
        }
    }
}
