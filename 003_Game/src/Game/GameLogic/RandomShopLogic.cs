/*
 * Runs a paged shop whose stock comes from the server, and keeps its dialog in step with that
 * stock. The constructor registers the open-shop and buy reply handlers and makes this object the
 * RandomShopManager's listener. Server replies go into the manager, and the manager's
 * notifications come back through the listener methods. Those methods redraw only when the changed
 * shop is the one shown and the dialog is visible. Opening checks an activity gate, loads the
 * panel asynchronously, creates the dialog once and asks the server for a shop's data only the
 * first time. m_showShopID and m_curPage are shared by every draw, and a clicked item index is
 * held in m_curBuyItemIndex until the player confirms the purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.Pool;
using World;
using World.AoI;
using World.Item;
using Data;
using Module;
using TELNERIO.Proto;
using PKit;


namespace Game.GameLogic
{
    /// <summary>
    /// 随机商店逻辑
    /// </summary>
    public class RandomShopLogic : LogicBase, IRandomShopListener
    {
        /// <summary>
        /// 每页最多显示的物品数量
        /// </summary>
        public const ushort PAGE_MAX_ITEM_COUNT = 6;


        #region static functions

        /// <summary>
        /// Created on the first Instance() call. The constructor's message registrations and
        /// listener hookup therefore also happen only then.
        /// </summary>
        static RandomShopLogic _ins;

        #endregion

        /// <summary>
        /// One-based page number. UpdateTotalPageAndCurrentPage sets it to 1 whenever the shop has
        /// at least one item. GetBeginIndex and GetEndIndex derive the visible index range from it.
        /// </summary>
        private ushort m_curPage;  //cur show page
        /// <summary>
        /// Shop whose data the dialog shows. It is reset to 0 on close, so manager notifications
        /// for a previously shown shop no longer match and are ignored.
        /// </summary>
        private ushort m_showShopID; //cur show shopID

        /// <summary>
        /// Null until the panel asset has loaded and CreateDialog succeeds. The dispose handler
        /// sets it back to null, so the next open loads and creates a fresh dialog.
        /// </summary>
        private Game.UI.RandomShopDialog m_randomShopDlg; //random shop dialog

        /// <summary>
        /// List index of the item clicked in OnClickBuyButton. It is held until the confirmation
        /// notice calls ConfirmBuyShopItem, which reads the list again and checks this index
        /// against its current size.
        /// </summary>
        private int m_curBuyItemIndex; //used for message callBack

        public RandomShopLogic()
        {
            // Both handlers feed server replies into RandomShopManager. They do not touch the
            // dialog directly.
            MessageCenter.Instance().Register<SS2C_Shop.ReplyOpenRanodmShop>(OnNetReplyOpenRanodmShop);
            MessageCenter.Instance().Register<SS2C_Shop.ReplyBuyRandomShopResult>(OnNetReplyBuyRandomShopResult);

            // Lets the manager's notifications reach this object through its IRandomShopListener
            // methods.
            WorldSingleton<RandomShopManager>.Instance().SetListener(this);
        }

        #region 本类
        /// <summary>
        /// 获取RandomShopLogic.
        /// </summary>
        public static RandomShopLogic Instance()
        {
            if (_ins == null)
            {
                _ins = new RandomShopLogic();
            }

            return _ins;
        }

        public override void Clear()
        {
            base.Clear();

            // Besides the base cleanup, empties the shared shop manager as well.
            WorldSingleton<RandomShopManager>.Instance().Clear();
        }

        #endregion

        #region 协议处理

        /// <summary>
        /// 打开商店反馈
        /// </summary>
        private void OnNetReplyOpenRanodmShop(SS2C_Shop.ReplyOpenRanodmShop ss2c_message)
        {
            // Marks the shop as fetched. UpdateRandomShopDialog then skips the open request for
            // this shop on later openings.
            if (!WorldSingleton<RandomShopManager>.Instance().HasRequestData(ss2c_message.shop_id))
            {
                WorldSingleton<RandomShopManager>.Instance().SetRequestDataSign(ss2c_message.shop_id, true);
            }

            // Stores the item list from the reply under the shop ID. Later draws and buy clicks
            // read their items from here.
            WorldSingleton<RandomShopManager>.Instance().RefreshShopData(ss2c_message.shop_id, ss2c_message.data_vec);
        }

        /// <summary>
        /// 商店购买反馈
        /// </summary>
        private void OnNetReplyBuyRandomShopResult(SS2C_Shop.ReplyBuyRandomShopResult ss2c_message)
        {
            // Only a successful purchase changes local stock, through the slot and count sent
            // back. A failure is only logged and shows nothing to the player.
            if (ss2c_message.result_type == SS2C_Shop.ResultType.SUCCESS)
            {
                WorldSingleton<RandomShopManager>.Instance().UpdateShopInst(ss2c_message.shop_id, ss2c_message.slot, ss2c_message.count);
            }
            else
            {
                Log.Error("RandomShopLogic.OnNetReplyBuyRandomShopResult() error result" + ss2c_message.result_type);
            }
        }

        /// <summary>
        /// 请求打开商店
        /// </summary>
        private void NetRequestOpenRandomShop(ushort shopID)
        {
            // Sent without waiting. The answer arrives later through OnNetReplyOpenRanodmShop.
            C2SS_Shop.RequestOpenRandomShop request = new C2SS_Shop.RequestOpenRandomShop();
            request.shop_id = shopID;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// 请求刷新随机商店
        /// </summary>
        private void NetRequestRefreshRandomShop(ushort shopID, bool isHighLevelRefresh)
        {
            C2SS_Shop.RequestRefreshRandomShop request = new C2SS_Shop.RequestRefreshRandomShop();
            request.shop_id = shopID;
            // The only caller in this class, OnConfirmRefreshRandomShop, always passes false here.
            request.is_high_refresh = isHighLevelRefresh;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// 请求购买货品
        /// </summary>
        private void NetRequestRandomShopBuy(ushort shopID, ushort slot, ushort count)
        {
            // Both callers in this class pass a count of 1. The slot is the item's index in the
            // manager's list for that shop.
            C2SS_Shop.RequestRandomShopBuy request = new C2SS_Shop.RequestRandomShopBuy();
            request.shop_id = shopID;
            request.slot = slot;
            request.count = count;
            CommManager.Instance().Send(request);
        }
        #endregion

        #region 数据处理
        /// <summary>
        /// 刷新商店
        /// </summary>
        public void OnRefreshRandomShop(ushort shopID)
        {
            // Refreshes for other shops are ignored, and so are refreshes that arrive while the
            // dialog is missing or hidden. A redraw goes through UpdateShopIntroduce, which
            // returns the view to page 1.
            if (m_showShopID == shopID)
            {
                if (IsRandomShopDialogShow())
                {
                    UpdateShopIntroduce();
                }
            }
        }

        /// <summary>
        /// 商店物品剩余数量发生变化
        /// </summary>
        public void OnUpdateLeftCount(int index, RandomShopInst randomShopInst)
        {
            if (m_showShopID == randomShopInst.GetShopID())
            {
                if (IsRandomShopDialogShow())
                {
                    // Only a slot on the current page is redrawn. Example: on page 2 the range is
                    // 6 to 11, so an update for index 4 is dropped.
                    int beginIndex = GetBeginIndex();
                    int endIndex = GetEndIndex();
                    if (index >= beginIndex && index <= endIndex)
                    {
                        UpdateShopItem(index, randomShopInst);
                    }
                }
            }
        }

        /// <summary>
        /// 银元宝发生变化
        /// </summary>
        public void OnSmoneyChange()
        {
            // These currency and limit hooks check visibility first, because the Update methods
            // they call use m_randomShopDlg without a null check.
            if (IsRandomShopDialogShow())
            {
                UpdateSmoney();
            }
        }

        /// <summary>
        /// 绑定银元宝发生变化
        /// </summary>
        public void OnBindSmoneyChange()
        {
            if (IsRandomShopDialogShow())
            {
                UpdateBindSmoney();
            }
        }

        /// <summary>
        /// 刷新CD发生变化
        /// </summary>
        public void OnRefreshCDChange()
        {
            if (IsRandomShopDialogShow())
            {
                UpdateRefreshCD();
            }
        }

        /// <summary>
        /// 购买次数发生变化
        /// </summary>
        public void OnBuyCountChange()
        {
            if (IsRandomShopDialogShow())
            {
                UpdateBuyCount();
            }
        }
        #endregion

        #region 界面处理
        /// <summary>
        /// 商店开放条件
        /// </summary>
        private bool IsRandomShopOpen(ushort shopID)
        {
            // Shop 1 is tied to activity 18. Any other shop ID keeps activity 0, and the result is
            // whatever the activity manager reports for that ID.
            ushort activity = 0;

            if (shopID == 1)
            {
                activity = 18;
            }

            return WorldSingleton<WorldActivityManager>.Instance().IsOpenWorldActivity(activity);
        }

        /// <summary>
        /// 打开随机商店
        /// </summary>
        public void OpenRandomShopDialog(ushort shopID)
        {
            if (!IsRandomShopOpen(shopID))
            {
                // A closed shop shows a tip and returns before m_showShopID changes, so the
                // previous state stays intact.
                SystemInfoManager.Instance().ShowSystemInfo(SystemTips.TIPS_COMM_SHOP_1);
                return;
            }

            // Set before the asynchronous load so that the completion callback draws this shop.
            m_showShopID = shopID;

            if (m_randomShopDlg == null)
            {
                // On the first open the panel is loaded asynchronously. Creating and drawing the
                // dialog wait for LoadRandomShopDlgAssetComplete.
                Game.UI.UIAssets.LoadUIPanel("ShopPanel.dat", LoadRandomShopDlgAssetComplete);
            }
            else
            {
                UpdateRandomShopDialog();
            }
        }

        void LoadRandomShopDlgAssetComplete(float progress)
        {
            // Progress reports below 1 are ignored. Only the finished load goes on to create and
            // draw the dialog.
            if (progress >= 1f)
            {
                UpdateRandomShopDialog();
            }
        }

        /// <summary>
        /// 刷新商店界面
        /// </summary>
        void UpdateRandomShopDialog()
        {
            // The dialog is created only once, and the close and dispose handlers are attached
            // only then, so reopening does not subscribe them twice.
            if (m_randomShopDlg == null)
            {
                m_randomShopDlg = Game.UI.UIAssets.CreateDialog<Game.UI.RandomShopDialog>("ShopPanel.dat", "RandomShopDialog");

                if (m_randomShopDlg == null)
                {
                    // If creation fails, the method returns with nothing shown and m_randomShopDlg
                    // still null.
                    return;
                }

                AddDialog(m_randomShopDlg);

                // Close resets only the shown shop ID and keeps the dialog object. Dispose drops
                // the reference.
                m_randomShopDlg.closeDialogHandle += OnCloseRandomShopDialog;
                m_randomShopDlg.disposeHandle += OnDestroyRandomShopDialog;
            }

            // Shown before UpdateShopIntroduce, which draws nothing unless IsRandomShopDialogShow
            // passes.
            m_randomShopDlg.Show();

            // The open request goes out only for a shop not yet fetched. Until its reply arrives,
            // the list is null, so no items are drawn, but the currency, countdown and limit
            // fields are still filled.
            if (!WorldSingleton<RandomShopManager>.Instance().HasRequestData(m_showShopID))
            {
                NetRequestOpenRandomShop(m_showShopID);
            }

            UpdateShopIntroduce();
        }

        void OnDestroyRandomShopDialog()
        {
            m_randomShopDlg = null;
        }

        /// <summary>
        /// 随机商店初始化是否已经完成
        /// 可能商店界面没有加载完成
        /// </summary>
        bool IsRandomShopDialogShow()
        {
            // Both parts are needed: the dialog is null while the panel is loading or after
            // dispose, and it can exist but be hidden after a close.
            return (m_randomShopDlg != null && m_randomShopDlg.IsShow());
        }

        /// <summary>
        /// 关闭随机商店
        /// </summary>
        public void OnCloseRandomShopDialog()
        {
            // Only the ID is cleared. The dialog object stays for reuse on the next open.
            m_showShopID = 0;
        }


        #region 界面相关数据

        /// <summary>
        /// 更新商店介绍文字和界面数据
        /// </summary>
        void UpdateShopIntroduce()
        {
            if (!IsRandomShopDialogShow())
            {
                return;
            }

            // The introduce text table is indexed by shop ID, so every shop ID that can be shown
            // needs an entry.
            m_randomShopDlg.SetShopIntroduce(GlobalStringData.RANDOM_SHOP_INTRODUCE[m_showShopID]);

            // Resets paging and redraws the items, then fills the currency, refresh countdown and
            // buy-limit fields of the same dialog.
            UpdateTotalPageAndCurrentPage();

            UpdateSmoney();
            UpdateBindSmoney();
            UpdateRefreshCD();
            UpdateBuyCount();
        }

        /// <summary>
        /// 更新总页数值和当前页数值
        /// </summary>
        void UpdateTotalPageAndCurrentPage()
        {
            List<RandomShopInst> randomShopInstList = WorldSingleton<RandomShopManager>.Instance().GetShopData(m_showShopID);

            if (randomShopInstList == null)
            {
                return;
            }

            // Ceiling division: 13 items give (13+5)/6 = 3 pages, 12 give 2, and 0 give 0.
            int totalPage = (randomShopInstList.Count + (int)PAGE_MAX_ITEM_COUNT - 1) / (int)PAGE_MAX_ITEM_COUNT;

            // With zero items m_curPage keeps its earlier value instead of being set to 1.
            if (totalPage > 0)
            {
                m_curPage = 1;
            }

            m_randomShopDlg.SetTotalPage(totalPage);
            m_randomShopDlg.SetCurPage(m_curPage);

            UpdateCurPageShopItem();
        }

        /// <summary>
        /// 更新当前页
        /// </summary>
        void UpdateCurPageShopItem()
        {
            // Cleared first, so a shorter page or a missing list leaves no earlier entries on
            // screen.
            m_randomShopDlg.RemoveAllShopItem();

            List<RandomShopInst> randomShopInstList = WorldSingleton<RandomShopManager>.Instance().GetShopData(m_showShopID);

            if (randomShopInstList == null)
            {
                return;
            }

            RandomShopInst randomShopInst = null;
            int beginIndex = GetBeginIndex();
            int endIndex = GetEndIndex();

            // The range is inclusive and can run past the list. Example: 13 items on page 3 give
            // 12 to 17, and indices 13 to 17 are skipped.
            for (int i = beginIndex; i <= endIndex; ++i)
            {
                if (i >= randomShopInstList.Count)
                {
                    continue;
                }

                randomShopInst = randomShopInstList[i];

                // A null entry is logged and skipped so that the rest of the page still draws.
                if (randomShopInst == null)
                {
                    Log.Error("RandomShopLogic.UpdateCurPageShopItem() find empty data" + i);
                    continue;
                }

                UpdateShopItem(i, randomShopInst);
            }
        }

        /// <summary>
        /// 更新商店单项
        /// </summary>
        void UpdateShopItem(int refreshIndex, RandomShopInst randomShopInst)
        {
            if (randomShopInst == null)
            {
                return;
            }

            ItemTemplate itemTemplate = randomShopInst.GetItemTemplate();
            RandomShopTemplate randomShopTemplate = randomShopInst.GetRandomShopTemplate();

            if (itemTemplate == null || randomShopTemplate == null)
            {
                return;
            }

            // Only the first consume entry is shown. With none, the icon is empty and the price is
            // 0.
            PublicConsumeInfo consumeInfo = randomShopTemplate.GetFirstConsumeInfo();

            string consumeIcon = consumeInfo == null ? string.Empty : GetConsumeIcon(consumeInfo.ConsumeType, consumeInfo.ConsumeTemplateID);
            int price = consumeInfo == null ? 0 : consumeInfo.ConsumeCount;

            // Taken from SimplePool. The fields set below describe one slot for the dialog.
            Game.UI.RandomShopItemData itemData = SimplePool<Game.UI.RandomShopItemData>.FromPool();
            {
                itemData.sequenceID = randomShopInst.GetSequenceID();
                // Holds the index within the whole shop list, not the position on the page.
                itemData.slot = refreshIndex;
                itemData.consumeIcon = consumeIcon;
                itemData.price = price;
                // Every item is given the same global discount value.
                itemData.discountPercent = GlobalValueData.BLACK_MARKET_DISCOUNT;
                // Marked as bought only when the remaining stock is exactly zero.
                itemData.hasBuy = (randomShopInst.GetRemainStockCount() == 0);
                itemData.stackCount = (ushort)randomShopTemplate.ItemStackCount;
                itemData.itemTemplate = itemTemplate;
            }

            m_randomShopDlg.UpdateShopItem(itemData);
        }

        /// <summary>
        /// 更新银元宝
        /// </summary>
        void UpdateSmoney()
        {
            string showValue = string.Format("{0}", MainPlayer.Instance().GetSMoney());
            m_randomShopDlg.SetSmoney(showValue);
        }

        /// <summary>
        /// 绑定银元宝
        /// </summary>
        void UpdateBindSmoney()
        {
            string showValue = string.Format("{0}", MainPlayer.Instance().GetBindingSMoney());
            m_randomShopDlg.SetBindSmoney(showValue);
        }

        /// <summary>
        /// 更新刷新CD
        /// </summary>
        void UpdateRefreshCD()
        {
            if (m_randomShopDlg == null)
            {
                return;
            }

            // The countdown is the next scheduled refresh time minus the server's current time.
            // Example: 5000 and 4700 give 300.
            int nextTriggerTime = WorldSingleton<TriggerManager>.Instance().GetNextTriggerTime((ushort)TELNERIO.Common.PublicTriggerDef.PropertyType.RANDOM_SHOP_REFRESH);

            int curTime = WorldSingleton<ServerTime>.Instance().GetRealTime();

            // A refresh time already in the past is logged, and the dialog's countdown is left
            // unchanged.
            if (nextTriggerTime < curTime)
            {
                Log.Error("RandomShopLogic.UpdateRefreshCD remain time < 0???");
                return;
            }

            m_randomShopDlg.SetRefreshCD(nextTriggerTime - curTime);
        }

        /// <summary>
        /// 更新购买限制
        /// </summary>
        void UpdateBuyCount()
        {
            int orange, green;

            // The two out values fill the two-value format string. The return value is not used
            // here.
            GetRandomShopLimitCount(out orange, out green);

            string buyCount = string.Format(GlobalStringData.TWO_VALUE_FORMAT, orange, green);
            m_randomShopDlg.SetBuyCount(buyCount);
        }

        /// <summary>
        /// 获取限制次数限制
        /// return 漩涡的次数
        /// </summary>
        int GetRandomShopLimitCount(out int orange, out int green)
        {
            // OnClickBuyButton tests this return value and refuses the purchase when it is zero or
            // less.
            return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount((ushort)TELNERIO.Common.RoleDef.LimitPropertyType.RANDOM_SHOP_BUY_COUNT, out orange, out green);
        }

        int GetRandomShopLimitData()
        {
            // Callers add 1 to this value to get the index passed to the refresh consume lookups.
            return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData((ushort)TELNERIO.Common.RoleDef.LimitPropertyType.RANDOM_SHOP_REFRESHED_COUNT);
        }
        #endregion

        #region 点击接口

        /// <summary>
        /// 获取商店开始的数据
        /// </summary>
        int GetBeginIndex()
        {
            // Page 1 gives 0 and page 2 gives 6. Page 0 would give -6, which is clamped to 0.
            int beginIndex = (m_curPage - 1) * (int)PAGE_MAX_ITEM_COUNT;

            if (beginIndex < 0)
            {
                return 0;
            }
            else
            {
                return beginIndex;
            }
        }

        /// <summary>
        /// 获取商品结束的数据
        /// </summary>
        int GetEndIndex()
        {
            // Inclusive last index: page 1 gives 5 and page 2 gives 11. Page 0 would give -1,
            // clamped to 0, so that page covers index 0 only.
            int endIndex = m_curPage * (int)PAGE_MAX_ITEM_COUNT - 1;

            if (endIndex < 0)
            {
                return 0;
            }
            else
            {
                return endIndex;
            }
        }

        string GetConsumeIcon(ushort consumeType, uint consumeValue)
        {
            // An item consume takes the item's own icon, or an empty string if its template is
            // missing. The listed currency types index the icon table by type. Anything else is
            // logged and gets no icon.
            switch (consumeType)
            {
                case ShopDef.ConsumeType.ITEM:
                    {
                        ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(consumeValue);
                        return itemTemplate == null ? string.Empty : itemTemplate.Icon;
                    }
                case ShopDef.ConsumeType.MONEY:
                case ShopDef.ConsumeType.SMONEY:
                case 3:
                case ShopDef.ConsumeType.GROUPCONTRIBUTION:
                case 6:
                case 7:
                case 8:
                case ShopDef.ConsumeType.FACTION_CREDIT_VALUE:
                case ShopDef.ConsumeType.LADDER_CREDIT:
                case ShopDef.ConsumeType.BIND_SMONEY:
                    {
                        // The icon table has to reach the largest type listed above.
                        return GlobalStringData.RANDOM_SHOP_CONSUME_TYPE_ICON[consumeType];
                    }
                default:
                    {
                        Log.Error("RandomShopLogic.GetConsumeIcon() no find type" + consumeType);
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// 设置当前页数
        /// </summary>
        public void SetCurrentPage(ushort page)
        {
            // Ignored while the dialog is hidden or the page is unchanged. A page past the last
            // one draws nothing, because UpdateCurPageShopItem skips indices beyond the list.
            if (!IsRandomShopDialogShow())
            {
                return;
            }

            if (m_curPage == page)
            {
                return;
            }

            m_curPage = page;
            UpdateCurPageShopItem();
        }

        public void OnClickRefreshButton()
        {
            // With the client pre-check on, a notice shows the cost of the next refresh and
            // whether it can be paid, and sending waits for OnConfirmRefreshRandomShop. With it
            // off, the request is sent at once.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                {
                    // A stored value of 2 looks up the cost entry for index 3.
                    int refreshConsume = CommercialLogic.Instance().GetActionConsumeValue((ushort) TELNERIO.Common.PublicActionDef.PublicActionType.RAND_SHOP_MANUAL_REFRESH, GetRandomShopLimitData() + 1);
                    bool canConsume = CommercialLogic.Instance().CheckActionConsume((ushort) TELNERIO.Common.PublicActionDef.PublicActionType.RAND_SHOP_MANUAL_REFRESH, GetRandomShopLimitData() + 1, false);
                    SystemInfoArgs systemInfoArgs = new SystemInfoArgs(1);
                    systemInfoArgs.SetValue(0, refreshConsume);

                    ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.CONSUME_RANDOM_SHOP_REFRESH, canConsume, SystemTips.TIPS_COMM_REFRESH_SHOP, systemInfoArgs, OnConfirmRefreshRandomShop);
                    return;
                }
            }

            OnConfirmRefreshRandomShop();
        }

        void OnConfirmRefreshRandomShop()
        {
            // Stays 0 when the pre-check is off, so the logged action then records zero.
            int consumeSMoneyValue = 0;
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                consumeSMoneyValue = GetRandomShopLimitData() + 1;
                // Checked again after confirmation, this time with true as the last argument. A
                // failed check returns without sending anything.
                if (!CommercialLogic.Instance().CheckActionConsume((ushort)TELNERIO.Common.PublicActionDef.PublicActionType.RAND_SHOP_MANUAL_REFRESH, consumeSMoneyValue, true))
                {
                    return;
                }
            }

            // Logged before the request is sent, whatever the server later answers.
            CommercialLogic.Instance().LogActionEvent(ClientAction.COMMERCIAL_SHOP_USE_SMONEY, (int)TELNERIO.Common.PublicActionDef.PublicActionType.RAND_SHOP_MANUAL_REFRESH, consumeSMoneyValue);
            NetRequestRefreshRandomShop(m_showShopID, false);
        }

        /// <summary>
        /// 购买特惠商品
        /// </summary>
        public void OnClickBuyButton(int curBuyItemIndex)
        {
            // Stored first. ConfirmBuyShopItem reads it back once the player confirms.
            m_curBuyItemIndex = curBuyItemIndex;

            List<RandomShopInst> randomShopInstList = WorldSingleton<RandomShopManager>.Instance().GetShopData(m_showShopID);

            if (randomShopInstList == null)
            {
                return;
            }

            if (curBuyItemIndex < 0 || curBuyItemIndex >= randomShopInstList.Count)
            {
                return;
            }

            // With the pre-check on, the code checks in turn that the shop is still open, that the
            // buy limit is above zero, that the entry and its templates exist, and that stock
            // remains. It then shows a confirmation notice, and the request waits for
            // ConfirmBuyShopItem.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                {
                    if (!IsRandomShopOpen(m_showShopID))
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(SystemTips.TIPS_COMM_SHOP_1);
                        return;
                    }
                }

                {
                    int orangeCount, greenCount;

                    if (GetRandomShopLimitCount(out orangeCount, out greenCount) <= 0)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(SystemTips.TIPS_COMM_SHOP_2);
                        return;
                    }
                }

                {
                    RandomShopInst randomShopInst = randomShopInstList[curBuyItemIndex];

                    if (randomShopInst == null)
                    {
                        Log.Error("RandomShopLogic.OnClickBuyButton() no find RandomShopInst");
                        return;
                    }

                    RandomShopTemplate randomShopTemplate = randomShopInst.GetRandomShopTemplate();
                    ItemTemplate itemTemplate = randomShopInst.GetItemTemplate();

                    if (randomShopTemplate == null || itemTemplate == null)
                    {
                        Log.Error("RandomShopLogic.OnClickBuyButton() no find Template" + m_showShopID + "&&" + curBuyItemIndex);
                        return;
                    }

                    if (randomShopInst.GetRemainStockCount() <= 0)
                    {
                        Log.Error("RandomShopLogic.OnClickBuyButton() stock count is 0");
                        return;
                    }

                    PublicConsumeInfo publicConsumeInfo = randomShopTemplate.GetFirstConsumeInfo();

                    // Without consume info no notice is shown, and execution falls through to send
                    // the buy request directly, without ConfirmBuyShopItem's bag checks.
                    if (publicConsumeInfo != null)
                    {
                        // The price text is the consume count followed by the name for its consume
                        // type, taken from SHOP_MAIN_CONSUME.
                        string itemName = string.Format("{0}{1}", publicConsumeInfo.ConsumeCount, GlobalStringData.SHOP_MAIN_CONSUME[publicConsumeInfo.ConsumeType]);

                        SystemInfoArgs systemInfoArgs = new SystemInfoArgs(3);
                        systemInfoArgs.SetValue(0, itemTemplate.Name);
                        // The quantity shown is 1, matching the count sent in the request.
                        systemInfoArgs.SetValue(1, 1);
                        systemInfoArgs.SetValue(2, itemName);

                        // True only when CantBuyShopItem returns 0.
                        bool showBuyNoMore = randomShopTemplate.CantBuyShopItem() == 0;

                        ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.CONSUME_RANDOM_SHOP_BUY, showBuyNoMore, SystemTips.TIPS_WORD_BUY_CONFIRM, systemInfoArgs, ConfirmBuyShopItem);
                        return;
                    }
                }
            }

            // Reached when the pre-check is off, or when the item has no consume info.
            NetRequestRandomShopBuy(m_showShopID, (ushort)curBuyItemIndex, 1);
        }

        void ConfirmBuyShopItem()
        {
            // The list is read again here because the notice stays open while server replies may
            // replace it. An index now out of range drops the purchase without a message.
            List<RandomShopInst> randomShopInstList = WorldSingleton<RandomShopManager>.Instance().GetShopData(m_showShopID);

            if (randomShopInstList == null)
            {
                return;
            }

            if (m_curBuyItemIndex < 0 || m_curBuyItemIndex >= randomShopInstList.Count)
            {
                return;
            }


            RandomShopInst randomShopInst = randomShopInstList[m_curBuyItemIndex];

            if (randomShopInst == null)
            {
                Log.Error("RandomShopLogic.ConfirmBuyShopItem() no find RandomShopInst");
                return;
            }

            RandomShopTemplate randomShopTemplate = randomShopInst.GetRandomShopTemplate();
            ItemTemplate itemTemplate = randomShopInst.GetItemTemplate();

            if (randomShopTemplate == null || itemTemplate == null)
            {
                Log.Error("RandomShopLogic.ConfirmBuyShopItem() no find Template" + m_showShopID + "&&" + m_curBuyItemIndex);
                return;
            }

            {
                if (DebugLogic.Instance().GetClientPreCheck())
                {
                    {
                        //物品的拥有数量
                        int haveCount = BagManager.Instance().GetItemCountByTemplateID((uint)itemTemplate.ItemTypeID);

                        // An OwnMax of 0 or less skips this check. Example: OwnMax 10, 8 held and
                        // a stack of 3 gives 11, which is over 10, so the purchase is blocked.
                        if (itemTemplate.OwnMax > 0 && haveCount + randomShopTemplate.ItemStackCount > itemTemplate.OwnMax)
                        {
                            SystemInfoManager.Instance().ShowSystemInfo(SystemTips.TIPS_COMM_ITEM_2);
                            return;
                        }
                    }

                    {
                        //背包足够空位
                        if (BagManager.Instance().GetEmptySlotCount() == 0)
                        {
                            // Blocks only when the bag has no empty slot at all. One free slot is
                            // enough to pass.
                            SystemInfoManager.Instance().ShowSystemInfo(SystemTips.TIPS_COMM_BAG_1);
                            return;
                        }
                    }
                }

                // Reached after all checks pass, or directly when the pre-check is off.
                NetRequestRandomShopBuy(m_showShopID, (ushort)m_curBuyItemIndex, 1);
            }
        }
        #endregion


        #endregion

    }
}
