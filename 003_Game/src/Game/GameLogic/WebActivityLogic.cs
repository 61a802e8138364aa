/*
 * Connects activity data from the server to the activity dialog and its three pages. The
 * constructor registers handlers for the activity network messages, makes itself the listener of
 * WebActivityManager, and creates one page-logic object for each page slot. Server messages update
 * the manager, and the listener callbacks here then refresh the dialog's activity list and the
 * current page, but only while the dialog is shown. Opening the dialog loads its panel
 * asynchronously, creates and hooks the dialog once, binds the pages on the first open, and then
 * selects the first open activity. Selecting an activity picks the page from the activity type and
 * switches the active page logic with OnLeave and OnEnter.
 */
using System.Collections.Generic;
using TELNERIO.Common.OperatingActivitiesDef;
using TELNERIO.Proto;
using TELNERIO.Proto.S2C_OperatingActivities;
using TELNERIO.Proto.C2S_OperatingActivities;
using PKit;
using Engine;
using Game.UI;
using World;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.C2OS_Common;
using Data;
using VFS;
using ZyGames;

namespace Game.GameLogic
{
    /// <summary>
    /// Uses a lazily created single instance that is reached through Instance(); the constructor
    /// does its registration as a side effect of creation.
    /// </summary>
    public class WebActivityLogic : LogicBase, IWebActivityListener
    {

        #region 常量定义
        const int PAGE_TYPE_DEFALUT = 0;
        const int ACTIVITY_FIRST_PAY_INDEX = 1;
        const int ACTIVITY_REPET_PAY_INDEX = 2;
        const int PAGE_TYPE_COUNT = 3;
        /// <summary>
        /// Equals uint.MaxValue and means that no activity is selected.
        /// </summary>
        const uint INVALID_WEBACTIVITY_ID = 4294967295;
        static WebActivityLogic s_webActivityLogic = null; // 活动逻辑类

        WebActivityDialog _webActivityDialog = null;  // 新的webactivity图标
        WebActivityInfoLogic _webActivityInfoLogic = null;
        DailyFirstPayLogic _dailyFirstPayLogic = null;
        RepetitionPayLogic _repeatPayLogic = null;
       
         /// <summary>
         /// The page logic currently active; it is changed only through SetCurWebActivityLogic, so
         /// OnLeave and OnEnter calls always come in pairs.
         /// </summary>
         WebActivityCoreBase _curWebActivityLogic = null;
        bool RedPoint = false; //红点提示
        /// <summary>
        /// Indexed by page slot: 0 is the generic info page, 1 is first-pay and 2 is repeat-pay,
        /// and all three are filled in the constructor.
        /// </summary>
        WebActivityCoreBase[] pageLogicArry = new WebActivityCoreBase[] { null, null, null };
        int activityTabPageIndex = -1;  // 活动界面按钮页
        uint _curWebActivityID = INVALID_WEBACTIVITY_ID;  // 当前webactivity的ID
        /// <summary>
        /// True after construction and after Clear, and cleared the first time the dialog opens;
        /// GetShowFX returns it.
        /// </summary>
        bool flag_first_info = true;  //防止登陆立即弹出红点时闪动
        #endregion

        #region 初始化

        public WebActivityLogic()
        {
            WorldSingleton<WebActivityManager>.Instance().SetListener(this);
            MessageCenter.Instance().Register<S2C_OperatingActivities.NotifyInit>(OnNotifyActivityInit);
            MessageCenter.Instance().Register<S2C_OperatingActivities.NotifyAddActivity>(OnNotifyAddActivity);
            MessageCenter.Instance().Register<S2C_OperatingActivities.NotifyDelActivity>(OnNotifyDelActivity);
            MessageCenter.Instance().Register<S2C_OperatingActivities.NotifyUpdatePlayerActivityData>(OnNotifyUpdatePlayActivityData);
            MessageCenter.Instance().Register<S2C_OperatingActivities.ReplyActivityReward>(OnNotifyGetActivityReward);
            //logic初始化
            pageLogicArry[ACTIVITY_FIRST_PAY_INDEX] = _dailyFirstPayLogic = new DailyFirstPayLogic();
            // The info logic sits in slot 0, which GetWebActivityInstPageIndex returns for every
            // activity type other than 3 and 5.
            pageLogicArry[0] = _webActivityInfoLogic = new WebActivityInfoLogic();
            pageLogicArry[2] = _repeatPayLogic = new RepetitionPayLogic();
        }

