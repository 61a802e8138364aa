/*
 * Drives the client side of the auction house. It registers handlers for auction server replies
 * and keeps the sale cache in AuctionManager and the own-listing cache in ConsignmentManager in
 * step with them. It also turns UI triggers into requests sent through CommManager. Two
 * AuctionCore objects, a sale core and a consignment core, sit in _arrCore, and only the one held
 * in _cCurCore is ticked by Update and switched through ChangeAuctionCore. Dialogs are built
 * lazily: the panel asset is loaded first, the dialog is created once loading reports completion,
 * and each dispose handler nulls its field so the next open builds it again. Selection state
 * (catalog, sub-catalog, bag slot, selected auction key, typed price) lives in fields shared by
 * the trigger methods and their confirmation callbacks.
 */
namespace Game.GameLogic
{
    using Data;
    using Engine.Pool;
    using Engine.UI;
    using Game.UI;
    using PKit;
    using System;
    using System.Collections.Generic;
    using TELNERIO.Common.AuctionDef;
    using TELNERIO.Proto;
    using TELNERIO.Proto.C2OS_Auction;
    using UnityEngine;
    using VFS;
    using World;
    using World.AoI;
    using World.Item;

    public class AuctionLogic : LogicBase
    {
        /// <summary>
        /// Indices matching the order in which the constructor fills _arrCore: sale core first,
        /// consignment core second, two in total.
        /// </summary>
        private const int AUCTION_SPORT = 0;
        private const int AUCTION_CONSIGNMENT = 1;
        private const int AUCTION_MAX_TYPE = 2;
        /// <summary>
        /// Single instance created on the first call to Instance().
        /// </summary>
        private static AuctionLogic _instance;
        /// <summary>
        /// Fixed order: index 0 holds the sale core and index 1 the consignment core;
        /// OnTriggerAuctionPage and OnAuctionDialogOpenHandler index into it directly.
        /// </summary>
        private AuctionCore[] _arrCore;
        /// <summary>
        /// Core that currently receives Update; null until ChangeAuctionCore first runs.
        /// </summary>
        private AuctionCore _cCurCore;
        private AuctionSaleLogic _cAP;
        private AuctionConsignmentLogic _cCP;
        private AuctionDialog _dialog;
        private AuctionSalePage _kSalePage;
        private ConsignmentPage _kConsignmentPage;
        /// <summary>
        /// Zero means nothing is selected; OnTriggerBuy refuses to go on while either this or the
        /// sub-catalog is zero.
        /// </summary>
        private ushort _uCurSelCatalog;
        private ushort _uCurSelSubCatalog;
        private AuctionPriceDialog _kPriceDialog;
        /// <summary>
        /// Bag slot chosen through OnTriggerBagItem, later resolved by
        /// BagManager.GetItemInstByGlobalIndex when the listing is sent.
        /// </summary>
        private ushort _uCurBagSlotID;
        /// <summary>
        /// Key of the selected sale entry; AuctionInstManager.GetAuctionID splits it into auction
        /// type and instance id.
        /// </summary>
        private string _sCurSaleAuctionInst;
        /// <summary>
        /// Price typed into the price dialog; reset to 0 whenever a new bag item is chosen.
        /// </summary>
        private int _iInputPrice;
        private AuctionSortDialog _sortDialog;
        /// <summary>
        /// Set when the sort dialog is shown, so the next CheckClick call clears the flag instead
        /// of closing the dialog.
        /// </summary>
        private bool _skipClickCheck;

        public AuctionLogic()
        {
            // The array order fixes the indices used elsewhere, and the typed fields _cAP and _cCP
            // point to the same two instances.
            this._arrCore = new AuctionCore[] { this._cAP = new AuctionSaleLogic(), this._cCP = new AuctionConsignmentLogic() };
            // Each server-to-client auction message type is routed to one of the OnNet handlers of
            // this object.
            MessageCenter.Instance().Register<OS2C_Auction.ReplyQueryAuctionProfile>(new MessageHandler<OS2C_Auction.ReplyQueryAuctionProfile>(this.OnNetReplyQueryAuctionProfile));
            MessageCenter.Instance().Register<OS2C_Auction.ReplyQueryAuctionDetail>(new MessageHandler<OS2C_Auction.ReplyQueryAuctionDetail>(this.OnNetReplyQueryAuctionDetail));
            MessageCenter.Instance().Register<OS2C_Auction.NotifyAuctionItemChange>(new MessageHandler<OS2C_Auction.NotifyAuctionItemChange>(this.OnNetNotifyAuctionItemChange));
            MessageCenter.Instance().Register<OS2C_Auction.ReplyGivePrice>(new MessageHandler<OS2C_Auction.ReplyGivePrice>(this.OnNetReplyGivePrice));
            MessageCenter.Instance().Register<OS2C_Auction.ReplyGiveItemAuction>(new MessageHandler<OS2C_Auction.ReplyGiveItemAuction>(this.OnNetReplyGiveItemAuction));
            MessageCenter.Instance().Register<OS2C_Auction.ReplyGivePetAuction>(new MessageHandler<OS2C_Auction.ReplyGivePetAuction>(this.OnNetReplyGivePetAuction));
            MessageCenter.Instance().Register<OS2C_Auction.ReplyQueryMyAuction>(new MessageHandler<OS2C_Auction.ReplyQueryMyAuction>(this.OnNetReplyQueryMyAuction));
        }

