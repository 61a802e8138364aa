/*
 * Runs the client side of the in-game mall. It takes server replies and notifications for the
 * catalog, page contents, purchases and buy limits, and stores them in MallInstManager and
 * MallBuyLimitManager. It then builds the mall dialog's tab strip, hot-item list and paged item
 * list from that cache. Opening the dialog fills it from cached data at once, and also sends fresh
 * requests whose replies trigger a rebuild through the listener callbacks. Purchases go from a
 * click, through the buy dialog and optional client-side limit and currency checks, to a buy
 * request and an analytics event. Shared state includes the selected tab index, the current page,
 * a pending tab and item selection, and the sets of template IDs currently on screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PKit;
using Engine.Utility;
using Engine;
using Engine.Pool;

using Game.UI;

using Data;
using Module;


using World;
using TELNERIO.Proto.C2OS_Common;
using TELNERIO.Proto.OS2C_Common;

using StringUtils = System.String;
using World.Mall;

namespace Game.GameLogic
{
    /// <summary>
    /// Lazily created singleton. Its constructor registers it as the listener of MallInstManager
    /// and MallBuyLimitManager, so catalog, page and limit changes come back into the public
    /// callback methods below.
    /// </summary>
    public class MallLogic : LogicBase, IMallBuyLimitListener, IMallListener
    {
        private static MallLogic sSingleton;
        /// <summary>
        /// Creates the instance on first call, so the message registrations in the constructor
        /// happen only once for the singleton.
        /// </summary>
        public static MallLogic Instance()
        {
            if (sSingleton == null)
            {
                sSingleton = new MallLogic();
            }
            return sSingleton;
        }

        /// <summary>
        /// Index of the selected tab among the sub classes of mMallClassGrop. Every lookup of the
        /// current page goes through GetSubClass with this value.
        /// </summary>
        private int mDialogOpenCountClass;

        /// <summary>
        /// One-based page of the normal item list; 0 means nothing is shown, either because the
        /// list is empty or because FindPage did not find the requested template.
        /// </summary>
        private int mCurPage;

        /// <summary>
        /// Items per page. The page math in InitMallItem, FindPage, GetCurPageStart and
        /// GetCurPageEnd divides and multiplies by it, so it must stay positive.
        /// </summary>
        public static int MAX_ITEM_PER_PAGE = 9;

        /// <summary>
        /// Tab index requested through OpenMallDialog(int, ushort); -1 means none is pending. While
        /// it is 0 or more, ChangeMallCatalogVersion and AddMallPageInst call OpenMallDialog again
        /// instead of refreshing. InitMallClass consumes it.
        /// </summary>
        private int mOpenSelectItemIdx = -1;
        /// <summary>
        /// Item template ID that InitMallItem passes to FindPage to pick the starting page; it is
        /// reset to 0 once used or when the item is not on the tab.
        /// </summary>
        private ushort mOpenSelectPage;

        private MallDialog mMallDialog;
        private bool mResetUIAvatar;

        private bool mIsTriggerChangeAvatar;

        // 选择使用下标。
        private int mMallBuyItemIdx;

        /// <summary>
        /// True when the pending purchase came from the hot list. GetBuyConsumeMallPageInst uses it
        /// to pick the page, and the buy reply uses it to choose which page to request again.
        /// </summary>
        private bool mIsHotBuy;

        // 购买道具弹窗
        private MallBuyDialog mMallBuyDialog;

        /// <summary>
        /// When true, the next Update with the dialog shown rebuilds the hot list once and clears
        /// the flag. It starts true and is set again on dispose and when a displayed hot item's
        /// limits change.
        /// </summary>
        private bool mMallUpdateFlag = true;

        /// <summary>
        /// Subscribes each mall reply and notification type to its handler, then makes this object
        /// the listener of both managers.
        /// </summary>
        public MallLogic()
        {
            MessageCenter.Instance().Register<ReplyMallCatalog>(OnMessageReplyMallCatalog);
            MessageCenter.Instance().Register<ReplyMallPageData>(OnMessageReplyMallPageData);
            MessageCenter.Instance().Register<ReplyBuyMallItem>(OnMessageReplyBuyMallItem);
            MessageCenter.Instance().Register<NotifyMallLimitBuy>(OnMessageNotifyMallLimitBuy);
            MessageCenter.Instance().Register<NotifyMallLimitBuyCount>(OnMessageNotifyMallLimitBuyCount);
            MessageCenter.Instance().Register<NotifyMallLimitBuyCountDailyReset>(OnMessageNotifyMallLimitBuyCountDailyReset);
            MessageCenter.Instance().Register<NotifyMallLimitBuyCountChange>(OnMessageNotifyMallLimitBuyCountChange);
            MessageCenter.Instance().Register<NotifyMallLimitBuyCountPeriodReset>(OnMessageNotifyMallLimitBuyCountPeriodReset);
            MallInstManager.Instance().SetListener(this);

            MallBuyLimitManager.Instance().SetListener(this);
        }

        public override void Init()
        {
            base.Init();

        }

        /// <summary>
        /// Resets the tab state and empties both managers, so the next open starts with no catalog
        /// and reloads everything.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            mDialogOpenCountClass = 0;

            mMallClassGrop = null;

            MallInstManager.Instance().Clear();
            MallBuyLimitManager.Instance().Clear();
        }

        /// <summary>
        /// Hot items are rebuilt here rather than in TryRefreshMallItem, so that several limit
        /// changes in one frame cause only one rebuild.
        /// </summary>
        public override void Update(float dt)
        {
            base.Update(dt);
            if (mMallUpdateFlag && IsMallDialogShow())
            {
                mMallUpdateFlag = false;
                InitHotMallItem();
            }
        }

        /// <summary>
        /// A period reset clears both the period count and the daily count for each listed template
        /// ID; a daily reset clears only the daily count.
        /// </summary>
        void OnMessageNotifyMallLimitBuyCountPeriodReset(NotifyMallLimitBuyCountPeriodReset msg)
        {
            foreach (ushort id in msg.item_template_id_list)
            {
                MallBuyLimitManager.Instance().ResetPeriodBuyCount(id);
                MallBuyLimitManager.Instance().ResetDailyBuyCount(id);
            }
        }

        private void OnMessageNotifyMallLimitBuyCountDailyReset(NotifyMallLimitBuyCountDailyReset msg)
        {
            foreach (ushort id in msg.item_template_id_list)
            {
                MallBuyLimitManager.Instance().ResetDailyBuyCount(id);
            }
        }

        /// <summary>
        /// Change notifications and the full count list below both pass each entry to AddBuyCount;
        /// how an entry is merged with existing counts is up to the manager.
        /// </summary>
        private void OnMessageNotifyMallLimitBuyCountChange(NotifyMallLimitBuyCountChange msg)
        {
            foreach (TELNERIO.Common.MallDef.MallLimitItemBuyCount buyCount in msg.datum)
            {
                MallBuyLimitManager.Instance().AddBuyCount(buyCount);
            }
        }

        private void OnMessageNotifyMallLimitBuyCount(NotifyMallLimitBuyCount msg)
        {
            foreach (TELNERIO.Common.MallDef.MallLimitItemBuyCount buyCount in msg.datum)
            {
                MallBuyLimitManager.Instance().AddBuyCount(buyCount);
            }
        }

        /// <summary>
        /// Removes every limit before adding the received ones, so any item missing from this
        /// message ends up with no limit.
        /// </summary>
        private void OnMessageNotifyMallLimitBuy(NotifyMallLimitBuy msg)
        {
            MallBuyLimitManager.Instance().RemoveAllBuyLimit();

            foreach (TELNERIO.Common.MallDef.MallBuyLimitItem limitItem in msg.datum)
            {
                MallBuyLimitManager.Instance().AddMallBuyLimit(limitItem);
            }
        }

        /// <summary>
        /// Only result code 1 stores the catalog. Any other code goes to OnNetHandleResultCode,
        /// where code 2 requests the catalog again.
        /// </summary>
        private void OnMessageReplyMallCatalog(ReplyMallCatalog msg)
        {
            if (msg.result_code == 1)
            {
                MallInstManager.Instance().UpdateMallClass(msg.mall_catalog_data);
            }
            else
            {
                OnNetHandleResultCode((ushort)msg.result_code);
            }
        }

        /// <summary>
        /// Page data is stored only for result code 1; MallInstManager then reports it back through
        /// AddMallPageInst or UpdateMallPageInst.
        /// </summary>
        private void OnMessageReplyMallPageData(ReplyMallPageData msg)
        {
            if (msg.result_code == 1)
            {
                Module.Log.Info("商品数量个数" + msg.mall_page_data.item_list.Count);
                MallInstManager.Instance().AddMallPageData(msg.mall_page_data);
            }
            else
            {
                OnNetHandleResultCode((ushort)msg.result_code);
            }
        }

        /// <summary>
        /// Codes 1 and 8 need no further handling here. Code 3 requests again the page the purchase
        /// was made from, hot or current tab, as recorded in mIsHotBuy. Every other code goes to
        /// the shared handler.
        /// </summary>
        private void OnMessageReplyBuyMallItem(ReplyBuyMallItem msg)
        {
            switch (msg.result_code)
            {
            case 1:
                break;

            case 8:
                break;

            case 3:
                if (mIsHotBuy)
                {
                    SendRequestHotMallPageData();
                }
                else
                {
                    SendRequestPageData();
                }

                break;

            default:
                OnNetHandleResultCode(msg.result_code);
                break;
            }
        }

        /// <summary>
        /// Shared result handler for all three replies: it maps codes to system info IDs. Codes 3
        /// and 7 through 10, and any unknown code, show nothing.
        /// </summary>
        private void OnNetHandleResultCode(ushort resultCode)
        {
            Log.Info("MallLogic.OnNetHandleResultCode() result code" + resultCode);
            switch (resultCode)
            {
            case 2:
                // 请求标签页的数据
                SendRequestMallCatalog(MallInstManager.Instance().GetCatalogVersion());
                break;

            case 3:
                break;

            case 4:
                SystemInfoManager.Instance().ShowSystemInfo(1004);
                break;

            case 5:
                SystemInfoManager.Instance().ShowSystemInfo(1005);
                break;

            case 6:
                SystemInfoManager.Instance().ShowSystemInfo(7003);
                break;

            case 7:
                break;

            case 8:
                break;

            case 9:
                break;

            case 10:
                break;

            case 11:
                {
                    // Consume type 8 is the mall token item, so its display name is read from that
                    // item's template and passed as the message's single argument.
                    string token = GetConsumeTypeName(8);
                    SystemInfoArgs args = new SystemInfoArgs(1);
                    args.SetValue(0, token);
                    SystemInfoManager.Instance().ShowSystemInfo(3010, args);
                }
                break;
            case 12:
                SystemInfoManager.Instance().ShowSystemInfo(7106);
                break;

            case 13:
                SystemInfoManager.Instance().ShowSystemInfo(7107);
                break;

            case 14:
            {
                SystemInfoManager.Instance().ShowSystemInfo(7107);
                break;
            }

            default:
                break;
            }
        }

        /// <summary>
        /// Sends the cached catalog version. OpenMallDialog also sends it when it is empty, so a
        /// missing catalog is requested the same way.
        /// </summary>
        private void SendRequestMallCatalog(string version)
        {
            RequestMallCatalog msg = new RequestMallCatalog();
            msg.catalog_ver_str = version;
            CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// Builds the raw page request; the callers below decide which version strings and class
        /// IDs to send.
        /// </summary>
        private void SendRequestPageData(string catalogVer, string pageVer, ushort firstClassID, ushort secondClassID)
        {
            RequestMallPageData msg = new RequestMallPageData();
            msg.catalog_ver_str = catalogVer;
            msg.page_ver_str = pageVer;
            msg.first_class_id = firstClassID;
            msg.second_class_id = secondClassID;
            CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// 购买道具
        /// </summary>
        private void SendRequestBuyMallItem(string catalogVer, string pageVer,
            ushort firstClassID, ushort secondClassID, ushort itemIdx, ushort count)
        {
            // The discount card slot is always sent as 0 here; count is the quantity chosen in the
            // buy dialog.
            RequestBuyMallItem msg = new RequestBuyMallItem();
            msg.catalog_ver_str = catalogVer;
            msg.page_ver_str = pageVer;
            msg.first_class_id = firstClassID;
            msg.second_class_id = secondClassID;
            msg.item_idx = itemIdx;
            msg.discount_card_bag_slot_id = 0;
            msg.count = count;
            CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// If the hot page is not cached, it is requested with an empty page version and both class
        /// IDs set to ushort.MaxValue. Otherwise the cached version and class IDs are sent.
        /// </summary>
        private void SendRequestHotMallPageData()
        {
            string catalogVersion = MallInstManager.Instance().GetCatalogVersion();
            MallPageInst pageInst = MallInstManager.Instance().GetHotMallPageInst(false);
            if (pageInst == null)
            {
                // 重新添加一个Page版本为空的，触发更新。
                SendRequestPageData(catalogVersion, string.Empty, ushort.MaxValue,
                    ushort.MaxValue);
            }
            else
            {
                SendRequestPageData(catalogVersion, pageInst.GetPageVersion(),
                    pageInst.GetFirstClassID(), pageInst.GetSecondClassID());
            }
        }

        /// <summary>
        /// Requests the page of the selected tab and sends the cached page version if there is one,
        /// otherwise an empty string. It reads mMallClassGrop directly; ChangeMallCatalogVersion,
        /// OnShowMallDialog and OnChangeMallClass call it only after checking it is set.
        /// </summary>
        private void SendRequestPageData()
        {
            MallClassGroup group = mMallClassGrop.GetSubClass(mDialogOpenCountClass);
            if (group == null)
            {
                return;
            }

            MallPageInst pagetInst = MallInstManager.Instance().GetMallPageInst(
                group.GetParentClassID(), group.GetClassID(), false);
            string catalogVersion = MallInstManager.Instance().GetCatalogVersion();
            string pageVer;
            if (pagetInst == null)
            {
                pageVer = string.Empty;
            }
            else
            {
                pageVer = pagetInst.GetPageVersion();
            }
            SendRequestPageData(catalogVersion, pageVer,
                group.GetParentClassID(), group.GetClassID());
        }

        public void ChangeMallCatalogVersion()
        {
            // A pending selection takes priority: OpenMallDialog is run again with the stored tab
            // and template so it can reach the dialog now that the catalog exists.
            if (mOpenSelectItemIdx >= 0)
            {
                OpenMallDialog(mOpenSelectItemIdx, (ushort)mOpenSelectPage);
                return;
            }

            // Same rebuild order as OnShowMallDialog, without requesting the catalog again: tabs,
            // hot page request and list, then the current tab's request and list.
            InitMallClass();

            SendRequestHotMallPageData();

            InitHotMallItem();

            if (mMallClassGrop != null)
            {
                SendRequestPageData();
                InitMallItem();
            }
        }

        public void AddMallPageInst(MallPageInst inst)
        {
            // A pending selection means OpenMallDialog was waiting for this page, so it is retried
            // instead of refreshing the lists.
            if (mOpenSelectItemIdx >= 0)
            {
                OpenMallDialog(mOpenSelectItemIdx, (ushort)mOpenSelectPage);
                return;
            }
            // Only the hot list or the list of the selected tab is rebuilt; pages for other tabs
            // are just kept in the cache.
            if (MallInstManager.Instance().IsHotMallItem(inst.GetFirstClassID(),
                inst.GetSecondClassID()))
            {
                InitHotMallItem();
            }
            else if (IsOpenedMallPageInst(inst.GetFirstClassID(), inst.GetSecondClassID()))
            {
                InitMallItem();
            }
        }

        /// <summary>
        /// Same routing as AddMallPageInst but does not check for a pending selection.
        /// </summary>
        public void UpdateMallPageInst(MallPageInst inst)
        {
            if (MallInstManager.Instance().IsHotMallItem(inst.GetFirstClassID(), inst.GetSecondClassID()))
            {
                InitHotMallItem();
            }
            else if (IsOpenedMallPageInst(inst.GetFirstClassID(), inst.GetSecondClassID()))
            {
                InitMallItem();
            }
        }

        public void OnItemCountChange(ushort templateID, int count)
        {
            // Only the mall token item matters here; the label is refreshed only while the dialog
            // is shown, because SetMallToken does not check.
            if (templateID == GlobalValueData.MALL_TOKEN_ITEM_ID)
            {
                if(IsMallDialogShow())
                    SetMallToken();
            }
        }

        /// <summary>
        /// 打开一个商城标签页
        /// </summary>
        /// <param name="firstClassID">一级标签页id</param>
        /// <param name="itemTemplateID">商品模版Id</param>
        public void OpenMallDialog(int firstClassID, ushort itemTemplateID = 0)
        {
            // The selection is stored first, so that if this call has to wait for the catalog or
            // page, the listener callbacks can call it again with the same arguments.
            mOpenSelectItemIdx = firstClassID;
            mOpenSelectPage = itemTemplateID;

            string catalogVersion = MallInstManager.Instance().GetCatalogVersion();
            // Without a catalog nothing can be resolved, so it is requested and the selection
            // stays pending until ChangeMallCatalogVersion retries.
            if (string.IsNullOrEmpty(catalogVersion))
            {
                SendRequestMallCatalog(catalogVersion);
                return;
            }

            MallClassGroup group = FindMallClassGroup(firstClassID);
            if (group == null)
            {
                // Clearing the pending selection stops later callbacks from reopening a tab that
                // does not exist.
                Log.Error("商城里找不到该标签页");
                ClearOpenSelectData();
                return;
            }

            // 以标签组为单位，通过二级标签页的id获取数据。
            MallPageInst inst = MallInstManager.Instance().GetMallPageInst(group.GetParentClassID(),
                group.GetClassID(), false);
            // 没有就发送请求数据，有就显示。
            if (inst == null || string.IsNullOrEmpty(inst.GetPageVersion()))
            {
                // An empty page version makes the server return the full page; AddMallPageInst
                // then retries this method.
                SendRequestPageData(catalogVersion, string.Empty, group.GetParentClassID(),
                    group.GetClassID());
            }
            else
            {
                MallInst mallInst = inst.GetMallInst(itemTemplateID);
                // If the template is not on this tab, the item target is dropped so InitMallItem
                // opens on page 1 instead of searching for it.
                if (mallInst == null || !IsValidMallInst(mallInst))
                {
                    mOpenSelectPage = 0;
                }
                OpenMallDialog();
            }
        }

        private void ClearOpenSelectData()
        {
            mOpenSelectItemIdx = -1;
            mOpenSelectPage = 0;
        }

        /// <summary>
        /// Passes the value to GetSubClass of the root group, the same lookup that is used for tab
        /// indexes, and returns null when there is no catalog.
        /// </summary>
        private MallClassGroup FindMallClassGroup(int firstClassID)
        {
            MallClassGroup first = MallInstManager.Instance().GetFirstMallClass();
            if (first == null)
            {
                return null;
            }
            return first.GetSubClass(firstClassID);
        }

        public void OpenMallDialog()
        {
            // Limit and count data are requested only on the first open, guarded by the manager's
            // request flag.
            if (!MallBuyLimitManager.Instance().GetHasRequest())
            {
                MallBuyLimitManager.Instance().SetHasRequest(true);
                SendRequestLimitBuyData();
            }

            // The dialog asset is loaded asynchronously the first time; the load callback then
            // shows it.
            if (mMallDialog == null)
            {
                UIAssets.LoadUIPanel ("MallPanel.dat", LoadMallDialogAssetFinish);
            }
            else
            {
                ShowMallDialog();
            }
        }

        //添加限时限购和购买量请求
        private void SendRequestLimitBuyData()
        {
            CommManager.Instance().Send(new RequestMallLimitBuy());
            CommManager.Instance().Send(new RequestMallLimitBuyCount());
        }

        public void CloseMallDialog()
        {
            if (mMallDialog != null)
            {
                mMallDialog.Close();
            }
        }

        /// <summary>
        /// The callback receives load progress, and the dialog is created only once loading reaches
        /// 1.
        /// </summary>
        private void LoadMallDialogAssetFinish(float progress)
        {
            if (progress >= 1f)
            {
                ShowMallDialog();
            }
        }

        private void ShowMallDialog()
        {
            // mResetUIAvatar is set to true only when the dialog is created by this call.
            mResetUIAvatar = false;
            if (mMallDialog == null)
            {
                // Event handlers are attached only when the dialog is created, so reopening an
                // existing dialog does not subscribe them twice.
                mMallDialog = UIAssets.CreateDialog<MallDialog>("MallPanel.dat",
                    "MallDialog");
                if (mMallDialog == null)
                {
                    return;
                }
                AddDialog(mMallDialog);
                mMallDialog.closeDialogHandle += OnCloseMallDialog;
                mMallDialog.openDialogHandle += OnShowMallDialog;
                mMallDialog.disposeHandle += OnDisposeMallDialog;
                mResetUIAvatar = true;
            }
            mMallDialog.Show();
        }

        /// <summary>
        /// Once the dialog is disposed, the next open creates a new one. The hot set is cleared and
        /// the flag set so that the first Update after the next show rebuilds the hot list.
        /// </summary>
        private void OnDisposeMallDialog()
        {
            mMallDialog = null;
            mInHotMallItemSet.Clear();
            mMallUpdateFlag = true;
        }

        /// <summary>
        /// Every UI update in this class goes through this check, so nothing is built into a hidden
        /// or missing dialog.
        /// </summary>
        private bool IsMallDialogShow()
        {
            if (mMallDialog == null || !mMallDialog.IsShow())
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// The dialog is first filled from the cache and at the same time refreshed by the catalog,
        /// hot page and current page requests; their replies come back through the listener
        /// callbacks and rebuild the affected lists.
        /// </summary>
        private void OnShowMallDialog()
        {
            GUIDialogManager.Instance().AddDialog(mMallDialog, true);
            if (mMallDialog.IsFirstOpen)
            {
                MallAvatarLogic.Instance().SetMallDialog(mMallDialog);
            }

            UpdateMallSmoney();
            UpdateMallBindSmoney();
            SetMallToken();

            string curCatalogVersion = MallInstManager.Instance().GetCatalogVersion();
            SendRequestMallCatalog(curCatalogVersion);

            // 初始化商场上侧标签页。
            InitMallClass();

            SendRequestHotMallPageData();

            // 初始化热卖道具。
            InitHotMallItem();

            // 发送当前页的数据请求
            if (mMallClassGrop != null)
            {
                SendRequestPageData();

                // 初始化普通道具。
                InitMallItem();
            }
        }

        private void OnCloseMallDialog()
        {
            // Drops the filtered page cache and the set of shown items; the hot set is kept until
            // the dialog is disposed.
            mMallItemInstList.Clear();
            mInMallItemList.Clear();
        }

        public override void OnScreenSizeChange()
        {
            base.OnScreenSizeChange();
        }

        /// <summary>
        /// Maps equip parts 1 to 12 onto slots 0 to 11, for example part 5 goes to slot 4; any
        /// other value gives -1.
        /// </summary>
        public static int GetEquipSlot(ushort equipPart)
        {
            switch (equipPart)
            {
            case 1:
                return 0;
            case 2:
                return 1;
            case 3:
                return 2;
            case 4:
                return 3;
            case 5:
                return 4;
            case 6:
                return 5;
            case 7:
                return 6;
            case 8:
                return 7;
            case 9:
                return 8;
            case 10:
                return 9;
            case 11:
                return 10;
            case 12:
                return 11;
            default:
                return -1;
            }
        }

        /// <summary>
        /// Formats the player's money value as plain text; does nothing while the dialog is hidden.
        /// </summary>
        public void UpdateMallSmoney()
        {
            if (!IsMallDialogShow())
            {
                return;
            }
            mMallDialog.SetSmoney(string.Format("{0}", World.AoI.MainPlayer.Instance().GetSMoney()));
        }

        public void UpdateMallBindSmoney()
        {
            if (!IsMallDialogShow())
            {
                return;
            }
            mMallDialog.SetBindSmoney(string.Format("{0}", 
                World.AoI.MainPlayer.Instance().GetBindingSMoney()));
        }

        /// <summary>
        /// Calls mMallDialog without checking it, so callers make sure the dialog is shown first.
        /// </summary>
        private void SetMallToken()
        {
            int count = World.Item.BagManager.Instance().GetItemCountByTemplateID(
                GlobalValueData.MALL_TOKEN_ITEM_ID);
            mMallDialog.SetItemToken(string.Format("{0}", count));
        }

        // 初始化商场上侧标签页
        private void InitMallClass()
        {
            // Clears the tab strip, then adds one pooled item per non-null sub class, carrying its
            // parent ID, class ID and name.
            if (!IsMallDialogShow())
            {
                return;
            }
            mMallDialog.RemoveAllMallClassItem();

            mMallClassGrop = MallInstManager.Instance().GetFirstMallClass();
            if (mMallClassGrop == null)
            {
                return;
            }
            mDialogOpenCountClass = 0;
            // Any pending index, 0 included, replaces the default tab 0; the selection is consumed
            // here so a catalog refresh does not reapply it.
            if (mOpenSelectItemIdx >= 0)
            {
                mDialogOpenCountClass = mOpenSelectItemIdx;
                mOpenSelectItemIdx = -1;
            }

            List<MallClassGroup> subClassList = mMallClassGrop.GetAllSubClass();
            if (subClassList != null)
            {
                for (int i = 0; i < subClassList.Count; i++)
                {
                    MallClassGroup subGroup = subClassList[i];
                    if (subGroup == null)
                    {
                        continue;
                    }
                    MallClassItemData itemData = SimplePool<MallClassItemData>.FromPool();
                    itemData.firstClassID = subGroup.GetParentClassID();
                    itemData.secondClassID = subGroup.GetClassID();
                    itemData.className = subGroup.GetClassName();
                    mMallDialog.AddMallClassItem(itemData);
                }
                // A tab is selected only when at least one sub class exists, so an empty catalog
                // leaves the strip with no selection.
                if (subClassList.Count > 0)
                {
                    mMallDialog.SetSelectMallClass(mDialogOpenCountClass);
                }
            }
        }

        /// <summary>
        /// Looks up template IDs currently in the hot list; TryRefreshMallItem uses this to decide
        /// whether a limit change affects the hot list.
        /// </summary>
        private bool IsHotMallItemTemplateID(ushort templateID)
        {
            return mInHotMallItemSet.Contains(templateID);
        }

        private bool IsInMallItemListTemplateID(ushort templateID)
        {
            return mInMallItemList.Contains(templateID);
        }

        // 初始化热卖道具
        private void InitHotMallItem()
        {
            if (!IsMallDialogShow())
            {
                return;
            }
            mMallDialog.RemoveAllHotMallItem();
            mInHotMallItemSet.Clear();

            MallPageInst inst = MallInstManager.Instance().GetHotMallPageInst(false);
            if (inst == null)
            {
                return;
            }

            List<MallInst> datum = inst.GetData();

            for (int i = 0; i < datum.Count; i++)
            {
                MallInst mallInst = datum[i];

                AddMallItem(mallInst, true, false);
            }
        }

        /// <summary>
        /// 添加单个物品
        /// </summary>
        /// <param name="mallInst">Mall inst.</param>
        /// <param name="isHot">If set to <c>true</c> is hot.</param>
        /// <param name="isUpdate">If set to <c>true</c> is update.</param>
        private void AddMallItem(MallInst mallInst, bool isHot, bool isUpdate)
        {
            if (!IsMallDialogShow())
            {
                return;
            }
            if (mallInst == null || mallInst.GetItemTemplate() == null)
            {
                return;
            }

            if (!IsValidMallInst(mallInst))
            {
                return;
            }
            if (isHot)
            {
                // The template ID is cast to ushort so it matches the keys of the sets and the IDs
                // sent in the limit callbacks.
                mInHotMallItemSet.Add((ushort)mallInst.GetItemTemplateID());
            }
            else
            {
                mInMallItemList.Add((ushort)mallInst.GetItemTemplateID());
            }

            UIMallItemData itemData = SimplePool<UIMallItemData>.FromPool();
            SetUIMallItemDataData(itemData, mallInst, isHot);

            if (isUpdate)
            {
                if (isHot)
                {
                    mMallDialog.UpdateHotMallItem(itemData);
                }
                else
                {
                    mMallDialog.UpdateMallItem(itemData);
                }
            }
            else
            {
                if (isHot)
                {
                    mMallDialog.AddHotMallItem(itemData);
                }
                else
                {
                    mMallDialog.AddMallItem(itemData);
                }
            }
        }

        /// <summary>
        /// Fills one pooled row. Counts and prices are text, and the original price is wrapped in
        /// [s] tags and shown only when the instance has a discount.
        /// </summary>
        private void SetUIMallItemDataData(UIMallItemData itemData, MallInst mallInst, bool isHot)
        {
            if (itemData == null || mallInst == null)
            {
                return;
            }
            itemData.itemIndex = (ushort)mallInst.GetMallItemIndex();
            itemData.isHot = isHot;
            itemData.itemCount = string.Format("{0}", mallInst.GetItemCount());
            itemData.oriPrice = string.Format("[s]{0}[/s]", mallInst.GetItemOriPrice());
            itemData.oriPriceVisible = mallInst.HasDiscount();
            itemData.price = string.Format("{0}", mallInst.GetItemPrice());
            // The try-on button is offered for equipment and for items with a non-zero pet ID, the
            // same test OnClickedTryEquipButton applies.
            itemData.isTryEquip = mallInst.GetItemTemplate().IsEquip() ||
                mallInst.GetItemTemplate().GetPetID() != 0;
            itemData.itemTemplate = mallInst.GetItemTemplate();
            itemData.priceImg = GetConsumeTypeIcon(mallInst.GetItemConsumeType());

            MallBuyLimitInst limitInst = MallBuyLimitManager.Instance().GetBuyLimitInst(itemData.itemTemplate.ItemTypeID);
            // Limit text is added only for a valid limit; permanent limits hide the remaining
            // time. Missing count data counts as 0 purchases.
            if (limitInst != null && limitInst.IsLimitValid())
            {
                itemData.showLimitTime = true;
                if (limitInst.IsPermanentLimit())
                    itemData.showLimitTime = false;
                itemData.limitRemainTime = ServerTime.Instance().GetRemainTime(limitInst.endTime);

                MallBuyCountInst countInst = MallBuyLimitManager.Instance().GetBuyCountInst(itemData.itemTemplate.ItemTypeID);
                int dailyCount = countInst != null ? countInst.dailyBuyCount : 0;
                int periodCount = countInst != null ? countInst.periodBuyCount : 0;
                int dailyDiff = limitInst.dailyLimitCount - dailyCount;
                int periodDiff = limitInst.periodLimitCount - periodCount;

                // With both limits set, the smaller remaining amount is shown. For example, daily
                // limit 5 with 2 bought gives 3 and period limit 10 with 8 bought gives 2; 3 < 2
                // is false, so the period text with 2 is shown. When both limits are 0, nothing is
                // shown.
                if (limitInst.dailyLimitCount != 0)
                {
                    if (limitInst.periodLimitCount == 0)
                    {
                        itemData.dailyLimitCount = string.Format(GlobalStringData.MALL_DAILY_LIMIT, dailyDiff);
                    }
                    else
                    {
                        if (dailyDiff < periodDiff)
                            itemData.dailyLimitCount = string.Format(GlobalStringData.MALL_DAILY_LIMIT, dailyDiff);
                        else
                            itemData.periodLimitCount = string.Format(GlobalStringData.MALL_PERIOD_LIMIT, periodDiff);
                    }
                }
                else
                {
                    if (limitInst.periodLimitCount != 0)
                        itemData.periodLimitCount = string.Format(GlobalStringData.MALL_PERIOD_LIMIT, periodDiff);
                }
            }
        }

        // 初始化当前页面的道具
        private void InitMallItem()
        {
            // Refilters the cache for the selected tab and works out the page count with ceiling
            // division: 10 items give (10 + 8) / 9 = 2 pages, and 0 items give 0 pages with the
            // current page at 0.
            if (!IsMallDialogShow())
            {
                return;
            }

            mMallDialog.RemoveAllMallItem();

            MallPageInst mallPageInst = GetCurrentMallPageInst();
            if (mallPageInst == null)
            {
                return;
            }

            SetCacheList(mallPageInst);

            int totalPage = (mMallItemInstList.Count + MAX_ITEM_PER_PAGE - 1) / MAX_ITEM_PER_PAGE;

            mCurPage = 0;
            if (totalPage != 0)
            {
                mCurPage = 1;
                // A pending item template picks the page that contains it and is consumed. If
                // FindPage returns 0, the page stays 0 and no items are shown.
                if (mOpenSelectPage != 0)
                {
                    mCurPage = FindPage((ushort)mOpenSelectPage, mMallItemInstList);
                    mOpenSelectPage = 0;
                }
            }

            mMallDialog.SetTotalPage(totalPage);
            mMallDialog.SetCurPage(mCurPage);

            SetCurrentPageMallItem();
        }

        // 切换页
        public void SetCurPage(int curPage)
        {
            mCurPage = curPage;
            SetCurrentPageMallItem();
        }

        // 设置当前页的道具
        private void SetCurrentPageMallItem()
        {
            // Rebuilds only the rows of mCurPage from mMallItemInstList. For example, page 2 of 10
            // items covers indexes 9 to 9 from GetCurPageStart and GetCurPageEnd.
            if (!IsMallDialogShow())
            {
                return;
            }
            mMallDialog.RemoveAllMallItem();
            // The shown-item set is cleared with the rows, so TryRefreshMallItem only updates
            // items on the current page.
            mInMallItemList.Clear();

            if (mCurPage < 1)
            {
                return;
            }
            MallPageInst mallPageInst = GetCurrentMallPageInst();
            if (mallPageInst == null)
            {
                return;
            }

            int start = GetCurPageStart();

            int end = GetCurPageEnd();

            for (int i = start; i < end; i++)
            {
                MallInst mallInst = mMallItemInstList[i];

                AddMallItem(mallInst, false, false);
            }
        }

        /// <summary>
        /// Returns the one-based page of the first matching template: index 0 gives (0 + 9) / 9 =
        /// 1, index 8 gives 1, and index 9 gives 2. It returns 0 when the list is null or the
        /// template is missing.
        /// </summary>
        private int FindPage(ushort itemTemplateID, List<MallInst> datum)
        {
            if (datum == null)
            {
                return 0;
            }
            for (int i = 0; i < datum.Count; i++)
            {
                MallInst mallInst = datum[i];
                if (mallInst == null)
                {
                    continue;
                }
                if (mallInst.GetItemTemplateID() == itemTemplateID)
                {
                    return (i + MAX_ITEM_PER_PAGE) / MAX_ITEM_PER_PAGE;
                }
            }
            return 0;
        }

        // 获取当前页的起始下标
        private int GetCurPageStart()
        {
            MallPageInst pageInst = GetCurrentMallPageInst();
            if (pageInst == null)
            {
                return -1;
            }

            return (mCurPage - 1) * MAX_ITEM_PER_PAGE;
        }

        // 获取当前页的结束下标
        private int GetCurPageEnd()
        {
            MallPageInst pageInst = GetCurrentMallPageInst();
            if (pageInst == null)
            {
                return -1;
            }

            return Math.Min(mMallItemInstList.Count, mCurPage * MAX_ITEM_PER_PAGE);
        }

        /// <summary>
        /// Searches only the filtered cache of the selected tab, not the hot page.
        /// </summary>
        private MallInst FindMallInstByTemplateID(ushort templateID)
        {
            foreach (MallInst mallInst in mMallItemInstList)
            {
                if (mallInst.GetItemTemplateID() == templateID)
                {
                    return mallInst;
                }
            }
            return null;
        }

        /// <summary>
        /// Root catalog group whose sub classes are the tabs; it is null until InitMallClass finds
        /// a catalog.
        /// </summary>
        private MallClassGroup mMallClassGrop;

        /// <summary>
        /// Template IDs shown in the hot list; cleared on each hot rebuild and on dispose.
        /// </summary>
        private HashSet<ushort> mInHotMallItemSet = new HashSet<ushort>();

        /// <summary>
        /// Template IDs shown on the current page of the normal list.
        /// </summary>
        private HashSet<ushort> mInMallItemList = new HashSet<ushort>();

        /// <summary>
        /// Valid instances of the selected tab, in page order; the paging indexes point into this
        /// list.
        /// </summary>
        private List<MallInst> mMallItemInstList = new List<MallInst>();

        /// <summary>
        /// Copies the page's instances that pass IsValidMallInst, so the page count and indexes are
        /// based on the filtered list.
        /// </summary>
        private void SetCacheList(MallPageInst mallPageInst)
        {
            mMallItemInstList.Clear();
            if (mallPageInst == null)
            {
                return;
            }
            List<MallInst> datum = mallPageInst.GetData();
            foreach (MallInst mallInst in datum)
            {
                if (IsValidMallInst(mallInst))
                {
                    mMallItemInstList.Add(mallInst);
                }
            }
        }

        /// <summary>
        /// Returns false only for null; every non-null instance counts as valid.
        /// </summary>
        private bool IsValidMallInst(MallInst mallInst)
        {
            if (mallInst == null)
            {
                return false;
            }

            return true;
        } 

        // 获取当前页面的购物页数据。
        private MallPageInst GetCurrentMallPageInst()
        {
            if (mMallClassGrop == null)
            {
                return null;
            }
            MallClassGroup subGroup = mMallClassGrop.GetSubClass(mDialogOpenCountClass);
            if (subGroup == null)
            {
                return null;
            }
            MallPageInst pageInst = MallInstManager.Instance().GetMallPageInst(
                subGroup.GetParentClassID(), subGroup.GetClassID(), false);
            return pageInst;
        }

        /// <summary>
        /// True only when the class pair matches the selected tab, so pages for other tabs do not
        /// rebuild the visible list.
        /// </summary>
        private bool IsOpenedMallPageInst(ushort firstClassID, ushort secondClassID)
        {
            if (mMallClassGrop == null)
            {
                return false;
            }
            MallClassGroup subGroup = mMallClassGrop.GetSubClass(mDialogOpenCountClass);
            if (subGroup == null)
            {
                return false;
            }
            return firstClassID == subGroup.GetParentClassID()
                && secondClassID == subGroup.GetClassID();
        }


        //商城标签页发生变化    index 代表 第几个变更

        public void OnChangeMallClass(int index)
        {
            // Ignores a click on the already selected tab and any index without a sub class;
            // otherwise requests the tab's page and shows its cached contents right away.
            if (mMallClassGrop == null)
            {
                return;
            }
            if (mDialogOpenCountClass == index)
            {
                return;
            }
            MallClassGroup subGroup = mMallClassGrop.GetSubClass(index);
            if (subGroup == null)
            {
                return;
            }
            mDialogOpenCountClass = index;
            SendRequestPageData();
            InitMallItem();
        }

        // 点击某个道具的购买操作。
        public void OnClickedBuyButton(int itemIndex)
        {
            // The index selects an instance through GetMallInst and is later sent as item_idx, so
            // it is stored as given before the buy dialog opens.
            MallPageInst pageInst = GetCurrentMallPageInst();
            if (pageInst == null)
            {
                return;
            }
            MallInst mallInst = pageInst.GetMallInst(itemIndex);
            if (mallInst == null)
            {
                return;
            }

            // 选择的下标。
            mMallBuyItemIdx = itemIndex;
            mIsHotBuy = false;
            OpenMallBuyDialog();
        }

        /// <summary>
        /// 点击图标
        /// </summary>
        /// <param name="itemIndex"></param>
        public void OnClickedMallItemTemplateIcon(int itemIndex)
        {
            // Shows details for an item of the selected tab; ShowItemInfo ignores missing pages,
            // instances or templates.
            ShowItemInfo(GetCurrentMallPageInst(), itemIndex);
        }

        /// <summary>
        /// 点击热卖道具的购买操作。
        /// </summary>
        /// <param name="itemIndex">Item index.</param>
        public void OnClickedHotBuyButton(int itemIndex)
        {
            // Same as OnClickedBuyButton but uses the hot page and marks the purchase as hot.
            MallPageInst pageInst = MallInstManager.Instance().GetHotMallPageInst(false);
            if (pageInst == null)
            {
                return;
            }
            MallInst mallInst = pageInst.GetMallInst(itemIndex);
            if (mallInst == null)
            {
                return;
            }

            // 选择的下标。
            mMallBuyItemIdx = itemIndex;
            mIsHotBuy = true;
            OpenMallBuyDialog();
        }

        public void OnClickedHotMallItemIcon(int itemIndex)
        {
            ShowItemInfo(MallInstManager.Instance().GetHotMallPageInst(false), itemIndex);
        }

        /// <summary>
        /// Resolves page, instance and template in turn and returns quietly at the first one that
        /// is missing.
        /// </summary>
        private void ShowItemInfo(MallPageInst pageInst, int itemIndex)
        {
            if (pageInst == null)
            {
                return;
            }
            MallInst mallInst = pageInst.GetMallInst(itemIndex);
            if (mallInst == null)
            {
                return;
            }
            ItemTemplate itemTemplate = mallInst.GetItemTemplate();
            if (itemTemplate == null)
            {
                return;
            }
            ItemDetailLogic.Instance().ShowItemDetail(itemTemplate.ItemTypeID);
        }

        // 点击试装的操作
        public void OnClickedTryEquipButton(bool isHot, int itemTemplateID)
        {
            // The flag picks the hot page or the selected tab's page, and the index is resolved
            // through GetMallInst as in the buy handlers.
            MallPageInst pageInst;
            if (isHot)
            {
                pageInst = MallInstManager.Instance().GetHotMallPageInst(false);
            }
            else
            {
                pageInst = GetCurrentMallPageInst();
            }
            if (pageInst == null)
            {
                return;
            }
            MallInst mallInst = pageInst.GetMallInst(itemTemplateID);
            if (mallInst == null)
            {
                return;
            }
            ItemTemplate itemTempName = mallInst.GetItemTemplate();
            if (itemTempName == null)
            {
                return;
            }
            // Only equipment or pet items can be previewed; if bit 2 of CantUseItem is set, an
            // error is logged and no preview is shown.
            if (itemTempName.IsEquip() || itemTempName.GetPetID() != 0)
            {
                //job,limit job
                if (BitHelper.CheckBit(itemTempName.CantUseItem(), 2) != 0)
                {
                    Log.Error("MallLogic.OnClickedTryEquipButton() error job");
                    return;
                }
                else
                {
                    MallAvatarLogic.Instance().ShowItemAvatar(itemTempName.ItemTypeID);
                }
            }
        }

        public void OnTriggerResetAvatar()
        {
            if (mIsTriggerChangeAvatar)
            {
            }
        }

        // 点击充值的操作
        public void OnClickedRechargeButton()
        {
            // The pay flag is set before the dialog opens, so the pay logic can tell that it was
            // opened from the mall.
            PayLogic.Instance().payByMall = true;
            PayLogic.Instance().OpenPayDialog();
        }

        // 打开购买道具弹窗
        public void OpenMallBuyDialog()
        {
            // Same two-step load-then-show pattern as the mall dialog, but with the item detail
            // panel.
            if (mMallBuyDialog == null)
            {
                UIAssets.LoadUIPanel ("ItemDetailPanel.dat", LoadMallBuyAssetFinish);
            }
            else
            {
                ShowMallBuyDialog();
            }
        }

        private void LoadMallBuyAssetFinish(float progress)
        {
            if (progress >= 1f)
            {
                ShowMallBuyDialog();
            }
        }

        // 打开购买道具弹窗
        private void ShowMallBuyDialog()
        {
            // Only the dispose handler is attached, and only at creation; the fields are refilled
            // on every show.
            if (mMallBuyDialog == null)
            {
                mMallBuyDialog = UIAssets.CreateDialog<MallBuyDialog>("ItemDetailPanel.dat",
                    "MallBuyDialog");
                if (mMallBuyDialog == null)
                {
                    return;
                }
                AddDialog(mMallBuyDialog);
                mMallBuyDialog.disposeHandle += OnDisposeMallBuyDialog;

            }
            mMallBuyDialog.Show();
            ShowMallBuyData();
        }

        private void OnDisposeMallBuyDialog()
        {
            mMallBuyDialog = null;
        }

        private void ShowMallBuyData()
        {
            // Resolves the item from the page chosen by mIsHotBuy and the stored index, and does
            // nothing if the dialog is hidden or the item has disappeared.
            if (mMallBuyDialog == null || !mMallBuyDialog.IsShow())
            {
                return;
            }
            MallPageInst pageInst = GetBuyConsumeMallPageInst();
            if (pageInst == null)
            {
                return;
            }
            MallInst mallInst = pageInst.GetMallInst(mMallBuyItemIdx);
            if (mallInst == null || mallInst.GetItemTemplate() == null)
            {
                return;
            }

            ItemTemplate itemTemplate = mallInst.GetItemTemplate();
            UIAtlas itemAtlas = UIAssets.GetItemAtlas(itemTemplate);

            mMallBuyDialog.SetTitle(itemTemplate.Name);
            // The quality sprite and effect tables are indexed by the template's quality value, so
            // they must cover every quality used.
            mMallBuyDialog.SetItemSlot(itemAtlas, itemTemplate.Icon,
                GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemplate.Quality],
                GlobalStringData.ITEM_QUALITY_FX[(int)itemTemplate.Quality],
                string.Format("{0}", mallInst.GetItemCount())
            );

            string str;
            // RequiredJob 0 shows the common text; any other value indexes the job table.
            if (itemTemplate.RequiredJob == 0)
            {
                str = string.Format(GlobalStringData.REQUIRE_JOB, GlobalStringData.COMMON);
            }
            else
            {
                str = string.Format(GlobalStringData.REQUIRE_JOB, GlobalStringData.JOB[(int)itemTemplate.RequiredJob]);
            }

            mMallBuyDialog.SetItemJob(str);

            string levelText = RoleDataLogic.GetLevelText(itemTemplate.RequiredLevel);
            str = string.Format(GlobalStringData.ITEM_LEVEL, levelText);

            mMallBuyDialog.SetItemLevel(str);
            mMallBuyDialog.DeleteItemDesc();
            mMallBuyDialog.AddItemDesc(itemTemplate.Introduction);

            // The quantity starts at 1 with an upper bound of MALL_MAX_BUY_COUNT; the dialog
            // reports the chosen amount back through OnClickedBuyOfBuyDialog.
            mMallBuyDialog.SetCurCount(1);
            mMallBuyDialog.SetMaxCount(GlobalValueData.MALL_MAX_BUY_COUNT);
            mMallBuyDialog.SetPrice(mallInst.GetItemPrice());
            mMallBuyDialog.SetPriceIcon(GetConsumeTypeIcon(mallInst.GetItemConsumeType()));
        }

        /// <summary>
        /// Both the display and the purchase go through this method, so they always read the same
        /// page as long as mIsHotBuy does not change in between.
        /// </summary>
        private MallPageInst GetBuyConsumeMallPageInst()
        {
            MallPageInst pageInst;
            if (mIsHotBuy)
            {
                // 热卖页的物品
                pageInst = MallInstManager.Instance().GetHotMallPageInst(false);
            }
            else
            {
                // 当前页的物品
                pageInst = GetCurrentMallPageInst();
            }
            return pageInst;
        }

        public void OnClickedBuyOfBuyDialog(int num)
        {
            // The amount is stored before the checks because the confirmation callback reads it
            // later; the dialog closes whether or not the purchase goes ahead.
            mBuyNum = num;
            TryConsumeItem();
            if (mMallBuyDialog != null)
            {
                mMallBuyDialog.Close();
            }
        }

        private void TryConsumeItem()
        {
            // The page and item are looked up again from the stored index, so a page refresh since
            // the click is taken into account.
            MallPageInst pageInst = GetBuyConsumeMallPageInst();
            if (pageInst == null)
            {
                return;
            }
            MallInst mallInst = pageInst.GetMallInst(mMallBuyItemIdx);
            if (mallInst == null)
            {
                return;
            }
            if (!LimitBuyCheck(mallInst, mBuyNum))
            {
                return;
            }
            // With client prechecks on, a confirmation notice is shown with the name, the amount
            // and the total price. For example, 3 items at 20 give "60" followed by the currency
            // name. OnBuyFollowConsume runs when the notice confirms. With prechecks off it runs
            // at once.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                string name = mallInst.GetItemTemplate()?.Name ?? string.Empty;
                int price = mBuyNum * mallInst.GetItemPrice();
                string unitFormat = string.Format("{0}{1}", price,
                    GetConsumeTypeName(mallInst.GetItemConsumeType()));
                SystemInfoArgs args = new SystemInfoArgs(3);
                args.SetValue(0, name);
                args.SetValue(1, mBuyNum);
                args.SetValue(2, unitFormat);

                bool isEnough = IsTypeValueEnough(mallInst.GetItemConsumeType(), mallInst.GetItemPrice(), false);
                ConsumeNoticeLogic.Instance().ShowConsumeNotice(5, isEnough, 1017, args, OnBuyFollowConsume);
            }
            else
            {
                OnBuyFollowConsume();
            }
        }

        //限时限次逻辑检测
        private bool LimitBuyCheck(MallInst mallInst, int count)
        {
            // With prechecks off every amount passes. With them on, an item that has a valid limit
            // and count data is checked: daily limit 5, 4 bought, and a request for 2 gives 6 > 5,
            // so message 7106 is shown and the purchase stops.
            if (!DebugLogic.Instance().GetClientPreCheck())
                return true;

            ushort itemID = (ushort)mallInst.GetItemTemplateID();

            MallBuyLimitInst limitInst = MallBuyLimitManager.Instance().GetBuyLimitInst(itemID);
            if (limitInst != null && limitInst.IsLimitValid())
            {
                MallBuyCountInst countInst = MallBuyLimitManager.Instance().GetBuyCountInst(itemID);
                if (countInst != null)
                {
                    // A limit of 0 means that limit is not checked; an item with no count data
                    // passes both checks.
                    if (limitInst.dailyLimitCount > 0 && countInst.dailyBuyCount + count > limitInst.dailyLimitCount)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(7106);
                        return false;
                    }

                    if (limitInst.periodLimitCount > 0 && countInst.periodBuyCount + count > limitInst.periodLimitCount)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(7107);
                        return false;
                    }
                }
            }

            return true;
        }

        private void OnBuyFollowConsume()
        {
            // Resolves the page and item once more at confirmation time, because the notice
            // callback may run after the page has changed.
            MallPageInst pageInst = GetBuyConsumeMallPageInst();
            if (pageInst == null)
            {
                return;
            }
            MallInst mallInst = pageInst.GetMallInst(mMallBuyItemIdx);
            if (mallInst == null)
            {
                return;
            }

            // The currency check runs again here with messages on, so a shortfall is reported to
            // the player before any request is sent.
            if (DebugLogic.Instance().GetClientPreCheck() &&
                !IsTypeValueEnough(mallInst.GetItemConsumeType(), mallInst.GetItemPrice(), true))
            {
                return;
            }

            // The catalog version and page version are sent with the request so the server can
            // detect stale data; the buy reply handler requests the page again on code 3.
            SendRequestBuyMallItem(MallInstManager.Instance().GetCatalogVersion(), pageInst.GetPageVersion(),
                pageInst.GetFirstClassID(), pageInst.GetSecondClassID(), (ushort)mMallBuyItemIdx,
                (ushort)mBuyNum);

            // 上报商店购买事件
            ItemTemplate itemTemplate = mallInst.GetItemTemplate();
            if (itemTemplate != null)
            {
                // Reports the purchase to the analytics SDK using the unit price and the mapped
                // currency code.
                int currencyType = GetGoogleCurrencyType(mallInst.GetItemConsumeType());
                int money = mallInst.GetItemPrice();
                Game.External.ExtSDK.Analytics().onPurchase(itemTemplate.ItemTypeID, itemTemplate.ItemClass,
                    itemTemplate.ItemSubclass, mBuyNum, money, currencyType);
            }
        }

        /// <summary>
        /// Compares the player's balance for the consume type with the value; the token type counts
        /// the token item in the bag. Types not listed here always pass. showInfo controls whether
        /// the shortfall message is shown.
        /// </summary>
        private bool IsTypeValueEnough(ushort type, int value, bool showInfo = true)
        {
            switch (type)
            {
            case 1:
                // 元宝
                if (World.AoI.MainPlayer.Instance().GetSMoney() < value)
                {
                    if(showInfo)
                        SystemInfoManager.Instance().ShowSystemInfo(1004);
                    return false;
                }
                break;

            case 2:
                // 金币
                if (World.AoI.MainPlayer.Instance().GetTotalMoney() < value)
                {
                    if(showInfo)
                        SystemInfoManager.Instance().ShowSystemInfo(1005);
                    return false;
                }
                break;

            case 7:
                // 绑定元宝
                if (World.AoI.MainPlayer.Instance().GetTotalSMoney() < value)
                {
                    if(showInfo)
                        SystemInfoManager.Instance().ShowSystemInfo(1004);
                    return false;
                }
                break;

            case 8:
                {
                    ushort appearanceID = GlobalValueData.MALL_TOKEN_ITEM_ID;
                    int count = World.Item.BagManager.Instance().GetItemCountByTemplateID(appearanceID);
                    if (count < value)
                    {
                        if(showInfo)
                        {
                            string token = GetConsumeTypeName(type);
                            SystemInfoArgs args = new SystemInfoArgs(1);
                            args.SetValue(0, token);
                            SystemInfoManager.Instance().ShowSystemInfo(3010, args);
                        }
                        return false;
                    }
                    break;
                }
            }

            return true;
        }

        // 商场货币图标
        private string GetConsumeTypeIcon(int type)
        {
            // Type 8 uses the token item's icon. Types 1 to 7 index the icon table directly by
            // type, so the table needs at least 8 entries. Other types log an error and return an
            // empty string.
            switch (type)
            {
            case 8:
                {
                    ushort id = GlobalValueData.MALL_TOKEN_ITEM_ID;
                    ItemTemplate template = ItemTemplateData.Instance().GetItemTemplate(id);
                    return template == null ? string.Empty : template.Icon;
                }

            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                return GlobalStringData.MALL_CONSUME_TYPE_ICON[type];

            default:
                Log.Error("MallLogic.GetConsumeTypeIcon() no find type" + type);
                return string.Empty;
            }
        }

        private string GetConsumeTypeName(int type)
        {
            // Same layout as GetConsumeTypeIcon, using the token item's name and the text table.
            switch (type)
            {
            case 8:
                {
                    ushort appearanceID = GlobalValueData.MALL_TOKEN_ITEM_ID;
                    ItemTemplate template = ItemTemplateData.Instance().GetItemTemplate(appearanceID);
                    return template == null ? string.Empty : template.Name;
                }

            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                return GlobalStringData.MALL_CONSUME_TYPE_TEXT[type];

            default:
                Log.Error("MallLogic.GetConsumeTypeName() no find type" + type);
                return string.Empty;
            }
        }

        private ushort GetGoogleCurrencyType(int itemConsumeType)
        {
            // Maps a consume type to the currency code sent to analytics, for example 8 to 15 and
            // 7 to 3; unknown types give 0.
            switch (itemConsumeType)
            {
            case 2:
                return 1;
            case 1:
                return 2;
            case 3:
                return 4;
            case 4:
                return 12;
            case 5:
                return 13;
            case 6:
                return 14;
            case 8:
                return 15;
            case 7:
                return 3;
            default:
                return 0;
            }
        }

        /// <summary>
        /// Amount chosen in the buy dialog, kept between the click and the delayed confirmation
        /// callback.
        /// </summary>
        private int mBuyNum;

        private void TryRefreshMallItem(ushort itemTemplateID)
        {
            // Hot items are marked for a full rebuild in the next Update. Normal items shown on
            // the current page are updated in place with the latest limit text.
            if (IsHotMallItemTemplateID(itemTemplateID))
            {
                mMallUpdateFlag = true;
            }
            if (IsMallDialogShow() && IsInMallItemListTemplateID(itemTemplateID))
            {
                MallInst mallInst = FindMallInstByTemplateID(itemTemplateID);
                if (mallInst != null)
                {
                    AddMallItem(mallInst, false, true);
                }
            }
        }

        /// <summary>
        /// Every limit and count callback below routes the affected template ID to
        /// TryRefreshMallItem, so only displayed rows are refreshed.
        /// </summary>
        public void OnBuyLimitChange(MallBuyLimitInst buyLimitInst)
        {
            TryRefreshMallItem(buyLimitInst.itemTemplateID);
        }

        public void OnBuyLimitRemove(ushort itemTempalteID)
        {
            TryRefreshMallItem(itemTempalteID);
        }

        public void OnBuyLimitAdd(MallBuyLimitInst buyLimitInst)
        {
            TryRefreshMallItem(buyLimitInst.itemTemplateID);
        }

        public void OnBuyLimitStepChange(MallBuyLimitInst buyLimitInst, MallBuyLimitInst.LimitStep prev, MallBuyLimitInst.LimitStep cur)
        {
            TryRefreshMallItem(buyLimitInst.itemTemplateID);
        }

        public void OnBuyCountChange(ushort itemTemplateID)
        {
            TryRefreshMallItem(itemTemplateID);
        }

        /// <summary>
        /// Reset callbacks follow the manager's resets, which clear the counts, so the refreshed
        /// row shows the full remaining limit again.
        /// </summary>
        public void OnBuyCountDailyReset(ushort itemTemplateID)
        {
            TryRefreshMallItem(itemTemplateID);
        }

        public void OnBuyCountPeriodReset(ushort itemTemplateID)
        {
            TryRefreshMallItem(itemTemplateID);
        }
    }
}