        /// <summary>
        /// 获取实例，主要用来调用UI相关的函数等
        /// </summary>
        /// <returns></returns>
        public static WebActivityLogic Instance()
        {
            // Created on first use, so the message handlers are not registered until something
            // calls Instance().
            if (s_webActivityLogic == null)
            {
                s_webActivityLogic = new WebActivityLogic();
            }
            return s_webActivityLogic;
        }

        /// <summary>
        /// Resets the shared manager data, sets the first-open effect flag again and clears every
        /// page logic.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            WorldSingleton<WebActivityManager>.Instance().Clear();
            flag_first_info = true;
            foreach(WebActivityCoreBase logic in pageLogicArry)
            {
                if (logic != null)
                {
                    logic.Clear();
                }
            }
        }

        public override void Init()
        {
            base.Init();
            RefreshRedPointShow();
        }
        #endregion

        /// <summary>
        /// 动态礼包增加时的响应函数，目前只用来刷新充值界面
        /// </summary>
        public void OnDynamicGiftAdd()
        {
            // A newly arrived gift can complete rows that UpdateOneConditionContent skipped
            // earlier, so the current page is redrawn in full, but only while the dialog is
            // visible.
            if (GetWebActivityDialogActive())
            {
                if (_curWebActivityLogic != null)
                {
                    _curWebActivityLogic.UpdateRewardContent();
                }
            }
        }
         /// <summary>
        /// 添加活动列表
        /// </summary>
        /// <param name="resp"></param>
        public void OnNotifyActivityInit(S2C_OperatingActivities.NotifyInit resp)
        {
            // The init message replaces all activity data: activities are cleared first, then the
            // activities and the player's gain records are added, skipping null entries.
            WorldSingleton<WebActivityManager>.Instance().RemoveAllWebActivity();
            foreach (OperatingActivityInst activity in resp.activities)
            {
                if (activity == null)
                {
                    continue;
                }
                WorldSingleton<WebActivityManager>.Instance().AddWebActivity(activity);
            }
            foreach (PlayerActivityInst inst in resp.player_activities)
            {
                if(inst == null)
                {
                    continue;
                }
                WorldSingleton<WebActivityManager>.Instance().AddGainInst(inst);
            }
            // Runs after both lists are loaded, so the condition updates can see the gain records.
            WorldSingleton<WebActivityManager>.Instance().MakeAllConditionGroupChange();
        }

        void OnNotifyAddActivity(S2C_OperatingActivities.NotifyAddActivity resp)
        {
            WorldSingleton<WebActivityManager>.Instance().AddWebActivity(resp.activity);
        }

        void OnNotifyDelActivity(S2C_OperatingActivities.NotifyDelActivity resp)
        {
            WorldSingleton<WebActivityManager>.Instance().RemoveWebActivity(resp.sequence_id);
        }


        void OnNotifyUpdatePlayActivityData(S2C_OperatingActivities.NotifyUpdatePlayerActivityData resp)
        {
            WorldSingleton<WebActivityManager>.Instance().AddGainInst(resp.inst);
        }

        void OnNotifyGetActivityReward(S2C_OperatingActivities.ReplyActivityReward resp)
        {
            // A failed claim leaves the stored data as it was.
            if (resp.is_success)
            {
                WorldSingleton<WebActivityManager>.Instance().AddGainInst(resp.activity);
            }
        }

