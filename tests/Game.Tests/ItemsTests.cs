/*
 * Tests for the client's item, auction, shop, gift, welfare, push-offer, activity, observe, fate
 * and warehouse handling. Most tests set up sheets with Server.Table, clear the shared singletons
 * they check, and feed server messages with Server.Send. They then assert either on manager state
 * or on the request the client sent back, read with play.Read. Some tests drive the whole client
 * through StartTests.Start with a command script and search its text output. RemakeTests.WithViews
 * loads named panels, so a test can wait with TestSupport.FramesUntil for a dialog to appear.
 */
using System.Collections.Generic;
using Data;
using DataSheet;
using Game.GameLogic;
using TELNERIO.Common.ItemDataDef;
using World.Item;
using Xunit;
using TELNERIO.Common.AuctionDef;
using World;
using C2SS_Item = TELNERIO.Proto.C2SS_Item;
using SS2C_Item = TELNERIO.Proto.SS2C_Item;
using OS2C_Auction = TELNERIO.Proto.OS2C_Auction;
using SS2C_Common = TELNERIO.Proto.SS2C_Common;

namespace Game.Tests
{
    /// <summary>The bag, remake, auction, mall, pay and welfare jobs through the game's logics.</summary>
    public class ItemsTests
    {
        /// <summary>
        /// Column-type codes passed to Server.Table, one per column, telling it whether the column
        /// holds an int or a string.
        /// </summary>
        private static readonly byte I = BinarySheet.COLUMN_TYPE_INT, S = BinarySheet.COLUMN_TYPE_STRING;

        /// <summary>A sword (equipment, weapon subclass) and a potion for level 40.</summary>
        private static void Items()
        {
            // The two rows are template 2001 (class 1, subclass 1, level 1, price 100) and
            // template 1002 (class 2, subclass 1, level 40, price 50). Every test that looks up
            // these templates calls this first, because the sheet is loaded through Server.Table,
            // not assumed to be present.
            Server.Table(ItemTemplateData.Instance(), new[] { "ItemTypeID", "Name", "ItemClass", "ItemSubclass", "RequiredLevel", "Price" }, new[] { I, S, I, I, I, I },
                new object[] { 2001, "剑", 1, 1, 1, 100 }, new object[] { 1002, "药", 2, 1, 40, 50 });
        }

        /// <summary>
        /// Using the sword asks the server to move it; it is not moved locally. Only the server's
        /// update puts it in the equip container, and the level check is shown to work on the
        /// client alone.
        /// </summary>
        [Fact]
        public void BagEquipsIntoTheSlotAndRefusesATooHighLevel()
        {
            Items();
            using (var play = new Play())
            {
                // The bag and equip managers are singletons shared across tests, so they are
                // cleared before the containers are initialised.
                BagLogic.Instance().Clear();
                EquipManager.Instance().Clear();
                // The pack has 10 slots: the sword sits at global index 5000 and the potion at
                // 5001. The asserts below show these as bag slots 0 and 1.
                Server.Send(new SS2C_Item.NotifyInitContainerInfo
                {
                    container_type = ItemDefine.CONTAINER_TYPE_PACK, slot_count = 10,
                    item_list = new List<ItemInstData> { new ItemInstData { inst_id = 1, template_id = 2001, global_index = 5000, stack_count = 1 }, new ItemInstData { inst_id = 2, template_id = 1002, global_index = 5001, stack_count = 1 } }
                });
                // An empty 12-slot equip container must exist before the sword can be routed into
                // it.
                Server.Send(new SS2C_Item.NotifyInitContainerInfo { container_type = ItemDefine.CONTAINER_TYPE_EQUIP, slot_count = 12 });
                // UseItem on the sword in bag slot 0 with count 1 returns true, and its only
                // visible effect is the drag request read next.
                Assert.True(ItemLogic.Instance().UseItem(BagManager.Instance().GetItemInstBySlot(0), 1));
                var drag = play.Read<C2SS_Item.RequestAutoDragItem>();
                Assert.Equal(5000, drag.src_global_index);
                Assert.Equal(ItemDefine.CONTAINER_TYPE_EQUIP, drag.dst_container_type);
                // The update carries the sword at global index 10000 and lists 5000 in
                // global_indexs. The asserts show that index 10000 maps to equip slot 0 and that
                // the listed index empties bag slot 0.
                Server.Send(new SS2C_Item.NotifyUpdateItemInfo
                {
                    op_type = 3, update_items = new List<ItemInstData> { new ItemInstData { inst_id = 1, template_id = 2001, global_index = 10000, stack_count = 1 } }, global_indexs = new List<ushort> { 5000 }
                });
                // The sword is found through the equip manager, not the bag, so it has been
                // re-homed by the server's message.
                Assert.Equal(2001, EquipManager.Instance().GetItemInstBySlot(0).template_id);
                Assert.Null(BagManager.Instance().GetItemInstBySlot(0));
                // The role is level 30: the client's check refuses the level-40 potion.
                Assert.False(ItemLogic.Instance().CanUseItem(BagManager.Instance().GetItemInstBySlot(1)));
            }
        }
    

