/*
 * Shows fixed shops whose items come from shop templates, through an IShopLogicListener that draws
 * them. Opening records the shop ID, loads the panel asynchronously, creates ShopDialog once and
 * registers it with CommonShopLogic. When the window opens, UpdateShop runs with CommonShopLogic
 * as the listener. It filters the shop's templates, sets the title, text and currency name, and
 * then paginates. The listener, the filtered template group, the page number and the page size are
 * shared state, and nothing is drawn unless a listener is set and reports the shop as shown.
 * Buying sends the slot, template and stack count; a failure, whether a server reply code or a
 * local condition bit, is turned into a consume index whose name fills a system tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using World;
using World.AoI;
using Data;
using Module;
using PKit;
using ConsumeType = Game.GameLogic.ShopConsumeType;


namespace Game.GameLogic
{
    /// <summary>
    /// 商店协议和数据逻辑
    /// </summary>
    public class ShopLogic : LogicBase
    {
        #region static functions

        /// <summary>
        /// Created on the first Instance() call, which is also when the buy-result handler is
        /// registered.
        /// </summary>
        static ShopLogic _ins;

        #endregion

        #region 界面相关
        /// <summary>
        /// Changed only through UpdateShopID, which also reloads m_shopInfoTemplate.
        /// </summary>
        private ushort m_showShopID; //显示的商店ID
        /// <summary>
        /// Its main consume type decides which currency-change hooks redraw the owned amount.
        /// </summary>
        private ShopInfoTemplate m_shopInfoTemplate; //显示的商店数据模板
        /// <summary>
        /// Null until created in UpdateShopDialog. OnShopWindowDisposed clears it again.
        /// </summary>
        private Game.UI.ShopDialog m_shopDlg; //商店模板界面
        #endregion

        #region 界面逻辑层面数据
        /// <summary>
        /// Replaced on every UpdateShop call. While it is null, IsBuyShopOpen is false and every
        /// drawing method returns early.
        /// </summary>
        private IShopLogicListener m_shopListener; //商店显示监听
        #endregion

        #region 页面显示相关
        /// <summary>
        /// Filtered copy of the shop's templates, refilled by UpdateShopInfo. Pages are taken from
        /// it.
        /// </summary>
        private TradeShopTemplateGroup m_showTradeShopTemplateGroup = new TradeShopTemplateGroup(); //当前显示的物品数据
        /// <summary>
        /// One-based page number. It is 0 when the filtered list is empty, and RefreshShopItem then
        /// draws nothing.
        /// </summary>
        private int m_curPage;  //记录当前的页数
        /// <summary>
        /// Only a default, replaced by the listener's GetCountPerPage in UpdateShop. It must be
        /// positive, because SetTotalPageCount divides by it.
        /// </summary>
        private int m_countPerPage = 6; //可购买物品开放条件的每页显示的数量
        #endregion

        public ShopLogic()
        {
            //监听商店购买物品结果
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Shop.ReplyShopBuyResult>(OnReplyShopBuyResult);
        }

        /// <summary>
        /// 获取ShopLogic.
        /// </summary>
        public static ShopLogic Instance()
        {
            if (_ins == null)
            {
                _ins = new ShopLogic();
            }

            return _ins;
        }

        #region 协议管理

        /// <summary>
        /// 商店购买物品返回.
        /// </summary>
        private void OnReplyShopBuyResult(TELNERIO.Proto.SS2C_Shop.ReplyShopBuyResult ss2c)
        {
            // A successful purchase needs no action here. Failures are logged and then turned into
            // a tip below.
            if (ss2c.result_type == TELNERIO.Proto.SS2C_Shop.ResultType.SUCCESS)
            {
                //购买成功
                return;
            }
            //购买不成功
            Module.Log.Info("商店购买物品结果 errorCode:" + ss2c.result_type);

            // An index of 0 means no currency tip. Codes 8 and 9 show their own item and bag tips
            // instead, and unknown codes only produce the log line.
            int showErrorConsumeIndex = 0;

            switch(ss2c.result_type)
            {
                // Each reply code maps to a consume index. Example: code 5 gives the item consume
                // and code 16 gives ladder credit. Codes 4, 7, 13 and 14 give bare indices 3, 6, 7
                // and 8.
                case 2:
                    {
                        showErrorConsumeIndex = ConsumeType.CONSUME_TYPE_MONEY;
                    }
                    break;
                case 3:
                    {
                        showErrorConsumeIndex = ConsumeType.CONSUME_TYPE_SMONEY;
                    }
                    break;
                case 4:
                    {
                        showErrorConsumeIndex = 3;
                    }
                    break;
                case 5:
                    {
                        showErrorConsumeIndex = ConsumeType.CONSUME_TYPE_ITEM;
                    }
                    break;
                case 6:
                    {
                        showErrorConsumeIndex = ConsumeType.CONSUME_TYPE_GUILD_CONTRIBUTION;
                    }
                    break;
                case 7:
                    {
                        showErrorConsumeIndex = 6;
                    }
                    break;
                case 8:
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(SystemTips.TIPS_COMM_ITEM_2);
                    }
                    break;
                case 9:
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(SystemTips.TIPS_COMM_BAG_1);
                    }
                    break;
                case 13:
                    {
                        showErrorConsumeIndex = 7;
                    }
                    break;
                case 14:
                    {
                        showErrorConsumeIndex = 8;
                    }
                    break;
                case 15:
                    {
                        showErrorConsumeIndex = ConsumeType.CONSUME_TYPE_FACTION_CREDIT;
                    }
                    break;
                case 16:
                    {
                        showErrorConsumeIndex = ConsumeType.CONSUME_TYPE_LADDER_CREDIT;
                    }
                    break;
                default:
                    break;

            };

            // The index selects the currency name for the tip through GetShopMainConsumeTitle.
            if (showErrorConsumeIndex != 0)
            {
                SystemInfoArgs systemInfoArgs = new SystemInfoArgs(1);
                systemInfoArgs.SetValue(0, GetShopMainConsumeTitle((int)showErrorConsumeIndex));
                SystemInfoManager.Instance().ShowSystemInfo(SystemTips.TIPS_COMM_ENOUGH_CONSUMPTION, systemInfoArgs);
                return;
            }
        }

        /// <summary>
        /// 请求购买特惠商品
        /// </summary>
        private void NetRequestShopBuy(ushort shopID, ushort slot, uint itemTemplateID, ushort desireCount)
        {
            // The request carries the template ID, and its count is the full stack count.
            TELNERIO.Proto.C2SS_Shop.RequestShopBuy ss2c = new TELNERIO.Proto.C2SS_Shop.RequestShopBuy();
            ss2c.shop_id = shopID;
            ss2c.slot = slot;
            ss2c.item_template_id = itemTemplateID;
            ss2c.count = desireCount;

            CommManager.Instance().Send(ss2c);
        }

        #endregion

        #region 事件触发和界面接口

        /// <summary>
        /// 主要货币发生变化
        /// </summary>
        void OnJobCreditChange(int mainConsumeType)
        {
            // Shared by the public change hooks below. It redraws the owned amount only when the
            // shop is shown and its main consume type equals the changed type. Example: a ladder
            // credit change is ignored while a shop priced in faction credit is open.
            if (!IsBuyShopOpen())
            {
                return;
            }

            if (m_shopInfoTemplate == null || m_shopInfoTemplate.MainConsumeType != mainConsumeType)
            {
                return;
            }

            UpdateShopMainConsume();
        }

        /// <summary>
        /// 军团积分发生变化
        /// </summary>
        public void OnJobCreditChange()
        {
            // Each public hook only passes the constant for its own currency to the shared
            // overload.
            OnJobCreditChange((int)ConsumeType.CONSUME_TYPE_JOB_CREDIT);
        }

        /// <summary>
        ///  军团威望发生变化
        /// </summary>
        public void FactionCreditValueChange()
        {
            OnJobCreditChange((int)ConsumeType.CONSUME_TYPE_FACTION_CREDIT);
        }

        /// <summary>
        /// 竞技积分发生变化
        /// </summary>
        public void LadderCreditValueChange()
        {
            OnJobCreditChange((int)ConsumeType.CONSUME_TYPE_LADDER_CREDIT);
        }

        /// <summary>
        /// 军团贡献度发生变化
        /// </summary>
        public void OnGuildContributionChange()
        {
            OnJobCreditChange((int)ConsumeType.CONSUME_TYPE_GUILD_CONTRIBUTION);
        }

        /// <summary>
        /// 打开军团商店
        /// </summary>
        public void OpenFactionShop()
        {
            short playerFactionLevel = MainPlayer.Instance().GetFactionLevel();

            // A faction level of 0 opens nothing. Otherwise the level's template supplies the shop
            // ID.
            if (playerFactionLevel == 0)
            {
                return;
            }

            FactionLevelTemplate factionLevelTemplate = FactionLevelData.Instance().GetFactionLevelTemplate(playerFactionLevel);
            if (factionLevelTemplate == null)
            {
                return;
            }

            OpenShopDialog(factionLevelTemplate.FactionShopID);
        }

        /// <summary>
        /// 打开天梯积分商店
        /// </summary>
        public void OpenLadderShop()
        {
            OpenShopDialog(GlobalValueData.SHOP_LADDER_SCORE_ID);
        }


        /// <summary>
        /// 关闭商店
        /// </summary>
        public void CloseShopDialog()
        {
            if (m_shopDlg != null)
            {
                // Only closes the dialog. The reference is cleared later, by OnShopWindowDisposed,
                // if the dialog is disposed.
                m_shopDlg.Close();
            }
        }

        /// <summary>
        /// 打开商店
        /// 目前使用的是 ShopPanel.dat 中的 ShopDialog模板
        /// </summary>
        public void OpenShopDialog(ushort shopID)
        {
            // Set before the load so that the open handler draws the requested shop.
            UpdateShopID(shopID);

            if (m_shopDlg == null)
            {
                // On the first open the panel is loaded asynchronously, and creation waits for
                // LoadShopDlgAssetComplete.
                Game.UI.UIAssets.LoadUIPanel("ShopPanel.dat", LoadShopDlgAssetComplete);
            }
            else
            {
                UpdateShopDialog();
            }
        }

        void LoadShopDlgAssetComplete(float progress)
        {
            // Progress reports below 1 are ignored. Only the finished load creates or shows the
            // dialog.
            if (progress >= 1f)
            {
                UpdateShopDialog();
            }
        }

        /// <summary>
        /// 刷新商店界面
        /// </summary>
        void UpdateShopDialog()
        {
            // Created once. Its event handlers and the CommonShopLogic registration happen only at
            // creation.
            if (m_shopDlg == null)
            {
                m_shopDlg = Game.UI.UIAssets.CreateDialog<Game.UI.ShopDialog>("ShopPanel.dat", "ShopDialog");

                if (m_shopDlg == null)
                {
                    return;
                }

                AddDialog(m_shopDlg);

                //监听界面事件
                m_shopDlg.openDialogHandle += OnShopWindowOpen;
                m_shopDlg.disposeHandle += OnShopWindowDisposed;

                //注册商店显示接口.
                CommonShopLogic.Instance().SetShopDialog(m_shopDlg);
            }

            // Items are not drawn here. Drawing happens in OnShopWindowOpen, which is attached to
            // the dialog's open event.
            m_shopDlg.Show();
        }

        void OnShopWindowOpen()
        {
            // Each open registers the dialog with the GUI dialog manager, then draws the current
            // shop with CommonShopLogic as the listener.
            Game.UI.GUIDialogManager.Instance().AddDialog(m_shopDlg, false);

            UpdateShop(m_showShopID, CommonShopLogic.Instance());
        }

        void OnShopWindowDisposed()
        {
            //商店界面显示接口 置空
            CommonShopLogic.Instance().SetShopDialog(null);

            m_shopDlg = null;
        }

        /// <summary>
        /// 刷新商店
        /// </summary>
        public void UpdateShop(ushort shopID, IShopLogicListener listener)
        {
            // Stored before the checks, so later refreshes use this listener. A null listener
            // turns them all into no-ops.
            m_shopListener = listener;

            if (m_shopListener == null)
            {
                return;
            }

            if (!IsBuyShopOpen())
            {
                return;
            }

            // The page size is read from the listener before every pagination.
            m_countPerPage = m_shopListener.GetCountPerPage();

            // Order matters. The list must be filtered before SetTotalPageCount pages it, and
            // UpdateShopNameAndIntroduce reloads the m_shopInfoTemplate that UpdateShopMainConsume
            // reads.
            UpdateShopInfo(shopID);
            UpdateShopNameAndIntroduce(shopID);
            UpdateShopMainConsume();
            SetTotalPageCount();
        }

        /// <summary>
        /// 更新商店显示的物品数据
        /// </summary>
        void UpdateShopInfo(ushort shopID)
        {
            // Cleared first, so a missing shop leaves an empty list and zero pages.
            m_showTradeShopTemplateGroup.Clear();

            TradeShopTemplateGroup sourceTradeShopTemplateGroup = ShopTemplateData.Instance().GetShopDataByID(shopID);

            if (sourceTradeShopTemplateGroup == null)
            {
                return;
            }

            foreach (TradeShopTemplate tempTradeShopTemplate in sourceTradeShopTemplateGroup.GetData())
            {
                // The listener decides, template by template, which items are hidden.
                if (m_shopListener.IsExcludeItem(tempTradeShopTemplate))
                {
                    continue;
                }

                m_showTradeShopTemplateGroup.AddTradeShopTemplate(tempTradeShopTemplate);
            }
        }

        /// <summary>
        /// 更新商店名称和介绍
        /// </summary>
        void UpdateShopNameAndIntroduce(ushort shopID)
        {
            // Reloaded even if the ID is unchanged. A missing template sets the field to null,
            // leaves the title and text as they were, and makes UpdateShopMainConsume return
            // early.
            m_shopInfoTemplate = ShopInfoData.Instance().GetShopInfoTemplate(shopID);

            if (m_shopInfoTemplate == null)
            {
                return;
            }

            m_shopListener.SetTitle(m_shopInfoTemplate.ShopName);
            m_shopListener.SetIntroduce(m_shopInfoTemplate.ShopSummary);
            m_shopListener.SetMainConsumeName(GetShopMainConsumeTitle(m_shopInfoTemplate.MainConsumeType));
        }

        /// <summary>
        /// 商店开放条件
        /// </summary>
        bool IsBuyShopOpen()
        {
            if (m_shopListener == null)
            {
                return false;
            }
            return m_shopListener.IsShopShow();
        }

        /// <summary>
        /// 更新拥有的消耗
        /// </summary>
        void UpdateShopMainConsume()
        {
            if (!IsBuyShopOpen())
            {
                return;
            }

            if (m_shopInfoTemplate == null)
            {
                return;
            }

            // Shows the player's current amount of the shop's main currency, formatted as a plain
            // number.
            m_shopListener.SetOwnConsume(string.Format("{0}", GetShopMainConsumeValue(m_shopInfoTemplate.MainConsumeType)));
        }


        /// <summary>
        /// 设置总页数数值
        /// 如果 <=0表示没有总页数 否则显示
        /// </summary>
        void SetTotalPageCount()
        {
            if (!IsBuyShopOpen())
            {
                return;
            }

            List<TradeShopTemplate> tradeShopDataList = m_showTradeShopTemplateGroup.GetData();

            // Ceiling division: 14 items at 6 per page give (14+5)/6 = 3 pages.
            int totalPage = (tradeShopDataList.Count + (m_countPerPage - 1)) / m_countPerPage;

            // Set to 0 first, so an empty shop shows page 0 and RefreshShopItem draws nothing.
            m_curPage = 0;
            if (totalPage != 0)
            {
                m_curPage = 1;
            }

            m_shopListener.SetTotalPage(totalPage);
            m_shopListener.SetCurPage(m_curPage);

            //刷新界面
            RefreshShopItem();
        }

        /// <summary>
        /// 设置当前页码
        /// </summary>
        public void SetCurPage(int curPage)
        {
            // Not range-checked. Values below 1 draw nothing. A page past the last one puts the
            // begin index at or beyond the end index, so the loop draws nothing.
            m_curPage = curPage;

            RefreshShopItem();
        }

        /// <summary>
        /// 刷新商店道具
        /// </summary>
        void RefreshShopItem()
        {
            if (!IsBuyShopOpen())
            {
                return;
            }

            // Cleared before the page check, so page 0 still empties the list on screen.
            m_shopListener.RemoveAllShopItem();

            if (m_curPage < 1)
            {
                return;
            }

            List<TradeShopTemplate> tradeShopDataList = m_showTradeShopTemplateGroup.GetData();

            int beginIndex = GetBeginIndex();
            int endIndex = GetEndIndex();

            if (beginIndex < 0 || endIndex < 0) //只要有一个 < 0 就表示有问题
            {
                return;
            }

            // The end index is exclusive and capped at the count. Example: 14 items on page 3 at 6
            // per page give indices 12 and 13.
            for (int curIndex = beginIndex; curIndex < endIndex; ++curIndex)
            {
                TradeShopTemplate shopItem = tradeShopDataList[curIndex];

                // Passes true, so each entry is added rather than updated.
                UpdateSingleShopItem(shopItem, true);
            }
        }

        /// <summary>
        /// 获取商店开始的数据
        /// </summary>
        int GetBeginIndex()
        {
            if (m_showTradeShopTemplateGroup == null)
            {
                return -1;
            }

            List<TradeShopTemplate> tradeShopDataList = m_showTradeShopTemplateGroup.GetData();

            if (tradeShopDataList == null)
            {
                return -1;
            }

            // Page 1 gives 0, and page 2 at 6 per page gives 6.
            return ((m_curPage - 1) * m_countPerPage);
        }

        /// <summary>
        /// 获取商品结束的数据
        /// </summary>
        int GetEndIndex()
        {
            if (m_showTradeShopTemplateGroup == null)
            {
                return -1;
            }

            List<TradeShopTemplate> tradeShopDataList = m_showTradeShopTemplateGroup.GetData();

            if (tradeShopDataList == null)
            {
                return -1;
            }

            // Capped at the list size, so the last page may be shorter than m_countPerPage.
            return Math.Min(tradeShopDataList.Count, m_curPage * m_countPerPage);
        }

        /// <summary>
        /// 刷新商店单项物品
        /// 添加和更新单项物品
        /// isAdd 是否为添加
        /// </summary>
        void UpdateSingleShopItem(TradeShopTemplate tradeShopTemplate, bool isAdd = false)
        {
            if (tradeShopTemplate == null || m_shopListener == null)
            {
                return;
            }

            // Templates whose item template cannot be found are skipped without drawing.
            ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(tradeShopTemplate.ItemTemplateID);

            if (itemTemplate == null)
            {
                return;
            }

            Game.UI.ShopItemData itemData = Engine.Pool.SimplePool<Game.UI.ShopItemData>.FromPool();
            {
                // This is the template's own slot. The click handlers pass it back to look the
                // template up again.
                itemData.slot = tradeShopTemplate.Slot;  //商店位置
                itemData.itemTemplate = itemTemplate;//物品模板
                itemData.itemCount = string.Format("{0}", tradeShopTemplate.ItemStackCount);  //物品数量
                // Joins every non-empty consume entry of the template into one string.
                itemData.consume = GetShopItemConsume(tradeShopTemplate);//物品消耗
            }

            //添加单项
            if (isAdd)
            {
                m_shopListener.AddShopItem(itemData);
            }
            else //更新单项
            {
                m_shopListener.UpdateShopItem(itemData);
            }
        }
        #endregion

        #region 消息相关.

        /// <summary>
        /// 更新商店ID
        /// </summary>
        void UpdateShopID(ushort shopID)
        {
            // The same ID skips the reload, so m_shopInfoTemplate keeps the value last set by
            // either method.
            if (m_showShopID == shopID)
            {
                return;
            }

            m_showShopID = shopID;
            m_shopInfoTemplate = ShopInfoData.Instance().GetShopInfoTemplate(shopID);
        }

        /// <summary>
        /// 根据类型获得 主要货币 文字
        /// </summary>
        string GetShopMainConsumeTitle(int consumeType)
        {
            // Types 13 and above are logged and fall back to entry 0.
            if (consumeType >= 13)
            {
                Log.Error("ShopLogic.GetShopMainConsumeTitle index out of range:" + consumeType);
                return GlobalStringData.SHOP_MAIN_CONSUME[0];
            }

            return GlobalStringData.SHOP_MAIN_CONSUME[consumeType];
        }

        /// <summary>
        /// 获取主货币
        /// </summary>
        int GetShopMainConsumeValue(int consumeType)
        {
            // Unhandled types are logged and fall back to total money, so some amount is still
            // shown.
            switch (consumeType)
            {
                case ConsumeType.CONSUME_TYPE_FACTION_CREDIT:
                    return MainPlayer.Instance().GetRoleData().faction_credit_value;
                case ConsumeType.CONSUME_TYPE_MONEY:
                    return (int)MainPlayer.Instance().GetTotalMoney();

                case ConsumeType.CONSUME_TYPE_SMONEY:
                    return (int)MainPlayer.Instance().GetTotalSMoney();

                case ConsumeType.CONSUME_TYPE_GUILD_CONTRIBUTION:
                    return MainPlayer.Instance().GetRoleData().contribution;

                case ConsumeType.CONSUME_TYPE_LADDER_CREDIT:
                    return MainPlayer.Instance().GetRoleData().ladder_credit;

                case ConsumeType.CONSUME_TYPE_JOB_CREDIT:
                    return MainPlayer.Instance().GetJobCredit();

                default:
                    Log.Error("ShopLogic.GetShopMainConsumeValue unhandle consumeType:" + consumeType);
                    return (int)MainPlayer.Instance().GetTotalMoney();
            }
        }

        /// <summary>
        /// 获取物品消耗列表
        /// </summary>
        string GetShopItemConsume(TradeShopTemplate tradeShopTemplate)
        {
            if (tradeShopTemplate == null)
            {
                return string.Empty;
            }

            string consume = string.Empty;

            // Null entries and entries with consume type 0 are skipped. The rest are joined with
            // single spaces, so two entries give "A B".
            List<PublicConsumeInfo> consumeInfoList = tradeShopTemplate.GetConsumeInfo();

            foreach (PublicConsumeInfo consumeInfo in consumeInfoList)
            {
                if (consumeInfo == null)
                {
                    continue;
                }

                if (consumeInfo.ConsumeType == 0)
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(consume))
                {
                    consume += " ";
                }

                consume += ConnectConsumeName(consumeInfo.ConsumeType, consumeInfo.ConsumeTemplateID, consumeInfo.ConsumeCount);
            }

            return consume;
        }

        /// <summary>
        /// 连接消耗名称
        /// </summary>
        string ConnectConsumeName(ushort consumeType, uint consumeTemplateID, int consumeCount)
        {
            switch (consumeType)
            {
                // An item cost uses the item's name. If the template is missing, control leaves
                // the switch and the method returns an empty string.
                case ConsumeType.CONSUME_TYPE_ITEM:
                    {
                        ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(consumeTemplateID);

                        if (itemTemplate != null)
                        {
                            return System.String.Format(GlobalStringData.CONSUME_FORMAT, itemTemplate.Name, consumeCount);
                        }
                    }
                    break;
                case ConsumeType.CONSUME_TYPE_MONEY:
                // Money and bound silver counts go through TextParser.FormatMoney first. Other
                // types print the raw count.
                case ConsumeType.CONSUME_TYPE_BINDING_SMONEY:
                    {
                        string showText = TextParser.FormatMoney(consumeCount);
                        return System.String.Format(GlobalStringData.CONSUME_FORMAT, GetShopMainConsumeTitle(consumeType), showText);
                    }
                default:
                    {
                        return System.String.Format(GlobalStringData.CONSUME_FORMAT, GetShopMainConsumeTitle(consumeType), consumeCount);
                    }
            }

            return string.Empty;
        }

        /// <summary>
        /// 物品被点击
        /// </summary>
        public void OnClickShopItem(ushort slot)
        {
            if (m_showTradeShopTemplateGroup == null)
            {
                return;
            }

            // Looked up by slot in the filtered group, so a template the listener excluded cannot
            // be found.
            TradeShopTemplate tradeShopTemplate = m_showTradeShopTemplateGroup.GetTradeShopTemplate(slot);

            if (tradeShopTemplate == null)
            {
                return;
            }

            ItemDetailLogic.Instance().ShowItemDetail(tradeShopTemplate.ItemTemplateID, 0);
        }

        /// <summary>
        /// 购买物品
        /// </summary>
        public void OnClickBuyShopItemButton(ushort slot)
        {
            if (m_showTradeShopTemplateGroup == null)
            {
                return;
            }

            TradeShopTemplate tradeShopTemplate = m_showTradeShopTemplateGroup.GetTradeShopTemplate(slot);

            if (tradeShopTemplate == null)
            {
                return;
            }

            // With the pre-check on, any set condition bit blocks the request and shows a tip.
            // With it off, the request is sent at once.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                uint typeCantBuy = tradeShopTemplate.CantBuyShopItem();

                //条件不满足
                if (typeCantBuy != 0)
                {
                    OnCheckCantBuyType(typeCantBuy);
                    return;
                }
            }

            // The desired count is the template's full stack count.
            NetRequestShopBuy(tradeShopTemplate.ShopID, tradeShopTemplate.Slot, tradeShopTemplate.ItemTemplateID, tradeShopTemplate.ItemStackCount);

            //Analytics统计
            {
                // Reported right after sending, before any reply, so the purchase is reported
                // whether or not the server accepts it.
                ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(tradeShopTemplate.ItemTemplateID);

                if (itemTemplate != null)
                {
                    // Only the first consume entry is reported. Without one, both value and type
                    // are sent as 0.
                    int consumeValue = 0; //目前统计只有1条消耗
                    int consumeType = 0;

                    PublicConsumeInfo consumeInfo = tradeShopTemplate.GetFirstConsumeInfo();

                    if (consumeInfo != null)
                    {
                        //客户端统一统计类型
                        consumeType = GetClientConsumeType(consumeInfo.ConsumeType);
                        consumeValue = consumeInfo.ConsumeCount;
                    }

                    // Reports the item's type, class, subclass, stack count, cost and translated
                    // consume type.
                    External.ExtSDK.Analytics().onPurchase(itemTemplate.ItemTypeID, itemTemplate.ItemClass, itemTemplate.ItemSubclass, tradeShopTemplate.ItemStackCount, consumeValue, consumeType);
                }
            }
        }

        void OnCheckCantBuyType(uint typeCantBuy)
        {
            if (typeCantBuy == 0)
            {
                return;
            }

            // The bits are tested in the order below, and only the first set bit is reported.
            // Example: a mask of 24, holding 8 and 16, reports the item consume.
            int errorConsumeIndex = 0;

            //找到第一个不可购买的条件
            if (BitHelper.CheckBit(typeCantBuy, 1u) != 0)
            {
                errorConsumeIndex = (int)ConsumeType.CONSUME_TYPE_MONEY;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 2u) != 0)
            {
                errorConsumeIndex = (int)ConsumeType.CONSUME_TYPE_SMONEY;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 4u) != 0)
            {
                errorConsumeIndex = 3;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 8u) != 0)
            {
                errorConsumeIndex = (int)ConsumeType.CONSUME_TYPE_ITEM;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 16u) != 0)
            {
                errorConsumeIndex = (int)ConsumeType.CONSUME_TYPE_GUILD_CONTRIBUTION;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 32u) != 0)
            {
                errorConsumeIndex = 6;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 64u) != 0)
            {
                errorConsumeIndex = 7;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 128u) != 0)
            {
                errorConsumeIndex = 8;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 256u) != 0)
            {
                errorConsumeIndex = (int)ConsumeType.CONSUME_TYPE_FACTION_CREDIT;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 4096u) != 0)
            {
                errorConsumeIndex = (int)ConsumeType.CONSUME_TYPE_LADDER_CREDIT;
            }
            else if (BitHelper.CheckBit(typeCantBuy, 8192u) != 0)
            {
                errorConsumeIndex = (int)ConsumeType.CONSUME_TYPE_BINDING_SMONEY;
            }

            // The chosen index supplies the currency name for the same consumption tip that server
            // failures use.
            if (errorConsumeIndex != 0)
            {
                SystemInfoArgs systemInfoArgs = new SystemInfoArgs(1);
                systemInfoArgs.SetValue(0, GetShopMainConsumeTitle(errorConsumeIndex));
                SystemInfoManager.Instance().ShowSystemInfo(SystemTips.TIPS_COMM_ENOUGH_CONSUMPTION, systemInfoArgs);
                return;
            }
        }

        ushort GetClientConsumeType(int consumeType)
        {
            // Translates a shop consume type into the code passed to the analytics call. Unlisted
            // types give 0. Type 3 gives 11, while the bound silver type gives 3.
            switch (consumeType)
            {
                case ConsumeType.CONSUME_TYPE_MONEY:
                    return 1;
                case ConsumeType.CONSUME_TYPE_SMONEY:
                    return 2;
                case 3:
                    return 11;
                case ConsumeType.CONSUME_TYPE_ITEM:
                    return 4;
                case ConsumeType.CONSUME_TYPE_GUILD_CONTRIBUTION:
                    return 5;
                case 6:
                    return 6;
                case 7:
                    return 7;
                case 8:
                    return 8;
                case ConsumeType.CONSUME_TYPE_FACTION_CREDIT:
                    return 9;
                case ConsumeType.CONSUME_TYPE_LADDER_CREDIT:
                    return 10;
                case ConsumeType.CONSUME_TYPE_BINDING_SMONEY:
                    return 3;
                default:
                    return 0;
            }
        }
        #endregion
    }
}