        /// <summary>
        /// Refreshes the notice button, then refreshes the page content only when the updated
        /// activity is the one being shown.
        /// </summary>
        public void OnWebActivityUpdate(WebActivityInst inst)
        {
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(9);
            if (GetWebActivityDialogActive())
            {
                if (inst.sequence_id == _curWebActivityID)
                {
                    _webActivityInfoLogic.UpdateActivityInfo();
                }
            }
        }
        /// <summary>
        /// Refreshes the list entry of the activity that owns the condition, so its red point
        /// follows the new progress, and then the row on the page if that activity is current.
        /// </summary>
        public void OnCompleteValueChange(WebActivityCondition condition)
        {
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(9);
            if (!GetWebActivityDialogActive())
            {
                return;
            }
            WebActivityInst inst = WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(condition.sequenceID);
            if (inst != null)
            {
                AddWebActivityItem(inst, false);
            }
            if (_curWebActivityID == condition.sequenceID)
            {
                UpdateOneItem(condition);
            }
        }
        /// <summary>
        /// Only open activities are written into a visible dialog.
        /// </summary>
        public void OnWebActivityAdd(WebActivityInst inst)
        {
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(9);
            if (GetWebActivityDialogActive() && inst != null && inst.IsOpen())
            {
                UpdateWebActivityItem(inst);
            }
        }
        /// <summary>
        /// A closed activity is taken out of the list; an open one has its list entry written
        /// again.
        /// </summary>
        public void OnWebActivityStatusChange(WebActivityInst inst)
        {
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(9);
            if (!inst.IsOpen())
            {
                RemoveWebActivityItem(inst.sequence_id);
            }
            else if (inst.IsOpen())
            {
                AddOrUpdateWebActivityItem(inst);
            }
        }
        public void OnWebActivityRemove(uint sequenceid)
        {
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(9);
            RemoveWebActivityItem(sequenceid);
        }

        /// <summary>
        /// Only the repeat-pay page shows this count, so only that page is refreshed.
        /// </summary>
        public void OnGetRewardCountChange(int count)
        {
            if (GetWebActivityDialogActive())
            {
                if (_repeatPayLogic != null)
                {
                    _repeatPayLogic.UpdatePayValue();
                }
            }
        }
        /// <summary>
        /// Updates the row if the condition belongs to the current activity, then rewrites the list
        /// entry of the current activity, not of the activity that owns the condition.
        /// </summary>
        public void OnGainGiftCountChange(WebActivityCondition condition)
        {
            if (condition.sequenceID == _curWebActivityID)
            {
                UpdateOneItem(condition);
            }
            if (GetWebActivityDialogActive())
            {
                WebActivityInst inst = WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(_curWebActivityID);
                if (inst == null)
                {
                    return;
                }
                AddWebActivityItem(inst, false);
            }
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(9);
        }
        public void OnGainStatusChange(WebActivityCondition condition)
        {
            if (condition.sequenceID == _curWebActivityID)
            {
                UpdateOneItem(condition);
            }
            if (GetWebActivityDialogActive())
            {
                WebActivityInst inst = WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(_curWebActivityID);
                if (inst == null)
                {
                    return;
                }
                AddWebActivityItem(inst, false);
            }
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(9);
        }
        /// <summary>
        /// 系统活动的领取
        /// </summary>
        /// <param name="sequenceId"></param>
        /// <param name="conditionIndex"></param>
        private void RequestGainGiftButtonFromChat(uint sequenceId, int conditionIndex)
        {
            // The condition index is sent as a ushort, so indexes above 65535 wrap around.
            RequestActivityReward netReq = new RequestActivityReward();
            netReq.sequence_id = sequenceId;
            netReq.con_param_index = (ushort)conditionIndex;

            CommManager.Instance().Send(netReq);

        }

        void RequestMonCardGift(ushort type)
        {
            RequestTakeRewardGift net = new RequestTakeRewardGift();
            net.get_gift_type = type;
            CommManager.Instance().Send(net);
        }

        /// <summary>
        /// The reply arrives through other handlers and ends up in OnDynamicGiftAdd.
        /// </summary>
        public void RequestDynamicGiftDetail(uint gift_id)
        {
            RequestDynamicGiftDetail req = new RequestDynamicGiftDetail();
            req.gift_id = gift_id;
            CommManager.Instance().Send(req);
        }
        #region UI自身接口
        /// <summary>
        /// Claims for the activity currently shown, and does nothing when the dialog is hidden.
        /// </summary>
        public void RequestGainGiftButton(int conditionIndex)
        {
            if (GetWebActivityDialogActive())
            {
                 RequestGainGiftButtonFromChat(_curWebActivityID, conditionIndex);
            }
        }
        /// <summary>
        /// Claims every round of the first condition that is earned but not yet claimed by sending
        /// one request per round.
        /// </summary>
        public void RequestQuickGainGiftBtn()
        {
            WebActivityInst curWebActivityInst = WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(_curWebActivityID);
            if (curWebActivityInst == null)
            {
                return;
            }
            WebActivityCondition condition = curWebActivityInst.GetCondition(0);

            if (condition == null)
            {
                return;
            }
            // Example: completeValue 350 with conditionParam2 100 gives 3 rounds; a reward limit
            // of 2 lowers this to 2, and with 1 already gained one request is sent.
            int total_len = condition.completeValue / condition.conditionParam2;

            if (curWebActivityInst.HasLimitRewardCount() && total_len > curWebActivityInst.get_reward_count)
            {
                total_len = curWebActivityInst.get_reward_count;
            }
            int count = total_len - condition.gainGiftCount;
            for (int i = 0; i < count; ++i)
            {

                RequestGainGiftButton(0);
            }
        }
        public void RequestMonthCardGift(ushort type)
        {
            RequestMonCardGift(type);
        }
        /// <summary>
        /// The panel is loaded only while no dialog exists; once it exists, the same finish step
        /// shows it again.
        /// </summary>
        public void OpenWebActivityDialog()
        {
            if (_webActivityDialog == null)
            {
                UIAssets.LoadUIPanel("WebActivityPanel.dat", UpdateLoadProgress);
            }
            else
            {
                RequestLoadPanelFinish();
            }
        }
        public void CloseWebActivityDialog()
        {
            if (_webActivityDialog != null)
            {
                _webActivityDialog.Close();
            }
        }
        #endregion