        /// <summary>
        /// A listing is stored under the pair (auction_type, inst_id), here (1, 7). It is read back
        /// through ConsignmentManager even though the message goes through the auction logic.
        /// </summary>
        [Fact]
        public void AuctionListingIsKeyedByItsItemAndLeavesOnCancel()
        {
            Items();
            using (var play = new Play())
            {
                // The auction logic is cleared first, so a listing left by an earlier test cannot
                // satisfy or break the lookups.
                AuctionLogic.Instance().Clear();
                // pay_type, fixed_price 25 and stack 2 ride in the profile. The item instance
                // rides in item_detail, which is why hasDetail is expected to be true after the
                // add.
                var data = new AuctionItemData
                {
                    profile = new AuctionProfile { pay_type = 1, auction_id = new AuctionID { auction_type = 1, inst_id = 7 }, template_id = 1002, stack = 2, fixed_price = 25 },
                    item_detail = new AuctionItemDetail { item_inst = new ItemInstData { inst_id = 7, template_id = 1002, stack_count = 2 } },
                };
                // auction_event 1 with this data makes the listing findable as (1, 7).
                Server.Send(new OS2C_Auction.NotifyAuctionItemChange { auction_event = 1, auction_item_data = data });
                AuctionInst listed = ConsignmentManager.Instance().GetAuctionInst(1, 7);
                Assert.Equal(25, listed.profile.fixed_price);
                Assert.True(listed.hasDetail);
                // The same data sent again with auction_event 9 removes the listing. The key comes
                // from the data's auction_id, so the same object is reused to address the same
                // entry.
                Server.Send(new OS2C_Auction.NotifyAuctionItemChange { auction_event = 9, auction_item_data = data });
                Assert.Null(ConsignmentManager.Instance().GetAuctionInst(1, 7));
            }
        }
    

        [Fact]
        public void SignInMarksTheDayOnlyWhenTheServerSaysSo()
        {
            using (var play = new Play())
            {
                // month_sign is a bit mask. 1 << 12 is 4096, a single set bit, and it is stored as
                // is because result_code 1 is accepted.
                Server.Send(new SS2C_Common.ReplySignIn { result_code = 1, month_sign = 1 << 12, last_sign_time = 100 });
                // GetMonthSign returns the mask unsigned, hence 1u << 12 on the expected side.
                Assert.Equal(1u << 12, World.AoI.MainPlayer.Instance().GetMonthSign());
                // A refused sign-in leaves the month as it was.
                Server.Send(new SS2C_Common.ReplySignIn { result_code = 2, month_sign = 0 });
                Assert.Equal(1u << 12, World.AoI.MainPlayer.Instance().GetMonthSign());
            }
        }

        /// <summary>Takes what ShopLogic shows, as the shop dialog does.</summary>
        private sealed class ShopRows : IShopLogicListener
        {
            /// <summary>
            /// Only AddShopItem and RemoveAllShopItem keep anything. The rows list ends up holding
            /// exactly what ShopLogic last showed.
            /// </summary>
            public readonly List<Game.UI.ShopItemData> rows = new List<Game.UI.ShopItemData>();
            public void Clear() { }
            /// <summary>
            /// Excluding nothing and reporting the shop as shown keeps every sheet row eligible for
            /// display.
            /// </summary>
            public bool IsExcludeItem(TradeShopTemplate shopTemplate) { return false; }
            public bool IsShopShow() { return true; }
            /// <summary>
            /// A page of 6 is larger than the two rows in the test sheet, which fits the assert
            /// below that both rows are shown.
            /// </summary>
            public int GetCountPerPage() { return 6; }
            public void SetTotalPage(int totalPage) { }
            public void SetCurPage(int curPage) { }
            public void SetTitle(string value) { }
            public void SetIntroduce(string value) { }
            public void SetMainConsumeName(string value) { }
            public void SetOwnConsume(string value) { }
            public void AddShopItem(Game.UI.ShopItemData itemData) { rows.Add(itemData); }
            public void RemoveAllShopItem() { rows.Clear(); }
            public void UpdateShopItem(Game.UI.ShopItemData itemData) { }
        }

