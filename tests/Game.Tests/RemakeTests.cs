/*
 * Tests the remake dialog and the compose logic by loading sheet rows and container notifications
 * through Server, then pressing buttons or calling logic entry points, and reading back the
 * requests the client sends from the Play scene. Tables seeds every row and item the tests rely
 * on, and each test calls it inside its Play scope. WithViews adds the asset loader, panel manager
 * and audio that showing a panel needs. Find and Click locate shown widgets by path, and Click
 * waits for a widget before invoking it.
 */
using System.Collections.Generic;
using Data;
using DataSheet;
using Game.GameLogic;
using TELNERIO.Common.ItemDataDef;
using UnityEngine;
using World.Item;
using Xunit;
using C2SS_Item = TELNERIO.Proto.C2SS_Item;
using C2SS_SkillCast = TELNERIO.Proto.C2SS_SkillCast;
using SS2C_Item = TELNERIO.Proto.SS2C_Item;

namespace Game.Tests
{
    /// <summary>The equipment remake dialog and the item compose recipes, through the game's logics and views.</summary>
    public class RemakeTests
    {
        private static readonly byte I = BinarySheet.COLUMN_TYPE_INT, S = BinarySheet.COLUMN_TYPE_STRING;

        /// <summary>
        /// A suit sword (2001) worn, strengthen stones (3001) in the bag; its combat rows at
        /// strengthen 0 and 1; the recipes: strengthen from 0 (2 stones), its level up (1 stone, into
        /// 2003), a star for suit 1 (1 stone), compose 1 (2 stones) and 2 (9 stones).
        /// </summary>
        private static void Tables(ushort stones)
        {
            // Both weapon templates share suit 1 and combat row 1, and 3001 is the stone that
            // every recipe consumes.
            Server.Table(ItemTemplateData.Instance(), new[] { "ItemTypeID", "Name", "ItemLevel", "ItemClass", "ItemSubclass", "SuitID", "CombatID" }, new[] { I, S, I, I, I, I, I },
                new object[] { 2001, "Sword", 1, 1, 1, 1, 1 }, new object[] { 2003, "Steel", 2, 1, 1, 1, 1 }, new object[] { 3001, "Stone", 1, 4, 7, 0, 0 });
            // Each row gives a product type, an ID and one required item with its count. The tests
            // expect product types 2, 5 and 24 in the requests, and the compose test picks ID 1 or
            // 2 of type 24.
            Server.Table(CraftProductData.Instance(), new[] { "ProductType", "ID", "ReqItemID1", "ReqItemCount1", "ReqItemLevel", "ResultID" }, new[] { I, I, I, I, I, I },
                new object[] { 2, 0, 3001, 2, 1, 0 }, new object[] { 3, 2001, 3001, 1, 0, 2003 }, new object[] { 5, 1, 3001, 1, 0, 0 },
                new object[] { 24, 1, 3001, 2, 0, 2003 }, new object[] { 24, 2, 3001, 9, 0, 2003 });
            // The combat rows at Level 0 and 1 carry attack 10 and 15, which the first test
            // expects as the sword's combat value before and after strengthening.
            Server.Table(CombatTemplateData.Instance(), new[] { "CombatType", "CombatID", "Level", "MeleeAttack", "MagicAttack" }, new[] { I, I, I, I, I },
                new object[] { 2, 1, 0, 10, 10 }, new object[] { 2, 1, 1, 15, 15 });
            // Attack counts 1:1 in the combat value; percents start at 100000; strengthen goes to +10.
            Server.Table(GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I },
                new object[] { 211, 10000 }, new object[] { 230, 10 }, new object[] { 237, 100000 }, new object[] { 280, 10 });
            // Clearing the bag and equipment first keeps items from an earlier test out of the
            // slot lookups.
            BagLogic.Instance().Clear();
            EquipManager.Instance().Clear();
            // The stack count comes from the stones argument, so each test decides which
            // requirements are met. One stone fails the 2-stone strengthen; three stones pass
            // compose 1 (2) but fail compose 2 (9).
            Server.Send(new SS2C_Item.NotifyInitContainerInfo
            {
                container_type = ItemDefine.CONTAINER_TYPE_PACK, slot_count = 10,
                item_list = new List<ItemInstData> { new ItemInstData { inst_id = 1, template_id = 3001, global_index = 5000, stack_count = stones } },
            });
            // The sword goes in the equipment container, where the tests fetch it with
            // GetItemInstBySlot(0) and expect its global index 10000 in the strengthen request.
            Server.Send(new SS2C_Item.NotifyInitContainerInfo
            {
                container_type = ItemDefine.CONTAINER_TYPE_EQUIP, slot_count = 12,
                item_list = new List<ItemInstData> { new ItemInstData { inst_id = 2, template_id = 2001, global_index = 10000, stack_count = 1 } },
            });
        }

