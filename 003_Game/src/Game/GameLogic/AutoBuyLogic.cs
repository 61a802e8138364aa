/*
 * Automatically buys whatever is missing when a craft or consume check fails, and is reached
 * through Instance(), whose first call constructs the object and so registers the two network
 * reply handlers. The public checks read a failure bit mask and branch on it. Missing items fill
 * the pooled m_listItemCountInfo list and send a total-price query. Missing money or experience
 * fruit asks ExchangeLogic or SpellLogic for a quote and confirms it in a dialog. An item price
 * reply is matched position by position against the list, shown for confirmation, and on confirm
 * sent as a buy request; a successful buy reply returns the entries to the pool and notifies the
 * stored listener. Every new request overwrites m_listener, m_totalPrice and the list, so only one
 * purchase is tracked at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SysUtils;
using Module;
using Data;
using Game.UI;
using World;
using World.AoI;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common.MallDef;
using Game.External;

namespace Game.GameLogic
{
    public class AutoBuyLogic : LogicBase
    {
        /// <summary>
        /// Negative totals in a price reply are failure codes; _TraceBackItem tests only for
        /// TOTAL_PRICE_NONE, so -2, -3 and any other negative value get the second message.
        /// </summary>
        private const int TOTAL_PRICE_NONE = -1; // 未能查到总价
        private const int TOTAL_PRICE_NOT_ITEM = -2; // 无此道具
        private const int TOTAL_PRICE_SETTING = -3; // 道具价格未配置

        /// <summary>
        /// Created on the first Instance() call; constructing it is what registers the network
        /// handlers.
        /// </summary>
        private static AutoBuyLogic s_instance;
        /// <summary>
        /// Reused by _GetItemCountInfo to build the confirmation text, and emptied at the start of
        /// each call.
        /// </summary>
        private StringBuilder m_buildBuyingItemSB = new StringBuilder();
        /// <summary>
        /// Items of the current purchase, in request order, with entries taken from SimplePool;
        /// they must be released through _ClearItemList. The price reply is checked index by index
        /// against this order, and param then holds each item's total price.
        /// </summary>
        private List<ItemCountInfo> m_listItemCountInfo = new List<ItemCountInfo>();
        /// <summary>
        /// Item whose price lookup failed, kept so the _OpenItemSource callback knows which item's
        /// source to show.
        /// </summary>
        private ushort m_validItemID;
        /// <summary>
        /// Sum of the item prices, or the quote for money or experience fruit; used for the money
        /// pre-check and for analytics.
        /// </summary>
        private int m_totalPrice;
        /// <summary>
        /// Listener for the purchase in progress; _OnAutoBuyFinish sets it to null before calling
        /// it, so each stored listener gets at most one OnBuyFinish.
        /// </summary>
        private IAutoBuyListener m_listener;
        /// <summary>
        /// Quantity returned by the quote (count, not the value asked for), kept for the confirm
        /// callbacks.
        /// </summary>
        private int m_totalValueToBuy;

        private AutoBuyLogic()
        {
            // Both handlers stay registered for the life of the singleton.
            MessageCenter.Instance().Register<OS2C_Common.ReplyMallTotalPrice>(_OnNetReplyMallTotalPrice);
            MessageCenter.Instance().Register<OS2C_Common.ReplyMallAutoBuy>(OnNetReplyMallAutoBuy);
        }

        public static AutoBuyLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new AutoBuyLogic();
            }
            return s_instance;
        }

        // 回复自动购买结果
        private void OnNetReplyMallAutoBuy(OS2C_Common.ReplyMallAutoBuy message)
        {
            // A reply that is not a success is ignored: the list and listener stay as they are and
            // no one is notified.
            if (message.is_success)
            {
                _ClearItemList();
                _OnAutoBuyFinish();
            }
        }

        private void _OnAutoBuyFinish()
        {
            if (m_listener != null)
            {
                // The listener is copied and the field cleared before the call, so a listener that
                // starts a new auto-buy inside OnBuyFinish keeps its freshly stored m_listener.
                IAutoBuyListener listener = m_listener;
                m_listener = null;
                _ClearItemList();
                listener.OnBuyFinish();
            }
            else
            {
                // Reached when a finish arrives with no pending listener, for example a second
                // success reply for the same purchase.
                Log.Error("AutoBuyLogic.OnNetReplyMallAutoBuy reset");
            }
        }

        // 回复购入道具总价
        private void _OnNetReplyMallTotalPrice(OS2C_Common.ReplyMallTotalPrice message)
        {
            int count = message.datum.Count;
            // An empty reply prices nothing and leaves the pending state untouched.
            if (count == 0)
            {
                return;
            }

            // The reply must pair one-to-one by position with the request list; any mismatch drops
            // the purchase without showing a prompt.
            if (count != m_listItemCountInfo.Count)
            {   // 后端误会道具需求信息吧
                Log.Error("AutoBuyLogic.OnNetReplyMallTotalPrice data change");
                return;
            }
            
            ItemCountInfo requestItem;
            MallReplyPriceData replyItem;
            int totalPrice = 0;
            for (int index = 0; index < count; index++)
            {
                replyItem = message.datum[index];
                requestItem = m_listItemCountInfo[index];
                if (requestItem.itemID != replyItem.item_template_id)
                {
                    Log.Error("AutoBuyLogic.OnNetReplyMallTotalPrice id change");
                    return;
                }

                if (requestItem.count != replyItem.count)
                {
                    Log.Error("AutoBuyLogic.OnNetReplyMallTotalPrice count change");
                    return;
                }

                // The first item with a negative total stops the loop, so the items after it are
                // not checked and no confirmation opens.
                if (replyItem.total_price < 0)
                {   // 查到的数量为负，该道具可能无法购买
                    _TraceBackItem(replyItem.item_template_id, replyItem.total_price);
                    return;
                }

                // The server price is written back into the pooled entry so the confirmation text
                // and the buy request use it. For example, items priced 30 and 50 give totalPrice
                // 80.
                requestItem.param = replyItem.total_price;
                totalPrice += requestItem.param;
            }

            m_totalPrice = totalPrice;

            // 确定购买
            SystemInfoArgs args = new SystemInfoArgs(2);
            // Slot 0 carries the per-item text lines and slot 1 the total; _SendMallAutoBuy runs
            // only if the player confirms.
            args.SetValue(0, _GetItemCountInfo());
            args.SetValue(1, totalPrice);
            SystemInfoManager.Instance().ShowSystemInfo(1021, args, _SendMallAutoBuy);
        }

        // 买多个道具
        private void _SendMallAutoBuy()
        {
            // The list can be empty by confirm time if another request cleared it after the prompt
            // opened.
            if (m_listItemCountInfo.Count == 0)
            {
                return;
            }

            // The client compares the total with the player's balance only when the debug
            // pre-check flag is on.
            if (DebugLogic.Instance().GetClientPreCheck() && m_totalPrice > MainPlayer.Instance().GetSMoney())
            {
                SystemInfoManager.Instance().ShowSystemInfo(1004);
                return;
            }

            C2OS_Common.RequestMallAutoBuy msg = new C2OS_Common.RequestMallAutoBuy();
            msg.datum = new List<MallRequestPriceData>();
            foreach (var item in m_listItemCountInfo)
            {
                MallRequestPriceData data = new MallRequestPriceData();
                data.item_template_id = item.itemID;
                data.count = item.count;
                // Each entry carries the total price from the price reply, so the buy is requested
                // at the quoted amounts.
                data.price = item.param;
                msg.datum.Add(data);
            }
            CommManager.Instance().Send(msg);
            // Logged when the request is sent, before any reply says whether it succeeded.
            ExtSDK.Analytics().logEvent((Game.External.AnalyticsEventID.AUTOBUY_MALL).ToString(), m_totalPrice);
        }

        // 回溯对应道具失败原因
        private void _TraceBackItem(ushort itemID, int failReason)
        {
            // Stored before the prompt so the callback can read it when the player responds.
            m_validItemID = itemID;
            if (failReason == TOTAL_PRICE_NONE)
            {   // 未能查到总价
                SystemInfoManager.Instance().ShowSystemInfo(1022, _OpenItemSource);
            }
            else
            {   // 道具价格不合法
                SystemInfoManager.Instance().ShowSystemInfo(1028, _OpenItemSource);
            }
        }

        // 显示道具合成引导
        private void _OpenItemSource()
        {
            ItemSourceLogic.Instance().ShowItemSource(m_validItemID);
        }

        // 获取购买信息
        private string _GetItemCountInfo()
        {
            // Removing the full length empties the reused builder before the new text is built.
            m_buildBuyingItemSB.Remove(0, m_buildBuyingItemSB.Length);
            foreach (var item in m_listItemCountInfo)
            {
                ItemTemplate template = ItemTemplateData.Instance().GetItemTemplate(item.itemID, true);
                // An item with no template is left out of the text but still counts in the total
                // and is still bought.
                if (template == null)
                {
                    continue;
                }
                m_buildBuyingItemSB.AppendLine(string.Format(GlobalStringData.ITEM_COUNT_SMONEY, template.Name, item.count, item.param));
            }
            return m_buildBuyingItemSB.ToString();
        }

        // 清空并回收分页表
        private void _ClearItemList()
        {
            foreach (var item in m_listItemCountInfo)
            {
                // Every entry goes back to the pool before the list forgets it; references to
                // these entries must not be used afterwards.
                Engine.Pool.SimplePool<ItemCountInfo>.ToPool(item);
            }
            m_listItemCountInfo.Clear();
        }

        // 判断是否能生产物品
        public bool CanProduct(IProductTemplateListener templateListener, IAutoBuyListener autoBuyListener)
        {
            if (templateListener == null)
            {
                return false;
            }
            // The cause is a bit mask in which 0 means production can go ahead.
            uint cause = CraftProductHelper.CantRemakeConsumeCause(templateListener);
            if (cause != 0)
            {   // 不能生产，尝试自动购买
                // The method returns false whether or not an auto-buy was started; the caller
                // learns the outcome through OnBuyFinish.
                _HandleCantProductCause(templateListener, cause, autoBuyListener);
                return false;
            }
            return true;
        }
        
        // 坐骑物品生产判断
        public bool CanRideProduct(IProductTemplateListener templateListener, PetInst petInst, 
            IAutoBuyListener autoBuyListener, ICantProductHandleListener cantProductListener = null)
        {
            // Unlike the pet overload, this one first requires a ride and checks the cause without
            // passing petInst.
            if (!PetLogic.IsRide(petInst))
            {
                Log.Error("AutoBuyLogic.CanRideProduct not a ride");
                return false;
            }

            if (templateListener == null || petInst == null || autoBuyListener == null)
            {
                Log.Error("AutoBuyLogic.CanProduct invalid arg");
                return false;
            }

            if (cantProductListener == null)
            {
                // Falls back to the shared default handler, which vetoes only the card-fragment
                // bit.
                cantProductListener = AutoBuyLogic.DefaultCantProductHandle.Instance();
            }

            if (cantProductListener == null)
            {
                Log.Error("AutoBuyLogic.CanProduct no handle listener");
                return false;
            }

            uint cause = CraftProductHelper.CantRemakeConsumeCause(templateListener);
            if (cause != 0)
            {   // 不能生产
                // The handler can veto a cause; a vetoed cause returns false without any purchase.
                if (!cantProductListener.HandleCantProductCause(cause)) // 不处理此原因
                {
                    return false;
                }

                // 默认的自动购买
                _HandleCantProductCause(templateListener, cause, autoBuyListener);
                return false;
            }
            return true;
        }
        
        // 宠物物品生产判断
        public bool CanProduct(IProductTemplateListener templateListener, PetInst petInst, 
            IAutoBuyListener autoBuyListener, ICantProductHandleListener cantProductListener = null)
        {
            if (templateListener == null || petInst == null || autoBuyListener == null)
            {
                Log.Error("AutoBuyLogic.CanProduct invalid arg");
                return false;
            }

            if (cantProductListener == null)
            {
                cantProductListener = AutoBuyLogic.DefaultCantProductHandle.Instance();
            }

            if (cantProductListener == null)
            {
                Log.Error("AutoBuyLogic.CanProduct no handle listener");
                return false;
            }

            // The pet overload passes petInst into the cause check.
            uint cause = CraftProductHelper.CantRemakeConsumeCause(templateListener, petInst);
            if (cause != 0)
            {   // 不能生产
                if (!cantProductListener.HandleCantProductCause(cause)) // 不处理此原因
                {
                    return false;
                }

                // 默认的自动购买
                _HandleCantProductCause(templateListener, cause, autoBuyListener);
                return false;
            }
            return true;
        }

        // 请求自动购买物品
        public void AutoBuyItem(Dictionary<ushort, ushort> itemList, IAutoBuyListener listener)
        {
            // Any earlier pending list is released and the listener replaced before the new list
            // is built.
            _ClearItemList();
            m_listener = listener;

            // The key is the item id and the value is the count; enumeration order becomes the
            // request order that the price reply must match.
            foreach (var item in itemList)
            {
                ItemCountInfo itemInfo = Engine.Pool.SimplePool<ItemCountInfo>.FromPool();
                itemInfo.itemID = item.Key;
                itemInfo.count = item.Value;
                m_listItemCountInfo.Add(itemInfo);
            }
            _QueryBuyingItems();
        }

        // 购买经验果
        public void AutoBuySpellExp(int totalValueToBuy, IAutoBuyListener listener)
        {
            int count;
            int totalPrice;
            // On success SpellLogic supplies the count and price to confirm; otherwise the source
            // guidance message is shown instead.
            if (SpellLogic.Instance().CanAutoBuySpellExp(totalValueToBuy, out count, out totalPrice))
            {
                m_totalPrice = totalPrice;
                m_listener = listener;
                SystemInfoArgs args = new SystemInfoArgs(2);
                args.SetValue(0, totalPrice);
                args.SetValue(1, count);
                m_totalValueToBuy = count;
                SystemInfoManager.Instance().ShowSystemInfo(1025, args, _OnConfirmBuySpellExp);
            }
            else
            {
                SystemInfoManager.Instance().ShowSystemInfo(1026, _OpenExpFruitSource);
            }
        }

        // 显示经验果合成引导
        private void _OpenExpFruitSource()
        {
            ItemSourceLogic.Instance().ShowItemSource((ushort)GlobalValueData.REWARD_ITEMID[3]);
        }

        private void _OnConfirmBuySpellExp()
        {
            ExtSDK.Analytics().logEvent((Game.External.AnalyticsEventID.AUTOBUY_SPELLEXP).ToString(), m_totalPrice);
            // _OnAutoBuyFinish is the completion callback, so the listener stored above is
            // notified when SpellLogic finishes.
            SpellLogic.Instance().AutoBuySpellExp(m_totalValueToBuy, _OnAutoBuyFinish);
        }

        // 自动购买铜钱
        public void AutoBuyMoney(int totalValueToBuy, IAutoBuyListener listener)
        {
            int count;
            int totalPrice;
            if (ExchangeLogic.Instance().CanAutoBuyMoney(totalValueToBuy, out count, out totalPrice))
            {
                m_totalValueToBuy = count;
                m_listener = listener;
                m_totalPrice = totalPrice;
                SystemInfoArgs args = new SystemInfoArgs(2);
                args.SetValue(0, totalPrice);
                args.SetValue(1, count);
                SystemInfoManager.Instance().ShowSystemInfo(1023, args, _OnConfirmBuyMoney);
            }
            else
            {
                SystemInfoManager.Instance().ShowSystemInfo(1024, _OpenMoneySource);
            }
        }

        // 处理生产失败原因
        private void _HandleCantProductCause(IProductTemplateListener templateListener, uint cause, IAutoBuyListener autoBuyListener)
        {
            // Bits are checked in the order level, items, money, and only the first match is
            // handled. For example, a cause of 9 (bits 8 and 1) shows only the level limit.
            if (cause == 0)
            {
                return;
            }

            if (BitHelper.CheckBit(cause, 8) != 0)
            {   // 未达到等级
                RoleDataLogic.ShowLevelLimit(templateListener.GetReqLevel());
                return;
            }

            if (BitHelper.CheckBit(cause, 1) != 0)
            {   // 道具不足
                _ClearItemList();
                // The helper fills the just-emptied list with the missing items.
                CraftProductHelper.GetInsufficientItem(templateListener, m_listItemCountInfo);
                _QueryBuyingItems();
                m_listener = autoBuyListener;
                return;
            }

            if (BitHelper.CheckBit(cause, 2) != 0)
            {   // 铜钱不足
                // Shortfall is the required money minus the player's total. For example, requiring
                // 500 while holding 320 buys 180. A negative result means there is already enough;
                // zero still goes on to AutoBuyMoney.
                int money = templateListener.GetReqMoney() - (int)MainPlayer.Instance().GetTotalMoney();
                if (money < 0)
                {
                    Log.Error("AutoBuyLogic.HandleCantProductCause enough money");
                    return;
                }
                // AutoBuyMoney stores autoBuyListener, so it is notified through
                // _OnConfirmBuyMoney's callback.
                AutoBuyMoney(money, autoBuyListener);
                return;
            }
        }

        private void _OpenMoneySource()
        {
            ItemSourceLogic.Instance().ShowItemSource((ushort)GlobalValueData.REWARD_ITEMID[0]);
        }

        private void _OnConfirmBuyMoney()
        {
            ExtSDK.Analytics().logEvent((Game.External.AnalyticsEventID.AUTOBUY_MONEY).ToString(), m_totalPrice);
            ExchangeLogic.Instance().AutoBuyMoney(m_totalValueToBuy, _OnAutoBuyFinish);
        }

        // 购买道具查询
        private void _QueryBuyingItems()
        {
            if (m_listItemCountInfo.Count == 0)
            {
                Log.Error("AutoBuyLogic.QueryBuyingItems no item");
                return;
            }

            // Below the level gate only a message is shown; nothing is sent and the list stays
            // filled.
            if (MainPlayer.Instance().GetLevel() < GlobalValueData.AUTO_BUY_MIN_LEVEL)
            { // 自动购买需要达到一定等级
                SystemInfoManager.Instance().ShowSystemInfo(1022);
                return;
            }
            // The query carries only ids and counts; the reply arrives in
            // _OnNetReplyMallTotalPrice.
            C2OS_Common.RequestMallTotalPrice message = new C2OS_Common.RequestMallTotalPrice();
            message.datum = new List<MallRequestPriceData>();
            foreach (var item in m_listItemCountInfo)
            {
                MallRequestPriceData data = new MallRequestPriceData();
                data.item_template_id = item.itemID;
                data.count = item.count;
                message.datum.Add(data);
            }
            CommManager.Instance().Send(message);
        }

        // 消费判断
        public bool CanConsume(IConsumeListener consumeListener, IAutoBuyListener autoBuyListener)
        {
            if (consumeListener == null || autoBuyListener == null)
            {
                Log.Error("AutoBuyLogic.CanConsume invalid template or listener");
                return false;
            }

            // Bits are tested in a fixed order and only the first match is acted on; the first
            // three start a purchase and the rest only show a message.
            uint cause = consumeListener.CantConsume();
            if (cause != 0)
            {
                if (BitHelper.CheckBit(cause, 1) != 0)
                {   // 铜钱不足
                    int totalValue = 0;
                    // The consume listener reports the shortfall amount that is passed to the
                    // money purchase.
                    consumeListener.GetInsufficentValue(2, out totalValue);
                    AutoBuyMoney(totalValue, autoBuyListener);
                    return false;
                }

                if (BitHelper.CheckBit(cause, 32) != 0)
                {   // 道具不足
                    _ClearItemList();
                    consumeListener.GetInsufficientItem(m_listItemCountInfo);
                    _QueryBuyingItems();
                    m_listener = autoBuyListener;
                    return false;
                }

                if (BitHelper.CheckBit(cause, 4) != 0)
                {   // 经验果不足
                    int exp = 0;
                    consumeListener.GetInsufficentValue(4, out exp);
                    AutoBuySpellExp(exp, autoBuyListener);
                    return false;
                }

                if (BitHelper.CheckBit(cause, 8) != 0)
                {   // 背包满
                    SystemInfoManager.Instance().ShowSystemInfo(4);
                    return false;
                }

                if (BitHelper.CheckBit(cause, 2) != 0)
                {   // 铜钱不足
                    SystemInfoManager.Instance().ShowSystemInfo(1004);
                    return false;
                }

                if (BitHelper.CheckBit(cause, 64) != 0)
                {   // 卡牌碎片不足
                    SystemInfoManager.Instance().ShowSystemInfo(1014);
                    return false;
                }

                // A nonzero cause with none of the tested bits fails without any message.
                return false;
            }

            return true;
        }

        // 显示消费原因
        public void ShowCantConsumeCause(uint cause)
        {
            // Only shows a message for the first matching bit, in the order 1, 2, 64, 8; nothing
            // is bought here, and a cause with none of these bits shows nothing.
            if (BitHelper.CheckBit(cause, 1) != 0)
            {   
                SystemInfoManager.Instance().ShowSystemInfo(1024, _OpenMoneySource);
                return;
            }

            if (BitHelper.CheckBit(cause, 2) != 0)
            {   
                SystemInfoManager.Instance().ShowSystemInfo(1004);
                return;
            }

            if (BitHelper.CheckBit(cause, 64) != 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(1014);
                return;
            }

            if (BitHelper.CheckBit(cause, 8) != 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(4);
                return;
            }
        }

        // 良心的默认生产处理者
        class DefaultCantProductHandle : ICantProductHandleListener
        {
            private static DefaultCantProductHandle s_instance;

            public DefaultCantProductHandle()
            {
            }

            public static DefaultCantProductHandle Instance()
            {
                if (s_instance == null)
                {
                    s_instance = new DefaultCantProductHandle();
                }
                return s_instance;
            }

            /// <summary>
            /// Vetoes only bit 16, showing its message; every other cause returns true and goes on
            /// to the default auto-buy.
            /// </summary>
            public bool HandleCantProductCause(uint cause)
            {
                if (BitHelper.CheckBit(cause, 16) != 0)
                {    // 卡牌碎片不足
                    SystemInfoManager.Instance().ShowSystemInfo(9112);
                    return false;
                }
                return true;
            }
        }
    }
    
    // 货币类型与配置表数据不一致。。。
    public class MoneyInfo
    {
        public int type;
        public string info;

        public MoneyInfo()
        {
        }

        /// <summary>
        /// Restores both fields to their default values.
        /// </summary>
        public void Reset()
        {
            type = 0;
            info = string.Empty;
        }
    }
}