        [Fact]
        public void ShopBuysARowTheRoleCanPayAndRefusesOneItCant()
        {
            Items();
            // Shop 1 has slot 0 with five potions for 20 of consume type 1, and slot 1 with one
            // sword for 9000 of the same type. Items() runs first so both template ids resolve.
            Server.Table(ShopTemplateData.Instance(), new[] { "ShopID", "ItemTemplateID", "ItemStackCount", "ConsumeType1", "ConsumeValue1", "Slot" }, new[] { I, I, I, I, I, I },
                new object[] { 1, 1002, 5, 1, 20, 0 }, new object[] { 1, 2001, 1, 1, 9000, 1 });
            using (var play = new Play())
            {
                // The role's money is set to 100, between the two prices: 20 ≤ 100 buys, 9000 >
                // 100 is refused.
                World.AoI.MainPlayer.Instance().GetRoleData().money = 100;
                var shop = new ShopRows();
                // UpdateShop fills the listener through AddShopItem, so the row count is read from
                // shop.rows.
                ShopLogic.Instance().UpdateShop(1, shop);
                Assert.Equal(2, shop.rows.Count);
                // 9000 gold is more than the role has: the client's check sends nothing.
                ShopLogic.Instance().OnClickBuyShopItemButton(1);
                // The row index passed here is the same as the sheet's Slot column for these two
                // rows. The request read below echoes slot 0.
                ShopLogic.Instance().OnClickBuyShopItemButton(0);
                var buy = play.Read<TELNERIO.Proto.C2SS_Shop.RequestShopBuy>();
                Assert.Equal(0, buy.slot);
                Assert.Equal(1002u, buy.item_template_id);
                // count is the row's ItemStackCount of 5, not a quantity chosen by the click.
                Assert.Equal(5, buy.count);
            }
        }

        /// <summary>What a gift's reward slots show, as the gift dialogs do.</summary>
        private sealed class GiftSlots : IItemGiftIconListener
        {
            /// <summary>
            /// Names and counts are appended in call order. The lists' indexes follow the order in
            /// which GetItemGiftContent reports the rewards.
            /// </summary>
            public readonly List<string> names = new List<string>(), counts = new List<string>();
            public void SetItemGiftContent(int rewardIndex, UIAtlas atlas, string icon, string name, string count, string quality, string qualityFX, uint itemTemplateID, uint commonParam)
            {
                // Only the name and count are kept; the atlas, icon and quality arguments are
                // ignored.
                names.Add(name);
                counts.Add(count);
            }
        }

        [Fact]
        public void GiftSlotsShowEachItemWithItsCount()
        {
            Items();
            // Gift 2 has two rewards of type 3: template 2001 with value 1, then template 1002
            // with value 5.
            Server.Table(ItemGiftTemplateData.Instance(), new[] { "GiftID", "Job", "Type1", "ID1", "Value1", "Type2", "ID2", "Value2" }, new[] { I, I, I, I, I, I, I, I },
                new object[] { 2, 0, 3, 2001, 1, 3, 1002, 5 });
            var slots = new GiftSlots();
            // The template is looked up with 2 and 1 and passed straight to GiftLogic. The rewards
            // arrive at the listener as formatted strings.
            GiftLogic.GetItemGiftContent(ItemGiftTemplateData.Instance().GetItemGiftTemplate(2, 1), slots);
            // The counts come back as the text "1" and "5", in the sheet's Type1/Type2 order.
            Assert.Equal(new[] { "1", "5" }, slots.counts);
            // Contains rather than Equal allows the shown name to carry more text around the
            // potion's template name.
            Assert.Contains("药", slots.names[1]);
        }

