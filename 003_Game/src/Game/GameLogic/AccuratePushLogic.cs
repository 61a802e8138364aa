/*
 * Client-side controller for targeted purchase offers. Server messages registered through
 * MessageCenter are forwarded into the AccuratePushManager singleton, and this class is also
 * registered as that manager's listener. The listener callbacks mostly set dirty flags, which
 * Update consumes once per frame, or refresh a single row while the dialog is visible. The main
 * dialog is loaded lazily, and its open, close and dispose handlers drive detail requests, read
 * state and cleanup. _curPushType is shared state that decides which group's offers fill the item
 * list. A second, avatar dialog previews an offer's model using two avatar-show helpers that are
 * positioned inside its container.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine.UI;
using Engine;
using Engine.Pool;
using World;
using Sheath;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common;
using TELNERIO.Common.AccuratePushDef;
using TELNERIO.Proto.C2S_AccuratePush;
using TELNERIO.Proto.S2C_AccuratePush;
using TELNERIO.Proto.C2SS_Common;
using Game.UI;
using Utils;
using Game.External;
using Module;
using Data;

namespace Game.GameLogic
{
    public class AccuratePushLogic : LogicBase, IUsingTextureListener, IAccuratePushListener
    {
        /// <summary>
        /// Public constant; in this file only TestAdd reads it, as the original price of the test
        /// rule.
        /// </summary>
        public const uint SPECIAL_PUSH_TYPEID = 100;

        /// <summary>
        /// Reused buffer, filled by GetNeedReqDetailList or OnPushAdd and emptied by
        /// ReqestRuleDetail after each send, so IDs sit in it only between collection and request.
        /// </summary>
        List<uint> _needReqRuleIDList = new List<uint>();   // 需要请求的规则ID列表
        /// <summary>
        /// Texture names of rendered rows, added without duplicates in UpdateOnePushItem and handed
        /// out by AppendUsingTexture; emptied by Clear and on dialog dispose.
        /// </summary>
        List<string> _usingTextureList = new List<string>();

        static AccuratePushLogic _instance = null;

        /// <summary>
        /// Null until the first ShowPushDialog, and set back to null on dispose so the next open
        /// creates the dialog again.
        /// </summary>
        AccuratePushDialog _pushDialog;
        /// <summary>
        /// True from OnPushDialogOpen until close or dispose; while true, OnPushAdd asks the server
        /// for a new rule's detail immediately instead of waiting for the next open.
        /// </summary>
        bool _isShowNoticeText = false;
        const int _isNeedUpdateCD = 0;
        /// <summary>
        /// Dirty flags set by callbacks and consumed by Update, so many notifications in one frame
        /// cause one refresh per flag.
        /// </summary>
        bool _needUpdateCD = false;
        bool _needUpdateRedPoint = false;
        bool _needUpdateAllPushItem = false;
        bool _needUpdateAllNoticeAndRedPoint = false;

        AvatarShow _otherAvatarShow = new AvatarShow();
        MainPlayerAvatarShow _mainPlayerAvatarShow = new MainPlayerAvatarShow();

        /// <summary>
        /// Zero means no type is selected; rows are added or updated only for instances whose
        /// displayType equals this value.
        /// </summary>
        uint _curPushType = 0;    // 当前选中的类型ID
        AccuratePushInst _curButtonInst;
        PushDialog _avatarDialog;
        /// <summary>
        /// Set by OnTriggerShowModelBtn and read by OnAvatarOpen, which passes it to
        /// GetAccuratePushInst.
        /// </summary>
        uint _curShowPushID = 0;    // 当前显示模型的推送ID

        /// <summary>
        /// Registers as the manager's listener and subscribes seven server messages; nothing here
        /// unregisters them, so Instance keeps a single object.
        /// </summary>
        public AccuratePushLogic()
        {
            WorldSingleton<AccuratePushManager>.Instance().SetListener(this);

            MessageCenter.Instance().Register<S2C_AccuratePush.ReplyAccuratePushRule>(OnReplyAccuratePushRule);
            MessageCenter.Instance().Register<S2C_AccuratePush.NotifyRoleAccuratePushData>(OnNotifyRoleAccuratePushData);
            MessageCenter.Instance().Register<S2C_AccuratePush.NotifyAccuratePushBuyResult>(OnNotifyAccuratePushBuyResult);
            MessageCenter.Instance().Register<S2C_AccuratePush.NotifyAccuratePushRuleInvalid>(OnNotifyAccuratePushRuleInvalid);
            MessageCenter.Instance().Register<S2C_AccuratePush.NotifyAccuratePushDailyReset>(OnNotifyAccuratePushDailyReset);
            MessageCenter.Instance().Register<S2C_AccuratePush.NotifyUpdateRuleSortValue>(OnNotifyUpdateRuleSortValue);
            MessageCenter.Instance().Register<S2C_AccuratePush.NotifyUpdateRuleExpireTime>(OnNotifyUpdateRuleExpireTime);
        }

        /// <summary>
        /// Creates the instance on first call without locking, which also performs all message
        /// registration at that moment.
        /// </summary>
        public static AccuratePushLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new AccuratePushLogic();
            }

            return _instance;
        }


        /// <summary>
        /// Each flag is cleared when it is handled, in the order notice button, red point, then
        /// item list; if both list flags are set, UpdateAllPushItem runs twice in the same frame.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            if (_needUpdateAllNoticeAndRedPoint)
            {
                _needUpdateAllNoticeAndRedPoint = false;
                PushNoticeLogic.Instance().UpdateOneNoticeButton(1);
            }
            
            if (_needUpdateRedPoint)
            {
                _needUpdateRedPoint = false;
                PushNoticeLogic.Instance().UpdateOneRedPoint(1);
            }

            if (_needUpdateAllPushItem)
            {
                UpdateAllPushItem();
                _needUpdateAllPushItem = false;
            }

            if (_needUpdateCD)
            {
                UpdateAllPushItem();
                _needUpdateCD = false;
            }
        }

        /// <summary>
        /// Destroys both avatar models, forgets collected textures and empties the manager; the
        /// dialog references are left as they are.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            if (_otherAvatarShow != null)
            {
                _otherAvatarShow.DestroyAvatar();
            }

            if (_mainPlayerAvatarShow != null)
            {
                _mainPlayerAvatarShow.DestroyAvatar();
            }

            _usingTextureList.Clear();

            WorldSingleton<AccuratePushManager>.Instance().RemoveAllInst();
        }

        #region 来自接口的通知
        /// <summary>
        /// Schedules a notice-button and red-point refresh, a full list rebuild, and an immediate
        /// refresh of this one row.
        /// </summary>
        public void OnPushAdd(AccuratePushInst inst)
        {
            _needUpdateAllNoticeAndRedPoint = true;     // 更新按钮和红点通知
            _needUpdateRedPoint = true;
            // Only while the dialog is open; when it is closed, missing details are requested in
            // bulk by OnPushDialogOpen instead.
            if (_isShowNoticeText && !inst.hasDetail)
            {
                _needReqRuleIDList.Add(inst.ruleID);
                ReqestRuleDetail(_needReqRuleIDList);
            }

            _needUpdateAllPushItem = true;
            _needUpdateAllNoticeAndRedPoint = true;        // 通知更新界面menu控制   
            OnQuickUpdateData(inst);
        }

        public void OnPushUpdate(AccuratePushInst inst)
        {
            _needUpdateAllPushItem = true;
            _needUpdateAllNoticeAndRedPoint = true;
            OnQuickUpdateData(inst);
        }


        /// <summary>
        /// The uint overload does nothing; the ushort overload below refreshes the affected row.
        /// </summary>
        public void OnExprieTimeChange(uint time)
        {
        }

        public void OnSortValueChange()
        {
            _needUpdateCD = true;
        }

        /// <summary>
        /// When a new group appears while the dialog is visible, the type tabs are rebuilt with the
        /// selection first reset to 0.
        /// </summary>
        public void OnPushGroupAdd(uint type)
        {
            if (!IsShowPushDialog())
            {
                return;
            }
            _curPushType = 0;
            UpdateTypeData();
            // If nothing set a type during the rebuild, the new group's type becomes current and
            // the first tab is selected; otherwise the tab for the type now in _curPushType is
            // selected.
            if (_curPushType == 0)
            {
                _curPushType = type;
                SetCurPushIndex(0);
            }
            else
            {
                SetCurPushByTypeForCombine(_curPushType);
            }
        }

        /// <summary>
        /// Refreshes one row only when the dialog is visible and the rule belongs to the selected
        /// type; unknown rules are ignored.
        /// </summary>
        public void OnExprieTimeChange(ushort ruleID)
        {
            if (IsShowPushDialog())
            {
                var inst = WorldSingleton<AccuratePushManager>.Instance().GetAccuratePushInst(ruleID);
                if (inst == null)
                {
                    return;
                }
                if (_curPushType == inst.displayType)
                {
                    UpdateOnePushItem(inst);
                }
            }
        }

        void OnNotifyUpdateRuleExpireTime(NotifyUpdateRuleExpireTime data)
        {
            // The server's expiry value is cast to float before being handed to the manager.
            WorldSingleton<AccuratePushManager>.Instance().AddExpireTime(data.rule_id, (float)data.expire_time);
        }



        public void OnClearCD(AccuratePushInst inst)
        {
            OnQuickUpdateData(inst);
        }

        /// <summary>
        /// Notice and red point are always rescheduled, but the row is removed only when the
        /// removed item belongs to the visible type.
        /// </summary>
        public void OnPushRemove(uint ruleID, uint displayID)
        {
            _needUpdateAllNoticeAndRedPoint = true;     // 更新按钮和红点通知
            _needUpdateRedPoint = true;
            if (IsShowPushDialog() && _curPushType == displayID)
            {
                RemoveOneItem((ushort)ruleID);
            }
        }

        /// <summary>
        /// Removes a whole type from the dialog and may close the dialog when nothing displayable
        /// is left.
        /// </summary>
        public void OnPushGroupRemove(uint displayID)
        {
            if (IsShowPushDialog())
            {
                RemoveOneType(displayID);
                // If the removed type was selected, the tabs are rebuilt and the first tab is
                // selected.
                if (_curPushType == displayID)
                {
                    _curPushType = 0;
                    UpdateTypeData();
                    SetCurPushIndex(0);
                }

                _needUpdateAllNoticeAndRedPoint = true;

                var tgroupListDic = WorldSingleton<AccuratePushManager>.Instance().pushGroupDict;
                // The dialog closes when no group remains, or when every remaining group reports
                // IsAllPastDue; the first group with a live offer returns early and keeps it open.
                if (tgroupListDic.Count == 0)
                {
                    _pushDialog.Close();
                }
                else
                {
                    foreach (var item in tgroupListDic)
                    {
                        var group = item.Value;
                        if (!group.IsAllPastDue())
                        {
                            return;
                        }
                    }
                    _pushDialog.Close();
                }    
            }
            else if(_curPushType == displayID)
            {
                _curPushType = 0;
            }
        }

        public void OnPushCountChange(AccuratePushInst inst)
        {
            OnQuickUpdateData(inst);
        }

        public void OnPushReset(AccuratePushInst inst)
        {
            OnQuickUpdateData(inst);
        }
        #endregion

        /// <summary>
        /// Runs only while the dialog is visible; it calls SetHasShow(true), the same call
        /// ShowPushReadState uses for the hasShow state that IsShowRedPoint reads.
        /// </summary>
        void OnQuickUpdateData(AccuratePushInst inst, bool force = false)
        {
            if (!IsShowPushDialog())
            {
                return;
            }
            if (inst != null)
            {
                inst.SetHasShow(true);
            }

            // force is passed on as isAdd, so true would append a new row instead of updating an
            // existing one; every caller in this file uses the default false.
            if (_curPushType == inst.displayType)
            {
                UpdateOnePushItem(inst, force);
            }
        }

        void OnNotifyAccuratePushRuleInvalid(NotifyAccuratePushRuleInvalid data)
        {
            // Removes the invalidated rule from the manager.
            WorldSingleton<AccuratePushManager>.Instance().RemoveAccuratePushInst(data.rule_id);
        }

        void OnNotifyAccuratePushDailyReset(NotifyAccuratePushDailyReset data)
        {
            var ruleIDList = data.rule_ids;
            // Each listed rule is reset one by one in the manager.
            foreach (uint id in ruleIDList)
            {
                WorldSingleton<AccuratePushManager>.Instance().ResetPushInst(id);
            }
        }

        void OnNotifyUpdateRuleSortValue(NotifyUpdateRuleSortValue data)
        {
            // Both the rule ID and the sort value are narrowed to ushort before the manager sees
            // them.
            WorldSingleton<AccuratePushManager>.Instance().UpdateRuleSortValue((ushort)data.rule_id, (ushort)data.sort_value);
        }

        void OnNotifyRoleAccuratePushData(NotifyRoleAccuratePushData data)
        {
            var datas = data.datas;
            // Null entries in the server list are skipped.
            foreach (RoleDataForAccuratePushForClient item in datas)
            {
                if (item == null)
                {
                    continue;
                }
                WorldSingleton<AccuratePushManager>.Instance().AddAccuratePushInst(item);
            }
        }

        void OnReplyAccuratePushRule(ReplyAccuratePushRule data)
        {
            var temRules = data.rules;
            foreach (AccuratePushRuleForClient item in temRules)
            {
                // Rule details go through the same AddAccuratePushInst entry point as the role
                // data, with an overload that takes a rule.
                WorldSingleton<AccuratePushManager>.Instance().AddAccuratePushInst(item);
            }
        }

        void OnNotifyAccuratePushBuyResult(NotifyAccuratePushBuyResult data)
        {
            // The cooldown set by OnTriggerPayButton is cleared before the result is checked, so
            // it ends whether or not the purchase succeeded.
            WorldSingleton<AccuratePushManager>.Instance().ClearPushCD(data.data.rule_id);
            // Result 1 re-adds the returned data to the manager; any other code is only logged.
            if (data.result == 1)
            {
                WorldSingleton<AccuratePushManager>.Instance().AddAccuratePushInst(data.data);
            }
            else
            {
                Log.Error("AccuratePushLogic.NotifyAccuratePushBuyResult result code" + data.result);
            }
        }

        /// <summary>
        /// Sends the given IDs as one request and then clears the passed list, which callers supply
        /// as _needReqRuleIDList.
        /// </summary>
        void ReqestRuleDetail(List<uint> list)
        {
            RequestAccuratePushRule requestInfo = new RequestAccuratePushRule();
            requestInfo.rule_ids = list;
            CommManager.Instance().Send(requestInfo);
            list.Clear();
        }

        public void RequestRefreshRoleAccuratePushData()
        {
            RequestRefreshRoleAccuratePushData requestInfo = new RequestRefreshRoleAccuratePushData();
            CommManager.Instance().Send(requestInfo);
        }

        /// <summary>
        /// Picks one of three purchase routes: free buy, internal account, or the external SDK
        /// payment.
        /// </summary>
        public void RequestAccuratePushBuy(AccuratePushInst inst)
        {
            if (inst == null)
            {
                return;
            }

            // Free offers send a free-buy request carrying the rule ID narrowed to ushort.
            if (inst.IsFree())
            {
                RequestAccuratePushFreeBuy requestInfo = new RequestAccuratePushFreeBuy();
                requestInfo.rule_id = (ushort)inst.ruleID;
                CommManager.Instance().Send(requestInfo);
            }
            else
            {
                if(ExtSDK.User().UseInternalAccount())
                {
                    RequestBuy(inst);
                }
                else
                {
                    // When the global payment switch is off, system message 306 is shown and no
                    // payment starts.
                    if (!GlobalValueData.PAYMENT_IS_OPEN)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(306);
                        return;
                    }
                    // The SDK is given the rule ID as a string, the display text and the price
                    // cast to int.
                    ExtSDK.YAP().Pay(inst.ruleID.ToString(), inst.displayText, (int)inst.payMoney);
                }
                
            }
        }

        void RequestBuy(AccuratePushInst inst)
        {
            if (inst == null)
            {
                return;
            }
        }

        #region 来自UI事件
        /// <summary>
        /// A tab change from the UI stores the type and rebuilds the list at once, without waiting
        /// for Update.
        /// </summary>
        public void OnPushTypeChange(uint typeID)
        {
            _curPushType = typeID;
            UpdateAllPushItem();
        }

        /// <summary>
        /// Clears the shared buffer and collects every instance without detail; the buffer itself
        /// is returned, so its contents change on the next collection or send.
        /// </summary>
        List<uint> GetNeedReqDetailList()
        {
            _needReqRuleIDList.Clear();
            var itemList = WorldSingleton<AccuratePushManager>.Instance().pushInstDict;
            foreach(var item in itemList)
            {
                var inst = item.Value;
                if(inst ==null)
                {
                    continue;
                }
                if(!inst.hasDetail)
                {
                    _needReqRuleIDList.Add(inst.ruleID);
                }
            }
            return _needReqRuleIDList;
        }

        List<uint> _showList = new List<uint>();
        /// <summary>
        /// Same pattern as above: clears _showList and fills it with instances whose hasShow is
        /// false, then returns the shared list.
        /// </summary>
        List<uint> GetNeedShowRuleList()
        {
            _showList.Clear();
            var itemList = WorldSingleton<AccuratePushManager>.Instance().pushInstDict;
            foreach (var item in itemList)
            {
                var inst = item.Value;
                if(!inst.hasShow)
                {
                    _showList.Add(inst.ruleID);
                }
            }
            return _showList;
        }
        #endregion

        /// <summary>
        /// On the first open the panel file is loaded asynchronously, and LoadPushCallBack shows
        /// the dialog once progress reaches 1.
        /// </summary>
        public void OpenAccuratePushDialog()
        {
            if (_pushDialog == null)
            {
                UIAssets.LoadUIPanel("AccuratePushPanel.dat", LoadPushCallBack);
            }
            else
            {
                ShowPushDialog();
            }
        }

        void LoadPushCallBack(float progress)
        {
            if (progress >= 1.00f)
            {
                ShowPushDialog();
            }
        }

        /// <summary>
        /// The dialog is created only once; its handlers are hooked at creation, so reopening does
        /// not subscribe them twice. Every call then registers it with GUIDialogManager and shows
        /// it.
        /// </summary>
        void ShowPushDialog()
        {
            if (_pushDialog == null)
            {
                _pushDialog = UIAssets.CreateDialog<AccuratePushDialog>("AccuratePushPanel.dat", "AccuratePushDialog");
                if (_pushDialog == null)
                {
                    return;
                }
                AddDialog(_pushDialog);
                _pushDialog.closeDialogHandle += OnPushDialogClosed;
                _pushDialog.disposeHandle += OnPushDialogDisposed;
                _pushDialog.openDialogHandle += OnPushDialogOpen;
            }
            GUIDialogManager.Instance().AddDialog(_pushDialog, true);
            _pushDialog.Show();
        }

        /// <summary>
        /// On open, asks the server to refresh role data, enables per-add detail requests and
        /// requests all missing details. It then marks every instance as shown, schedules a
        /// red-point update and rebuilds the tabs with the first one selected.
        /// </summary>
        void OnPushDialogOpen()
        {
            RequestRefreshRoleAccuratePushData();
            _isShowNoticeText = true;
            List<uint> needreqList = GetNeedReqDetailList();
            if (needreqList.Count != 0)
            {
                ReqestRuleDetail(needreqList);
            }

            ShowPushReadState();
            _needUpdateRedPoint = true;
       
            UpdateTypeData();
            SetCurPushIndex(0);
        }

        void ShowPushReadState()
        {
            // Works from the snapshot list and looks each rule up again, skipping any that has
            // been removed meanwhile.
            var needShowRuleID = GetNeedShowRuleList();
            foreach(uint ruleID in needShowRuleID)
            {
                AccuratePushInst inst = WorldSingleton<AccuratePushManager>.Instance().GetAccuratePushInst(ruleID);
                if(inst == null)
                {
                    continue;
                }
                inst.SetHasShow(true);
            }
        }

        //test
        public void TestAdd(uint ruleID, uint catoryType)
        {
            // Builds a rule locally with fixed values and feeds it into the manager the same way a
            // server rule reply is fed.
            AccuratePushRuleForClient rule = new AccuratePushRuleForClient();
            rule.rule_id = ruleID;
            rule.client_gift_type = catoryType;
            rule.client_display_id = 1;
            rule.limit_by_count_daily = 2;
            rule.real_rmb = 10;
            rule.original_rmb = SPECIAL_PUSH_TYPEID;
            WorldSingleton<AccuratePushManager>.Instance().AddAccuratePushInst(rule);
        }

        public void TestRemove(uint ruleID)
        {
            WorldSingleton<AccuratePushManager>.Instance().RemoveAccuratePushInst(ruleID);
        }
        //test

        public void OnTriggerShowGiftButton(uint ruleID)
        {
            // Opens the dynamic gift for the rule's giftID; unknown rules are logged and ignored.
            AccuratePushInst inst = WorldSingleton<AccuratePushManager>.Instance().GetAccuratePushInst(ruleID);
            if (inst == null)
            {
                Log.Error("AccuratePushLogic.OnTriggerShowGiftButton no rule:" + ruleID);
                return;
            }
            GiftLogic.Instance().ShowDynamicGift(inst.giftID);
        }

        /// <summary>
        /// Dropping both dialog references makes the next open create fresh dialogs and hook fresh
        /// handlers.
        /// </summary>
        void OnPushDialogDisposed()
        {
            _isShowNoticeText = false;
            _pushDialog = null;
            _avatarDialog = null;
            _usingTextureList.Clear();
        }

        /// <summary>
        /// Resets the selection and stops per-add detail requests. The other avatar is only hidden
        /// while the main-player avatar is destroyed, and the avatar dialog is closed as well.
        /// </summary>
        void OnPushDialogClosed()
        {
            _curPushType = 0;
            _isShowNoticeText = false;

            if (_otherAvatarShow != null)
            {
                _otherAvatarShow.HideAvatar();
            }
            if (_mainPlayerAvatarShow != null)
            {
                _mainPlayerAvatarShow.DestroyAvatar();
            }

            if (_avatarDialog != null)
            {
                _avatarDialog.Close();
            }
        }

        public bool IsShowPushDialog()
        {
            if (_pushDialog != null && _pushDialog.IsShow())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing without groups or before the dialog exists; otherwise the dialog selects
        /// entry 0.
        /// </summary>
        void SetCurPushIndex(int index)
        {
            var temGroupList = WorldSingleton<AccuratePushManager>.Instance().pushGroupDict;
            if (temGroupList == null || temGroupList.Count == 0)
            {
                return;
            }
            if (_pushDialog == null)
            {
                return;
            }
            // Asks the dialog to select its entry at index 0.
            _pushDialog.SetCurPushIndex(0);
        }

        void SetCurPushByTypeForCombine(uint typeID)
        {
            if (_pushDialog != null)
            {
                _pushDialog.SetCurPushByID(typeID);
            }
        }

        /// <summary>
        /// // 检测是否需要显示按钮
        /// </summary>
        /// <returns></returns>
        public bool IsShowButton()
        {
            var itemList = WorldSingleton<AccuratePushManager>.Instance().pushInstDict;
            if (itemList == null || itemList.Count == 0)
            {
                return false;
            }
            foreach(var item in itemList)
            {
                AccuratePushInst inst = item.Value;
                if (!inst.HasExpiredTime())    // 沒有到期时间的也需要显示
                {
                    return true;
                }
                if (inst.IsExpired())           // 有到期时间，且过期
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测是否需要弹出红点
        /// </summary>
        /// <returns></returns>
        public bool IsShowRedPoint()
        {
            // True as soon as one instance still has hasShow false.
            var itemList = WorldSingleton<AccuratePushManager>.Instance().pushInstDict;
            foreach (var item in itemList)
            {
                AccuratePushInst inst = item.Value;
                if (!inst.hasShow)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears every tab and adds one per group that is non-null and not entirely past due, in
        /// dictionary enumeration order.
        /// </summary>
        void UpdateTypeData()
        {
            if (!IsShowPushDialog())
            {
                return;
            }
            _pushDialog.RemoveAllTypeItem();
            var groupDic = WorldSingleton<AccuratePushManager>.Instance().pushGroupDict;
            foreach(var item in groupDic)
            {
                var group = item.Value;
                if(group ==null || group.IsAllPastDue())
                {
                    continue;
                }
                AddTypeItem(group.typeID);
            }
        }

        void RemoveOneType(uint type)
        {
            if (IsShowPushDialog())
            {
                _pushDialog.RemoveOneType(type);
            }
        }

        void AddTypeItem(uint typeID)
        {
            if (!IsShowPushDialog())
            {
                return;
            }

            // Data objects come from SimplePool; the tab name is looked up in PUSH_TYPE_TEXT by
            // typeID, so the type ID must be a valid index there.
            PushTypeData data = SimplePool<PushTypeData>.FromPool();
            data.typeID = typeID;
            data.name = GlobalStringData.PUSH_TYPE_TEXT[typeID];
            _pushDialog.AddTypeItem(data);
        }

        /// <summary>
        /// Clears every row and re-adds each instance of the selected group with isAdd true; if the
        /// group is null, the list stays empty.
        /// </summary>
        public void UpdateAllPushItem()
        {
            if (!IsShowPushDialog())
            {
                return;
            }

            _pushDialog.RemoveAllItem();
            AccuratePushGroup group = WorldSingleton<AccuratePushManager>.Instance().GetAccuratePushGroup(_curPushType, true);
            if(group ==null)
            {
                return;
            }

            foreach(var item in group.pushInstDict)
            {
                AccuratePushInst onePush = item.Value;
                UpdateOnePushItem(onePush, true);
            }
        }

        /// <summary>
        /// Builds the row data for one offer and either appends it or updates the existing row,
        /// depending on isAdd.
        /// </summary>
        public void UpdateOnePushItem(AccuratePushInst inst, bool isAdd = false)
        {
            if (_pushDialog == null)
            {
                return;
            }
            if (inst == null)
            {
                return;
            }
            // Instances with an expiry that has passed get no row; instances without expiry always
            // continue.
            if (inst.HasExpiredTime() && inst.IsExpired())
            {
                return;
            }

            AccuratePushData data = SimplePool<AccuratePushData>.FromPool();
            string sMoney = string.Format(GlobalStringData.SMONEY_COUNT, inst.smoney);
            data.gainSmoney = sMoney;
            data.ruleID = inst.ruleID;

            // The total-limit text shows used and limit counts; a limit of 0 hides it, matching
            // CanPayOfLimitCount, where 0 means no limit.
            sMoney = string.Format(GlobalStringData.PUSH_ALL_LIMIT_COUNT, inst.useLimitCount, inst.limitCount);
            if (inst.limitCount == 0)
            {
                sMoney = string.Empty;
            }

            data.limitCount = sMoney;

            sMoney = string.Format(GlobalStringData.PUSH_LIMIT_COUNT, inst.useCountOfDaily, inst.limitCountOfDaily);
            if (inst.limitCountOfDaily == 0)
            {
                sMoney = string.Empty;
            }

            data.limitCountOfDaily = sMoney;

            // The original price is shown only when it exceeds the pay price. Example: payMoney 6
            // and originalPrice 30 show it, while 30 and 30 hide it.
            sMoney = string.Format(GlobalStringData.PUSH_ORIGINAL_PRICE, inst.originalPrice);
            if (inst.payMoney >= inst.originalPrice)
            {
                sMoney = string.Empty;
            }
            data.originalCost = sMoney;

            // The pay text is the formatted price, or the free text when the price is 0, and it is
            // emptied entirely while a cooldown runs.
            sMoney = string.Format(GlobalStringData.PUSH_PAY_VALUE, inst.payMoney);
            if (inst.payMoney == 0)
            {
                sMoney = GlobalStringData.PUSH_FREE_PAY;
            }
            if(inst.CDTime > 0)
            {
                sMoney = string.Empty;
            }
            data.payPrice = sMoney;

            data.rewardText = string.Format("{0}", inst.displayText);

			// Offers with an expiry use the remaining expiry time; the others use server time
			// remaining until stopTime.
			if (inst.HasExpiredTime())
            {
                data.time = (int)inst.expireRemainTime;
            }
			else 
			{
				data.time = WorldSingleton<World.ServerTime>.Instance().GetRemainTime((int)inst.stopTime);
			}

            // Example: with CDTime 3, payCD is 3, isShowCD is true and payPrice is empty.
            data.payCD = (int)inst.CDTime;
            bool isShowCD = inst.CDTime > 0;
            data.isShowCD = isShowCD;
            PushDisplayTemplate template = AccuratePushDisplayData.Instance().GetPushDisplayByID(inst.displayID);
            // Without a display template no row is added or updated.
            if (template == null)
            {
                return;
            }
            data.itemIcon = template.Picture;
            // Records the texture so AppendUsingTexture can report it.
            if (!_usingTextureList.Contains(template.Picture))
            {
                _usingTextureList.Add(template.Picture);
            }
            data.isShowModel = !template.IsHideModel();

            if (isAdd)
            {
                _pushDialog.AddItem(data);
            }
            else
            {
                _pushDialog.UpdateItem(data);
            }        
        }

        void RemoveOneItem(ushort ruleID)
        {
            if (_pushDialog == null)
            {
                return;
            }
            _pushDialog.RemoveOneItem(ruleID);
        }

        /// <summary>
        /// Handles the pay button: looks up the rule, optionally pre-checks the limits, starts the
        /// cooldown, sends the purchase and redraws the row.
        /// </summary>
        public void OnTriggerPayButton(uint ruleID)
        {
            _curButtonInst = WorldSingleton<AccuratePushManager>.Instance().GetAccuratePushInst(ruleID);
            if (_curButtonInst == null)
            {
                Log.Error("AccuratePushLogic.OnTriggerPayButton can't find the rule:" + ruleID);
                return;
            }

            //客户端防止连点开关
            if (DebugLogic.Instance().GetClientPreCheck() && !CanPayOfLimitCount(_curButtonInst))
            {
                return;
            }
            // The cooldown is set before sending, so the redrawn row shows the cooldown and hides
            // the price until the buy result clears it.
            _curButtonInst.SetCD(GlobalValueData.PUSH_PAY_CD);
            RequestAccuratePushBuy(_curButtonInst);
            UpdateOnePushItem(_curButtonInst);
        }

        /// <summary>
        /// The daily limit is checked before the total limit, and a limit of 0 means unlimited.
        /// Example: daily limit 2 with 2 used shows message 8801 and returns false.
        /// </summary>
        public bool CanPayOfLimitCount(AccuratePushInst inst)
        {
            if (inst == null)
            {
                return false;
            }
            if (inst.limitCountOfDaily != 0 && inst.useCountOfDaily >= inst.limitCountOfDaily)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8801);     // 显示今日无法购买
                return false;
            }
            if (inst.limitCount != 0 && inst.useLimitCount >= inst.limitCount)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8802);     // 显示永久无法购买
                return false;
            }
            return true;
        }

        /// <summary>
        /// The ID is stored for OnAvatarOpen; the avatar dialog is created once with its handlers
        /// and then shown.
        /// </summary>
        public void OnTriggerShowModelBtn(uint displayID)
        {
            _curShowPushID = displayID;

            if (_avatarDialog == null)
            {
                _avatarDialog = UIAssets.CreateDialog<PushDialog>("AccuratePushPanel.dat", "PushAvatarDialog");
                if (_pushDialog == null)
                {
                    return;
                }
                AddDialog(_avatarDialog);
                _avatarDialog.openDialogHandle += OnAvatarOpen;
                _avatarDialog.closeDialogHandle += OnAvatarClosed;
                _avatarDialog.disposeHandle += OnAvatarDispose;
            }
            _avatarDialog.Show();
        }

        void OnAvatarOpen()
        {
            // The main player is initialised only when the avatar dialog shows its background or
            // its info panel.
            bool isBig = _avatarDialog.isShowBg || _avatarDialog.isShowInfo;

            if (isBig)
            {
                _mainPlayerAvatarShow.InitMainPlayer();
            }

            AccuratePushInst inst = WorldSingleton<AccuratePushManager>.Instance().GetAccuratePushInst(_curShowPushID);
            if (inst == null)
            {
                return;
            }
            PushDisplayTemplate template = AccuratePushDisplayData.Instance().GetPushDisplayByID(inst.displayID);
            if (template == null)
            {
                return;
            }
            // The template decides between dressing the main player with the template's item and
            // loading a separate model from template.Resource.
            if (template.IsRoleShowAvatar())
            {
                ShowMainPlayerAvatar(template.ItemID);
            }
            else
            {
                ShowAvatar(template.Resource);
            }  
        }

        void OnAvatarDispose()
        {
            _avatarDialog = null;
        }

        /// <summary>
        /// Places the models in the avatar container, creates the main-player avatar, and for
        /// equipment with a slot other than -1 changes that slot to the item.
        /// </summary>
        void ShowMainPlayerAvatar(uint itemID)
        {
            CloseGUIModel();
            if (_mainPlayerAvatarShow != null)
            {
                _mainPlayerAvatarShow.CreateMainPlayerAvatar();
            }
            ItemTemplate template = ItemTemplateData.Instance().GetItemTemplate(itemID, true);
            if (template == null)
            {
                return;
            }

            if (template.IsEquip())
            {
                int equipType = template.GetEquipPos();
                if (_otherAvatarShow != null && equipType != -1)
                {
                    _mainPlayerAvatarShow.ChangeAvatar(equipType, template.ItemTypeID);
                }
            }
        }

        /// <summary>
        /// Adds the recorded texture names to the caller's set, but only while the main dialog
        /// exists.
        /// </summary>
        public void AppendUsingTexture(HashSet<string> dic)
        {
            if (_pushDialog == null)
            {
                return;
            }
            foreach (string key in _usingTextureList)
            {
                if (!dic.Contains(key))
                {
                    dic.Add(key);
                }
            }
        }

        public void ShowAvatar(string path)
        {
            if (_otherAvatarShow == null)
            {
                return;
            }
            CloseGUIModel();
            _otherAvatarShow.CreateAvatar(path);
        }

        /// <summary>
        /// Closing the avatar dialog destroys both models.
        /// </summary>
        void OnAvatarClosed()
        {
            if (_otherAvatarShow != null)
            {
                _otherAvatarShow.DestroyAvatar();
            }
            if (_mainPlayerAvatarShow != null)
            {
                _mainPlayerAvatarShow.DestroyAvatar();
            }
        }

        /// <summary>
        /// After a screen size change, the models are placed in the avatar container again.
        /// </summary>
        public override void OnScreenSizeChange()
        {
            base.OnScreenSizeChange();
            CloseGUIModel();
        }

        bool IsShowAvatarDialog()
        {
            return _avatarDialog != null && _avatarDialog.IsShow();
        }

        /// <summary>
        /// Acts only while the avatar dialog is shown and has a container; it then passes the
        /// container and 1f to SetTransformByUI on both avatar helpers.
        /// </summary>
        void CloseGUIModel()
        {
            if (!IsShowAvatarDialog())
            {
                return;
            }
            
            GameObject container = _avatarDialog.GetAvatarContainer();
            if (container == null)
            {
                return;
            }
            if (_otherAvatarShow != null)
            {
                _otherAvatarShow.SetTransformByUI(container, 1f);
            }
            if (_mainPlayerAvatarShow != null)
            {
                _mainPlayerAvatarShow.SetTransformByUI(container, 1f);
            }
        }
    }
}