        #region dialog创建
        /// <summary>
        /// The finish step runs once loading reports full progress.
        /// </summary>
        void UpdateLoadProgress(float progress)
        {
            if (progress >= 1.0f)
            {
                RequestLoadPanelFinish();
            }
        }

        /// <summary>
        /// The dialog is created and its handlers are hooked only once, so showing it again adds no
        /// duplicate handlers.
        /// </summary>
        void RequestLoadPanelFinish()
        {
            if (_webActivityDialog == null)  //创建新的yweb
            {
                _webActivityDialog = UIAssets.CreateDialog<WebActivityDialog>("WebActivityPanel.dat", "WebActivityDialog");
                if (_webActivityDialog == null)
                {
                    return;
                }
                _webActivityDialog.disposeHandle += DisposeDialog;
                _webActivityDialog.openDialogHandle += RequestOpenDialog;
                _webActivityDialog.closeDialogHandle += RequestCloseDialog;
                AddDialog(_webActivityDialog);
            }
            // Registers the dialog with the dialog manager and shows it on every open, whether it
            // was just created or already existed.
            GUIDialogManager.Instance().AddDialog(_webActivityDialog, true);
            _webActivityDialog.Show();
        }
        #endregion
        #region 对话框响应函数

        void RequestOpenDialog()
        {
            // The pages exist only after the first open, so they are bound to their logic objects
            // here, exactly once.
            if (_webActivityDialog.IsFirstOpen)
            {
                _webActivityInfoLogic.SetWebActivityInfoPage(_webActivityDialog.InfoPage);
                _dailyFirstPayLogic.SetCurPage(_webActivityDialog.FirstPayPage);
                _repeatPayLogic.SetCurPage(_webActivityDialog.RepetitionPage);
                flag_first_info = false;
                ActivityNoticeLogic.Instance().UpdateOneNoticeButton(9);
            }
            // The list is rebuilt from the manager on every open, and then the first open activity
            // is selected.
            UpdateAllWebActivityItem();
            uint firstSeq = FindFirstWebActivity();
            _webActivityDialog.SelectActivity(firstSeq);
            RefreshRedPointShow();
        }

        /// <summary>
        /// Closing switches the active page logic off through OnLeave but keeps the dialog object.
        /// </summary>
        void RequestCloseDialog()
        {
            SetCurWebActivityLogic(null);
        }
        /// <summary>
        /// 菜单关闭时的处理
        /// </summary>
        private void DisposeDialog()
        {
            // Page index -1 resets the current ID to 0; the logic is then detached, and the dialog
            // reference is dropped so the next open loads the panel again.
            SetCurWebActivityPage(-1);
            SetCurWebActivityLogic(null);
            _webActivityDialog = null;
        }