        [Fact]
        public void LevelGiftIsTakenOnlyWhenTheLevelHoldsAndTheServerSaysSo()
        {
            using (var play = new Play())
            {
                // The gift singleton is reset so that no gift taken in another test counts as
                // taken here.
                WorldSingleton<GiftDataManager>.Instance().ResetGainGiftInst();
                // At entering the server tells the level gifts taken: none.
                Server.Send(new SS2C_Common.NotifyRewardGiftData { get_gift_type = 2 });
                // The role is level 30.
                var gifts = new LevelGiftLogic();
                // A level-30 role may take the level-10 gift but not the level-40 one.
                // HasGainPrivilege compares against the role's level, not against what was taken.
                Assert.True(gifts.HasGainPrivilege(10));
                Assert.False(gifts.HasGainPrivilege(40));
                // In this reply result_code 1 leaves the gift untaken and 0 marks it taken, unlike
                // ReplySignIn above, where 1 is the accepted code.
                Server.Send(new SS2C_Common.ReplyTakeRewardGift { result_code = 1, get_gift_type = 2, condition = 10 });
                Assert.False(gifts.HasGainGift(10));
                Server.Send(new SS2C_Common.ReplyTakeRewardGift { result_code = 0, get_gift_type = 2, condition = 10 });
                Assert.True(gifts.HasGainGift(10));
            }
        }

        [Fact]
        public void PushOfferIsTakenFreeWithinItsDailyLimitAndAPaidOneIsNotPaid()
        {
            using (var play = new Play())
            {
                // The push logic is cleared so that the offers below are the only ones known.
                AccuratePushLogic.Instance().Clear();
                // The role data names the two rules that apply, and the rule reply gives their
                // terms. Rule 1 has only smoney and so goes the free-buy way; rule 2 also has
                // real_rmb 6.
                Server.Send(new TELNERIO.Proto.S2C_AccuratePush.NotifyRoleAccuratePushData { datas = new List<TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePushForClient> {
                    new TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePushForClient { rule_id = 1, client_gift_type = 1 },
                    new TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePushForClient { rule_id = 2, client_gift_type = 1 } } });
                Server.Send(new TELNERIO.Proto.S2C_AccuratePush.ReplyAccuratePushRule { rules = new List<TELNERIO.Common.AccuratePushDef.AccuratePushRuleForClient> {
                    new TELNERIO.Common.AccuratePushDef.AccuratePushRuleForClient { rule_id = 1, client_gift_type = 1, smoney = 50, limit_by_count_daily = 1, client_display_content = "" },
                    new TELNERIO.Common.AccuratePushDef.AccuratePushRuleForClient { rule_id = 2, client_gift_type = 1, smoney = 600, real_rmb = 6, limit_by_count_daily = 1, client_display_content = "" } } });
                // With rule 1 under its daily limit of 1, the click sends
                // RequestAccuratePushFreeBuy for rule 1.
                AccuratePushLogic.Instance().OnTriggerPayButton(1);
                Assert.Equal(1u, play.Read<TELNERIO.Proto.C2S_AccuratePush.RequestAccuratePushFreeBuy>().rule_id);
                // The manager takes the used count from the server's buyed_count_daily. After this
                // message rule 1 has used its one daily buy.
                Server.Send(new TELNERIO.Proto.S2C_AccuratePush.NotifyAccuratePushBuyResult { result = 1, data = new TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePush { rule_id = 1, buyed_count_daily = 1, buyed_count_in_effect_time = 1 } });
                Assert.Equal(1u, WorldSingleton<AccuratePushManager>.Instance().GetAccuratePushInst(1).useCountOfDaily);
                // Today's limit reached: the client's check sends nothing; the paid offer takes the
                // sandbox path, which pays nothing and sends nothing either.
                AccuratePushLogic.Instance().OnTriggerPayButton(1);
                AccuratePushLogic.Instance().OnTriggerPayButton(2);
                // The refresh request is sent last and read back, so the test ends on a request
                // known to be sent after the two refused clicks.
                AccuratePushLogic.Instance().RequestRefreshRoleAccuratePushData();
                play.Read<TELNERIO.Proto.C2SS_Common.RequestRefreshRoleAccuratePushData>();
            }
        }