        /// <summary>The play scene with the asset loader, the sounds and a panel's view (media/UI), the remake panel's by default.</summary>
        internal static Play WithViews(string panel = "ItemRemakePanel")
        {
            string root = System.IO.Directory.GetCurrentDirectory();
            while (!System.IO.File.Exists(System.IO.Path.Combine(root, "start.sh"))) root = System.IO.Path.GetDirectoryName(root);
            var play = new Play();
            Layers();
            var loader = new GameObject("AssetLoader");
            loader.AddComponent<VFS.AssetBundleManager>();
            loader.AddComponent<VFS.AssetLoadManager>();
            new GameObject("PanelManager").AddComponent<Game.UI.PanelManager>();
            new GameObject("Audio").AddComponent<Engine.Audio.AudioSystem>();
            GameConfig.DATA_URL = "file://" + root + "/";
            // The asset row names the panel's .dat file and its common prefab dependency, and the
            // panel row puts the panel on layer 1.
            Server.Table(UIAssetData.Instance(), new[] { "AssetName", "Dependency" }, new[] { S, S }, new object[] { panel + ".dat", "media/UI/CommonPrefab.dat" });
            Server.Table(UIPanelData.Instance(), new[] { "Name", "Layer" }, new[] { S, I }, new object[] { panel, 1 });
            return play;
        }

        /// <summary>The dialogs' layers, which an earlier play scene's end took away.</summary>
        internal static void Layers()
        {
            // Rebuilds the DialogManager with its four layer children only when none exists, so
            // calling this again in the same scene does nothing.
            if (Game.UI.DialogManager.Instance() == null)
            {
                var dialogs = new GameObject("DialogManager");
                foreach (string layer in new[] { "CommonLayer", "MaskLayer", "ExcludeLayer", "AlwaysShowLayer" }) new GameObject(layer).transform.parent = dialogs.transform;
                dialogs.AddComponent<Game.UI.DialogManager>();
            }
        }