        /// <summary>
        /// 判断对话框是否存在并且开始
        /// </summary>
        /// <returns></returns>
        bool GetWebActivityDialogActive()
        {
            // Every dialog refresh in this class is guarded by this check, so the dialog must both
            // exist and be shown.
            if (_webActivityDialog != null && _webActivityDialog.IsShow())
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 界面切换处理

        public void SetCurWebActivity(uint sequenceid)
        {
            if (!GetWebActivityDialogActive())
            {
                return;
            }
            // No valid activity leaves the current ID unchanged and only detaches the active page
            // logic.
            if (sequenceid == INVALID_WEBACTIVITY_ID)
            {
                SetCurWebActivityLogic(null);
                return;
            }
            // The ID is stored before the page switch because SetCurWebActivityPage passes it on
            // to the new page logic.
            _curWebActivityID = sequenceid;
            WebActivityInst inst = WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(sequenceid);
            int index = GetWebActivityInstPageIndex(inst);
            // 切换页
            SetCurWebActivityPage(index);
        }
        /// <summary>
        /// Activity type 5 uses the repeat-pay page, type 3 uses the first-pay page, and all others
        /// use the generic info page.
        /// </summary>
        private int GetWebActivityInstPageIndex(WebActivityInst inst)
        {
            switch (inst.activity_type)
            {
                case 5:
                    return ACTIVITY_REPET_PAY_INDEX;
                case 3:
                    return ACTIVITY_FIRST_PAY_INDEX;
                default:
                    return PAGE_TYPE_DEFALUT;
            }
        }

        void SetCurWebActivityPage(int index)
        {
            activityTabPageIndex = index;
            if (activityTabPageIndex >= 0)
            {
                if (_webActivityDialog != null)
                {
                    _webActivityDialog.ShowPage(index);
                }
                // The logic is switched before the ID is passed on, so the logic that receives
                // SetCurActivityID is always the new one.
                SetCurWebActivityLogic(pageLogicArry[index]);;
            }
            else
            {
                // A negative index clears the current ID and leaves the active logic untouched.
                _curWebActivityID = 0;
            }
            if (_curWebActivityLogic != null)
            {
                _curWebActivityLogic.SetCurActivityID(_curWebActivityID);
            }
        }

        void SetCurWebActivityLogic(WebActivityCoreBase logic)
        {
            // Choosing the same logic again skips OnLeave and OnEnter, so switching between two
            // activities on one page only changes the ID.
            if (_curWebActivityLogic == logic)
            {
                return;
            }
            if (_curWebActivityLogic != null)
            {
                _curWebActivityLogic.OnLeave();
            }
            _curWebActivityLogic = logic;
            if (_curWebActivityLogic != null)
            {
                _curWebActivityLogic.OnEnter();
            }
        }
        /// <summary>
        /// 更新一个单独的礼包，用于动态礼包的更新
        /// </summary>
        /// <param name="condition"></param>
        public void UpdateOneItem(WebActivityCondition condition)
        {
            // Passes the change to the active page logic, which decides whether the condition
            // belongs to the activity it is showing.
            if (condition == null)
            {
                return;
            }
            if (_curWebActivityLogic != null)
            {
                _curWebActivityLogic.OnConditionChange(condition);
            }
        }

        /// <summary>
        /// 找寻第一个活动
        /// </summary>
        /// <returns></returns>
        uint FindFirstWebActivity()
        {
            // Returns the first open activity in the order the dictionary enumerates them, or the
            // invalid ID when none is open.
            Dictionary<uint, WebActivityInst> allWebActivity = WorldSingleton<WebActivityManager>.Instance().AllWebActivities;
            foreach (KeyValuePair<uint, WebActivityInst> pair in allWebActivity)
            {
                WebActivityInst inst = pair.Value;
                if (!inst.IsOpen())
                {
                    continue;
                }
                return inst.sequence_id;
            }
            return INVALID_WEBACTIVITY_ID;
        }

        /// <summary>
        /// 更新WebActivity列表
        /// </summary>

        void UpdateAllWebActivityItem()
        {
            // The list is cleared and then refilled in full with only the open activities.
            _webActivityDialog.RemoveAllWebActivity();  // 清除列表重新添加
            Dictionary<uint, WebActivityInst> allWebActivity = WorldSingleton<WebActivityManager>.Instance().AllWebActivities;
            foreach (KeyValuePair<uint, WebActivityInst> pair in allWebActivity)
            {
                WebActivityInst inst = pair.Value;
                if (inst.IsOpen())
                {
                    AddWebActivityItem(inst, true);
                }
            }
        }
        #endregion
         #region 红点提示
        /// <summary>
        /// Only resets the flag, so IsShowRedPoint then answers from the open activities alone.
        /// </summary>
        public void RefreshRedPointShow()
        {
            RedPoint = false;
        }
        #endregion
       
        /// <summary>
        /// Fills pooled list data, red point included; add appends a new entry, otherwise the
        /// existing entry is replaced.
        /// </summary>
        void AddWebActivityItem(WebActivityInst inst, bool add)
        {
            WebActivityItemData itemData = Engine.Pool.SimplePool<WebActivityItemData>.FromPool();
            itemData.webActivityName = inst.name;
            itemData.webActivityID = inst.sequence_id;
            itemData.redPoint = inst.IsShowRedPoint();

            if (add)
            {
                _webActivityDialog.AddWebActivity(itemData);
            }
            else
            {
                _webActivityDialog.UpdateWebActivity(itemData);
            }
        }

        /// <summary>
        /// Unlike AddWebActivityItem, this path sends no red-point state.
        /// </summary>
        void UpdateWebActivityItem(WebActivityInst inst)
        {
            if (GetWebActivityDialogActive())
            {
                WebActivityItemData itemData = Engine.Pool.SimplePool<WebActivityItemData>.FromPool();
                itemData.webActivityName = inst.name;
                itemData.webActivityID = inst.sequence_id;
                _webActivityDialog.UpdateWebActivity(itemData);
            }
        }
        void AddOrUpdateWebActivityItem(WebActivityInst inst)
        {
            if (GetWebActivityDialogActive())
            {
                WebActivityItemData itemData = Engine.Pool.SimplePool<WebActivityItemData>.FromPool();
                itemData.webActivityName = inst.name;
                itemData.webActivityID = inst.sequence_id;
                _webActivityDialog.UpdateWebActivity(itemData);
            }
        }
        /// <summary>
        /// After removal the full list is rebuilt, the info page is cleared if it showed the
        /// removed activity, and the first remaining open activity is selected.
        /// </summary>
        void RemoveWebActivityItem(uint seq_id)
        {
            if (GetWebActivityDialogActive())
            {
                _webActivityDialog.RemoveOneWebActivity(seq_id);
                UpdateAllWebActivityItem();
                _webActivityInfoLogic.OnActivityRemove(seq_id);
                uint firstSeq = FindFirstWebActivity();
                if (firstSeq != INVALID_WEBACTIVITY_ID)  // 保留菜单数据
                {
                    _webActivityDialog.SelectActivity(firstSeq);
                    SetCurWebActivity(firstSeq);
                }
            }
        }
        /// <summary>
        /// True if any activity that is open wants a red point.
        /// </summary>
        public bool IsShowRedPoint()
        {
            if (RedPoint)
            {
                return true;
            }
            Dictionary<uint, WebActivityInst> allWebActivity = WorldSingleton<WebActivityManager>.Instance().AllWebActivities;
            foreach (KeyValuePair<uint, WebActivityInst> pair in allWebActivity)
            {
                WebActivityInst inst = pair.Value;
                if (inst.IsOpen() && inst.IsShowRedPoint())
                {
                    return true;
                }
            }
            return false;
        }

        public void OnTriggerPayBtn(ushort _type)
        {
            MonthCardLogic.Instance().OnTriggerButton(_type);
        }

        /// <summary>
        /// The day change and the limit change only reset the red-point flag.
        /// </summary>
        public void OnDayPass()
        {
            RefreshRedPointShow();
        }

        public void RoleLimityCountChange()
        {
            RefreshRedPointShow();
        }

        /// <summary>
        /// 获取闪动的特效状态
        /// </summary>
        /// <returns></returns>
        public bool GetShowFX()
        {
            return flag_first_info;
        }

        public void OnTriggerOpenSystemBtn(int index)
        {
            WebActivityInst inst= WorldSingleton<WebActivityManager>.Instance().GetWebActivityInst(_curWebActivityID);
            // A system activity with a valid condition index opens the function mapped from that
            // condition's type; every other case falls back to opening the pay dialog.
            if (inst != null && inst.IsSystemActivity() && index < inst.condition_list.Count)
            {
                WebActivityCondition condition = inst.condition_list[index];
                if (condition != null)
                {
                    int funcId = GlobalValueData.SYSTEM_ACTIVITY_TYPE[condition.conditionType];
                    MainUILogic.Instance().OpenDialog((uint)funcId, false);
                    return;
                }
            }
            PayLogic.Instance().OpenPayDialog();
        }
    }
}