        [Fact]
        public void WebActivityRecountsTheStrengthenLevelsAfterARemake()
        {
            Items();
            using (var play = new Play())
            {
                // Both singletons are cleared so that only this sword and this activity count.
                EquipManager.Instance().Clear();
                WebActivityLogic.Instance().Clear();
                // The sword is equipped at global index 10000 with strengthen level 0.
                Server.Send(new SS2C_Item.NotifyInitContainerInfo { container_type = ItemDefine.CONTAINER_TYPE_EQUIP, slot_count = 12,
                    item_list = new List<ItemInstData> { new ItemInstData { inst_id = 1, template_id = 2001, global_index = 10000, stack_count = 1 } } });
                Server.Send(new TELNERIO.Proto.S2C_OperatingActivities.NotifyInit {
                    activities = new List<TELNERIO.Common.OperatingActivitiesDef.OperatingActivityInst> { new TELNERIO.Common.OperatingActivitiesDef.OperatingActivityInst {
                        // finish_time is uint.MaxValue so the activity cannot end during the test.
                        // Its one condition is type 12 with param2 1, which the asserts show is
                        // met once the equipped sword reaches strengthen level 1.
                        sequence_id = 1, activity_type = 7, name = "", finish_time = uint.MaxValue, get_reward_count = 3,
                        con_params = new List<TELNERIO.Common.OperatingActivitiesDef.ConditionParam> { new TELNERIO.Common.OperatingActivitiesDef.ConditionParam { type = 12, param2 = 1 } } } },
                    player_activities = new List<TELNERIO.Common.OperatingActivitiesDef.PlayerActivityInst>(),
                });
                // Conditions are recounted by the trigger logic's Update, not when messages
                // arrive, so it is called before each check.
                WebActivityTriggerLogic.Instance().Update(0f);
                WebActivityCondition condition = WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(1).GetCondition(0);
                Assert.False(condition.CanGainReward());
                // The update carries the strengthen event and the same sword at level 1.
                // global_indexs is empty so nothing is removed from the equip container.
                Server.Send(new SS2C_Item.NotifyUpdateItemInfo { op_type = 16, event_type = ItemDefine.ITEM_OPERATION_EVENT_TYPE_STRENGTHEN,
                    update_items = new List<ItemInstData> { new ItemInstData { inst_id = 1, template_id = 2001, global_index = 10000, stack_count = 1, strengthen_level = 1 } }, global_indexs = new List<ushort>() });
                // Without this second Update the condition would still hold its first count.
                WebActivityTriggerLogic.Instance().Update(0f);
                Assert.True(condition.CanGainReward());
            }
        }

        [Fact]
        public void MallClassTabAsksItsPageFromTheClassesKeptWhenTheCatalogIsTheLatest()
        {
            // Opening asks the catalog twice; the second, already the latest, keeps the classes the tabs show.
            string output = StartTests.Start("--fast", new[] {
                "click MainUIPanel/ActivityNoticeDialog/ButtonContainer/ListItem5/Button",
                "click MallPanel/MallDialog/ClassPanel/Grid/ListItem1/Button", "wait 1", "show MallPanel/MallDialog/MallItemPanel" });
            // Output rows read as the panel path, the word row:, then each label's text in quotes.
            Assert.Contains("MallItemPanel/Grid/ListItem0 row: \"1\" \"Iron Sword\"", output);
        }

        [Fact]
        public void CombatValueTheServerSendsPopsUp()
        {
            // Only MainUITopPanel is loaded, the panel in which the combat value dialog is
            // searched for.
            using (var play = RemakeTests.WithViews("MainUITopPanel"))
            {
                // As the play step does when the main player comes.
                RoleDataLogic.Instance().RegisterMainPlayerPropChange();
                // The combat power value itself is not checked; the test only asks that the dialog
                // appears.
                Server.Send(new SS2C_Common.NotifyClientCombatPower { combat_power = 18 });
                // The dialog shows up on a later frame, so the test polls frames instead of
                // asserting at once.
                Assert.True(TestSupport.FramesUntil(() => RemakeTests.Find("CombatValueDialog", "MainUITopPanel") != null));
            }
        }