        /// <summary>The shown object at that path in a panel (the remake panel by default), or null.</summary>
        internal static GameObject Find(string path, string panelName = "ItemRemakePanel")
        {
            GameObject panel = GameObject.Find(panelName);
            Transform t = panel == null ? null : panel.transform.Find(path);
            // Returns null both when the path is missing and when the object exists but is
            // inactive in the hierarchy, so callers treat hidden widgets as absent.
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        internal static void Click(string path, string panelName = "ItemRemakePanel")
        {
            // Fails with the path as its message if the widget is not shown within the frames that
            // FramesUntil allows. It then runs the button's onClick delegates directly instead of
            // simulating input.
            Assert.True(TestSupport.FramesUntil(() => Find(path, panelName) != null), path);
            EventDelegate.Execute(Find(path, panelName).GetComponent<UIButton>().onClick);
        }

        [Fact]
        public void RemakeDialogStrengthensOnlyWithItsStonesAndOpensTheAttachStarPage()
        {
            using (var play = WithViews())
            {
                // One stone is fewer than the two the strengthen recipe needs.
                Tables(1);
                ItemInst sword = EquipManager.Instance().GetItemInstBySlot(0);
                // At strengthen 0 the sword uses the combat row at level 0, which gives 10.
                Assert.Equal(10u, sword.GetCombatValue());
                ItemRemakeLogic.Instance().OpenItemStrengthenDialog();
                // One stone of the two: the client's check refuses, nothing is sent.
                Click("ItemRemakeDialog/ItemStrengthPage/Remake");
                // The ADD notification raises the stone stack to 3, enough for the strengthen
                // recipe.
                Server.Send(new SS2C_Item.NotifyUpdateItemInfo
                {
                    op_type = SS2C_Item.ItemOpType.ADD, update_items = new List<ItemInstData> { new ItemInstData { inst_id = 1, template_id = 3001, global_index = 5000, stack_count = 3 } },
                });
                Click("ItemRemakeDialog/ItemStrengthPage/Remake");
                var product = play.Read<C2SS_SkillCast.RequestProduct>();
                // Product type 2 and global index 10000 identify the strengthen recipe and the
                // worn sword.
                Assert.Equal(2, product.product_type);
                Assert.Equal(10000, product.item1_global_idx);

                // The notification sets strengthen level 1 on the same instance the test already
                // holds, so the sword object itself now reads combat 15 and the page label shows
                // "1".
                Server.Send(new SS2C_Item.NotifyUpdateItemInfo
                {
                    op_type = SS2C_Item.ItemOpType.COMPOSE, event_type = (ushort)ItemDefine.ITEM_OPERATION_EVENT_TYPE_STRENGTHEN,
                    update_items = new List<ItemInstData> { new ItemInstData { inst_id = 2, template_id = 2001, global_index = 10000, stack_count = 1, strengthen_level = 1 } },
                });
                Assert.Equal(15u, sword.GetCombatValue());
                Assert.Equal("1", Find("ItemRemakeDialog/ItemStrengthPage/StrengthenLevel").GetComponent<UILabel>().text);
                // At +1 there is no recipe: refused too, so the next request is the one sent after.
                Click("ItemRemakeDialog/ItemStrengthPage/Remake");
                ItemLogic.Instance().RequestExtendContainer(ItemDefine.CONTAINER_TYPE_PACK, 1);
                play.Read<C2SS_Item.RequestExtendContainer>();

                // The attach star page, which nothing opened before, sends the star for the sword's suit.
                ItemRemakeLogic.Instance().OpenAttachStarDialog();
                Click("ItemRemakeDialog/AttachStarPage/Remake");
                // Type 5 is the star row for suit 1, which is the sword's SuitID.
                Assert.Equal(5, play.Read<C2SS_SkillCast.RequestProduct>().product_type);
                ItemRemakeLogic.Instance().CloseItemRemakeDialog();
            }
        }

        [Fact]
        public void LevelUpCheckFindsTheLevelUpRecipe()
        {
            using (new Play())
            {
                Tables(1);
                ItemInst sword = EquipManager.Instance().GetItemInstBySlot(0);
                // CantLevelUp returning 0 goes with GetCanLevelUp being true here, because the
                // type 3 row is keyed by the sword's template 2001.
                Assert.Equal(0u, ItemRemakeHelper.CantLevelUp(sword));
                Assert.True(sword.GetCanLevelUp());
            }
        }

        [Fact]
        public void ComposeSendsTheChosenRecipeOnlyWithItsMaterials()
        {
            using (var play = new Play())
            {
                // Three stones lie between compose 1's two and compose 2's nine.
                Tables(3);
                // Recipe 2 needs nine stones: refused; recipe 1 needs two: sent.
                ItemComposeLogic.Instance().OnTriggerComposeID(2);
                ItemComposeLogic.Instance().OnTriggerRemake();
                ItemComposeLogic.Instance().OnTriggerComposeID(1);
                ItemComposeLogic.Instance().OnTriggerRemake();
                var product = play.Read<C2SS_SkillCast.RequestProduct>();
                Assert.Equal(24, product.product_type);
                // common_param carries the chosen compose ID, 1, and not the refused 2.
                Assert.Equal(1, product.common_param);
            }
        }
    }
}