        public override void Clear()
        {
            // Besides base cleanup, both caches are emptied so no auction or consignment entry
            // survives into the next session.
            base.Clear();
            AuctionManager.Instance().Clear();
            ConsignmentManager.Instance().Clear();
        }

        /// <summary>
        /// Intended to run on a click: the first call after the sort dialog opens only clears
        /// _skipClickCheck, so the click that opened the dialog does not close it again; later
        /// calls close the sort dialog while it is showing.
        /// </summary>
        public void CheckClick()
        {
            if (this._skipClickCheck)
            {
                this._skipClickCheck = false;
            }
            else if ((this._sortDialog != null) && this._sortDialog.IsShow())
            {
                if (!UIManager.Instance().IsMouseOnUI())
                {
                    this.CloseSortDialog();
                }
                else
                {
                    this.CloseSortDialog();
                }
            }
        }

        /// <summary>
        /// Player-side gates for listing: level at least AUCTION_MIN_LEVEL, not dead, and fewer
        /// current consignments than GetMaxConsignmentCount. The first failing check returns false
        /// and shows its system message only when showTips is true. Example: with a maximum of 5
        /// and 5 entries in AuctionInstDict, the count check fails.
        /// </summary>
        private bool CanConsignment(bool showTips = true)
        {
            if (World.AoI.MainPlayer.Instance().GetRoleData().level < GlobalValueData.AUCTION_MIN_LEVEL)
            {
                if (showTips)
                {
                    SystemInfoArgs args = new SystemInfoArgs(1);
                    // Message argument 0 carries the required level.
                    args.SetValue(0, GlobalValueData.AUCTION_MIN_LEVEL);
                    SystemInfoManager.Instance().ShowSystemInfo(0x1a2d, args, null, null);
                }
                return false;
            }
            if (World.AoI.MainPlayer.Instance().IsDead())
            {
                if (showTips)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(0x3f4, null, null, null);
                }
                return false;
            }
            int maxCount = ConsignmentManager.Instance().GetMaxConsignmentCount();
            Dictionary<string, AuctionInst> consignments = ConsignmentManager.Instance().AuctionInstDict;
            if (consignments.Count >= maxCount)
            {
                if (showTips)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(0x1a2e, null, null, null);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Item-level gates on top of CanConsignment. It returns false for a null item, when the
        /// client pre-check flag is off, or when the item is locked, bound or a quest item. Item
        /// rejections only write an error log; they show no system message.
        /// </summary>
        private bool CanConsignmentItem(ItemInst item, bool showTips = true)
        {
            if (item == null)
            {
                return false;
            }
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return false;
            }
            if (!this.CanConsignment(showTips))
            {
                return false;
            }
            if (item.IsLock())
            {
                if (showTips)
                {
                    Module.Log.Error("AuctionLogic.CanConsignmentItem item lock");
                }
                return false;
            }
            if (item.IsBinding())
            {
                if (showTips)
                {
                    Module.Log.Error("AuctionLogic.CanConsignmentItem binding");
                }
                return false;
            }
            if (item.itemTemplate.IsQuest())
            {
                if (showTips)
                {
                    Module.Log.Error("AuctionLogic.CanConsignmentItem quest");
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Load-progress callback that only acts once loading reports completion (f &gt;= 1), so
        /// partial progress reports do nothing.
        /// </summary>
        private void CheckOpenDialogLoadProgress(float f)
        {
            if (f >= 1f)
            {
                this.CheckOpenDialog();
            }
        }

        /// <summary>
        /// On first use, builds the dialog from the loaded panel and hooks the dispose and open
        /// handlers before showing it; the open handler does all page wiring.
        /// </summary>
        private void CheckOpenDialog()
        {
            if (this._dialog == null)
            {
                this._dialog = UIAssets.CreateDialog<AuctionDialog>("AuctionPanel.dat", "AuctionDialog");
                this._dialog.disposeHandle += new Callback(this.OnAuctionDialogDisposeHandler);
                this._dialog.openDialogHandle += new Dialog.DialogOpenDelegate(this.OnAuctionDialogOpenHandler);
                base.AddDialog(this._dialog);
            }
            this._dialog.Show();
        }

        private void CheckOpenPriceDialog()
        {
            // With no price dialog yet, PopupPanel.dat is loaded first and the dialog is built in
            // the progress callback; otherwise the existing one is reused.
            if (this._kPriceDialog == null)
            {
                UIAssets.LoadUIPanel("PopupPanel.dat", new AssetBundleManager.LoadProgress(this.CheckPriceDialogLoadProgress));
            }
            else
            {
                this.CheckPriceDialog();
            }
        }

        private void CheckPriceDialogLoadProgress(float f)
        {
            if (f >= 1f)
            {
                this.CheckPriceDialog();
            }
        }

        private void CheckPriceDialog()
        {
            if (this._kPriceDialog == null)
            {
                // The dispose handler nulls _kPriceDialog, so a later open rebuilds it.
                this._kPriceDialog = UIAssets.CreateDialog<AuctionPriceDialog>("PopupPanel.dat", "AuctionPriceDialog");
                base.AddDialog(this._kPriceDialog);
                this._kPriceDialog.disposeHandle += new Callback(this.OnPriceDialogDisposeHandler);
            }
            this._kPriceDialog.Show();
            // Order matters: SetDefaultPrice writes 0 into both fields, then UpdatePriceDialog
            // overwrites the cost with the listing fee, leaving only the price at 0.
            this.SetDefaultPrice();
            this.UpdatePriceDialog();
        }

        private void CheckSortDialogLoadProgress(float f)
        {
            if (f >= 1f)
            {
                this.CheckSortDialog();
            }
        }

        private void CheckSortDialog()
        {
            if (this._sortDialog == null)
            {
                this._sortDialog = UIAssets.CreateDialog<AuctionSortDialog>("PopupPanel.dat", "AuctionSortDialog");
                base.AddDialog(this._sortDialog);
                this._sortDialog.disposeHandle += new Callback(this.OnSortDialogDisposeHandler);
            }
            this._sortDialog.Show();
            // Guards the next CheckClick so the click that opened the dialog does not close it at
            // once.
            this._skipClickCheck = true;
        }

        private void CloseItemPriceDialog()
        {
            if (this._kPriceDialog != null)
            {
                this._kPriceDialog.Close();
            }
        }

        private void CloseSortDialog()
        {
            if (this._sortDialog != null)
            {
                this._sortDialog.Close();
            }
        }

        /// <summary>
        /// Lazy singleton; the first call runs the constructor and so registers the message
        /// handlers.
        /// </summary>
        public static AuctionLogic Instance()
        {
            if (AuctionLogic._instance == null)
            {
                AuctionLogic._instance = new AuctionLogic();
            }
            return AuctionLogic._instance;
        }

        /// <summary>
        /// Listing fee shown as the cost in the price dialog and checked before a consignment is
        /// sent; it is always element 1 of AUCTION_STORECHARGE_SMONEY, whatever price is typed.
        /// </summary>
        private int GetAuctionPrice()
        {
            return GlobalValueData.AUCTION_STORECHARGE_SMONEY[1];
        }

        /// <summary>
        /// Code FAIL_BID_SELF_AUCTION has its own message. Any other code is logged and shown with a
        /// generic one.
        /// </summary>
        private void HandleAuctionErrorCode(ushort uErrorCode)
        {
            // FAIL_BID_SELF_AUCTION gets its own message without a log entry.
            if (uErrorCode == AuctionResultCode.FAIL_BID_SELF_AUCTION)
            {
                SystemInfoManager.Instance().ShowSystemInfo(0x1a31, null, null, null);
            }
            else
            {
                Module.Log.Error("AuctionLogic.HandleAuctionErrorCode errorCode:" + uErrorCode);
                SystemInfoManager.Instance().ShowSystemInfo(0x1a35, null, null, null);
            }
        }

        public void OnBagItemAdd(ItemInst kItem)
        {
            // Bag changes are forwarded only to the consignment core; the item and slot details
            // stop here except for the removed slot.
            if (this._cCP != null)
            {
                this._cCP.OnBagItemAdd();
            }
        }

        public void OnBagItemRemove(ushort uSlot)
        {
            if (this._cCP != null)
            {
                this._cCP.OnBagItemRemove(uSlot);
            }
        }

        public void OnBagItemUpdate(ItemInst kItem)
        {
            if (this._cCP != null)
            {
                this._cCP.OnBagItemChange();
            }
        }

        /// <summary>
        /// Parses the typed price. If int.Parse throws on empty, non-numeric or out-of-range text,
        /// the error is logged and _iInputPrice keeps its last value. Example: "150" stores 150 and
        /// refreshes the fee display, while "15a" leaves the stored price unchanged.
        /// </summary>
        public void OnInputPriceChange(string text)
        {
            try
            {
                this._iInputPrice = int.Parse(text);
                this.UpdatePriceDialog();
            }
            catch (Exception exception)
            {
                Module.Log.Error("AuctionLogic.OnInputPriceChange :" + exception.Message);
            }
        }

        /// <summary>
        /// Applies a server push to the caches. NEW_AUCTION adds the listing to the consignment
        /// cache, DEAL_BUY removes it from the sale cache, DEAL_SELL removes it from the
        /// consignment cache, and FLOW and CANCEL_SELL remove the id from both. Unknown events are
        /// only logged.
        /// </summary>
        private void OnNetNotifyAuctionItemChange(OS2C_Auction.NotifyAuctionItemChange msg)
        {
            switch (msg.auction_event)
            {
                case OS2C_Auction.AuctionEvent.NEW_AUCTION:
                    // Both the profile and the item detail of the new listing are stored.
                    ConsignmentManager.Instance().AddAuctionInst(msg.auction_item_data.profile);
                    ConsignmentManager.Instance().AddAuctionInst(msg.auction_item_data.item_detail);
                    SystemInfoManager.Instance().ShowSystemInfo(0x1a30, null, null, null);
                    break;

                case OS2C_Auction.AuctionEvent.DEAL_BUY:
                    AuctionManager.Instance().RemoveAuctionInst(msg.auction_item_data.profile.auction_id);
                    SystemInfoManager.Instance().ShowSystemInfo(0x1a34, null, null, null);
                    break;

                case OS2C_Auction.AuctionEvent.DEAL_SELL:
                    ConsignmentManager.Instance().RemoveAuctionInst(msg.auction_item_data.profile.auction_id);
                    break;

                case OS2C_Auction.AuctionEvent.FLOW:
                    AuctionManager.Instance().RemoveAuctionInst(msg.auction_item_data.profile.auction_id);
                    ConsignmentManager.Instance().RemoveAuctionInst(msg.auction_item_data.profile.auction_id);
                    break;

                case OS2C_Auction.AuctionEvent.CANCEL_SELL:
                    AuctionManager.Instance().RemoveAuctionInst(msg.auction_item_data.profile.auction_id);
                    ConsignmentManager.Instance().RemoveAuctionInst(msg.auction_item_data.profile.auction_id);
                    SystemInfoManager.Instance().ShowSystemInfo(0x1a36, null, null, null);
                    break;

                default:
                    Module.Log.Error("AuctionLogic.OnNetNotifyAuctionItemChange unknown event:" + msg.auction_event);
                    break;
            }
        }

        private void OnNetReplyGiveItemAuction(OS2C_Auction.ReplyGiveItemAuction msg)
        {
            // On success this handler does nothing; only failures reach HandleAuctionErrorCode.
            if (msg.result_code == AuctionResultCode.SUCCESS)
            {
            }
            else
            {
                this.HandleAuctionErrorCode(msg.result_code);
            }
        }

        private void OnNetReplyGivePetAuction(OS2C_Auction.ReplyGivePetAuction msg)
        {
            if (msg.result_code == AuctionResultCode.SUCCESS)
            {
            }
            else
            {
                this.HandleAuctionErrorCode(msg.result_code);
            }
        }

        /// <summary>
        /// A failed bid is always logged. FAIL_NOT_FOUND_AUCTION and FAIL_INVALID_ITEM drop the
        /// stale entry from the sale cache without a message, and any other code goes to
        /// HandleAuctionErrorCode.
        /// </summary>
        private void OnNetReplyGivePrice(OS2C_Auction.ReplyGivePrice msg)
        {
            if (msg.result_code == AuctionResultCode.SUCCESS)
            {
            }
            else
            {
                Module.Log.Error("AuctionLogic.OnNetReplyGivePrice :" + msg.result_code);
                ushort resultCode = msg.result_code;
                if (resultCode != AuctionResultCode.FAIL_NOT_FOUND_AUCTION)
                {
                    if (resultCode != AuctionResultCode.FAIL_INVALID_ITEM)
                    {
                        this.HandleAuctionErrorCode(msg.result_code);
                    }
                    else
                    {
                        AuctionManager.Instance().RemoveAuctionInst(msg.auction_id);
                    }
                }
                else
                {
                    AuctionManager.Instance().RemoveAuctionInst(msg.auction_id);
                }
            }
        }

        private void OnNetReplyQueryAuctionDetail(OS2C_Auction.ReplyQueryAuctionDetail msg)
        {
            // Each detail is added to the sale cache; an empty list changes nothing.
            foreach (AuctionItemDetail detail in msg.auction_item_detail_list)
            {
                AuctionManager.Instance().AddAuctionInst(detail);
            }
        }

        private void OnNetReplyQueryAuctionProfile(OS2C_Auction.ReplyQueryAuctionProfile msg)
        {
            // Each profile is added to the sale cache; an empty reply also tells the sale core
            // that there is nothing to list.
            foreach (AuctionProfile profile in msg.datum)
            {
                AuctionManager.Instance().AddAuctionInst(profile);
            }
            if ((msg.datum.Count == 0) && (this._cAP != null))
            {
                this._cAP.OnNoAuctionItem();
            }
        }

        private void OnNetReplyQueryMyAuction(OS2C_Auction.ReplyQueryMyAuction msg)
        {
            // Both the profile and the item detail of each own listing go into the consignment
            // cache; an empty reply is reported to the consignment core.
            foreach (AuctionItemData data in msg.auction_item_list)
            {
                ConsignmentManager.Instance().AddAuctionInst(data.profile);
                ConsignmentManager.Instance().AddAuctionInst(data.item_detail);
            }
            if (msg.auction_item_list.Count == 0)
            {
                this._cCP.OnNoAuctionItem();
            }
        }

        private void OnPriceDialogDisposeHandler()
        {
            this._kPriceDialog = null;
        }

        public void OnRoleMoneyChange()
        {
            if (this._dialog != null)
            {
                // GetTotalMoney is written as plain decimal text; nothing happens while the
                // auction dialog is not built.
                string text = string.Format("{0}", World.AoI.MainPlayer.Instance().GetTotalMoney());
                this._dialog.SetOwnMoney(text);
            }
        }

        public void UpdateRoleSMoney()
        {
            if (this._dialog != null)
            {
                string text = string.Format("{0}", World.AoI.MainPlayer.Instance().GetSMoney());
                this._dialog.SetOwnSMoney(text);
            }
        }

        /// <summary>
        /// Clearing the guard along with the field keeps a pending skip from carrying over to the
        /// next dialog.
        /// </summary>
        private void OnSortDialogDisposeHandler()
        {
            this._sortDialog = null;
            this._skipClickCheck = false;
        }

        /// <summary>
        /// Choosing a catalog resets the sub-catalog to 0 and shows its sub-catalog list; no query
        /// is sent until a sub-catalog is chosen.
        /// </summary>
        public void OnTriggerAuctionCatalog(ushort catalog)
        {
            this._uCurSelCatalog = catalog;
            this._uCurSelSubCatalog = 0;
            this.ShowSubCatalogPage();
        }

        /// <summary>
        /// idx must be 0 or 1, the indices of _arrCore; any other value makes the array access
        /// throw IndexOutOfRangeException.
        /// </summary>
        public void OnTriggerAuctionPage(int idx)
        {
            this.ChangeAuctionCore(this._arrCore[idx]);
        }

        public void OnTriggerAuctionSubCatalog(ushort uSubCatalog)
        {
            this._uCurSelSubCatalog = uSubCatalog;
            // The query uses the catalog chosen before together with this sub-catalog.
            this.SendRequestQueryProfile();
        }

        public void OnTriggerBagItem(ushort slotID)
        {
            // Remembers the slot and resets the price to 0 before the price dialog opens.
            this._uCurBagSlotID = slotID;
            this._iInputPrice = 0;
            this.CheckOpenPriceDialog();
        }

        /// <summary>
        /// First step of a buy: it checks the selection, looks up the cached entry and shows a
        /// confirmation with its fixed price. OnTriggerBuyHandler runs from that confirmation.
        /// </summary>
        public void OnTriggerBuy()
        {
            if ((this._uCurSelSubCatalog == 0) || (this._uCurSelCatalog == 0))
            {
                Module.Log.Error("AuctionLogic.OnTriggerBuy no select item");
            }
            else if (string.IsNullOrEmpty(this._sCurSaleAuctionInst))
            {
                Module.Log.Error("AuctionLogic.OnTriggerBuy no found item");
            }
            else
            {
                ushort auctionType;
                ulong auctionInstID;
                // Splits the stored key into auction type and instance id for the cache lookup.
                AuctionInstManager.GetAuctionID(this._sCurSaleAuctionInst, out auctionType, out auctionInstID);
                AuctionInst auctionInst = AuctionManager.Instance().GetAuctionInst(auctionType, auctionInstID);
                if (auctionInst == null)
                {
                    Module.Log.Error("AuctionLogic.OnTriggerBuy invalid key:" + this._sCurSaleAuctionInst);
                }
                else
                {
                    SystemInfoArgs args = new SystemInfoArgs(1);
                    // Argument 0 of the confirmation message is the entry's fixed price.
                    args.SetValue(0, auctionInst.profile.fixed_price);
                    SystemInfoManager.Instance().ShowSystemInfo(0x1a33, args, new Callback(this.OnTriggerBuyHandler), null);
                }
            }
        }

        /// <summary>
        /// Looks the entry up again rather than keeping it from OnTriggerBuy, so an entry removed
        /// from the cache while the confirmation was open is caught by the null check.
        /// </summary>
        private void OnTriggerBuyHandler()
        {
            ushort auctionType;
            ulong auctionInstID;
            AuctionInstManager.GetAuctionID(this._sCurSaleAuctionInst, out auctionType, out auctionInstID);
            AuctionInst auctionInst = AuctionManager.Instance().GetAuctionInst(auctionType, auctionInstID);
            if (auctionInst == null)
            {
                Module.Log.Error("AuctionLogic.OnTriggerBuy invalid key:" + this._sCurSaleAuctionInst);
            }
            else
            {
                // With the client pre-check on, a fixed price above GetSMoney shows a message and
                // stops; otherwise the spend is logged through CommercialLogic before the request.
                // With the pre-check off, the request is sent without these checks.
                if (DebugLogic.Instance().GetClientPreCheck())
                {
                    if (auctionInst.profile.fixed_price > World.AoI.MainPlayer.Instance().GetSMoney())
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(0x3ec, null, null, null);
                        return;
                    }
                    CommercialLogic.Instance().LogConsumeEvent(0xfe0a, auctionInst.profile.fixed_price, 2);
                }
                // The bid equals the entry's fixed price, and the auction id is rebuilt from the
                // parsed type and instance id.
                RequestGivePrice price = new RequestGivePrice {
                    price = auctionInst.profile.fixed_price
                };
                AuctionID uid = new AuctionID {
                    auction_type = auctionType,
                    inst_id = auctionInstID
                };
                price.auction_id = uid;
                CommManager.Instance().Send<RequestGivePrice>(price);
            }
        }

        /// <summary>
        /// Lists the bag item in _uCurBagSlotID at _iInputPrice. An empty slot or a failed
        /// CanConsignmentItem returns silently. With the pre-check on, the fee from GetAuctionPrice
        /// must also be within GetTotalSMoney and the price must be at least AUCTION_MINEST_SMONEY.
        /// Example: with a minimum of 10 and a typed price of 5, the minimum message is shown and
        /// nothing is sent.
        /// </summary>
        public void OnTriggerConsignmentItem()
        {
            ItemInst itemInstByGlobalIndex = BagManager.Instance().GetItemInstByGlobalIndex(this._uCurBagSlotID);
            if (itemInstByGlobalIndex != null)
            {
                if (this.CanConsignmentItem(itemInstByGlobalIndex, true))
                {
                    if (DebugLogic.Instance().GetClientPreCheck())
                    {
                        int auctionPrice = this.GetAuctionPrice();
                        if (auctionPrice > (long) World.AoI.MainPlayer.Instance().GetTotalSMoney())
                        {
                            SystemInfoManager.Instance().ShowSystemInfo(0x3ec, null, null, null);
                            return;
                        }
                        if (this._iInputPrice < GlobalValueData.AUCTION_MINEST_SMONEY)
                        {
                            SystemInfoArgs args = new SystemInfoArgs(1);
                            args.SetValue(0, GlobalValueData.AUCTION_MINEST_SMONEY);
                            SystemInfoManager.Instance().ShowSystemInfo(0x1a2f, args, null, null);
                            return;
                        }
                    }
                    // Fixed price and opening bid are both the typed price; pay_type 1 matches the
                    // pay_type used in SendRequestQueryProfile.
                    RequestGiveItemAuction auction = new RequestGiveItemAuction {
                        pay_type = 1,
                        auction_period = 1,
                        fixed_price = this._iInputPrice,
                        init_bidder_price = this._iInputPrice,
                        bag_item_slot_id = this._uCurBagSlotID
                    };
                    CommManager.Instance().Send<RequestGiveItemAuction>(auction);
                    // The price dialog closes right after sending; a failure comes back later
                    // through OnNetReplyGiveItemAuction.
                    this.CloseItemPriceDialog();
                }
            }
        }

        /// <summary>
        /// A confirmation is shown only when a key is selected and parses; OnTriggerDownSaleHandler
        /// checks the key again before sending the cancel.
        /// </summary>
        public void OnTriggerDownSale()
        {
            if (!string.IsNullOrEmpty(this._sCurSaleAuctionInst))
            {
                ushort auctionType;
                ulong auctionInstID;
                if (AuctionInstManager.GetAuctionID(this._sCurSaleAuctionInst, out auctionType, out auctionInstID))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(0x1a37, new Callback(this.OnTriggerDownSaleHandler));
                }
            }
        }

        private void OnTriggerDownSaleHandler()
        {
            if (!string.IsNullOrEmpty(this._sCurSaleAuctionInst))
            {
                ushort auctionType;
                ulong auctionInstID;
                if (AuctionInstManager.GetAuctionID(this._sCurSaleAuctionInst, out auctionType, out auctionInstID))
                {
                    RequestCancelAuction auction = new RequestCancelAuction();
                    AuctionID aid = new AuctionID {
                        auction_type = auctionType,
                        inst_id = auctionInstID
                    };
                    auction.auction_id = aid;
                    CommManager.Instance().Send<RequestCancelAuction>(auction);
                }
            }
        }

        public void OnTriggerNextSalePage()
        {
            if (this._cAP != null)
            {
                this._cAP.OnTriggerNextPage();
            }
        }

        public void OnTriggerPreSalePage()
        {
            if (this._cAP != null)
            {
                this._cAP.OnTriggerPrePage();
            }
        }

        public void OnTriggerSaleItem(string auctionInstKey)
        {
            // Only records the key; the lookup happens in the buy and cancel paths.
            this._sCurSaleAuctionInst = auctionInstKey;
        }

        public void OnTriggerSort(int sortType)
        {
            if (this._cAP != null)
            {
                // The sort is applied to the sale core, and the sort dialog closes even when that
                // core is missing.
                this._cAP.SetSortType(sortType);
            }
            this.CloseSortDialog();
        }

        public void OpenAuctionDialog()
        {
            // Same lazy pattern as the price dialog: load AuctionPanel.dat first, build and show
            // the dialog once loading completes.
            if (this._dialog == null)
            {
                UIAssets.LoadUIPanel("AuctionPanel.dat", new AssetBundleManager.LoadProgress(this.CheckOpenDialogLoadProgress));
            }
            else
            {
                this.CheckOpenDialog();
            }
        }

        public void OpenSortDialog()
        {
            if (this._sortDialog == null)
            {
                UIAssets.LoadUIPanel("PopupPanel.dat", new AssetBundleManager.LoadProgress(this.CheckSortDialogLoadProgress));
            }
            else
            {
                this.CheckSortDialog();
            }
        }

        public void RequestMyConsignment()
        {
            // The reply arrives in OnNetReplyQueryMyAuction, which fills the consignment cache.
            RequestQueryMyAuction data = new RequestQueryMyAuction();
            CommManager.Instance().Send<RequestQueryMyAuction>(data);
        }

        /// <summary>
        /// Queries with only the catalog and sub-catalog filtered; the other rule fields are 0. The
        /// sale cache is emptied after the request goes out, so entries of the previous selection
        /// do not stay alongside those the reply adds.
        /// </summary>
        private void SendRequestQueryProfile()
        {
            RequestQueryAuctionProfile profile = new RequestQueryAuctionProfile {
                rule = new AuctionQueryRule {
                    catalog = this._uCurSelCatalog,
                    sub_catalog = this._uCurSelSubCatalog,
                    pay_type = 1,
                    start_level = 0,
                    end_level = 0,
                    quality = 0,
                    rank = 0,
                    require_job = 0
                }
            };
            CommManager.Instance().Send<RequestQueryAuctionProfile>(profile);
            AuctionManager.Instance().RemoveAllAuction();
        }

        private void SetDefaultPrice()
        {
            if (this._kPriceDialog != null)
            {
                this._kPriceDialog.SetCost("0");
                this._kPriceDialog.SetPrice("0");
            }
        }

        /// <summary>
        /// Same as OnTriggerAuctionCatalog, but also updates the sale page's selected catalog when
        /// the page exists.
        /// </summary>
        public void SetSelectCatalog(ushort uCatalog)
        {
            if (this._kSalePage != null)
            {
                this._kSalePage.SetSelectCatalog(uCatalog);
            }
            this._uCurSelCatalog = uCatalog;
            this._uCurSelSubCatalog = 0;
            this.ShowSubCatalogPage();
        }

        /// <summary>
        /// Same as OnTriggerAuctionSubCatalog, plus syncing the sale page's selection when the page
        /// exists.
        /// </summary>
        public void SetSelectSubCatalog(ushort uSubCatalog)
        {
            if (this._kSalePage != null)
            {
                this._kSalePage.SetSelectSubCatalog(uSubCatalog);
            }
            this._uCurSelSubCatalog = uSubCatalog;
            this.SendRequestQueryProfile();
        }

        public override void Update(float time)
        {
            base.Update(time);
            // Only the active core is ticked; the other core gets no Update while it is inactive.
            if (this._cCurCore != null)
            {
                this._cCurCore.Update(time);
            }
        }

        /// <summary>
        /// The cost shown is the fixed listing fee and does not depend on _iInputPrice.
        /// </summary>
        private void UpdatePriceDialog()
        {
            int auctionPrice = this.GetAuctionPrice();
            string strCost = string.Format("{0}", auctionPrice);
            if (this._kPriceDialog != null)
            {
                this._kPriceDialog.SetCost(strCost);
            }
        }

        /// <summary>
        /// Runs on every open. The first open hands the dialog and its pages to the cores,
        /// initialises them and fills the catalog list. The first open and any open with ServerOpen
        /// then refresh both money fields and switch to the sale core on page 0.
        /// </summary>
        private void OnAuctionDialogOpenHandler()
        {
            GUIDialogManager.Instance().AddDialog(this._dialog, true);
            if (this._dialog.IsFirstOpen)
            {
                foreach (AuctionCore core in this._arrCore)
                {
                    core.SetAuction(this._dialog);
                }
                this._kSalePage = this._dialog.SalePage;
                this._kConsignmentPage = this._dialog.ConsignmentPage;
                this._cAP.SetSalePage(this._kSalePage);
                this._cCP.SetConsignmentPage(this._kConsignmentPage);
                // OnInit runs only after every core has its dialog and page set.
                foreach (AuctionCore core2 in this._arrCore)
                {
                    core2.OnInit();
                }
                this.OnInitCatalog();
            }
            if (this._dialog.IsFirstOpen || this._dialog.ServerOpen)
            {
                this.OnRoleMoneyChange();
                this.UpdateRoleSMoney();
                this.ChangeAuctionCore(this._arrCore[0]);
                this._dialog.SetCurSelPage(0);
            }
        }

        /// <summary>
        /// The old core is left before the new one is entered; passing the current core again still
        /// runs OnLeave and then OnEnter.
        /// </summary>
        private void ChangeAuctionCore(AuctionCore core)
        {
            if (this._cCurCore != null)
            {
                this._cCurCore.OnLeave();
                this._cCurCore = null;
            }
            this._cCurCore = core;
            if (this._cCurCore != null)
            {
                this._cCurCore.OnEnter();
            }
        }

        /// <summary>
        /// Drops every reference into the disposed dialog, so no core or field keeps pointing at
        /// its pages.
        /// </summary>
        private void OnAuctionDialogDisposeHandler()
        {
            foreach (AuctionCore core in this._arrCore)
            {
                if (core != null)
                {
                    core.OnDialogDispose();
                }
            }
            this._kSalePage = null;
            this._kConsignmentPage = null;
            this._cAP.SetSalePage(null);
            this._cCP.SetConsignmentPage(null);
            this._dialog = null;
        }

        /// <summary>
        /// Rebuilds the catalog list from AuctionTemplateData, with one pooled
        /// AuctionCatalogItemData per template, in template order.
        /// </summary>
        private void OnInitCatalog()
        {
            this._kSalePage.RemoveAllCatalog();
            List<AuctionTemplate> data = AuctionTemplateData.Instance().data;
            foreach (AuctionTemplate template in data)
            {
                AuctionCatalogItemData item = SimplePool<AuctionCatalogItemData>.FromPool();
                item.catalog = template.Catalog;
                item.catalogName = template.CatalogName;
                this._kSalePage.AddCatalog(item);
            }
        }

        private void ShowSubCatalogPage()
        {
            // The sale core receives only the catalog; the sub-catalog reset happens in the
            // callers.
            this._cAP.ShowSubCatalogPage(this._uCurSelCatalog);
        }
    }
}