        [Fact]
        public void AnotherRolesEquipmentOpensOnlyFromTheServersSuccess()
        {
            Items();
            using (var play = RemakeTests.WithViews("ItemPanel"))
            {
                // The observe manager is cleared so that an earlier observed role cannot fill slot
                // 0.
                CostarObserveManager.Instance().Clear();
                // The request carries the other role's aoi id 7 as an unsigned 64-bit value, hence
                // 7UL.
                ItemLogic.Instance().RequestObserveCostar(7);
                Assert.Equal(7UL, play.Read<C2SS_Item.RequestCostarEquip>().costar_aoi_id);
                // Too far: nothing is kept or shown.
                Server.Send(new SS2C_Item.ReplyCostarEquip { result = SS2C_Item.CostarEquipResult.DISTANCE_LIMIT, costar_aoi_id = 7, role_data = new TELNERIO.Common.RoleDef.RoleData(), equips = new List<ItemInstData>() });
                // The DISTANCE_LIMIT reply has empty equips anyway. The check is that a refused
                // reply leaves slot 0 empty.
                Assert.Null(CostarObserveManager.Instance().GetItemInstBySlot(0));
                // Only the SUCCESS reply is stored. Its sword at global index 10000 lands in
                // observe slot 0, the same mapping as the main player's equip container.
                Server.Send(new SS2C_Item.ReplyCostarEquip { result = SS2C_Item.CostarEquipResult.SUCCESS, costar_aoi_id = 7, role_data = new TELNERIO.Common.RoleDef.RoleData { name = "友", job = 1, sex = 1 },
                    equips = new List<ItemInstData> { new ItemInstData { inst_id = 9, template_id = 2001, global_index = 10000, stack_count = 1 } } });
                Assert.Equal(2001, CostarObserveManager.Instance().GetItemInstBySlot(0).template_id);
                // The dialog is opened from the success reply and is found on a later frame under
                // ItemPanel.
                Assert.True(TestSupport.FramesUntil(() => RemakeTests.Find("CostarObserveDialog/EquipPage/Equip1", "ItemPanel") != null));
            }
        }

        [Fact]
        public void FateBagOpensTheCellsTheServerCountsAndTheCallLightsItsNpc()
        {
            using (var play = new Play())
            {
                // The returned instance is discarded; the call makes sure the fate logic exists
                // before the messages below.
                FateLogic.Instance();
                // The bag starts with 10 unlocked cells and no fates.
                Server.Send(new TELNERIO.Proto.SS2C_Fate.NotifyFateBag { fates = new List<TELNERIO.Common.FateDef.FateData>(), bag_unlock_slot_count = 10 });
                // Three cells bought: the open count grows by what the expand count grew.
                Server.Send(new TELNERIO.Proto.SS2C_Fate.ReplyExpandFateBag { result_code = 1, bag_unlock_slot_count = 13, expand_count = 3 });
                Assert.Equal(13, FateBagManager.Instance().GetOpenSlotCount());
                // A refusal leaves the bag; the call brings the NPC the global value names.
                Server.Send(new TELNERIO.Proto.SS2C_Fate.ReplyExpandFateBag { result_code = 11, bag_unlock_slot_count = 13, expand_count = 3 });
                // The refused reply repeats 13, so the count stays at 13.
                Assert.Equal(13, FateBagManager.Instance().GetOpenSlotCount());
                Server.Send(new TELNERIO.Proto.SS2C_Fate.ReplyActivateHuntFateNpc { result_code = 1 });
                // A result_code of 1 sets the active hunt NPC to the index held in
                // GlobalValueData.FATE_CALL_NPC_INDEX.
                Assert.Equal(Data.GlobalValueData.FATE_CALL_NPC_INDEX, FateBagManager.Instance().GetHuntActiveNPCIndex());
            }
        }

        [Fact]
        public void MissedDaySignedAndInvestPlanBoughtAsTheServerSays()
        {
            using (var play = new Play())
            {
                // A single make-up sign-in is requested, so add_count is 1.
                WelfareLogic.Instance().RequestAddSingIn();
                Assert.Equal(1, play.Read<TELNERIO.Proto.C2SS_Common.RequestAddSingInCount>().add_count);
                // month_sign 3 has bits 0 and 1 set. The reply replaces the stored mask and also
                // stores add_sign_count.
                Server.Send(new SS2C_Common.ReplySignIn { result_code = 1, month_sign = 3, last_sign_time = 100, add_sign_count = 1 });
                Assert.Equal(1u, World.AoI.MainPlayer.Instance().GetAddSignCount());
                Assert.Equal(3u, World.AoI.MainPlayer.Instance().GetMonthSign());
                // Pay data is cleared so that the plan counts as bought only because of the next
                // message.
                WorldSingleton<PayDataManager>.Instance().Clear();
                // A buy time of 100 is what makes HasBuyInvestPlan true here.
                Server.Send(new TELNERIO.Proto.S2C_Common.NotifyInvestPlanBuyTime { buy_time = 100 });
                Assert.True(WorldSingleton<PayDataManager>.Instance().HasBuyInvestPlan());
            }
        }

        [Fact]
        public void InvestPlanBoughtGivesItsDayOneGift()
        {
            // The script opens the welfare panel's fifth tab, buys the plan through the confirm
            // dialog, then claims the first day's gift. The wait 1 steps give the server replies a
            // frame to arrive.
            string output = StartTests.Start("--fast", new[] {
                "click MainUIPanel/ActivityNoticeDialog/ButtonContainer/ListItem3/Button", "click WelfarePanel/WelfareDialog/WelfareTypePanel/Grid/ListItem4/Button",
                "click WelfarePanel/WelfareDialog/InvestPlanPage/PayButton", "click ConfirmPanel/OKCancelConfirmDialog/OKButton", "wait 1",
                "click WelfarePanel/WelfareDialog/InvestPlanPage/WelfareGiftInfoPanel/Grid/ListItem0/GainButton", "wait 1",
                "show WelfarePanel/WelfareDialog/InvestPlanPage/WelfareGiftInfoPanel" });
            // The first gift row is expected to read Day 1 and Claimed after the claim.
            Assert.Contains("ListItem0 row: \"Day 1\" \"Claimed\"", output);
        }

        [Fact]
        public void WarehouseTheServerOpensTakesABagItem()
        {
            // The keeper's warehouse option opens it; its 31st cell is bought (10 of the role's 250
            // diamonds), the 32nd to 41st (650) are short; the bag's first item goes over; then the
            // bag's 31st to 36th cells are priced.
            string cell = "click ItemPanel/RepositoryDialog/RepositoryListPanel/ItemList/ListItem", ok = "click ConfirmPanel/OKCancelConfirmDialog/OKButton";
            // ListItem indexes are zero-based, so ListItem30 is the 31st cell and ListItem40 the
            // 41st. The role starts with 250 diamonds and pays 10 for the 31st cell, leaving 240,
            // which is less than 650.
            string output = StartTests.Start("--fast", new[] {
                "tapunit Keeper", "click QuestPanel/NPCOptionDialog/OptionContainer/ListItem0/Button",
                cell + "30/ItemSlot", ok, "wait 1", cell + "40/ItemSlot", "show ConfirmPanel", ok, "wait 1", "show ConfirmPanel", "click ConfirmPanel/OKCancelConfirmDialog/CancelButton",
                "click ItemPanel/RepositoryDialog/BagListPanel/ItemList/ListItem0/ItemSlot", "click ItemDetailPanel/ItemDetailDialog/ItemTransferButton",
                "wait 1", "show ItemPanel/RepositoryDialog/RepositoryListPanel", "click ItemPanel/RepositoryDialog/Close",
                "click MainUIPanel/BottomFunctionDialog/BagButton", "click ItemPanel/BagDialog/ItemPage/ItemListPanel/ItemList/ListItem35/ItemSlot", "show ConfirmPanel" });
            // The server's reply is echoed in the output as "->", the message name, then its
            // field=value pairs.
            Assert.Contains("-> ReplyItemOpResult op_type=9 global_index=1 reason_type=32", output);
            // The next cells' price starts after the one bought; the role is short of it.
            Assert.Contains("Content: \"Open more warehouse cells for 650 diamonds (bound ones first)?\"", output);
            Assert.Contains("Content: \"You don't have enough diamonds. Top up?\"", output);
            Assert.Contains("RepositoryListPanel/ItemList/ListItem0 row: \"5\"", output);
            // ListItem35 is the bag's 36th cell. Clicking it prices the locked cells 31 to 36
            // together at 210.
            Assert.Contains("Content: \"Open more bag cells for 210 diamonds (bound ones first)?\"", output);
            // Its locked cells are drawn without reading a slot the role hasn't opened; each cell has its price.
            Assert.DoesNotContain("GetItemInstBySlot index out of range", output);
            Assert.DoesNotContain("can't find the template:", output);
        }
    }
}
